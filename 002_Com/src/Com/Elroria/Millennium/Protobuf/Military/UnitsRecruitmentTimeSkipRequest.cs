/*
 * Converts a request message to and from protocol-buffer wire format, with a base id, a repeated
 * list of Quantity entries, two flags and a task id as fields 1 to 5. Every deserializer ends in
 * one of three loops. Each loop reads a tag byte, sends known tags to a field and skips unknown
 * ones. The loops differ only in where they stop: at end of stream, at a length read from a varint
 * prefix, or at a length the caller gives. Serialize writes the fields in field-number order,
 * nesting each Quantity behind its own length, and SerializeLengthDelimited adds an outer prefix
 * that DeserializeLengthDelimited reads back.
 */
namespace Com.Elroria.Millennium.Protobuf.Military
{
    using Com.Elroria.Millennium.Protobuf.Commons;
    using SilentOrbit.ProtocolBuffers;
    using System;
    using System.Collections.Generic;
    using System.IO;

    [Serializable]
    public class UnitsRecruitmentTimeSkipRequest : IProtoBuf
    {
        /// <summary>
        /// Field 1, a varint after tag byte 8; it is cast to ulong on write and back to long on
        /// read, so negative values round-trip bit for bit.
        /// </summary>
        public long BaseId;
        /// <summary>
        /// Field 2, repeated: each entry is its own length-delimited record under tag 0x12 (18),
        /// and decoding appends one entry per record.
        /// </summary>
        public List<Quantity> ConsumablesToUse;
        /// <summary>
        /// Field 3, a varint boolean after tag byte 0x18 (24).
        /// </summary>
        public bool UseHardCurrency;
        /// <summary>
        /// Field 4, a varint boolean after tag byte 0x20 (32).
        /// </summary>
        public bool PurchaseAndUse;
        /// <summary>
        /// Field 5, encoded like BaseId but under tag byte 0x28 (40).
        /// </summary>
        public long TaskId;

        /// <summary>
        /// Fills this same instance from buffer and returns it, so Quantity entries already in its
        /// list stay and decoded ones are appended after them.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        /// <summary>
        /// Reads until the stream reports end of input, so the stream must hold exactly one message
        /// with nothing after it.
        /// </summary>
        public static UnitsRecruitmentTimeSkipRequest Deserialize(Stream stream)
        {
            UnitsRecruitmentTimeSkipRequest instance = new UnitsRecruitmentTimeSkipRequest();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint byte count before the message body, the layout SerializeLengthDelimited
        /// writes.
        /// </summary>
        public static UnitsRecruitmentTimeSkipRequest DeserializeLengthDelimited(Stream stream)
        {
            UnitsRecruitmentTimeSkipRequest instance = new UnitsRecruitmentTimeSkipRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static UnitsRecruitmentTimeSkipRequest DeserializeLength(Stream stream, int length)
        {
            UnitsRecruitmentTimeSkipRequest instance = new UnitsRecruitmentTimeSkipRequest();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static UnitsRecruitmentTimeSkipRequest Deserialize(byte[] buffer)
        {
            UnitsRecruitmentTimeSkipRequest instance = new UnitsRecruitmentTimeSkipRequest();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                Deserialize(stream, instance);
            }

            return instance;
        }

        public static UnitsRecruitmentTimeSkipRequest Deserialize(byte[] buffer, UnitsRecruitmentTimeSkipRequest instance)
        {
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                Deserialize(stream, instance);
            }

            return instance;
        }

        /// <summary>
        /// Treats the rest of the stream as one message: ReadByte returning -1 between fields is
        /// the normal end. Scalar fields missing from the input keep the instance's current values,
        /// and a field seen twice keeps the last value read.
        /// </summary>
        public static UnitsRecruitmentTimeSkipRequest Deserialize(Stream stream, UnitsRecruitmentTimeSkipRequest instance)
        {
            // Created here so case 18 can append even on a fresh instance.
            if (instance.ConsumablesToUse == null)
            {
                instance.ConsumablesToUse = new List<Quantity>();
            }
            while (true)
            {
                int num = stream.ReadByte();
                if (num == -1)
                {
                    return instance;
                }
                // Each case is a whole key byte, (field << 3) | wire type: 8, 24, 32 and 40 are
                // fields 1, 3, 4 and 5 as varints, and 18 is field 2 length-delimited. A known
                // field that arrives with another wire type matches no case and is skipped below
                // like an unknown field.
                switch (num)
                {
                    case 8:
                        instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
                        continue;

                    case 18:
                        instance.ConsumablesToUse.Add(Quantity.DeserializeLengthDelimited(stream));
                        continue;

                    case 24:
                        instance.UseHardCurrency = ProtocolParser.ReadBool(stream);
                        continue;

                    case 32:
                        instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
                        continue;

                    case 40:
                        instance.TaskId = (long)ProtocolParser.ReadUInt64(stream);
                        continue;
                }
                // For an unknown key, ReadKey finishes a multi-byte varint key from the byte
                // already read. A field number of 0 is rejected as corrupt input, and SkipKey
                // consumes the value by its wire type so the loop resumes at the next key.
                Key key = ProtocolParser.ReadKey((byte)num, stream);
                uint field = key.Field;
                if (field == 0)
                {
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }
                ProtocolParser.SkipKey(stream, key);
            }
        }

        public static UnitsRecruitmentTimeSkipRequest DeserializeLengthDelimited(Stream stream, UnitsRecruitmentTimeSkipRequest instance)
        {
            if (instance.ConsumablesToUse == null)
            {
                instance.ConsumablesToUse = new List<Quantity>();
            }
            // The limit is an absolute stream position, so the stream must support Position.
            // Example: a one-byte prefix of 7 read at position 10 leaves Position at 11 and sets
            // the limit to 18.
            long num = ProtocolParser.ReadUInt32(stream);
            num += stream.Position;
            while (true)
            {
                if (stream.Position >= num)
                {
                    // Overshooting happens when a value, such as a nested Quantity, runs past the
                    // declared length; landing exactly on the limit is the only normal exit.
                    if (stream.Position != num)
                    {
                        throw new ProtocolBufferException("Read past max limit");
                    }
                    return instance;
                }
                int num2 = stream.ReadByte();
                // Unlike the unbounded Deserialize, running out of bytes before the limit is an
                // error here.
                if (num2 == -1)
                {
                    throw new EndOfStreamException();
                }
                switch (num2)
                {
                    case 8:
                        instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
                        continue;

                    case 18:
                        instance.ConsumablesToUse.Add(Quantity.DeserializeLengthDelimited(stream));
                        continue;

                    case 24:
                        instance.UseHardCurrency = ProtocolParser.ReadBool(stream);
                        continue;

                    case 32:
                        instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
                        continue;

                    case 40:
                        instance.TaskId = (long)ProtocolParser.ReadUInt64(stream);
                        continue;
                }
                Key key = ProtocolParser.ReadKey((byte)num2, stream);
                uint field = key.Field;
                if (field == 0)
                {
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }
                ProtocolParser.SkipKey(stream, key);
            }
        }

        public static UnitsRecruitmentTimeSkipRequest DeserializeLength(Stream stream, int length, UnitsRecruitmentTimeSkipRequest instance)
        {
            if (instance.ConsumablesToUse == null)
            {
                instance.ConsumablesToUse = new List<Quantity>();
            }
            // Same bounded loop as DeserializeLengthDelimited, but the caller supplies the length,
            // so no prefix is read from the stream.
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
                    case 8:
                        instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
                        continue;

                    case 18:
                        instance.ConsumablesToUse.Add(Quantity.DeserializeLengthDelimited(stream));
                        continue;

                    case 24:
                        instance.UseHardCurrency = ProtocolParser.ReadBool(stream);
                        continue;

                    case 32:
                        instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
                        continue;

                    case 40:
                        instance.TaskId = (long)ProtocolParser.ReadUInt64(stream);
                        continue;
                }
                Key key = ProtocolParser.ReadKey((byte)num2, stream);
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

        public static void Serialize(Stream stream, UnitsRecruitmentTimeSkipRequest instance)
        {
            // A scratch stream taken from ProtocolParser's pool holds each Quantity so its length
            // is known before its bytes are copied out; it goes back to the pool at the end.
            MemoryStream stack = ProtocolParser.Stack.Pop();
            // Scalars are written even when zero or false, so every encoded message carries fields
            // 1, 3, 4 and 5.
            stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
            // A null list writes no field-2 records; decoding such bytes then gives an empty list,
            // not null.
            if (instance.ConsumablesToUse != null)
            {
                foreach (Quantity quantity in instance.ConsumablesToUse)
                {
                    stream.WriteByte(0x12);
                    // Clearing the scratch stream for each entry keeps one entry's bytes out of
                    // the next entry's length and body.
                    stack.SetLength(0L);
                    Quantity.Serialize(stack, quantity);
                    uint num = (uint)stack.Length;
                    ProtocolParser.WriteUInt32(stream, num);
                    stack.WriteTo(stream);
                }
            }
            stream.WriteByte(0x18);
            ProtocolParser.WriteBool(stream, instance.UseHardCurrency);
            stream.WriteByte(0x20);
            ProtocolParser.WriteBool(stream, instance.PurchaseAndUse);
            stream.WriteByte(0x28);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.TaskId);
            ProtocolParser.Stack.Push(stack);
        }

        /// <summary>
        /// Returns a new array holding just the message body, with no length prefix.
        /// </summary>
        public static byte[] SerializeToBytes(UnitsRecruitmentTimeSkipRequest instance)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Serialize(stream, instance);
                return stream.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, UnitsRecruitmentTimeSkipRequest instance)
        {
            // Serializes to an array first because the varint prefix must state the byte count
            // before the body is written.
            byte[] buffer = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
