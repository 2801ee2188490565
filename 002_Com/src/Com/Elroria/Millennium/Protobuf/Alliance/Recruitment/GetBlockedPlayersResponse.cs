/*
 * Converts a response with an optional ErrorMessage (field 1) and a repeated list of
 * PlayerWithMight records (field 2) between objects and protobuf bytes. Three decode loops share
 * one body shape: they match the single-byte keys 10 and 18 directly, decode and skip any other
 * key, and stop at stream end, at a length prefix, or at a supplied length. Serialize writes the
 * error before the players, measuring each nested record in a pooled scratch stream taken from and
 * returned to ProtocolParser.Stack. Decoding into an existing object merges the error and appends
 * players.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment
{
    /// <summary>
    /// Public fields with no validation. Decoding always leaves BlockedPlayers non-null, while a
    /// freshly constructed object has it null.
    /// </summary>
    [global::System.Serializable]
    public class GetBlockedPlayersResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Null means no field-1 record was seen. A non-null value is written before any players.
        /// </summary>
        public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
        /// <summary>
        /// Players keep their list order on the wire. After decoding into a reused instance,
        /// entries already present come first.
        /// </summary>
        public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight> BlockedPlayers;
        public GetBlockedPlayersResponse()
        {
        }
        /// <summary>
        /// A merging parse into this object: existing players stay and new ones follow, and an
        /// existing error is updated rather than replaced.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse.Deserialize(buffer, this);
        }
        /// <summary>
        /// Consumes the stream up to its end, so nothing else may follow the message in it.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse Deserialize(global::System.IO.Stream stream)
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse instance = new Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse();
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse.Deserialize(stream, instance);
            return instance;
        }
        /// <summary>
        /// Counterpart of SerializeLengthDelimited. It stops right after the prefixed body, so any
        /// further data in the stream stays unread.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse instance = new Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse();
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        /// <summary>
        /// For a body whose size the caller learned elsewhere; no prefix is read.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse DeserializeLength(global::System.IO.Stream stream, int length)
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse instance = new Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse();
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse.DeserializeLength(stream, length, instance);
            return instance;
        }
        /// <summary>
        /// Treats the entire array as one message.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse Deserialize(byte[] buffer)
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse instance = new Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse.Deserialize(ms, instance);
            return instance;
        }
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse.Deserialize(ms, instance);
            return instance;
        }
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse Deserialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse instance)
        {
            // Ensures the list exists before any field-2 record arrives. A list already present is
            // appended to, never cleared.
            if(instance.BlockedPlayers == null)
                instance.BlockedPlayers = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight>();
            while (true)
            {
                // End of stream ends the message; there is no length to check against here.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    // Key byte 10 is field 1, length-delimited.
                    case 10:
                        // The first error record creates the object, and later ones are merged
                        // into it through ErrorMessage's own merge overload.
                        if(instance.Error == null)
                            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    // Key byte 18 is field 2, length-delimited. Each record holds one player, so a
                    // list of three players arrives as three separate records.
                    case 18:
                        instance.BlockedPlayers.Add(Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight.DeserializeLengthDelimited(stream));
                        continue;
                }
                // Keys for other fields, including multi-byte keys for field numbers above 15, are
                // decoded here and their values skipped, so unknown data does not stop parsing.
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                uint fieldId = key.Field;
                // A zero field number cannot occur in valid data.
                if (fieldId == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse DeserializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse instance)
        {
            if(instance.BlockedPlayers == null)
                instance.BlockedPlayers = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight>();
            // Example: a one-byte prefix of 12 leaving Position at 20 gives limit 32, and the loop
            // must finish at exactly 32.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // Ending early inside a prefixed body means the data is truncated.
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
                        instance.BlockedPlayers.Add(Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight.DeserializeLengthDelimited(stream));
                        continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                uint fieldId = key.Field;
                if (fieldId == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            // Position beyond the limit means the last record ran past the declared size.
            if(stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }
        public static Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse DeserializeLength(global::System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse instance)
        {
            if(instance.BlockedPlayers == null)
                instance.BlockedPlayers = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight>();
            // The caller's length replaces the prefix. Zero yields an instance with only an empty
            // list, and a negative value throws at the final check.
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
                        instance.BlockedPlayers.Add(Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight.DeserializeLengthDelimited(stream));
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
        /// Returns unprefixed bytes, readable by Deserialize(byte[]) or ToObject.
        /// </summary>
        public byte[] ToBytes()
        {
            return Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse.SerializeToBytes(this);
        }
        public static void Serialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse instance)
        {
            // Borrowed scratch stream; it is pushed back at the end of the method.
            global::System.IO.MemoryStream ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            if(instance.Error != null)
            {
                // A length-delimited record is the key, then a varint length, then the body. The
                // body goes into ms first because its length is unknown until written.
                stream.WriteByte((byte)10);
                // The reset is needed because the pooled stream may still hold earlier bytes.
                ms.SetLength(0);
                Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(ms, instance.Error);
                // Example: a 3-byte error body is emitted as 0A 03 plus the three bytes.
                uint SubLength = (uint)ms.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, SubLength);
                ms.WriteTo(stream);
            }
            if(instance.BlockedPlayers != null)
            {
                // A null list is skipped, and an empty one writes nothing either.
                foreach(Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight element in instance.BlockedPlayers)
                {
                    stream.WriteByte((byte)18);
                    // Cleared per player so each length covers only that player's bytes.
                    ms.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight.Serialize(ms, element);
                    uint SubLength = (uint)ms.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, SubLength);
                    ms.WriteTo(stream);
                }
            }
            // Returns the scratch stream to the pool.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }
        public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse instance)
        {
            // A fresh MemoryStream is used because its buffer becomes the returned array.
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
            {
            Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse.Serialize(ms, instance);
            return ms.ToArray();
            }
        }
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse instance)
        {
            // The whole body is encoded first so its length can go in front as a varint.
            byte[] bytes = Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.GetBlockedPlayersResponse.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
