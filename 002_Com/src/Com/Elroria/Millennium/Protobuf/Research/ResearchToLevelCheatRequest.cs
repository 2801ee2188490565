/*
 * Reads and writes a three-field protocol-buffer message carrying a base id, a characteristic id
 * and a level, all as varints, using the SilentOrbit ProtocolBuffers parser. The Deserialize
 * overloads end in three loops that stop at end of stream, at a varint length prefix, or at a
 * length the caller gives; each loop assigns every recognised field and skips unknown ones.
 * Serialize writes all three fields on every call, so the encoded form never leaves out a zero
 * value.
 */
namespace Com.Elroria.Millennium.Protobuf.Research
{
    [global::System.Serializable]
    public class ResearchToLevelCheatRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        public ResearchToLevelCheatRequest()
        {
        }
        
        /// <summary>
        /// Overwrites this object's fields with those found in the buffer and returns this; fields
        /// absent from the buffer keep their current values.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return ResearchToLevelCheatRequest.Deserialize(buffer, this);
        }
        
        /// <summary>
        /// Reads until the stream ends, so the message must be the last thing in the stream.
        /// </summary>
        public static ResearchToLevelCheatRequest Deserialize(global::System.IO.Stream stream)
        {
            ResearchToLevelCheatRequest instance = new ResearchToLevelCheatRequest();
            ResearchToLevelCheatRequest.Deserialize(stream, instance);
            return instance;
        }
        
        /// <summary>
        /// Reads a varint byte count first, matching what SerializeLengthDelimited writes.
        /// </summary>
        public static ResearchToLevelCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            ResearchToLevelCheatRequest instance = new ResearchToLevelCheatRequest();
            ResearchToLevelCheatRequest.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        /// <summary>
        /// The caller supplies the message size, so no prefix is read.
        /// </summary>
        public static ResearchToLevelCheatRequest DeserializeLength(global::System.IO.Stream stream, int length)
        {
            ResearchToLevelCheatRequest instance = new ResearchToLevelCheatRequest();
            ResearchToLevelCheatRequest.DeserializeLength(stream, length, instance);
            return instance;
        }
        
        public static ResearchToLevelCheatRequest Deserialize(byte[] buffer)
        {
            ResearchToLevelCheatRequest instance = new ResearchToLevelCheatRequest();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                ResearchToLevelCheatRequest.Deserialize(ms, instance);
            return instance;
        }
        
        public static ResearchToLevelCheatRequest Deserialize(byte[] buffer, ResearchToLevelCheatRequest instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                ResearchToLevelCheatRequest.Deserialize(ms, instance);
            return instance;
        }
        
        /// <summary>
        /// All three fields are varints with field numbers under 16, so each key is one byte: 8, 16
        /// and 24 are fields 1, 2 and 3 with wire type 0. If a field appears twice, the later value
        /// overwrites the earlier one.
        /// </summary>
        public static ResearchToLevelCheatRequest Deserialize(global::System.IO.Stream stream, ResearchToLevelCheatRequest instance)
        {
            while (true)
            {
                int num = stream.ReadByte();
                if ((int)num == -1)
                    break;
                switch (num)
                {
                    case 8:
                        instance.BaseId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        // The 64-bit value is truncated to int. A negative int that Serialize
                        // wrote as a sign-extended ten-byte varint therefore comes back unchanged;
                        // for example, -1 round-trips as -1.
                        instance.CharacteristicWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.Level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        // Other bytes start a multi-byte key or carry an unexpected wire type, and
                        // ReadKey decodes the full key.
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
                        switch (key.Field)
                        {
                            case 0:
                                // Field number 0 cannot occur in valid protobuf data, so the
                                // reader has lost its place.
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            default:
                                // Unknown fields are skipped according to their wire type and
                                // discarded.
                                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                }
            }
            return instance;
        }
        
        public static ResearchToLevelCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream, ResearchToLevelCheatRequest instance)
        {
            // The end offset is the prefix value plus the position just after the prefix; for
            // example, a prefix of 6 read ending at position 1 gives a limit of 7.
            long limit = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Reaching the limit exactly ends the message; going past it means a field's
                // encoding crossed the declared size, and that throws.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int num = stream.ReadByte();
                // Data that ends before the declared length is an error in the bounded loops,
                // whereas the unbounded overload treats end of stream as normal.
                if (num == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (num)
                {
                    case 8:
                        instance.BaseId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.CharacteristicWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.Level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
                        switch (key.Field)
                        {
                            case 0:
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            default:
                                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                }
            }
            return instance;
        }
        
        public static ResearchToLevelCheatRequest DeserializeLength(global::System.IO.Stream stream, int length, ResearchToLevelCheatRequest instance)
        {
            // The same bounded loop, with the end computed from the caller's length.
            long limit = stream.Position + (long)length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int num = stream.ReadByte();
                if (num == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (num)
                {
                    case 8:
                        instance.BaseId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.CharacteristicWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.Level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
                        switch (key.Field)
                        {
                            case 0:
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            default:
                                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                }
            }
            return instance;
        }
        
        public byte[] ToBytes()
        {
            return ResearchToLevelCheatRequest.SerializeToBytes(this);
        }
        
        public static void Serialize(global::System.IO.Stream stream, ResearchToLevelCheatRequest instance)
        {
            global::System.IO.MemoryStream ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // Fields are written in number order and zeros are not skipped; for example, BaseId 5,
            // CharacteristicWodId 2 and Level 10 encode as the six bytes 08 05 10 02 18 0A.
            stream.WriteByte(8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
            stream.WriteByte(16);
            // Casting an int to ulong sign-extends it, so a negative value takes ten bytes on the
            // wire.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.CharacteristicWodId);
            stream.WriteByte(24);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Level);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }

        /// <summary>
        /// Serializes into a fresh MemoryStream and returns a copy of its bytes.
        /// </summary>
        public static byte[] SerializeToBytes(ResearchToLevelCheatRequest instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
            {
                ResearchToLevelCheatRequest.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// Builds the full byte array first so its length can be written as the varint prefix that
        /// DeserializeLengthDelimited expects; the six-byte example above becomes 06 followed by
        /// those bytes.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, ResearchToLevelCheatRequest instance)
        {
            byte[] buffer = ResearchToLevelCheatRequest.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        
        /// <summary>
        /// Field 1, written as an unsigned varint of the long's bit pattern and read back by
        /// reinterpreting that value.
        /// </summary>
        public long BaseId;
        
        /// <summary>
        /// Field 2, sign-extended to 64 bits on write and truncated back to 32 bits on read.
        /// </summary>
        public int CharacteristicWodId;
        
        /// <summary>
        /// Field 3, encoded the same way as field 2.
        /// </summary>
        public int Level;
        
    }
    
}
