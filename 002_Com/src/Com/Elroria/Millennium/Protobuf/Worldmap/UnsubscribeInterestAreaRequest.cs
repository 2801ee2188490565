/*
 * Represents a request with no fields of its own and converts it to and from the protocol buffer
 * wire format. Deserialize(stream, instance) reads to the end of the stream and DeserializeLength
 * reads up to a byte limit. Both decode each key only to skip its value, so no input changes the
 * instance. Serialize writes nothing, so ToBytes and SerializeToBytes return an empty array and
 * SerializeLengthDelimited writes only the length prefix.
 */
using System;


namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    [global::System.Serializable]
    public class UnsubscribeInterestAreaRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        public UnsubscribeInterestAreaRequest() {}

        /// <summary>
        /// Any data in buffer is read and discarded, and the same object is returned.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return UnsubscribeInterestAreaRequest.Deserialize(
                buffer,
                this);
        }

        public static UnsubscribeInterestAreaRequest Deserialize(global::System.IO.Stream stream)
        {
            var instance = new UnsubscribeInterestAreaRequest();
            UnsubscribeInterestAreaRequest.Deserialize(
                stream,
                instance);
            return instance;
        }

        public static UnsubscribeInterestAreaRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            var instance = new UnsubscribeInterestAreaRequest();
            UnsubscribeInterestAreaRequest.DeserializeLengthDelimited(stream, instance);

            return instance;
        }

        public static UnsubscribeInterestAreaRequest DeserializeLength(global::System.IO.Stream stream, int length)
        {
            var instance = new UnsubscribeInterestAreaRequest();
            UnsubscribeInterestAreaRequest.DeserializeLength(stream, length, instance);

            return instance;
        }

        /// <summary>
        /// An empty buffer is valid input and yields a new instance.
        /// </summary>
        public static UnsubscribeInterestAreaRequest Deserialize(byte[] buffer)
        {
            var instance = new UnsubscribeInterestAreaRequest();
            using(var ms = new global::System.IO.MemoryStream(buffer))
                UnsubscribeInterestAreaRequest.Deserialize(
                    ms,
                    instance);
            return instance;
        }

        public static UnsubscribeInterestAreaRequest Deserialize(byte[] buffer, UnsubscribeInterestAreaRequest instance)
        {
            using(var ms = new global::System.IO.MemoryStream(buffer))
                UnsubscribeInterestAreaRequest.Deserialize(
                    ms,
                    instance);
            return instance;
        }

        public static UnsubscribeInterestAreaRequest Deserialize(global::System.IO.Stream stream, UnsubscribeInterestAreaRequest instance)
        {
            while (true)
            {
                // The loop ends only at end of stream, so all remaining input is consumed.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                // With no fields declared, every key falls to default. It is decoded in full from
                // its first byte, a field number of 0 throws, and otherwise the value is skipped
                // by wire type. For example, the bytes 8, 1 (field 1, value 1) are skipped and
                // nothing is set.
                switch (keyByte)
                {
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

        public static UnsubscribeInterestAreaRequest DeserializeLengthDelimited(global::System.IO.Stream stream, UnsubscribeInterestAreaRequest instance)
        {
            // Reads the varint length, which is 0 for anything this class writes, and lets
            // DeserializeLength consume that many bytes.
            long length = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            return UnsubscribeInterestAreaRequest.DeserializeLength(stream, (int)length, instance);
        }

        public static UnsubscribeInterestAreaRequest DeserializeLength(global::System.IO.Stream stream, int length, UnsubscribeInterestAreaRequest instance)
        {
            // The stream must report Position. With length 0 the limit equals the current
            // position, so the loop exits at once without reading.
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
                // A stream that ends before the limit raises EndOfStreamException rather than
                // returning a partial result.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                switch (keyByte)
                {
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
            return UnsubscribeInterestAreaRequest.SerializeToBytes(this);
        }

        /// <summary>
        /// Writes no bytes to stream; the scratch stream it takes from the shared stack is pushed
        /// straight back.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, UnsubscribeInterestAreaRequest instance)
        {
            var msTinySerialize = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msTinySerialize);
        }

        public static byte[] SerializeToBytes(UnsubscribeInterestAreaRequest instance)
        {
            using(var ms = new System.IO.MemoryStream())
            {
                UnsubscribeInterestAreaRequest.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// The serialized body is always empty, so this writes the single byte 0 as the length
        /// prefix, which DeserializeLengthDelimited reads back as an empty record.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, UnsubscribeInterestAreaRequest instance)
        {
            byte[] buffer = UnsubscribeInterestAreaRequest.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
    
}
