/*
 * HeroEquipRequest names an equipment item and the equip type to put on a hero, encoded as two
 * varint protocol buffer fields. Reading ends in one of three loops: until end of stream, up to a
 * varint length prefix, or up to a length the caller gives. Serialize always writes both fields.
 * SerializeToBytes wraps it for array output and SerializeLengthDelimited for prefixed output.
 */
namespace Com.Elroria.Millennium.Protobuf.Hero {

    /// <summary>
    /// Asks to equip an item on the hero.
    /// </summary>
    [global::System.Serializable]
    public class HeroEquipRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {

        /// <summary>
        /// The item to equip
        /// </summary>
        public long EquipmentId;

        /// <summary>
        /// The equipment type
        /// </summary>
        public HeroEquipType EquipType;
        /// <summary>
        /// Deserialize a byte array into the given instance.
        /// The given instance will be returned by this method. 
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            // Merges into this instance; a field absent from the buffer keeps its current value.
            return HeroEquipRequest.Deserialize(buffer, this);
        }

        /// <summary>
        /// Reads until end of stream, so the request must be the last data in it.
        /// </summary>
        public static HeroEquipRequest Deserialize(global::System.IO.Stream stream)
        {
            HeroEquipRequest instance = new HeroEquipRequest();
            Deserialize(stream, instance);
            return instance;
        }

        public static HeroEquipRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            HeroEquipRequest instance = new HeroEquipRequest();
            HeroEquipRequest.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// No prefix is read; the byte count comes from the caller.
        /// </summary>
        public static HeroEquipRequest DeserializeLength(global::System.IO.Stream stream, int length)
        {
            HeroEquipRequest instance = new HeroEquipRequest();
            HeroEquipRequest.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static HeroEquipRequest Deserialize(byte[] buffer)
        {
            HeroEquipRequest instance = new HeroEquipRequest();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static HeroEquipRequest Deserialize(byte[] buffer, HeroEquipRequest instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static HeroEquipRequest Deserialize(global::System.IO.Stream stream, HeroEquipRequest instance)
        {
            // Key 8 is field 1 and key 16 is field 2, both varints. Serialize writes the same key
            // bytes.
            while (true)
            {
                int key = stream.ReadByte();
                switch (key)
                {
                    // End of stream ends the message. An empty stream leaves both fields at their
                    // defaults on a new instance.
                    case -1: 
                        return instance;
                    case 8: 
                        // The cast back to long restores a negative id that was written as a
                        // ten-byte varint.
                        instance.EquipmentId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16: 
                        // The value is not checked against the defined HeroEquipType values; any
                        // number read is stored.
                        instance.EquipType = (HeroEquipType)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // Unknown keys are decoded by ReadKey and skipped. Field 0 throws as corrupt
                    // input.
                    default: 
                        global::SilentOrbit.ProtocolBuffers.Key key_ = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                    if (key_.Field == 0)
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key_);
                    continue;
                }
            }
        }

        public static HeroEquipRequest DeserializeLengthDelimited(global::System.IO.Stream stream, HeroEquipRequest instance)
        {
            
            // The stop position is the prefix plus Position after the prefix. Example: prefix 4
            // with Position 1 gives 5, the size of two one-byte keys and two one-byte values.
            var length = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length)
            {
                int key = stream.ReadByte();
                switch (key)
                {
                    // Data that ends before the stop position is treated as truncation.
                    case -1: 
                        throw new global::System.IO.EndOfStreamException();
                    case 8: 
                        instance.EquipmentId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16: 
                        instance.EquipType = (HeroEquipType)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default: 
                        global::SilentOrbit.ProtocolBuffers.Key key_ = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                    if (key_.Field == 0)
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key_);
                    continue;
                }
            }
            // A value that ran past the stop leaves Position beyond it, and this is rejected.
            if (stream.Position != length)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            
            return instance;
        }

        public static HeroEquipRequest DeserializeLength(global::System.IO.Stream stream, int length, HeroEquipRequest instance)
        {
            // Same bounded loop, with the length passed in.
            var limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int key = stream.ReadByte();
                switch (key)
                {
                    case -1: 
                        throw new global::System.IO.EndOfStreamException();
                    case 8: 
                        instance.EquipmentId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16: 
                        instance.EquipType = (HeroEquipType)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
            return HeroEquipRequest.SerializeToBytes(this);
        }

        public static void Serialize(global::System.IO.Stream stream, HeroEquipRequest instance)
        {
            // The popped buffer is handed back by the Push at the end.
            global::System.IO.MemoryStream ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // Both fields are written even when they are zero, so the smallest output is four
            // bytes: key 8, 0, key 16, 0.
            stream.WriteByte((byte)8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.EquipmentId);
            stream.WriteByte((byte)16);
            // The enum is written by its numeric value.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.EquipType);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(HeroEquipRequest instance)
        {
            using (var ms = new global::System.IO.MemoryStream()) {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(global::System.IO.Stream stream, HeroEquipRequest instance)
        {
            // The body is built first, then its length is written ahead of it, matching
            // DeserializeLengthDelimited.
            byte[] data = HeroEquipRequest.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }

    }

}
