/*
 * Carries one integer, RichnessWodId, and converts it to and from the protocol buffer wire format
 * as field 1, a varint. Deserialize(stream, instance) reads to the end of its stream, while
 * DeserializeLength reads only up to a byte limit. The overloads taking a buffer or no instance
 * wrap one of these two. Serialize writes the field, and ToBytes, SerializeToBytes and
 * SerializeLengthDelimited build on it.
 */
using System;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    [global::System.Serializable]
    public class UnrevealedVeinData : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1. It is written as (ulong) of the int, so negatives take ten varint bytes and
        /// come back intact through the (int) cast.
        /// </summary>
        public int RichnessWodId;

        public UnrevealedVeinData() {}

        /// <summary>
        /// Decodes into this existing object, so a buffer without field 1 leaves RichnessWodId
        /// unchanged.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return UnrevealedVeinData.Deserialize(
                buffer,
                this);
        }

        public static UnrevealedVeinData Deserialize(global::System.IO.Stream stream)
        {
            var instance = new UnrevealedVeinData();
            UnrevealedVeinData.Deserialize(
                stream,
                instance);
            return instance;
        }

        public static UnrevealedVeinData DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            var instance = new UnrevealedVeinData();
            UnrevealedVeinData.DeserializeLengthDelimited(stream, instance);

            return instance;
        }

        public static UnrevealedVeinData DeserializeLength(global::System.IO.Stream stream, int length)
        {
            var instance = new UnrevealedVeinData();
            UnrevealedVeinData.DeserializeLength(stream, length, instance);

            return instance;
        }

        public static UnrevealedVeinData Deserialize(byte[] buffer)
        {
            var instance = new UnrevealedVeinData();
            using(var ms = new global::System.IO.MemoryStream(buffer))
                UnrevealedVeinData.Deserialize(
                    ms,
                    instance);
            return instance;
        }

        public static UnrevealedVeinData Deserialize(byte[] buffer, UnrevealedVeinData instance)
        {
            using(var ms = new global::System.IO.MemoryStream(buffer))
                UnrevealedVeinData.Deserialize(
                    ms,
                    instance);
            return instance;
        }

        /// <summary>
        /// Consumes every byte until ReadByte returns -1. Repeated occurrences of field 1 overwrite
        /// one another, so the last one wins.
        /// </summary>
        public static UnrevealedVeinData Deserialize(global::System.IO.Stream stream, UnrevealedVeinData instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                switch (keyByte)
                {
                    // Key byte 8 means field 1, wire type varint. Field 1 arriving with a
                    // different wire type is not matched here and is skipped by default.
                    case 8:
                        instance.RichnessWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        // Decodes the full key from the first byte plus any further key bytes,
                        // throws on field number 0, and otherwise skips the value according to its
                        // wire type.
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

        public static UnrevealedVeinData DeserializeLengthDelimited(global::System.IO.Stream stream, UnrevealedVeinData instance)
        {
            // The varint prefix gives the record's byte count, and DeserializeLength then reads
            // exactly that span.
            long length = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            return UnrevealedVeinData.DeserializeLength(stream, (int)length, instance);
        }

        public static UnrevealedVeinData DeserializeLength(global::System.IO.Stream stream, int length, UnrevealedVeinData instance)
        {
            // Needs a stream with a usable Position. For value 300 the body is 8, 172, 2, three
            // bytes; starting at Position 0 the limit is 3 and the loop stops there.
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
                // A stream that ends before the limit raises EndOfStreamException instead of
                // returning a partial record.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                        instance.RichnessWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
            return UnrevealedVeinData.SerializeToBytes(this);
        }

        public static void Serialize(global::System.IO.Stream stream, UnrevealedVeinData instance)
        {
            var msTinySerialize = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // Always writes key 8 and the varint, even for zero. Value 300 is written as 8, 172,
            // 2, because 300 splits into the 7-bit groups 44 (with the continue bit, 172) and 2.
            stream.WriteByte(8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.RichnessWodId);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msTinySerialize);
        }

        public static byte[] SerializeToBytes(UnrevealedVeinData instance)
        {
            using(var ms = new System.IO.MemoryStream())
            {
                UnrevealedVeinData.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Builds the body as an array to learn its length, then writes the varint length followed
        /// by the body. Value 300 gives 3, 8, 172, 2.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, UnrevealedVeinData instance)
        {
            byte[] buffer = UnrevealedVeinData.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
    
}
