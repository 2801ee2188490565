/*
 * Encodes and decodes a request message holding one integer, SlotWodId, in protocol buffers wire
 * format using the SilentOrbit ProtocolParser helpers. There are three readers, and they differ
 * only in how they find the end of the message: the end of the stream, a varint length prefix, or
 * a length the caller supplies. The convenience overloads either create an instance or wrap a byte
 * array, then pass the work to the matching reader that takes a stream and an instance. Serialize
 * writes the plain body, and SerializeToBytes and SerializeLengthDelimited turn that body into an
 * array or put its length in front of it.
 */
namespace Com.Elroria.Millennium.Protobuf.Base
{
    using SilentOrbit.ProtocolBuffers;
    using System;
    using System.IO;

    [Serializable]
    public class BuyMainBasePremiumSlotRequest : IProtoBuf
    {
        /// <summary>
        /// Field 1 on the wire, encoded as a varint. Serialize always writes it, so a value of 0
        /// still takes two bytes (08 00).
        /// </summary>
        public int SlotWodId;

        /// <summary>
        /// Decodes buffer into this same object, so fields present in the buffer overwrite the
        /// current values and absent ones keep theirs; returns this.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        public static BuyMainBasePremiumSlotRequest Deserialize(Stream stream)
        {
            BuyMainBasePremiumSlotRequest instance = new BuyMainBasePremiumSlotRequest();
            Deserialize(stream, instance);
            return instance;
        }

        public static BuyMainBasePremiumSlotRequest DeserializeLengthDelimited(Stream stream)
        {
            BuyMainBasePremiumSlotRequest instance = new BuyMainBasePremiumSlotRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static BuyMainBasePremiumSlotRequest DeserializeLength(Stream stream, int length)
        {
            BuyMainBasePremiumSlotRequest instance = new BuyMainBasePremiumSlotRequest();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// The whole array is treated as one message body with no length prefix.
        /// </summary>
        public static BuyMainBasePremiumSlotRequest Deserialize(byte[] buffer)
        {
            BuyMainBasePremiumSlotRequest instance = new BuyMainBasePremiumSlotRequest();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                Deserialize(stream, instance);
            }
            return instance;
        }

        public static BuyMainBasePremiumSlotRequest Deserialize(byte[] buffer, BuyMainBasePremiumSlotRequest instance)
        {
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                Deserialize(stream, instance);
            }
            return instance;
        }

        /// <summary>
        /// Reads keys until ReadByte returns -1, and end of stream is the only stop, so the message
        /// must fill the rest of the stream. Key byte 8 is (field 1 &lt;&lt; 3) | wire type 0
        /// (varint). If field 1 appears more than once, the last value wins.
        /// </summary>
        public static BuyMainBasePremiumSlotRequest Deserialize(Stream stream, BuyMainBasePremiumSlotRequest instance)
        {
            while (true)
            {
                int num = stream.ReadByte();
                if (num == -1)
                {
                    return instance;
                }
                if (num == 8)
                {
                    // The varint is read as 64 bits and cast to int, which keeps the low 32 bits;
                    // for example, the ten-byte encoding of -1 written by Serialize reads back as
                    // -1.
                    instance.SlotWodId = (int) ProtocolParser.ReadUInt64(stream);
                    continue;
                }
                // Any other key is decoded in full, since it may span more bytes than num, and its
                // value is skipped according to its wire type, so unknown fields are tolerated;
                // field 0 cannot be valid and means the stream is misaligned.
                Key key = ProtocolParser.ReadKey((byte) num, stream);
                uint num2 = key.Field;
                if (num2 == 0)
                {
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }
                ProtocolParser.SkipKey(stream, key);
            }
        }

        public static BuyMainBasePremiumSlotRequest DeserializeLengthDelimited(Stream stream, BuyMainBasePremiumSlotRequest instance)
        {
            // The varint length prefix plus the current Position gives the absolute end; for
            // example, a prefix of 2 that leaves Position at 1 gives an end of 3. The stream must
            // report Position.
            long num = ProtocolParser.ReadUInt32(stream);
            num += stream.Position;
            while (true)
            {
                if (stream.Position >= num)
                {
                    // Ending beyond the limit means a field crossed the declared length, and that
                    // is rejected.
                    if (stream.Position != num)
                    {
                        throw new ProtocolBufferException("Read past max limit");
                    }
                    return instance;
                }
                int num2 = stream.ReadByte();
                if (num2 == -1)
                {
                    // Running out of data before the declared end is an error here, unlike in the
                    // reader that stops at end of stream.
                    throw new EndOfStreamException();
                }
                if (num2 == 8)
                {
                    instance.SlotWodId = (int) ProtocolParser.ReadUInt64(stream);
                    continue;
                }
                Key key = ProtocolParser.ReadKey((byte) num2, stream);
                uint num3 = key.Field;
                if (num3 == 0)
                {
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }
                ProtocolParser.SkipKey(stream, key);
            }
        }

        public static BuyMainBasePremiumSlotRequest DeserializeLength(Stream stream, int length, BuyMainBasePremiumSlotRequest instance)
        {
            // Same loop as the length-prefixed reader, but the caller supplies the body length
            // instead of a prefix being read.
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
                if (num2 == 8)
                {
                    instance.SlotWodId = (int) ProtocolParser.ReadUInt64(stream);
                    continue;
                }
                Key key = ProtocolParser.ReadKey((byte) num2, stream);
                uint num3 = key.Field;
                if (num3 == 0)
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
        /// Writes key 8, then SlotWodId as a varint; the int to ulong cast sign-extends, so
        /// negative ids take ten bytes, while 5 gives the bytes 08 05.
        /// </summary>
        public static void Serialize(Stream stream, BuyMainBasePremiumSlotRequest instance)
        {
            MemoryStream stream2 = ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong) instance.SlotWodId);
            ProtocolParser.Stack.Push(stream2);
        }

        public static byte[] SerializeToBytes(BuyMainBasePremiumSlotRequest instance)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Serialize(stream, instance);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Serializes to a temporary array first because the length prefix must come before the
        /// body; for SlotWodId 5 the output is 02 08 05.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, BuyMainBasePremiumSlotRequest instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
