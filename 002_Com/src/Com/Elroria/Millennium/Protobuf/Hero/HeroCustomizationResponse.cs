/*
 * HeroCustomizationResponse packs an optional ErrorMessage and an optional Hero as nested protocol
 * buffer messages in fields 1 and 2. When reading, each nested field goes to that type's
 * DeserializeLengthDelimited. That call consumes the field's length prefix and body, so the outer
 * loop resumes at the next key. When writing, each nested message is first serialized into a
 * scratch MemoryStream from ProtocolParser.Stack so its length can be written ahead of it. Either
 * field may be absent; a response with neither serializes to zero bytes and reads back with both
 * null.
 */
namespace Com.Elroria.Millennium.Protobuf.Hero {

    /// <summary>
    /// Response to customizing the first hero.
    /// </summary>
    [global::System.Serializable]
    public class HeroCustomizationResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {

        /// <summary>
        /// The error, if one occurred.
        /// </summary>
        public ErrorMessage Error;

        /// <summary>
        /// The customized hero.
        /// </summary>
        public Hero Hero;
        /// <summary>
        /// Deserialize a byte array into the given instance.
        /// The given instance will be returned by this method. 
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            // Merges into this object, so existing Error and Hero objects are updated in place
            // rather than replaced.
            return HeroCustomizationResponse.Deserialize(buffer, this);
        }

        /// <summary>
        /// Reads to end of stream, so the response must be the last data in it.
        /// </summary>
        public static HeroCustomizationResponse Deserialize(global::System.IO.Stream stream)
        {
            HeroCustomizationResponse instance = new HeroCustomizationResponse();
            Deserialize(stream, instance);
            return instance;
        }

        public static HeroCustomizationResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            HeroCustomizationResponse instance = new HeroCustomizationResponse();
            HeroCustomizationResponse.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static HeroCustomizationResponse DeserializeLength(global::System.IO.Stream stream, int length)
        {
            HeroCustomizationResponse instance = new HeroCustomizationResponse();
            HeroCustomizationResponse.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static HeroCustomizationResponse Deserialize(byte[] buffer)
        {
            HeroCustomizationResponse instance = new HeroCustomizationResponse();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static HeroCustomizationResponse Deserialize(byte[] buffer, HeroCustomizationResponse instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static HeroCustomizationResponse Deserialize(global::System.IO.Stream stream, HeroCustomizationResponse instance)
        {
            while (true)
            {
                // Key 10 is field 1 and key 18 is field 2, both wire type 2. Each is followed by a
                // length and a nested message body.
                int key = stream.ReadByte();
                switch (key)
                {
                    case -1: 
                        return instance;
                    case 10: 
                        // A null field gets a fresh object, and an existing one is merged into.
                        // Fields missing from this occurrence keep their earlier values, and a
                        // field that appears twice is merged rather than replaced.
                        if(instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18: 
                        // The fully qualified Hero type name is needed because this class also has
                        // a member called Hero.
                        if(instance.Hero == null)
                            instance.Hero = Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream, instance.Hero);
                        continue;
                    // Unknown keys are decoded and skipped. Field number 0 marks corrupt input and
                    // throws.
                    default: 
                        global::SilentOrbit.ProtocolBuffers.Key key_ = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                    if (key_.Field == 0)
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key_);
                    continue;
                }
            }
        }

        public static HeroCustomizationResponse DeserializeLengthDelimited(global::System.IO.Stream stream, HeroCustomizationResponse instance)
        {
            
            // The stop position for the outer message is the prefix plus the current Position.
            // Example: prefix 30 read with Position at 1 stops at 31, and the nested reads must
            // stay inside that.
            var length = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length)
            {
                int key = stream.ReadByte();
                switch (key)
                {
                    // End of stream before the stop position means the data was truncated.
                    case -1: 
                        throw new global::System.IO.EndOfStreamException();
                    case 10: 
                        if(instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18: 
                        if(instance.Hero == null)
                            instance.Hero = Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream, instance.Hero);
                        continue;
                    default: 
                        global::SilentOrbit.ProtocolBuffers.Key key_ = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                    if (key_.Field == 0)
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key_);
                    continue;
                }
            }
            // If a nested message's own length carried reading past the outer stop, Position
            // overshoots and this throws.
            if (stream.Position != length)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            
            return instance;
        }

        public static HeroCustomizationResponse DeserializeLength(global::System.IO.Stream stream, int length, HeroCustomizationResponse instance)
        {
            // As DeserializeLengthDelimited, but the caller supplies the outer length.
            var limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int key = stream.ReadByte();
                switch (key)
                {
                    case -1: 
                        throw new global::System.IO.EndOfStreamException();
                    case 10: 
                        if(instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18: 
                        if(instance.Hero == null)
                            instance.Hero = Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream, instance.Hero);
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
            return HeroCustomizationResponse.SerializeToBytes(this);
        }

        public static void Serialize(global::System.IO.Stream stream, HeroCustomizationResponse instance)
        {
            // Both fields share this scratch buffer, which goes back to ProtocolParser.Stack
            // through the Push at the end.
            global::System.IO.MemoryStream ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            if(instance.Error != null)
            {
                stream.WriteByte(10);
                // Truncating to zero makes the length and the copied bytes cover only this field,
                // not bytes left earlier in the reused buffer.
                ms.SetLength(0);
                ErrorMessage.Serialize(ms, instance.Error);
                // The nested body's size is written as a varint before the body. Example: a 5-byte
                // ErrorMessage yields the byte 10, then 5, then the 5 bytes.
                uint s = (uint)ms.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, s);
                // WriteTo copies the buffer's whole contents, whatever its current position.
                ms.WriteTo(stream);
            }
            if(instance.Hero != null)
            {
                // Same sequence for the hero under key 18. Hero.Serialize writes into the scratch
                // buffer, not to the outer stream.
                stream.WriteByte(18);
                ms.SetLength(0);
                Com.Elroria.Millennium.Protobuf.Hero.Hero.Serialize(ms, instance.Hero);
                uint s = (uint)ms.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, s);
                ms.WriteTo(stream);
            }
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(HeroCustomizationResponse instance)
        {
            // Returns the bare body with no length prefix, which is zero bytes when both fields
            // are null.
            using (var ms = new global::System.IO.MemoryStream()) {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(global::System.IO.Stream stream, HeroCustomizationResponse instance)
        {
            // The body is built first, then its length is written as a varint ahead of it.
            byte[] data = HeroCustomizationResponse.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }

    }

}
