/*
 * Encodes and decodes a two-field Protocol Buffers message: an integer as field 1, carried as a
 * varint with tag byte 8, and a double as field 2, carried as eight fixed bytes with tag byte
 * 0x11. The Deserialize overloads differ only in where the message ends. The plain stream form
 * reads until end of stream, DeserializeLengthDelimited reads a length prefix first, and
 * DeserializeLength takes the length from the caller. Serialize writes both fields, and
 * SerializeLengthDelimited prefixes that output with its byte count, which is exactly what
 * DeserializeLengthDelimited reads back.
 */
namespace Com.Elroria.Millennium.Protobuf.Quests
{
    using SilentOrbit.ProtocolBuffers;
    using System;
    using System.IO;

    [Serializable]
    public class BaseQuest : IProtoBuf
    {
        /// <summary>
        /// Field 1 on the wire. Serialize casts it to ulong, so a negative value is sign-extended
        /// and written as a ten-byte varint. The (int) cast on reading keeps the low 32 bits, so
        /// the value round-trips.
        /// </summary>
        public int WodId;
        public double Progress;

        /// <summary>
        /// Fills this existing object rather than a new one, so fields absent from the buffer keep
        /// the values they already had.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        public static BaseQuest Deserialize(Stream stream)
        {
            BaseQuest instance = new BaseQuest();
            Deserialize(stream, instance);
            return instance;
        }

        public static BaseQuest DeserializeLengthDelimited(Stream stream)
        {
            BaseQuest instance = new BaseQuest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static BaseQuest DeserializeLength(Stream stream, int length)
        {
            BaseQuest instance = new BaseQuest();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static BaseQuest Deserialize(byte[] buffer)
        {
            BaseQuest instance = new BaseQuest();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                Deserialize(stream, instance);
            }
            return instance;
        }

        public static BaseQuest Deserialize(byte[] buffer, BaseQuest instance)
        {
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                Deserialize(stream, instance);
            }
            return instance;
        }

        /// <summary>
        /// The only normal exit is ReadByte returning -1, so this consumes the whole stream and
        /// cannot read a message followed by other data. If a field appears more than once, the
        /// last occurrence wins.
        /// </summary>
        public static BaseQuest Deserialize(Stream stream, BaseQuest instance)
        {
            BinaryReader br = new BinaryReader(stream);
            while (true)
            {
                int num = stream.ReadByte();
                switch (num)
                {
                    case -1:
                        return instance;

                    // Tag 8 is (1 << 3) | 0, which is field 1 with wire type 0. A single-byte
                    // match works because field numbers below 16 fit in one tag byte.
                    case 8:
                        instance.WodId = (int) ProtocolParser.ReadUInt64(stream);
                        break;

                    // 0x11 is (2 << 3) | 1, which is field 2 with wire type 1.
                    // BinaryReader.ReadDouble takes exactly eight little-endian bytes, which
                    // matches the protobuf fixed64 layout.
                    case 0x11:
                        instance.Progress = br.ReadDouble();
                        break;

                    default:
                    {
                        // Any other tag, including a known field sent with an unexpected wire type
                        // such as tag 9, is completed as a full key, which may span several bytes.
                        // Its value is then skipped, so the field is left unchanged.
                        Key key = ProtocolParser.ReadKey((byte) num, stream);
                        if (key.Field == 0)
                        {
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        }
                        ProtocolParser.SkipKey(stream, key);
                        break;
                    }
                }
            }
        }

        public static BaseQuest DeserializeLengthDelimited(Stream stream, BaseQuest instance)
        {
            BinaryReader br = new BinaryReader(stream);
            // The prefix counts body bytes, and adding the position reached after reading it gives
            // an absolute end offset. For example, a prefix of 11 followed by position 1 gives an
            // end of 12. The stream must support Position.
            long num = ProtocolParser.ReadUInt32(stream);
            num += stream.Position;
            while (true)
            {
                if (stream.Position < num)
                {
                    int num2 = stream.ReadByte();
                    if (num2 == -1)
                    {
                        throw new EndOfStreamException();
                    }
                    switch (num2)
                    {
                        case 8:
                            instance.WodId = (int) ProtocolParser.ReadUInt64(stream);
                            break;

                        case 0x11:
                            instance.Progress = br.ReadDouble();
                            break;

                        default:
                        {
                            Key key = ProtocolParser.ReadKey((byte) num2, stream);
                            if (key.Field == 0)
                            {
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            }
                            ProtocolParser.SkipKey(stream, key);
                            break;
                        }
                    }
                    continue;
                }
                if (stream.Position != num)
                {
                    throw new ProtocolBufferException("Read past max limit");
                }
                return instance;
            }
        }

        public static BaseQuest DeserializeLength(Stream stream, int length, BaseQuest instance)
        {
            BinaryReader br = new BinaryReader(stream);
            long num = stream.Position + length;
            while (true)
            {
                if (stream.Position < num)
                {
                    int num2 = stream.ReadByte();
                    if (num2 == -1)
                    {
                        throw new EndOfStreamException();
                    }
                    switch (num2)
                    {
                        case 8:
                            instance.WodId = (int) ProtocolParser.ReadUInt64(stream);
                            break;

                        case 0x11:
                            instance.Progress = br.ReadDouble();
                            break;

                        default:
                        {
                            Key key = ProtocolParser.ReadKey((byte) num2, stream);
                            if (key.Field == 0)
                            {
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            }
                            ProtocolParser.SkipKey(stream, key);
                            break;
                        }
                    }
                    continue;
                }
                if (stream.Position != num)
                {
                    throw new ProtocolBufferException("Read past max limit");
                }
                return instance;
            }
        }

        public byte[] ToBytes()
        {
            return SerializeToBytes(this);
        }

        /// <summary>
        /// Both fields are written every time, even when zero, in field order and without a length
        /// prefix. Example: WodId 5 and Progress 0.5 give 08 05 11 followed by the eight bytes of
        /// the double, eleven bytes in all.
        /// </summary>
        public static void Serialize(Stream stream, BaseQuest instance)
        {
            BinaryWriter bw = new BinaryWriter(stream);
            MemoryStream ms = ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong) instance.WodId);
            stream.WriteByte(0x11);
            bw.Write(instance.Progress);
            ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(BaseQuest instance)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Serialize(stream, instance);
                return stream.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, BaseQuest instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            // The byte count goes first as a varint so a reader can find the end. For the
            // eleven-byte example above, the prefix is the single byte 0x0B.
            ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
