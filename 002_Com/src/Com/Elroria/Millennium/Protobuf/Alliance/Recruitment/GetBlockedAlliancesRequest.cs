/*
 * Reads and writes a protocol buffer message whose only field is a 64-bit alliance identifier,
 * stored as field 1. Every read goes through one of three loops that dispatch on the key byte: one
 * reads to the end of the stream, one to a length prefix, and one to a length the caller gives.
 * ToObject and the byte-array overloads wrap the buffer in a MemoryStream and reuse the stream
 * loop. Writing runs through Serialize, and SerializeToBytes and SerializeLengthDelimited add a
 * byte array or a varint length prefix around it.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment
{
    [global::System.Serializable]
    public class GetBlockedAlliancesRequest : pb::IProtoBuf
    {
        /// <summary>
        /// Sent on the wire as an unsigned varint. A negative value is cast to ulong on write and
        /// back to long on read, so it round-trips, but it takes ten bytes.
        /// </summary>
        public long AllianceId;

        /// <summary>
        /// Decodes into this same object rather than a new one, so a buffer without field 1 leaves
        /// the current AllianceId unchanged.
        /// </summary>
        public pb::IProtoBuf ToObject(byte[] buffer)
        {
            return GetBlockedAlliancesRequest.Deserialize(buffer, this);
        }
        
        #region Serialization code

        public static GetBlockedAlliancesRequest Deserialize(global::System.IO.Stream stream)
        {
            var instance = new GetBlockedAlliancesRequest();
            GetBlockedAlliancesRequest.Deserialize(stream, instance);
            return instance;
        }
        
        public static GetBlockedAlliancesRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            GetBlockedAlliancesRequest instance = new GetBlockedAlliancesRequest();
            GetBlockedAlliancesRequest.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        public static GetBlockedAlliancesRequest DeserializeLength(global::System.IO.Stream stream, int length)
        {
            GetBlockedAlliancesRequest instance = new GetBlockedAlliancesRequest();
            GetBlockedAlliancesRequest.DeserializeLength(stream, length, instance);
            return instance;
        }
        
        public static GetBlockedAlliancesRequest Deserialize(byte[] buffer)
        {
            var instance = new GetBlockedAlliancesRequest();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                GetBlockedAlliancesRequest.Deserialize(ms, instance);
            return instance;
        }
        
        public static GetBlockedAlliancesRequest Deserialize(byte[] buffer, GetBlockedAlliancesRequest instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                GetBlockedAlliancesRequest.Deserialize(ms, instance);
            return instance;
        }
        
        /// <summary>
        /// Reads until ReadByte reports end of stream, so the stream must hold exactly one message.
        /// If field 1 appears more than once, the last value wins.
        /// </summary>
        public static GetBlockedAlliancesRequest Deserialize(global::System.IO.Stream stream, GetBlockedAlliancesRequest instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    // Key byte 8 is field 1 with wire type 0 (varint), computed as (1 << 3) | 0.
                    // For AllianceId 300 the full encoding is 08 AC 02.
                    case 8:
                        instance.AllianceId = (long)pb::ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        // Any other key may span several bytes, so ReadKey continues from the byte
                        // already consumed. SkipKey then uses the key's wire type to step over the
                        // value, so unknown fields are passed over unread.
                        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        // Field number 0 is never valid in protocol buffers, so it signals a
                        // misaligned or corrupt stream.
                        if (field == 0)
                            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        pb::ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }
        
        public static GetBlockedAlliancesRequest DeserializeLengthDelimited(global::System.IO.Stream stream, GetBlockedAlliancesRequest instance)
        {
            // The prefix counts the bytes of the body and is made absolute by adding the position
            // after the prefix. For example, a prefix of 3 read at offset 0 leaves Position at 1,
            // giving limit 4. The stream must support Position.
            long limit = pb::ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // Inside a declared length, running out of bytes is an error, unlike in the
                // open-ended loop.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 8:
                        instance.AllianceId = (long)pb::ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        pb::ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            // A value that ran across the limit leaves Position past it, and that case is rejected
            // here.
            if (stream.Position != limit)
                throw new pb::ProtocolBufferException("Read past max limit");
            return instance;
        }
        
        public static GetBlockedAlliancesRequest DeserializeLength(global::System.IO.Stream stream, int length, GetBlockedAlliancesRequest instance)
        {
            // Works like the length-delimited loop, except the caller supplies the length and no
            // prefix is read.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 8:
                        instance.AllianceId = (long)pb::ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        pb::ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            if (stream.Position != limit)
                throw new pb::ProtocolBufferException("Read past max limit");
            return instance;
        }

        public byte[] ToBytes() => SerializeToBytes(this);
        
        public static void Serialize(global::System.IO.Stream stream, GetBlockedAlliancesRequest instance)
        {
            global::System.IO.MemoryStream ms = pb::ProtocolParser.Stack.Pop();
            // AllianceId is written even when it is 0, which gives the bytes 08 00.
            stream.WriteByte(8);
            pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
            pb::ProtocolParser.Stack.Push(ms);
        }
        
        public static byte[] SerializeToBytes(GetBlockedAlliancesRequest instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// The body is built in a separate array first because its length has to be written as a
        /// varint before the body itself.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, GetBlockedAlliancesRequest instance)
        {
            byte[] buffer = GetBlockedAlliancesRequest.SerializeToBytes(instance);
            pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        
        #endregion
    }
}

#endregion Designer generated code
