/*
 * Encodes and decodes a response message in protocol buffers wire format via SilentOrbit's
 * ProtocolParser. It has an optional nested ErrorMessage (field 1), an integer SlotWodId (field 2)
 * and a repeated list of Quantity records (field 3). As with the request type, the convenience
 * overloads create an instance or wrap a byte array and pass the work to three stream readers.
 * Those readers differ only in how they find the end of the message: end of stream, a varint
 * length prefix, or a caller-given length. Nested messages are read through their own
 * DeserializeLengthDelimited, and Serialize measures each nested message in a pooled scratch
 * stream so its length prefix can be written before its bytes.
 */
namespace Com.Elroria.Millennium.Protobuf.Base
{
    using Com.Elroria.Millennium.Protobuf.Commons;
    using SilentOrbit.ProtocolBuffers;
    using System;
    using System.Collections.Generic;
    using System.IO;

    [Serializable]
    public class BuyMainBasePremiumSlotResponse : IProtoBuf
    {
        /// <summary>
        /// Field 1; null means absent, and then nothing is written for it.
        /// </summary>
        public ErrorMessage Error;
        /// <summary>
        /// Field 2, varint; always written, even when 0.
        /// </summary>
        public int SlotWodId;
        /// <summary>
        /// Field 3, repeated; each element is its own length-prefixed record. The readers replace
        /// null with an empty list, so after any deserialize call it is non-null.
        /// </summary>
        public List<Quantity> ConsumableList;

        /// <summary>
        /// Merges buffer into this object and returns it: SlotWodId is overwritten if present,
        /// Error is merged into an existing one, and consumables are appended to the current list
        /// rather than replacing it.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        public static BuyMainBasePremiumSlotResponse Deserialize(Stream stream)
        {
            BuyMainBasePremiumSlotResponse instance = new BuyMainBasePremiumSlotResponse();
            Deserialize(stream, instance);
            return instance;
        }

        public static BuyMainBasePremiumSlotResponse DeserializeLengthDelimited(Stream stream)
        {
            BuyMainBasePremiumSlotResponse instance = new BuyMainBasePremiumSlotResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static BuyMainBasePremiumSlotResponse DeserializeLength(Stream stream, int length)
        {
            BuyMainBasePremiumSlotResponse instance = new BuyMainBasePremiumSlotResponse();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static BuyMainBasePremiumSlotResponse Deserialize(byte[] buffer)
        {
            BuyMainBasePremiumSlotResponse instance = new BuyMainBasePremiumSlotResponse();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                Deserialize(stream, instance);
            }
            return instance;
        }

        public static BuyMainBasePremiumSlotResponse Deserialize(byte[] buffer, BuyMainBasePremiumSlotResponse instance)
        {
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                Deserialize(stream, instance);
            }
            return instance;
        }

        /// <summary>
        /// Creates the list first so the field 3 case can append without a null check; end of
        /// stream is the only stop, so the body must fill the rest of the stream.
        /// </summary>
        public static BuyMainBasePremiumSlotResponse Deserialize(Stream stream, BuyMainBasePremiumSlotResponse instance)
        {
            if (instance.ConsumableList == null)
            {
                instance.ConsumableList = new List<Quantity>();
            }
            while (true)
            {
                int num = stream.ReadByte();
                if (num == -1)
                {
                    return instance;
                }
                switch (num)
                {
                    // 10 is field 1 with wire type 2 (length-delimited). An existing Error is
                    // reused, so a second occurrence merges into it instead of replacing it.
                    case 10:
                        if (instance.Error == null)
                        {
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        }
                        else
                        {
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        }
                        continue;
                    // 0x10 is field 2 as a varint; the value is cast to int, which keeps the low
                    // 32 bits.
                    case 0x10:
                        instance.SlotWodId = (int) ProtocolParser.ReadUInt64(stream);
                        continue;
                    // 0x1a is field 3, length-delimited; each occurrence adds one element, so
                    // three records give three list entries.
                    case 0x1a:
                        instance.ConsumableList.Add(Quantity.DeserializeLengthDelimited(stream));
                        continue;
                }
                // Keys not matched above are decoded in full and skipped, including multi-byte
                // keys and known field numbers sent with a different wire type (for example 0x12
                // for field 2); field 0 signals a corrupt stream.
                Key key = ProtocolParser.ReadKey((byte) num, stream);
                uint field = key.Field;
                if (field == 0)
                {
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }
                ProtocolParser.SkipKey(stream, key);
            }
        }

        public static BuyMainBasePremiumSlotResponse DeserializeLengthDelimited(Stream stream, BuyMainBasePremiumSlotResponse instance)
        {
            if (instance.ConsumableList == null)
            {
                instance.ConsumableList = new List<Quantity>();
            }
            // The absolute end is the prefix plus Position after the prefix is read; the loop
            // stops exactly there and throws if a nested read went past it or the stream ended
            // early.
            long num = ProtocolParser.ReadUInt32(stream);
            num += stream.Position;
            while (true)
            {
                if (stream.Position >= num)
                {
                    if (stream.Position != num)
                    {
                        throw new ProtocolBufferException("Read past max limit");
                    }
                    return instance;
                }
                int num2 = stream.ReadByte();
                if (num2 == -1)
                {
                    throw new EndOfStreamException();
                }
                switch (num2)
                {
                    case 10:
                        if (instance.Error == null)
                        {
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        }
                        else
                        {
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        }
                        continue;
                    case 0x10:
                        instance.SlotWodId = (int) ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 0x1a:
                        instance.ConsumableList.Add(Quantity.DeserializeLengthDelimited(stream));
                        continue;
                }
                Key key = ProtocolParser.ReadKey((byte) num2, stream);
                uint field = key.Field;
                if (field == 0)
                {
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }
                ProtocolParser.SkipKey(stream, key);
            }
        }

        public static BuyMainBasePremiumSlotResponse DeserializeLength(Stream stream, int length, BuyMainBasePremiumSlotResponse instance)
        {
            if (instance.ConsumableList == null)
            {
                instance.ConsumableList = new List<Quantity>();
            }
            // The caller supplies the body length; otherwise this matches the length-prefixed
            // reader, including the list setup and the merge behaviour.
            long num = stream.Position + length;
            while (true)
            {
                if (stream.Position >= num)
                {
                    if (stream.Position != num)
                    {
                        throw new ProtocolBufferException("Read past max limit");
                    }
                    return instance;
                }
                int num2 = stream.ReadByte();
                if (num2 == -1)
                {
                    throw new EndOfStreamException();
                }
                switch (num2)
                {
                    case 10:
                        if (instance.Error == null)
                        {
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        }
                        else
                        {
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        }
                        continue;
                    case 0x10:
                        instance.SlotWodId = (int) ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 0x1a:
                        instance.ConsumableList.Add(Quantity.DeserializeLengthDelimited(stream));
                        continue;
                }
                Key key = ProtocolParser.ReadKey((byte) num2, stream);
                uint field = key.Field;
                if (field == 0)
                {
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }
                ProtocolParser.SkipKey(stream, key);
            }
        }

        public byte[] ToBytes()
        {
            return SerializeToBytes(this);
        }

        /// <summary>
        /// Writes fields in number order: 1, 2, then 3.
        /// </summary>
        public static void Serialize(Stream stream, BuyMainBasePremiumSlotResponse instance)
        {
            // One scratch stream from the ProtocolParser pool is reused for every nested message
            // and is pushed back once all fields are written.
            MemoryStream stream2 = ProtocolParser.Stack.Pop();
            if (instance.Error != null)
            {
                stream.WriteByte(10);
                // Truncated before each use so the length written covers only this nested message.
                stream2.SetLength(0L);
                ErrorMessage.Serialize(stream2, instance.Error);
                ProtocolParser.WriteUInt32(stream, (uint) stream2.Length);
                // The length prefix is written before the bytes because a reader needs the length
                // first; for example, a 4-byte ErrorMessage gives 0A 04 followed by those four
                // bytes.
                stream2.WriteTo(stream);
            }
            stream.WriteByte(0x10);
            // Negative ids are sign-extended to 64 bits and take ten varint bytes.
            ProtocolParser.WriteUInt64(stream, (ulong) instance.SlotWodId);
            // A null list and an empty list both produce no field 3 records, so the two look the
            // same on the wire and both come back as an empty list.
            if (instance.ConsumableList != null)
            {
                foreach (Quantity quantity in instance.ConsumableList)
                {
                    stream.WriteByte(0x1a);
                    stream2.SetLength(0L);
                    Quantity.Serialize(stream2, quantity);
                    ProtocolParser.WriteUInt32(stream, (uint) stream2.Length);
                    stream2.WriteTo(stream);
                }
            }
            ProtocolParser.Stack.Push(stream2);
        }

        public static byte[] SerializeToBytes(BuyMainBasePremiumSlotResponse instance)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Serialize(stream, instance);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Builds the full body in a new array so its length can be written in front of it.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, BuyMainBasePremiumSlotResponse instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
