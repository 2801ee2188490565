/*
 * Converts a response holding an optional error message and a list of alliances to and from the
 * Protocol Buffers wire format, with the error under field 1 and each alliance as its own field-2
 * record. Every reading entry point ends in one of three loops that differ only in where they
 * stop: at end of stream, at a varint length prefix read from the stream, or at a length given by
 * the caller. Writing goes through Serialize, which borrows a scratch MemoryStream from
 * ProtocolParser.Stack to measure each nested message before writing its length, then returns it.
 * Reading into an existing instance merges: the error is updated in place and alliances are
 * appended.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment
{
    /// <summary>
    /// Both fields are public and mutable. The parameterless constructor leaves both null, but
    /// every deserializer replaces a null list with an empty one, so a decoded instance never has a
    /// null BlockedAlliances.
    /// </summary>
    [global::System.Serializable]
    public class GetBlockedAlliancesResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1. It stays null when the wire data has no key 10, and Serialize then writes
        /// nothing for it.
        /// </summary>
        public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
        /// <summary>
        /// Field 2, repeated. Order on the wire matches list order. A null list and an empty list
        /// both serialize to no bytes, so both decode back as an empty list.
        /// </summary>
        public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance> BlockedAlliances;
        public GetBlockedAlliancesResponse()
        {
        }
        /// <summary>
        /// Parses the buffer into this same object rather than a new one, so alliances already in
        /// the list are kept and the decoded ones are appended after them.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse.Deserialize(buffer, this);
        }
        /// <summary>
        /// Creates a fresh instance and reads until the stream reports its end, so the stream must
        /// hold only this message. Use the length-delimited form when more data follows.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse Deserialize(global::System.IO.Stream stream)
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse instance = new Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse();
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse.Deserialize(stream, instance);
            return instance;
        }
        /// <summary>
        /// Expects a varint byte count before the message body, as written by
        /// SerializeLengthDelimited, and leaves the stream positioned just after the body.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse instance = new Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse();
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        /// <summary>
        /// For callers that already know the body length, for example from an outer frame; no
        /// prefix is read.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse DeserializeLength(global::System.IO.Stream stream, int length)
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse instance = new Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse();
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse.DeserializeLength(stream, length, instance);
            return instance;
        }
        /// <summary>
        /// Wraps the buffer in a MemoryStream that is disposed after parsing; the whole array is
        /// treated as one message.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse Deserialize(byte[] buffer)
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse instance = new Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse.Deserialize(ms, instance);
            return instance;
        }
        /// <summary>
        /// Same as the single-argument overload but merges into the given instance, which must not
        /// be null because its list field is read first.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse.Deserialize(ms, instance);
            return instance;
        }
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse Deserialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse instance)
        {
            // The list is created before reading so that case 18 can append without a null check.
            // An existing list is reused, not cleared.
            if(instance.BlockedAlliances == null)
                instance.BlockedAlliances = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>();
            while (true)
            {
                // A key for field numbers 1 to 15 fits in one byte, so the common keys are matched
                // on the raw byte before any varint decoding. ReadByte returning -1 is the normal
                // end of the message here.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    // 10 is field 1 with wire type 2 (length-delimited): (1 << 3) | 2.
                    case 10:
                        // A second field-1 record merges into the existing error instead of
                        // replacing it, following protobuf's rule for embedded messages.
                        if(instance.Error == null)
                            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    // 18 is field 2 with wire type 2: (2 << 3) | 2. Each occurrence adds exactly
                    // one alliance.
                    case 18:
                        instance.BlockedAlliances.Add(Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream));
                        continue;
                }
                // Any other byte starts a key for a field this class does not handle, and that key
                // may be several bytes long. It is decoded fully so SkipKey can discard the
                // payload according to its wire type, which keeps data with extra fields readable.
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                uint fieldId = key.Field;
                // Field number 0 is not valid in protobuf, so reaching it means the stream is
                // misaligned or corrupt.
                if (fieldId == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse DeserializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse instance)
        {
            if(instance.BlockedAlliances == null)
                instance.BlockedAlliances = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>();
            // The prefix is relative, so limit becomes an absolute position. Example: with a
            // one-byte prefix of 7 read at Position 10, Position is then 11 and limit is 18. The
            // stream's Position must be readable.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // Inside a bounded body, running out of bytes before the limit is an error rather
                // than the end of the message.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 10:
                        if(instance.Error == null)
                            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        instance.BlockedAlliances.Add(Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream));
                        continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                uint fieldId = key.Field;
                if (fieldId == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            // The loop only checks the limit between records, so a nested record or a skipped
            // field can run past it. Landing anywhere other than exactly on the limit rejects the
            // data.
            if(stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse DeserializeLength(global::System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse instance)
        {
            if(instance.BlockedAlliances == null)
                instance.BlockedAlliances = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>();
            // Uses the same bound check as the length-delimited reader, with the caller's length
            // in place of a prefix. A length of 0 reads nothing, and a negative length fails the
            // check after the loop.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 10:
                        if(instance.Error == null)
                            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        instance.BlockedAlliances.Add(Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream));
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
        /// Returns the encoding without a length prefix; pair it with Deserialize(byte[]), not
        /// DeserializeLengthDelimited.
        /// </summary>
        public byte[] ToBytes()
        {
            return Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse.SerializeToBytes(this);
        }
        public static void Serialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse instance)
        {
            // The scratch stream holds each nested message temporarily so its size is known before
            // the payload is copied. It must be pushed back at the end.
            global::System.IO.MemoryStream ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            if(instance.Error != null)
            {
                // The key goes straight to the output, but the length must come after it and
                // before the body, hence the detour through ms.
                stream.WriteByte((byte)10);
                // Clearing ms discards whatever a previous user of the pooled stream left in it.
                ms.SetLength(0);
                Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(ms, instance.Error);
                // Example: an error whose encoding is 5 bytes is written as 0A 05 followed by
                // those 5 bytes.
                uint SubLength = (uint)ms.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, SubLength);
                ms.WriteTo(stream);
            }
            if(instance.BlockedAlliances != null)
            {
                // Each alliance gets its own key and length rather than one packed block. ms is
                // cleared per element so one element's bytes never leak into the next.
                foreach(Com.Elroria.Millennium.Protobuf.Alliance.Alliance element in instance.BlockedAlliances)
                {
                    stream.WriteByte((byte)18);
                    ms.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Alliance.Alliance.Serialize(ms, element);
                    uint SubLength = (uint)ms.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, SubLength);
                    ms.WriteTo(stream);
                }
            }
            // Returns the borrowed stream to the shared pool so other serializers can reuse it.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }
        public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse instance)
        {
            // A private MemoryStream is used instead of the pooled one because its contents are
            // returned to the caller.
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
            {
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse.Serialize(ms, instance);
            return ms.ToArray();
            }
        }
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse instance)
        {
            // The body is encoded fully first because the varint length prefix must precede it and
            // depends on its byte count.
            byte[] bytes = Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedAlliancesResponse.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
