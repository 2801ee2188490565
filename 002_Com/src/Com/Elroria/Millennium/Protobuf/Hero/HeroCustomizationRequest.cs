/*
 * HeroCustomizationRequest carries the chosen visual Wod id and name for a player's first hero in
 * protocol buffer form. The reading overloads all end in one of three loops, which differ only in
 * where the message stops. It stops at end of stream, at a varint length prefix, or at a length
 * the caller gives. Writing goes through Serialize, wrapped by SerializeToBytes for a bare array
 * and by SerializeLengthDelimited for a prefixed one. Unlike Hero, Name is required when writing,
 * so a request without a name cannot be serialized.
 */
namespace Com.Elroria.Millennium.Protobuf.Hero {

    /// <summary>
    /// Allows the player to *create his first hero*.
    /// </summary>
    [global::System.Serializable]
    public class HeroCustomizationRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {

        /// <summary>
        /// The base hero.
        /// </summary>
        public int VisualWodId;

        /// <summary>
        /// The chosen name.
        /// </summary>
        public string Name;
        /// <summary>
        /// Deserialize a byte array into the given instance.
        /// The given instance will be returned by this method. 
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            // Merges the buffer into this object and returns it; fields not in the buffer keep
            // their current values.
            return HeroCustomizationRequest.Deserialize(buffer, this);
        }

        /// <summary>
        /// Consumes the stream to its end, so the message must be the last data in it.
        /// </summary>
        public static HeroCustomizationRequest Deserialize(global::System.IO.Stream stream)
        {
            HeroCustomizationRequest instance = new HeroCustomizationRequest();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Reads the varint length that SerializeLengthDelimited writes before the body.
        /// </summary>
        public static HeroCustomizationRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            HeroCustomizationRequest instance = new HeroCustomizationRequest();
            HeroCustomizationRequest.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static HeroCustomizationRequest DeserializeLength(global::System.IO.Stream stream, int length)
        {
            HeroCustomizationRequest instance = new HeroCustomizationRequest();
            HeroCustomizationRequest.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static HeroCustomizationRequest Deserialize(byte[] buffer)
        {
            HeroCustomizationRequest instance = new HeroCustomizationRequest();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static HeroCustomizationRequest Deserialize(byte[] buffer, HeroCustomizationRequest instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static HeroCustomizationRequest Deserialize(global::System.IO.Stream stream, HeroCustomizationRequest instance)
        {
            // By (field << 3) | wire type, key 8 is field 1 as a varint and key 18 is field 2 as
            // length-delimited bytes. Serialize writes the same key bytes.
            while (true)
            {
                int key = stream.ReadByte();
                switch (key)
                {
                    // Reaching the end of the stream completes the message. Name is not checked
                    // here, so a request read without field 2 leaves Name null on a new instance.
                    case -1: 
                        return instance;
                    case 8: 
                        // The ulong is truncated to int. A negative id, which Serialize writes as
                        // a sign-extended ten-byte varint, comes back as the same int.
                        instance.VisualWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18: 
                        instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    // Other keys are fully decoded by ReadKey and then skipped, so extra fields
                    // are ignored. Field number 0 is rejected as corrupt input.
                    default: 
                        global::SilentOrbit.ProtocolBuffers.Key key_ = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                    if (key_.Field == 0)
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key_);
                    continue;
                }
            }
        }

        public static HeroCustomizationRequest DeserializeLengthDelimited(global::System.IO.Stream stream, HeroCustomizationRequest instance)
        {
            
            // Turns the prefix into an absolute stop position, so the stream must report Position.
            // Example: prefix 9 read with Position then at 4 gives a stop at 13.
            var length = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length)
            {
                int key = stream.ReadByte();
                switch (key)
                {
                    // Running out of data before the stop position means the data was truncated,
                    // so this throws instead of returning.
                    case -1: 
                        throw new global::System.IO.EndOfStreamException();
                    case 8: 
                        instance.VisualWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18: 
                        instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    default: 
                        global::SilentOrbit.ProtocolBuffers.Key key_ = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                    if (key_.Field == 0)
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key_);
                    continue;
                }
            }
            // Position past the stop means the last field overran the declared length, which is
            // reported as an error.
            if (stream.Position != length)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            
            return instance;
        }

        public static HeroCustomizationRequest DeserializeLength(global::System.IO.Stream stream, int length, HeroCustomizationRequest instance)
        {
            // Same bounded loop, with the body length passed in instead of read from a prefix.
            var limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int key = stream.ReadByte();
                switch (key)
                {
                    case -1: 
                        throw new global::System.IO.EndOfStreamException();
                    case 8: 
                        instance.VisualWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18: 
                        instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    default: 
                        global::SilentOrbit.ProtocolBuffers.Key key_ = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                    if (key_.Field == 0)
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key_);
                    continue;
                }
            }
            if (stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            
            return instance;
        }

        public byte[] ToBytes()
        {
            return HeroCustomizationRequest.SerializeToBytes(this);
        }

        public static void Serialize(global::System.IO.Stream stream, HeroCustomizationRequest instance)
        {
            // The buffer popped from ProtocolParser.Stack goes back through the Push at the end.
            global::System.IO.MemoryStream ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // VisualWodId is written even when it is zero.
            stream.WriteByte((byte)8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.VisualWodId);
            // Name is required: a null Name throws ProtocolBufferException instead of leaving
            // field 2 out. An empty string is allowed.
            if(instance.Name == null)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Name is required by the proto specification.");
            stream.WriteByte((byte)18);
            // Writes the name as UTF-8 bytes with a length, which ReadString reads back.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(HeroCustomizationRequest instance)
        {
            // Returns the bare body with no length prefix, suited to Deserialize(byte[]) or
            // ToObject.
            using (var ms = new global::System.IO.MemoryStream()) {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(global::System.IO.Stream stream, HeroCustomizationRequest instance)
        {
            // The body is built first so its byte count can be written as a varint ahead of it.
            byte[] data = HeroCustomizationRequest.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }

    }

}
