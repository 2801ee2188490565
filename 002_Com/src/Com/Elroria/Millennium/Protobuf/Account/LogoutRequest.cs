/*
 * Handles a message with no fields: every reader decodes and discards whatever keys appear, and
 * the writer produces no bytes. The three ways of reading (to end of stream, with a varint length
 * prefix, or with a caller-given length) behave as they do for the other messages here. Any
 * content a sender includes is read past without error. Writing it with a length prefix produces
 * just the single varint byte 0.
 */
using System.IO;
namespace Com.Elroria.Millennium.Protobuf.Account
{
    [global::System.Serializable]
    public class LogoutRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        public LogoutRequest()
        {
        }
        
        /// <summary>
        /// Reads from the buffer into this object. Since there are no fields, the object is
        /// unchanged and only the byte structure is checked.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return LogoutRequest.Deserialize(buffer, this);
        }
        
        /// <summary>
        /// Reads until the stream ends, so an empty stream yields a valid instance.
        /// </summary>
        public static LogoutRequest Deserialize(Stream stream)
        {
            LogoutRequest instance = new LogoutRequest();
            LogoutRequest.Deserialize(stream, instance);
            return instance;
        }

        public static LogoutRequest DeserializeLengthDelimited(Stream stream)
        {
            LogoutRequest instance = new LogoutRequest();
            LogoutRequest.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static LogoutRequest DeserializeLength(Stream stream, int length)
        {
            LogoutRequest instance = new LogoutRequest();
            LogoutRequest.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static LogoutRequest Deserialize(byte[] buffer)
        {
            LogoutRequest instance = new LogoutRequest();
            using (var ms = new MemoryStream(buffer))
                LogoutRequest.Deserialize(ms, instance);
            return instance;
        }

        public static LogoutRequest Deserialize(byte[] buffer, LogoutRequest instance)
        {
            using (var ms = new MemoryStream(buffer))
                LogoutRequest.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Every key is unknown here, so each one is decoded and skipped. An empty stream returns
        /// immediately.
        /// </summary>
        public static LogoutRequest Deserialize(Stream stream, LogoutRequest instance)
        {
            while(true)
            {
                int num = stream.ReadByte();
                if(num == -1)
                {
                    break;
                }

                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
                uint field = key.Field;
                // A key with field number 0 still throws, so malformed input is rejected even
                // though no fields are kept.
                if(field == 0u)
                {
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }

                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }

            return instance;
        }

        /// <summary>
        /// With a prefix of 0, the limit equals the current position and the loop ends before
        /// reading any byte.
        /// </summary>
        public static LogoutRequest DeserializeLengthDelimited(Stream stream, LogoutRequest instance)
        {
            long num = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            num += (long)stream.Position;
            while(true)
            {
                // Overshooting the limit while skipping unknown fields counts as an error, just as
                // it does in the messages with fields.
                if(stream.Position >= num)
                {
                    if(stream.Position == num)
                    {
                        break;
                    }

                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }

                int num2 = stream.ReadByte();
                if(num2 == -1)
                {
                    throw new System.IO.EndOfStreamException();
                }

                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num2, stream);
                uint field = key.Field;
                if(field == 0u)
                {
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }

                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }

            return instance;
        }

        public static LogoutRequest DeserializeLength(Stream stream, int length, LogoutRequest instance)
        {
            // The caller's length sets the limit. A length of 0 returns at once without touching
            // the stream.
            long num = stream.Position + (long)length;
            while(true)
            {
                if(stream.Position >= num)
                {
                    if(stream.Position == num)
                    {
                        break;
                    }

                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }

                int num2 = stream.ReadByte();
                if(num2 == -1)
                {
                    throw new System.IO.EndOfStreamException();
                }

                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num2, stream);
                uint field = key.Field;
                if(field == 0u)
                {
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }

                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }

            return instance;
        }

        public byte[] ToBytes()
        {
            return LogoutRequest.SerializeToBytes(this);
        }
        
        /// <summary>
        /// Nothing is written, so SerializeToBytes returns an empty array.
        /// </summary>
        public static void Serialize(Stream stream, LogoutRequest instance)
        {
            MemoryStream stack = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(stack);
        }
        public static byte[] SerializeToBytes(LogoutRequest instance)
        {
            using(var ms = new MemoryStream())
            {
                LogoutRequest.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// A zero-length body gives a one-byte output, the varint 0, which
        /// DeserializeLengthDelimited reads back as an empty message.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, LogoutRequest instance)
        {
            byte[] bytes = LogoutRequest.SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
