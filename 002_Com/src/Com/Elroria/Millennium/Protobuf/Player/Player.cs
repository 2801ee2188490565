/*
 * Encodes and decodes, in protobuf wire format via SilentOrbit's ProtocolParser, a player record
 * of two longs, a string and an int at fields 1 to 4. Three readers share one key switch and
 * differ only in where they stop: end of stream, a varint length prefix read first, or a
 * caller-given length. The other Deserialize overloads and ToObject route into those readers.
 * Serialize writes all four fields on each call and throws when Name is null, while the readers
 * accept a message with any field missing.
 */
namespace Com.Elroria.Millennium.Protobuf.Player {
    /// <summary>
    /// Name is length-delimited on the wire; the other three fields are varints.
    /// </summary>
    [global::System.Serializable]
    public class Player : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        public long Id;

        /// <summary>
        /// The readers never require key 18, so a message without it yields a Player whose Name is
        /// null, and Serialize then throws until Name is set.
        /// </summary>
        public string Name;

        public long AllianceId;

        /// <summary>
        /// The readers keep only the low 32 bits of the varint for this field.
        /// </summary>
        public int Icon;

        /// <summary>
        /// Fills this object; fields missing from buffer keep their current values.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }

        public static Player Deserialize(global::System.IO.Stream stream) {
            var instance = new Player();
            Deserialize(stream, instance);
            return instance;
        }

        public static Player DeserializeLengthDelimited(global::System.IO.Stream stream) {
            var instance = new Player();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static Player DeserializeLength(global::System.IO.Stream stream, int length) {
            var instance = new Player();
            DeserializeLength(stream, length, instance);
            return instance;
        }


        public static Player Deserialize(byte[] buffer) {
            var instance = new Player();
            using(var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static Player Deserialize(byte[] buffer, Player instance) {
            using(var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Loops until ReadByte returns -1, so the stream must end with this message; an empty
        /// stream leaves every field untouched.
        /// </summary>
        public static Player Deserialize(global::System.IO.Stream stream, Player instance) {
            while (true) {
                var val = stream.ReadByte();
                if(val == -1)
                    break;
                switch (val)
                {
                    // Key 8 is field 1 as a varint; the cast to long restores negatives that
                    // Serialize sign-extended, and a repeated key overwrites the earlier value.
                    case 8:
                        instance.Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // Key 18 is field 2 with wire type 2, the length-delimited form Serialize
                    // writes with WriteBytes.
                    case 18:
                        instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 24:
                        instance.AllianceId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.Icon = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        // Other key bytes, such as multi-byte keys or a known field in another
                        // wire type, are decoded here and skipped; field 0 throws because valid
                        // data never carries it.
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)val, stream);
                        switch (key.Field) {
                            case 0: throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                            default: global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key); break;
                        }
                        continue;
                }
            }
            return instance;
        }

        public static Player DeserializeLengthDelimited(global::System.IO.Stream stream, Player instance) {
            // The prefix plus the position after it gives the absolute end: prefix 10 read from
            // position 0 ends the message at 11. The stream must support Position.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;

            while (true) {
                // Arriving exactly at the limit finishes; overshooting means the last value ran
                // past the declared length.
                if(stream.Position >= limit)
                    if(stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                var val = stream.ReadByte();
                // Running out of data before the limit throws here, unlike in the unbounded
                // reader.
                if (val == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (val)
                {
                    case 8:
                        instance.Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 24:
                        instance.AllianceId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.Icon = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)val, stream);
                        switch (key.Field) {
                            case 0: throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                            default: global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key); break;
                        }
                        continue;
                }
            }
            return instance;
        }

        public static Player DeserializeLength(global::System.IO.Stream stream, int length, Player instance) {
            // Same as the prefixed reader, but the caller provides the length and no prefix is
            // read.
            long limit = stream.Position + length;

            while (true) {
                if(stream.Position >= limit)
                    if(stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                var val = stream.ReadByte();
                if (val == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (val)
                {
                    case 8:
                        instance.Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 24:
                        instance.AllianceId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.Icon = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)val, stream);
                        switch (key.Field) {
                            case 0: throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                            default: global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key); break;
                        }
                        continue;
                }
            }
            return instance;
        }

        public byte[] ToBytes() { return SerializeToBytes(this); }

        public static void Serialize(global::System.IO.Stream stream, Player instance) {
            // Pops a scratch MemoryStream from the shared ProtocolParser.Stack and pushes it back
            // after the last field.
            var msTemp = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            // Id is written even when 0; a negative Id is sign-extended and takes ten varint
            // bytes.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
            // When this throws, the key and value for Id are already on stream, so it holds a
            // partial Player.
            if(instance.Name == null)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Name is required by the proto specification.");
            stream.WriteByte(18);
            // The string is UTF-8 encoded and written after its byte length: Name "abc" becomes 12
            // 03 61 62 63.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
            stream.WriteByte(24);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
            stream.WriteByte(32);
            // Icon is widened with sign extension, the inverse of the int cast in the readers.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Icon);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msTemp);
        }

        /// <summary>
        /// Runs Serialize into a fresh MemoryStream and copies the bytes out with ToArray.
        /// </summary>
        public static byte[] SerializeToBytes(Player instance) {
            using (var ms = new global::System.IO.MemoryStream())
            {
                Com.Elroria.Millennium.Protobuf.Player.Player.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Writes the body's byte count as a varint first so DeserializeLengthDelimited knows where
        /// the Player ends.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, Player instance) {
            var data = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }
}
