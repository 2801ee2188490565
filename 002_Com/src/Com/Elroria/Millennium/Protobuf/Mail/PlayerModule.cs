/*
 * Reads and writes a player module record (stage, alliance tag, name, power and visual id) in
 * protocol buffer wire format through the SilentOrbit ProtocolParser helpers. The public
 * Deserialize overloads create or take an instance and call one of three parsing loops. Those
 * loops read to end of stream, after a varint length prefix, or over a caller-given length, and
 * each skips unknown fields. Serialize writes the five fields in field-number order and
 * SerializeToBytes and SerializeLengthDelimited wrap it. None of the fields is required, so
 * Serialize has no null check that throws.
 */
namespace Com.Elroria.Millennium.Protobuf.Mail
{
    [global::System.Serializable]
    public class PlayerModule : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, varint. Serialize writes Stage, Power (field 4) and VisualId (field 5)
        /// unconditionally, so zero values still take up bytes.
        /// </summary>
        public int Stage = default(int);
        /// <summary>
        /// AllianceTag (field 2) and Name (field 3) are optional and left out of the output when
        /// null.
        /// </summary>
        public string AllianceTag = default(string);
        public string Name = default(string);
        /// <summary>
        /// Cast through ulong in both directions, so a negative power such as -1 is written as a
        /// ten-byte varint and read back as -1.
        /// </summary>
        public long Power = default(long);
        /// <summary>
        /// The int is sign-extended on write, so -2 becomes 0xFFFFFFFFFFFFFFFE, and the (int) cast
        /// on read keeps the low 32 bits, giving -2.
        /// </summary>
        public int VisualId = default(int);
        public PlayerModule()
        {
        }

        /// <summary>
        /// Parses into this instance, so fields missing from the buffer keep their current values.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        public static PlayerModule Deserialize(global::System.IO.Stream stream)
        {
            var instance = new PlayerModule();
            Deserialize(stream, instance);
            return instance;
        }

        public static PlayerModule DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            var instance = new PlayerModule();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PlayerModule DeserializeLength(global::System.IO.Stream stream, int length)
        {
            var instance = new PlayerModule();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static PlayerModule Deserialize(byte[] buffer)
        {
            var instance = new PlayerModule();
            using (var ms = new global::System.IO.MemoryStream(buffer))
            	Deserialize(ms, instance);
            return instance;
        }

        public static PlayerModule Deserialize(byte[] buffer, PlayerModule instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
            	Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// With no repeated field there is no list to prepare; parsing runs until ReadByte returns
        /// -1 at end of stream.
        /// </summary>
        public static PlayerModule Deserialize(global::System.IO.Stream stream, PlayerModule instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // Key 8 is field 1 as a varint, 18 and 26 are fields 2 and 3 length-delimited, and
                // 32 and 40 are fields 4 and 5 as varints.
                switch (keyByte)
                {
                    case 8:
                        // The varint is read as 64 bits and cast down, keeping only the low 32
                        // bits: 4294967297 becomes 1.
                        instance.Stage = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.AllianceTag = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 26:
                        instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 32:
                        instance.Power = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 40:
                        instance.VisualId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        // Other bytes are decoded as full keys and their values skipped, so
                        // unknown fields are ignored; field 0 is rejected as a stream out of step.
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            return instance;
        }

        /// <summary>
        /// Limit is the prefix value plus the position just after the prefix; the stream must
        /// support Position.
        /// </summary>
        public static PlayerModule DeserializeLengthDelimited(global::System.IO.Stream stream, PlayerModule instance)
        {
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // Running out of data before the limit is an error here, unlike the unbounded
                // overload.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 8:
                        instance.Stage = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.AllianceTag = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 26:
                        instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 32:
                        instance.Power = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 40:
                        instance.VisualId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            // A field that ran past the limit leaves Position beyond it, and this check rejects
            // the message.
            if (stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// No prefix is read, and a length of 0 returns the instance unchanged.
        /// </summary>
        public static PlayerModule DeserializeLength(global::System.IO.Stream stream, int length, PlayerModule instance)
        {
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 8:
                        instance.Stage = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.AllianceTag = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 26:
                        instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 32:
                        instance.Power = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 40:
                        instance.VisualId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            if (stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        public byte[] ToBytes()
        {
            return SerializeToBytes(this);
        }

        /// <summary>
        /// Writes each field as a fixed key byte followed by its value, with no outer length
        /// prefix.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, PlayerModule instance)
        {
            // Takes a buffer from the shared ProtocolParser.Stack; the Push at the end of the
            // method returns it.
            var data = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            stream.WriteByte((byte)8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Stage);
            if (instance.AllianceTag != null)
            {
                stream.WriteByte((byte)18);
                // WriteBytes writes the UTF-8 byte count as a varint, then the bytes.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.AllianceTag));
            }

            if (instance.Name != null)
            {
                stream.WriteByte((byte)26);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
            }

            stream.WriteByte((byte)32);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Power);
            stream.WriteByte((byte)40);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.VisualId);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(data);
        }

        /// <summary>
        /// Serializes into a fresh MemoryStream and returns a copy of its contents made by ToArray.
        /// </summary>
        public static byte[] SerializeToBytes(PlayerModule instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
            	Serialize(ms, instance);
            	return ms.ToArray();
            }
        }

        /// <summary>
        /// Serializes to an array first so the byte count is known, then writes the count as a
        /// varint before the bytes, the form DeserializeLengthDelimited reads back.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, PlayerModule instance)
        {
            byte[] data = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }
}
