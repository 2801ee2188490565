/*
 * Encodes and decodes a request carrying one 64-bit alliance id, stored as protobuf field 1 with
 * varint wire type. The reading entry points all funnel into three loops that stop at end of
 * stream, at a varint length prefix, or at a caller-given length, and unknown fields are skipped.
 * Serialize always writes the id, including zero, so the shortest encoding is two bytes.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment
{
    /// <summary>
    /// There are no nested or repeated fields, so unlike the response classes nothing needs to be
    /// created before parsing.
    /// </summary>
    [global::System.Serializable]
    public class GetBlockedPlayersRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Sent as an unsigned varint of its two's-complement bits: 300 becomes AC 02, while any
        /// negative id takes the full ten varint bytes.
        /// </summary>
        public long AllianceId;
        public GetBlockedPlayersRequest()
        {
        }
        /// <summary>
        /// Overwrites AllianceId on this object if the buffer contains field 1; otherwise the
        /// current value is kept.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest.Deserialize(buffer, this);
        }
        /// <summary>
        /// Reads to end of stream; an empty stream yields AllianceId 0.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest Deserialize(global::System.IO.Stream stream)
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest instance = new Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest();
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest.Deserialize(stream, instance);
            return instance;
        }
        /// <summary>
        /// Reads the varint length written by SerializeLengthDelimited, then the body.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest instance = new Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest();
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        /// <summary>
        /// The body length is supplied by the caller instead of being read from the stream.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest DeserializeLength(global::System.IO.Stream stream, int length)
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest instance = new Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest();
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest.DeserializeLength(stream, length, instance);
            return instance;
        }
        /// <summary>
        /// The whole array is one message, and the MemoryStream is disposed once parsing ends.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest Deserialize(byte[] buffer)
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest instance = new Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest.Deserialize(ms, instance);
            return instance;
        }
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest.Deserialize(ms, instance);
            return instance;
        }
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest Deserialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest instance)
        {
            // The loop ends only when ReadByte returns -1, and reaching the end there is normal,
            // not an error.
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    // 8 is field 1 with wire type 0: (1 << 3) | 0. Repeats are allowed and the
                    // last one wins.
                    case 8:
                        // The decoded ulong is cast back to long, undoing the cast in Serialize so
                        // that negative ids round-trip.
                        instance.AllianceId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                }
                // For an unrecognized key, all of its bytes are decoded and the value is skipped
                // by wire type so the next key lines up.
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                uint fieldId = key.Field;
                // Zero is never a valid field number, so this signals misaligned or corrupt input.
                if (fieldId == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest DeserializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest instance)
        {
            // Example: reading a prefix of 3 at Position 0 leaves Position at 1, so limit is 4 and
            // the loop reads bytes 1 to 3, such as 08 AC 02.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // The data ends before the stated length, so the body is truncated.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 8:
                        instance.AllianceId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                uint fieldId = key.Field;
                if (fieldId == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            // A value that straddles the limit leaves Position past it; only an exact match is
            // accepted.
            if(stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest DeserializeLength(global::System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest instance)
        {
            // A length of 0 reads nothing, and a negative length fails the check after the loop.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 8:
                        instance.AllianceId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                uint fieldId = key.Field;
                if (fieldId == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            if(stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }
        /// <summary>
        /// Returns the bytes without any length prefix.
        /// </summary>
        public byte[] ToBytes()
        {
            return Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest.SerializeToBytes(this);
        }
        public static void Serialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest instance)
        {
            global::System.IO.MemoryStream ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // Written unconditionally, so the receiver sees field 1 even when the id is zero: 08
            // 00.
            stream.WriteByte((byte)8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }
        public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest instance)
        {
            // Uses its own MemoryStream, whose array is handed to the caller.
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
            {
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest.Serialize(ms, instance);
            return ms.ToArray();
            }
        }
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest instance)
        {
            // The body is built first so its byte count can be written as the varint prefix ahead
            // of it.
            byte[] bytes = Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersRequest.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
