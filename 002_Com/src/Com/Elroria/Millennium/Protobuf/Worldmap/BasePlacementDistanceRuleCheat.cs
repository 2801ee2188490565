/*
 * Reads and writes a message of three int fields as protobuf varints, as fields 1 to 3 in that
 * order. Decoding has three stream entry points: read to end of stream, read a varint length
 * prefix and then the body, or read a body whose length the caller passes. The byte-array and
 * ToObject forms use the first of these. Encoding emits all three fields, and the length-delimited
 * writer produces what the length-delimited reader consumes. The values are stored as decoded,
 * with no range check between DistanceMin and DistanceMax.
 */
namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    using SilentOrbit.ProtocolBuffers;
    using System;
    using System.IO;

    [Serializable]
    public class BasePlacementDistanceRuleCheat : IProtoBuf
    {
        /// <summary>
        /// Stored as int but read through a 64-bit varint reader. The (int) cast keeps only the low
        /// 32 bits, so a larger value on the wire wraps instead of failing.
        /// </summary>
        public int ObjectWodId;
        public int DistanceMin;
        public int DistanceMax;

        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        public static BasePlacementDistanceRuleCheat Deserialize(Stream stream)
        {
            BasePlacementDistanceRuleCheat instance = new BasePlacementDistanceRuleCheat();
            Deserialize(stream, instance);
            return instance;
        }

        public static BasePlacementDistanceRuleCheat DeserializeLengthDelimited(Stream stream)
        {
            BasePlacementDistanceRuleCheat instance = new BasePlacementDistanceRuleCheat();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static BasePlacementDistanceRuleCheat DeserializeLength(Stream stream, int length)
        {
            BasePlacementDistanceRuleCheat instance = new BasePlacementDistanceRuleCheat();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// Starts from a fresh instance, so fields absent from the buffer stay at 0.
        /// </summary>
        public static BasePlacementDistanceRuleCheat Deserialize(byte[] buffer)
        {
            BasePlacementDistanceRuleCheat instance = new BasePlacementDistanceRuleCheat();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                Deserialize(stream, instance);
            }
            return instance;
        }

        public static BasePlacementDistanceRuleCheat Deserialize(byte[] buffer, BasePlacementDistanceRuleCheat instance)
        {
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                Deserialize(stream, instance);
            }
            return instance;
        }

        /// <summary>
        /// Because the only normal exit is end of stream, any further data after this message in
        /// the stream would be read as more fields.
        /// </summary>
        public static BasePlacementDistanceRuleCheat Deserialize(Stream stream, BasePlacementDistanceRuleCheat instance)
        {
            while (true)
            {
                int num = stream.ReadByte();
                switch (num)
                {
                    case -1:
                        return instance;

                    case 8:
                        instance.ObjectWodId = (int) ProtocolParser.ReadUInt64(stream);
                        break;

                    case 0x10:
                        instance.DistanceMin = (int) ProtocolParser.ReadUInt64(stream);
                        break;

                    case 0x18:
                        instance.DistanceMax = (int) ProtocolParser.ReadUInt64(stream);
                        break;

                    default:
                    {
                        // Tags not matched above fall through to a generic key read. Keys for
                        // field numbers 16 and up span several bytes and always arrive here.
                        Key key = ProtocolParser.ReadKey((byte) num, stream);
                        // Field 0 is rejected because protobuf never assigns it, which usually
                        // means the reader is out of step with the data.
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

        public static BasePlacementDistanceRuleCheat DeserializeLengthDelimited(Stream stream, BasePlacementDistanceRuleCheat instance)
        {
            // Example: a prefix of 6, after which the stream stands at position 10, gives an end
            // offset of 16. The loop reads tags while the position is below 16.
            long num = ProtocolParser.ReadUInt32(stream);
            num += stream.Position;
            while (true)
            {
                if (stream.Position < num)
                {
                    int num2 = stream.ReadByte();
                    if (num2 == -1)
                    {
                        // Running out of bytes inside the declared length throws instead of
                        // returning a partial message.
                        throw new EndOfStreamException();
                    }
                    switch (num2)
                    {
                        case 8:
                            instance.ObjectWodId = (int) ProtocolParser.ReadUInt64(stream);
                            break;

                        case 0x10:
                            instance.DistanceMin = (int) ProtocolParser.ReadUInt64(stream);
                            break;

                        case 0x18:
                            instance.DistanceMax = (int) ProtocolParser.ReadUInt64(stream);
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
                // In the example, if the final value ran past offset 16, the position would exceed
                // it and this throws.
                if (stream.Position != num)
                {
                    throw new ProtocolBufferException("Read past max limit");
                }
                return instance;
            }
        }

        public static BasePlacementDistanceRuleCheat DeserializeLength(Stream stream, int length, BasePlacementDistanceRuleCheat instance)
        {
            // Position plus length gives the absolute end. With a length of 0, the loop body never
            // runs and the instance comes back untouched.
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
                            instance.ObjectWodId = (int) ProtocolParser.ReadUInt64(stream);
                            break;

                        case 0x10:
                            instance.DistanceMin = (int) ProtocolParser.ReadUInt64(stream);
                            break;

                        case 0x18:
                            instance.DistanceMax = (int) ProtocolParser.ReadUInt64(stream);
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
        /// Emits fields 1, 2 and 3 in order, each with a one-byte tag. Example: ObjectWodId 7,
        /// DistanceMin 2 and DistanceMax 10 produce 08 07 10 02 18 0A. A negative int is
        /// sign-extended by the ulong cast and takes ten bytes.
        /// </summary>
        public static void Serialize(Stream stream, BasePlacementDistanceRuleCheat instance)
        {
            MemoryStream ms = ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong) instance.ObjectWodId);
            stream.WriteByte(0x10);
            ProtocolParser.WriteUInt64(stream, (ulong) instance.DistanceMin);
            stream.WriteByte(0x18);
            ProtocolParser.WriteUInt64(stream, (ulong) instance.DistanceMax);
            ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(BasePlacementDistanceRuleCheat instance)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Serialize(stream, instance);
                // ToArray runs before the using block ends and disposes the stream.
                return stream.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, BasePlacementDistanceRuleCheat instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            // The six-byte body from the example gets the prefix 06, written before the body so a
            // reader knows where the message stops.
            ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
