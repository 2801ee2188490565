/*
 * Encodes and decodes a message with one 64-bit base id in the protocol buffers wire format. Each
 * Deserialize overload either makes a new instance or fills one it is given. It then runs one of
 * three reading loops: one reads to the end of the stream, one first reads a varint length prefix,
 * and one takes the length from the caller. Serialize writes the single field, SerializeToBytes
 * runs it into a MemoryStream, and SerializeLengthDelimited puts the byte length in front of that
 * array.
 */
namespace Com.Elroria.Millennium.Protobuf.Base
{
    [System.Serializable]
    public class HidePlayerBaseCheatRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
    
        /// <summary>
        /// Sent as key byte 8 and then a varint of the value cast to UInt64. A negative id such as
        /// -1 therefore takes ten bytes on the wire, and the Int64 cast on reading turns it back
        /// into -1.
        /// </summary>
        public long BaseId;
    
        /// <summary>
        /// Fills this object in place rather than making a new one, so a field missing from the
        /// buffer keeps whatever value it held before.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }
    
        public static HidePlayerBaseCheatRequest Deserialize(System.IO.Stream stream)
        {
            HidePlayerBaseCheatRequest instance = new HidePlayerBaseCheatRequest();
            Deserialize(stream, instance);
            return instance;
        }
    
        public static HidePlayerBaseCheatRequest DeserializeLengthDelimited(System.IO.Stream stream)
        {
            HidePlayerBaseCheatRequest instance = new HidePlayerBaseCheatRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
    
        public static HidePlayerBaseCheatRequest DeserializeLength(System.IO.Stream stream, int length)
        {
            HidePlayerBaseCheatRequest instance = new HidePlayerBaseCheatRequest();
            DeserializeLength(stream, length, instance);
            return instance;
        }
    
        public static HidePlayerBaseCheatRequest Deserialize(byte[] buffer)
        {
            HidePlayerBaseCheatRequest instance = new HidePlayerBaseCheatRequest();
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
    
        public static HidePlayerBaseCheatRequest Deserialize(byte[] buffer, HidePlayerBaseCheatRequest instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
    
        /// <summary>
        /// Reads keys until ReadByte returns -1, so the message must run to the end of the stream.
        /// An empty stream is accepted and leaves BaseId unchanged. If field 1 appears twice, the
        /// last value wins.
        /// </summary>
        public static HidePlayerBaseCheatRequest Deserialize(System.IO.Stream stream, HidePlayerBaseCheatRequest instance)
        {
    
            while (true)
            {
                int i = stream.ReadByte();
                if (i == -1)
                    break;
    
                switch(i)
                {
                    // Byte 8 is the one-byte key for field 1 with varint wire type (1 << 3 | 0).
                    // For example, the bytes 8, 150, 1 set BaseId to 150.
                    case 8:
                        instance.BaseId = (System.Int64)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        // Any other byte starts a key this loop does not match directly, including
                        // keys longer than one byte, so ReadKey finishes decoding it from the byte
                        // already read. Field number 0 is rejected as a corrupt stream. Other
                        // unknown fields are stepped over by SkipKey, so messages with extra
                        // fields still parse.
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
                        var field = key.Field;
                        if (field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }
    
        public static HidePlayerBaseCheatRequest DeserializeLengthDelimited(System.IO.Stream stream, HidePlayerBaseCheatRequest instance)
        {
            // The varint prefix gives the body length and is turned into an absolute end position.
            // For a prefix of 2 read from position 0, Position is then 1 and the limit is 3.
            long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Stopping exactly on the limit ends the message. Being past it means the last
                // value ran across the stated length, and that is thrown rather than accepted.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int i = stream.ReadByte();
                // Here, running out of bytes before the limit is an error, because the prefix
                // promised more data.
                if (i == -1)
                    throw new System.IO.EndOfStreamException();
    
                switch(i)
                {
                    case 8:
                        instance.BaseId = (System.Int64)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
                        var field = key.Field;
                        if (field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }
    
        public static HidePlayerBaseCheatRequest DeserializeLength(System.IO.Stream stream, int length, HidePlayerBaseCheatRequest instance)
        {
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int i = stream.ReadByte();
                if (i == -1)
                    throw new System.IO.EndOfStreamException();
    
                switch(i)
                {
                    case 8:
                        instance.BaseId = (System.Int64)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
                        var field = key.Field;
                        if (field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }
    
        public byte[] ToBytes()
        {
            return SerializeToBytes(this);
        }
    
        /// <summary>
        /// BaseId is written with no condition, so even a default instance gives two bytes, 8 then
        /// 0.
        /// </summary>
        public static void Serialize(System.IO.Stream stream, HidePlayerBaseCheatRequest instance)
        {
            var ms = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
    
            // Key 1
            stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((System.UInt64)instance.BaseId));
    
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }
    
        public static byte[] SerializeToBytes(HidePlayerBaseCheatRequest instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
    
        /// <summary>
        /// The body is built into an array first because its length must be written ahead of it.
        /// BaseId 5 gives the body 8, 5 and the output 2, 8, 5.
        /// </summary>
        public static void SerializeLengthDelimited(System.IO.Stream stream, HidePlayerBaseCheatRequest instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ((uint)buffer.Length));
            stream.Write(buffer, 0, buffer.Length);
        }
    
    }
    
}
