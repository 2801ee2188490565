/*
 * Reads and writes a protocol buffer message whose only known field is an optional embedded error
 * message, field 1 with the length-delimited wire type, which is tag byte 10. The deserialize
 * overloads end in one of three read loops: until the stream ends, up to a varint length prefix,
 * or up to a length given by the caller. Unknown fields are skipped, and a repeated field 1 merges
 * into the existing Error. Serialization writes the nested message into a pooled scratch stream
 * first, so its length can be written before its bytes.
 */
namespace Com.Elroria.Millennium.Protobuf.Account
{
    using System;
    using System.IO;
    using SilentOrbit.ProtocolBuffers;

    [Serializable]
    public class ChangeAccountPasswordResponse : IProtoBuf
    {
        /// <summary>
        /// Null means the field is absent; Serialize then writes nothing for it.
        /// </summary>
        public ErrorMessage Error;

        public IProtoBuf ToObject(byte[] buffer)
        {
            // Fills this existing instance rather than a new one, so fields already set are kept
            // unless the buffer overwrites or merges them.
            return Deserialize(buffer, this);
        }

        public static ChangeAccountPasswordResponse Deserialize(Stream stream)
        {
            ChangeAccountPasswordResponse instance = new ChangeAccountPasswordResponse();
            Deserialize(stream, instance);
            return instance;
        }

        public static ChangeAccountPasswordResponse DeserializeLengthDelimited(Stream stream)
        {
            ChangeAccountPasswordResponse instance = new ChangeAccountPasswordResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static ChangeAccountPasswordResponse DeserializeLength(Stream stream, int length)
        {
            ChangeAccountPasswordResponse instance = new ChangeAccountPasswordResponse();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static ChangeAccountPasswordResponse Deserialize(byte[] buffer)
        {
            ChangeAccountPasswordResponse instance = new ChangeAccountPasswordResponse();
            // The buffer is read as a whole message with no length prefix, up to its last byte.
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                Deserialize(ms, instance);
            }
            return instance;
        }

        public static ChangeAccountPasswordResponse Deserialize(byte[] buffer, ChangeAccountPasswordResponse instance)
        {
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                Deserialize(ms, instance);
            }
            return instance;
        }

        public static ChangeAccountPasswordResponse Deserialize(Stream stream, ChangeAccountPasswordResponse instance)
        {
            while (true)
            {
                // Reaching the end of the stream here is the normal end of a message that has no
                // length prefix.
                int num = stream.ReadByte();
                if (num == -1)
                {
                    break;
                }
                if (num != 10)
                {
                    // Any tag other than 10 is decoded as a key; for field numbers above 15 this
                    // reads further varint bytes from the stream.
                    Key key = ProtocolParser.ReadKey((byte) num, stream);
                    uint field = key.Field;
                    if (field == 0)
                    {
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    }
                    // Skips the value according to its wire type, so fields unknown to this class
                    // are ignored.
                    ProtocolParser.SkipKey(stream, key);
                    continue;
                }
                // The first occurrence creates the error; later occurrences merge into it instead
                // of replacing it.
                if (instance.Error == null)
                {
                    instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                    continue;
                }
                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            }
            return instance;
        }

        public static ChangeAccountPasswordResponse DeserializeLengthDelimited(Stream stream, ChangeAccountPasswordResponse instance)
        {
            // Turns the varint prefix into an absolute end position: a prefix of 5 read when the
            // position becomes 3 gives an end of 8. The stream must report Position.
            long positionInStream = (long) ProtocolParser.ReadUInt32(stream);
            positionInStream += stream.Position;
            while (true)
            {
                if (stream.Position >= positionInStream)
                {
                    // Being past the end means a field ran over the declared boundary, which is
                    // rejected.
                    if (stream.Position != positionInStream)
                    {
                        throw new ProtocolBufferException("Read past max limit");
                    }
                    break;
                }
                int num2 = stream.ReadByte();
                if (num2 == -1)
                {
                    // Unlike the unprefixed reader, running out of data before the declared end is
                    // an error.
                    throw new EndOfStreamException();
                }
                if (num2 != 10)
                {
                    Key key = ProtocolParser.ReadKey((byte) num2, stream);
                    uint field = key.Field;
                    if (field == 0)
                    {
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    }
                    ProtocolParser.SkipKey(stream, key);
                    continue;
                }
                if (instance.Error == null)
                {
                    instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                    continue;
                }
                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            }
            return instance;
        }

        public static ChangeAccountPasswordResponse DeserializeLength(Stream stream, int length, ChangeAccountPasswordResponse instance)
        {
            // Same bounded loop as the length-delimited reader, but the caller supplies the length
            // and no prefix is read.
            long positionInStream = stream.Position + length;
            while (true)
            {
                if (stream.Position >= positionInStream)
                {
                    if (stream.Position != positionInStream)
                    {
                        throw new ProtocolBufferException("Read past max limit");
                    }
                    break;
                }
                int num2 = stream.ReadByte();
                if (num2 == -1)
                {
                    throw new EndOfStreamException();
                }
                if (num2 != 10)
                {
                    Key key = ProtocolParser.ReadKey((byte) num2, stream);
                    uint field = key.Field;
                    if (field == 0)
                    {
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    }
                    ProtocolParser.SkipKey(stream, key);
                    continue;
                }
                if (instance.Error == null)
                {
                    instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                    continue;
                }
                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            }
            return instance;
        }

        public byte[] ToBytes()
        {
            return SerializeToBytes(this);
        }

        public static void Serialize(Stream stream, ChangeAccountPasswordResponse instance)
        {
            // The scratch stream is taken from a shared pool and pushed back below, including when
            // Error is null.
            MemoryStream stream2 = ProtocolParser.Stack.Pop();
            if (instance.Error != null)
            {
                stream.WriteByte(10);
                // Clears any bytes left from the scratch stream's earlier use.
                stream2.SetLength(0L);
                ErrorMessage.Serialize(stream2, instance.Error);
                // The nested message is measured before anything is written to the output. A
                // 3-byte error gives 10, then 3, then the three bytes.
                uint num = (uint) stream2.Length;
                ProtocolParser.WriteUInt32(stream, num);
                stream2.WriteTo(stream);
            }
            ProtocolParser.Stack.Push(stream2);
        }

        public static byte[] SerializeToBytes(ChangeAccountPasswordResponse instance)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Serialize(stream, instance);
                // ToArray returns only the written bytes, so an instance with a null Error gives
                // an empty array.
                return stream.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, ChangeAccountPasswordResponse instance)
        {
            // Serializes the whole body first to learn its length. An empty instance is written as
            // a single zero byte.
            byte[] buffer = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
