/*
 * Carries a single integer, LevelAndQualityWodId, and converts it to and from the protocol buffer
 * wire format as field 1, a varint. Deserialize(stream, instance) runs to the end of the stream,
 * while DeserializeLength stops at a byte limit so the record can be embedded or framed. The
 * buffer and new-instance overloads wrap one of these two. Writing goes through Serialize, on
 * which ToBytes, SerializeToBytes and SerializeLengthDelimited build.
 */
using System;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    [global::System.Serializable]
    public class UnrevealedTreasureData : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1. A negative value is sign-extended when written and becomes a ten-byte varint,
        /// and the (int) cast on read restores it.
        /// </summary>
        public int LevelAndQualityWodId;

        public UnrevealedTreasureData() {}

        /// <summary>
        /// Overwrites only the fields present in buffer, on this object itself; all other fields
        /// keep their values.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return UnrevealedTreasureData.Deserialize(
                buffer,
                this);
        }

        public static UnrevealedTreasureData Deserialize(global::System.IO.Stream stream)
        {
            var instance = new UnrevealedTreasureData();
            UnrevealedTreasureData.Deserialize(
                stream,
                instance);
            return instance;
        }

        public static UnrevealedTreasureData DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            var instance = new UnrevealedTreasureData();
            UnrevealedTreasureData.DeserializeLengthDelimited(stream, instance);

            return instance;
        }

        public static UnrevealedTreasureData DeserializeLength(global::System.IO.Stream stream, int length)
        {
            var instance = new UnrevealedTreasureData();
            UnrevealedTreasureData.DeserializeLength(stream, length, instance);

            return instance;
        }

        public static UnrevealedTreasureData Deserialize(byte[] buffer)
        {
            var instance = new UnrevealedTreasureData();
            using(var ms = new global::System.IO.MemoryStream(buffer))
                UnrevealedTreasureData.Deserialize(
                    ms,
                    instance);
            return instance;
        }

        public static UnrevealedTreasureData Deserialize(byte[] buffer, UnrevealedTreasureData instance)
        {
            using(var ms = new global::System.IO.MemoryStream(buffer))
                UnrevealedTreasureData.Deserialize(
                    ms,
                    instance);
            return instance;
        }

        /// <summary>
        /// Reads until the stream ends, and a repeated field 1 leaves its last value.
        /// </summary>
        public static UnrevealedTreasureData Deserialize(global::System.IO.Stream stream, UnrevealedTreasureData instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                switch (keyByte)
                {
                    // Key byte 8 is field 1 with wire type 0 (1 << 3 | 0). The same field number
                    // with any other wire type goes to default and is skipped.
                    case 8:
                        instance.LevelAndQualityWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        // Unknown keys are decoded in full, starting from the byte already
                        // consumed, and their value is skipped. Field 0 is rejected as corrupt
                        // input.
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            
            return instance;
        }

        public static UnrevealedTreasureData DeserializeLengthDelimited(global::System.IO.Stream stream, UnrevealedTreasureData instance)
        {
            // Reads the varint length prefix that SerializeLengthDelimited writes, then parses
            // exactly that many bytes.
            long length = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            return UnrevealedTreasureData.DeserializeLength(stream, (int)length, instance);
        }

        public static UnrevealedTreasureData DeserializeLength(global::System.IO.Stream stream, int length, UnrevealedTreasureData instance)
        {
            // The stream must support Position. With Position 20 and length 2 the limit is 22: key
            // 8 plus a one-byte value ends at 22 and the loop stops, but a value running to 23
            // throws "Read past max limit".
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // Ending before the limit means the input was cut short.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                        instance.LevelAndQualityWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            
            return instance;
        }
        public byte[] ToBytes()
        {
            return UnrevealedTreasureData.SerializeToBytes(this);
        }

        public static void Serialize(global::System.IO.Stream stream, UnrevealedTreasureData instance)
        {
            var msTinySerialize = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // Field 1 is written even when it is zero, so the output is never empty. A value of 5
            // gives the two bytes 8, 5.
            stream.WriteByte(8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.LevelAndQualityWodId);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msTinySerialize);
        }

        public static byte[] SerializeToBytes(UnrevealedTreasureData instance)
        {
            using(var ms = new System.IO.MemoryStream())
            {
                UnrevealedTreasureData.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Serializes to an array first so the varint length can be written ahead of the bytes.
        /// With value 5 the output is 2, 8, 5.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, UnrevealedTreasureData instance)
        {
            byte[] buffer = UnrevealedTreasureData.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
    
}
