/*
 * Hero holds a player's hero and converts it to and from the protocol buffer wire format using the
 * SilentOrbit ProtocolParser helpers. The byte-array and stream overloads all lead into one of
 * three reading loops. Deserialize(stream, instance) reads until the stream ends,
 * DeserializeLengthDelimited first reads a varint length prefix, and DeserializeLength takes the
 * length from the caller. Writing goes the other way: ToBytes and SerializeToBytes wrap Serialize
 * in a MemoryStream, and SerializeLengthDelimited adds the length prefix that
 * DeserializeLengthDelimited expects. The key bytes in the switch statements must match the ones
 * written in Serialize, since each encodes a field number and a wire type.
 */
namespace Com.Elroria.Millennium.Protobuf.Hero {

    /// <summary>
    /// A hero that is owned by a player.
    /// </summary>
    [global::System.Serializable]
    public class Hero : SilentOrbit.ProtocolBuffers.IProtoBuf {

        /// <summary>
        /// Unique identifier.
        /// </summary>
        public long Id;

        /// <summary>
        /// The heroe's current state.
        /// </summary>
        public HeroState State;

        /// <summary>
        /// Wod id of the visual appearance.
        /// </summary>
        public int VisualWodId;

        /// <summary>
        /// Wod id of the level information.
        /// </summary>
        public int LevelWodId;

        /// <summary>
        /// The name that the player has chosen for the hero.
        /// </summary>
        public string Name;
        /// <summary>
        /// Deserialize a byte array into the given instance.
        /// The given instance will be returned by this method. 
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            // Fills this instance in place and returns the same object, so fields absent from the
            // buffer keep the values they already had.
            return Hero.Deserialize(buffer, this);
        }

        /// <summary>
        /// Reads the whole remaining stream as one message. The loop stops only at end of stream,
        /// so the hero must be the last data in the stream.
        /// </summary>
        public static Hero Deserialize(global::System.IO.Stream stream)
        {
            Hero instance = new Hero();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint byte count before the message body, as written by
        /// SerializeLengthDelimited.
        /// </summary>
        public static Hero DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            Hero instance = new Hero();
            Hero.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// For a body whose byte count the caller already knows; no prefix is read from the stream.
        /// </summary>
        public static Hero DeserializeLength(global::System.IO.Stream stream, int length)
        {
            Hero instance = new Hero();
            Hero.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static Hero Deserialize(byte[] buffer)
        {
            Hero instance = new Hero();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Merges into the supplied instance rather than a new one, as ToObject does.
        /// </summary>
        public static Hero Deserialize(byte[] buffer, Hero instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static Hero Deserialize(global::System.IO.Stream stream, Hero instance)
        {
            // Each pass reads one key byte, which is (field number << 3) | wire type. So 8, 16, 24
            // and 32 are fields 1 to 4 as varints, and 42 is field 5 as length-delimited bytes.
            while (true)
            {
                int key = stream.ReadByte();
                switch (key)
                {
                    // In this overload, end of stream is the normal end of a message, so an empty
                    // stream returns the instance unchanged.
                    case -1: 
                        return instance;
                    case 8: 
                        // Varints come back as ulong and the casts keep the low bits. A negative
                        // Id, which Serialize writes as a ten-byte varint, therefore reads back as
                        // the same long.
                        instance.Id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16: 
                        // The number is not checked against the defined HeroState members; any
                        // value on the wire is stored as it is.
                        instance.State = (HeroState)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24: 
                        instance.VisualWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32: 
                        instance.LevelWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 42: 
                        instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    // Any other key byte is an unknown field. ReadKey finishes decoding the key
                    // from the stream and SkipKey consumes its value, so unknown fields are passed
                    // over instead of raising.
                    default: 
                        global::SilentOrbit.ProtocolBuffers.Key key_ = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                    // Field number 0 is never valid in the protocol buffer format, so it signals
                    // corrupt or misaligned input.
                    if (key_.Field == 0)
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key_);
                    continue;
                }
            }
        }

        public static Hero DeserializeLengthDelimited(global::System.IO.Stream stream, Hero instance)
        {
            
            // The prefix is turned into an absolute end position, so the stream must support
            // Position. Example: if the prefix reads 7 and leaves the stream at position 3,
            // reading stops once Position reaches 10.
            var length = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length)
            {
                int key = stream.ReadByte();
                switch (key)
                {
                    // Inside a bounded body, end of stream means the data was cut short. Unlike
                    // Deserialize, this throws.
                    case -1: 
                        throw new global::System.IO.EndOfStreamException();
                    case 8: 
                        instance.Id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16: 
                        instance.State = (HeroState)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24: 
                        instance.VisualWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32: 
                        instance.LevelWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 42: 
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
            // A field whose value ran past the end position leaves Position beyond it. That
            // mismatch is reported instead of returning a partly read hero.
            if (stream.Position != length)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            
            return instance;
        }

        public static Hero DeserializeLength(global::System.IO.Stream stream, int length, Hero instance)
        {
            // Same bounded loop as DeserializeLengthDelimited, but the byte count comes from the
            // caller instead of the stream.
            var limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int key = stream.ReadByte();
                switch (key)
                {
                    case -1: 
                        throw new global::System.IO.EndOfStreamException();
                    case 8: 
                        instance.Id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16: 
                        instance.State = (HeroState)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24: 
                        instance.VisualWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32: 
                        instance.LevelWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 42: 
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
            return Hero.SerializeToBytes(this);
        }

        public static void Serialize(global::System.IO.Stream stream, Hero instance)
        {
            // The buffer taken from ProtocolParser.Stack is handed back by the Push at the end, so
            // the two calls must stay paired.
            global::System.IO.MemoryStream ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // All four numeric fields are written even when they are zero, so a round trip always
            // sets them.
            stream.WriteByte((byte)8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
            stream.WriteByte((byte)16);
            // The enum is written by its numeric value as field 2.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.State);
            stream.WriteByte((byte)24);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.VisualWodId);
            stream.WriteByte((byte)32);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.LevelWodId);
            // Name is optional. A null Name writes nothing, and reading then leaves Name null on a
            // new instance. An empty string still writes key 42 with its empty bytes.
            if (instance.Name != null)
            {
                stream.WriteByte((byte)42);
                // The name goes out as UTF-8 bytes behind a length, which ReadString reverses.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
            }
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(Hero instance)
        {
            // Produces the bare message with no length prefix, matching Deserialize(byte[]).
            using (var ms = new global::System.IO.MemoryStream()) {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(global::System.IO.Stream stream, Hero instance)
        {
            // The body is serialized first because its length must come before it on the wire.
            // Example: a 20-byte hero is written as the byte 20 followed by those 20 bytes.
            byte[] data = Hero.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }

    }
    
}
