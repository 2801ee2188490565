/*
 * Encodes and decodes a message of three integer fields, numbered 1 to 3 and all carried as
 * varints with tag bytes 8, 0x10 and 0x18. Input comes through the Deserialize variants, which
 * share one tag switch and differ only in how they find the end of the message. Output goes
 * through Serialize, on which ToBytes, SerializeToBytes and SerializeLengthDelimited all build.
 * The byte-array overloads and ToObject wrap the buffer in a MemoryStream and call the stream
 * reader that runs to end of stream.
 */
namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    using SilentOrbit.ProtocolBuffers;
    using System;
    using System.IO;

    [Serializable]
    public class BaseDefenseCapacity : IProtoBuf
    {
        /// <summary>
        /// Field 1. A negative long cast to ulong becomes a value of 2^63 or more and takes ten
        /// varint bytes. The (long) cast on reading restores the sign.
        /// </summary>
        public long Id;
        public long OccupiedCapacity;
        public long MaxCapacity;

        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            // Reuses this object. Call it on a fresh instance if stale values from an earlier
            // decode must not survive fields that are missing from the buffer.
            return Deserialize(buffer, this);
        }

        public static BaseDefenseCapacity Deserialize(Stream stream)
        {
            BaseDefenseCapacity instance = new BaseDefenseCapacity();
            Deserialize(stream, instance);
            return instance;
        }

        public static BaseDefenseCapacity DeserializeLengthDelimited(Stream stream)
        {
            BaseDefenseCapacity instance = new BaseDefenseCapacity();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static BaseDefenseCapacity DeserializeLength(Stream stream, int length)
        {
            BaseDefenseCapacity instance = new BaseDefenseCapacity();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static BaseDefenseCapacity Deserialize(byte[] buffer)
        {
            BaseDefenseCapacity instance = new BaseDefenseCapacity();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                Deserialize(stream, instance);
            }
            return instance;
        }

        public static BaseDefenseCapacity Deserialize(byte[] buffer, BaseDefenseCapacity instance)
        {
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                Deserialize(stream, instance);
            }
            return instance;
        }

        public static BaseDefenseCapacity Deserialize(Stream stream, BaseDefenseCapacity instance)
        {
            while (true)
            {
                // Tag bytes 8, 0x10 and 0x18 are fields 1, 2 and 3 with wire type 0, each computed
                // as field << 3. Reaching end of stream at a tag boundary is the only normal exit.
                int num = stream.ReadByte();
                switch (num)
                {
                    case -1:
                        return instance;

                    case 8:
                        instance.Id = (long) ProtocolParser.ReadUInt64(stream);
                        break;

                    case 0x10:
                        instance.OccupiedCapacity = (long) ProtocolParser.ReadUInt64(stream);
                        break;

                    case 0x18:
                        instance.MaxCapacity = (long) ProtocolParser.ReadUInt64(stream);
                        break;

                    default:
                    {
                        // An unmatched tag is re-read as a complete key from this first byte plus
                        // any continuation bytes, and SkipKey then moves past the value according
                        // to its wire type. A known field number sent with another wire type, such
                        // as 0x1A for field 3, also lands here and is skipped.
                        Key key = ProtocolParser.ReadKey((byte) num, stream);
                        // Protobuf never assigns field number 0, so seeing it means the reader has
                        // lost step with the data.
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

        public static BaseDefenseCapacity DeserializeLengthDelimited(Stream stream, BaseDefenseCapacity instance)
        {
            // The prefix is read before the end offset is computed, so the offset covers only the
            // message body.
            long num = ProtocolParser.ReadUInt32(stream);
            num += stream.Position;
            while (true)
            {
                if (stream.Position < num)
                {
                    int num2 = stream.ReadByte();
                    if (num2 == -1)
                    {
                        // Running out of data inside the declared length is an error here. The
                        // unbounded Deserialize instead treats end of stream as a normal finish.
                        throw new EndOfStreamException();
                    }
                    switch (num2)
                    {
                        case 8:
                            instance.Id = (long) ProtocolParser.ReadUInt64(stream);
                            break;

                        case 0x10:
                            instance.OccupiedCapacity = (long) ProtocolParser.ReadUInt64(stream);
                            break;

                        case 0x18:
                            instance.MaxCapacity = (long) ProtocolParser.ReadUInt64(stream);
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
                // An equal position means the last field ended exactly on the boundary. A position
                // beyond it means a value overran the declared length.
                if (stream.Position != num)
                {
                    throw new ProtocolBufferException("Read past max limit");
                }
                return instance;
            }
        }

        public static BaseDefenseCapacity DeserializeLength(Stream stream, int length, BaseDefenseCapacity instance)
        {
            // The caller supplies the body length directly. The end offset is absolute within the
            // stream, so the position must already be at the first tag. With a length of 0,
            // nothing is read.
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
                            instance.Id = (long) ProtocolParser.ReadUInt64(stream);
                            break;

                        case 0x10:
                            instance.OccupiedCapacity = (long) ProtocolParser.ReadUInt64(stream);
                            break;

                        case 0x18:
                            instance.MaxCapacity = (long) ProtocolParser.ReadUInt64(stream);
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
        /// All three fields are written each time, including zeros. Example: Id 300,
        /// OccupiedCapacity 0 and MaxCapacity 1 encode as 08 AC 02 10 00 18 01. The 300 splits into
        /// its low seven bits 0x2C with the continuation bit set (0xAC), followed by 0x02.
        /// </summary>
        public static void Serialize(Stream stream, BaseDefenseCapacity instance)
        {
            MemoryStream ms = ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong) instance.Id);
            stream.WriteByte(0x10);
            ProtocolParser.WriteUInt64(stream, (ulong) instance.OccupiedCapacity);
            stream.WriteByte(0x18);
            ProtocolParser.WriteUInt64(stream, (ulong) instance.MaxCapacity);
            ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(BaseDefenseCapacity instance)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Serialize(stream, instance);
                return stream.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, BaseDefenseCapacity instance)
        {
            // Serializing into a separate array first makes the byte count known before anything
            // is written to the target stream.
            byte[] buffer = SerializeToBytes(instance);
            // For the seven-byte example above, the prefix is 07, so eight bytes reach the stream.
            ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
