/*
 * Serializes and parses a message holding an int in field 1, carried as a varint, and a double in
 * field 2, carried as eight fixed bytes. The parsing overloads funnel into three loops that share
 * one tag switch and differ only in how they stop: at end of stream, at a length read from a
 * varint prefix, or at a caller-given length. Serialize writes both fields unconditionally.
 * SerializeToBytes and SerializeLengthDelimited build on it, and the latter produces exactly what
 * DeserializeLengthDelimited reads.
 */
namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    using SilentOrbit.ProtocolBuffers;
    using System;
    using System.IO;

    [Serializable]
    public class BasePlacementParameterCheat : IProtoBuf
    {
        public int Distance;
        /// <summary>
        /// Nothing limits this field to any range. Whatever double is stored is written and read
        /// back as its eight raw bytes.
        /// </summary>
        public double Probability;

        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            // Decodes into this object and returns it. Fields not present in the buffer keep their
            // current values.
            return Deserialize(buffer, this);
        }

        public static BasePlacementParameterCheat Deserialize(Stream stream)
        {
            BasePlacementParameterCheat instance = new BasePlacementParameterCheat();
            Deserialize(stream, instance);
            return instance;
        }

        public static BasePlacementParameterCheat DeserializeLengthDelimited(Stream stream)
        {
            BasePlacementParameterCheat instance = new BasePlacementParameterCheat();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static BasePlacementParameterCheat DeserializeLength(Stream stream, int length)
        {
            BasePlacementParameterCheat instance = new BasePlacementParameterCheat();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static BasePlacementParameterCheat Deserialize(byte[] buffer)
        {
            BasePlacementParameterCheat instance = new BasePlacementParameterCheat();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                Deserialize(stream, instance);
            }
            return instance;
        }

        public static BasePlacementParameterCheat Deserialize(byte[] buffer, BasePlacementParameterCheat instance)
        {
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                Deserialize(stream, instance);
            }
            return instance;
        }

        public static BasePlacementParameterCheat Deserialize(Stream stream, BasePlacementParameterCheat instance)
        {
            // The BinaryReader is used only for the fixed-width double. Varints and keys go
            // through ProtocolParser on the same stream, so both read from one shared position.
            BinaryReader br = new BinaryReader(stream);
            while (true)
            {
                int num = stream.ReadByte();
                switch (num)
                {
                    case -1:
                        return instance;

                    case 8:
                        instance.Distance = (int) ProtocolParser.ReadUInt64(stream);
                        break;

                    // 0x11 is (2 << 3) | 1, which is field 2 with wire type 1 (64-bit). A double
                    // sent with any other wire type goes to the default branch and is skipped.
                    case 0x11:
                        instance.Probability = br.ReadDouble();
                        break;

                    default:
                    {
                        // A key for a field number of 16 or more starts with a byte that matches
                        // no case, so it is completed here before its value is skipped.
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

        public static BasePlacementParameterCheat DeserializeLengthDelimited(Stream stream, BasePlacementParameterCheat instance)
        {
            BinaryReader br = new BinaryReader(stream);
            // The varint prefix counts body bytes only. The position after reading it, plus that
            // count, is where the message must end.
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
                            instance.Distance = (int) ProtocolParser.ReadUInt64(stream);
                            break;

                        case 0x11:
                            instance.Probability = br.ReadDouble();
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
                // A position past the end offset means a field, such as the eight-byte double,
                // straddled the boundary. This is reported as an error rather than ignored.
                if (stream.Position != num)
                {
                    throw new ProtocolBufferException("Read past max limit");
                }
                return instance;
            }
        }

        public static BasePlacementParameterCheat DeserializeLength(Stream stream, int length, BasePlacementParameterCheat instance)
        {
            BinaryReader br = new BinaryReader(stream);
            // The same bounded loop, with the body length supplied by the caller instead of read
            // from the stream.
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
                            instance.Distance = (int) ProtocolParser.ReadUInt64(stream);
                            break;

                        case 0x11:
                            instance.Probability = br.ReadDouble();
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

        public static void Serialize(Stream stream, BasePlacementParameterCheat instance)
        {
            // BinaryWriter writes the double as eight little-endian bytes, matching protobuf
            // fixed64. Varints go straight to the stream through ProtocolParser.
            BinaryWriter bw = new BinaryWriter(stream);
            MemoryStream ms = ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            // Example: Distance 3 and Probability 0.25 give 08 03 11 followed by the eight bytes
            // of 0.25, eleven bytes in all.
            ProtocolParser.WriteUInt64(stream, (ulong) instance.Distance);
            stream.WriteByte(0x11);
            bw.Write(instance.Probability);
            ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(BasePlacementParameterCheat instance)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Serialize(stream, instance);
                return stream.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, BasePlacementParameterCheat instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            // For the eleven-byte example, the prefix is 0x0B. Lengths of 128 or more need a
            // multi-byte varint prefix.
            ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
