/*
 * Reads and writes a mail header record in protocol buffer wire format through the SilentOrbit
 * ProtocolParser helpers. Every public Deserialize overload either creates an instance or takes a
 * caller's instance, then hands off to one of three parsing loops. One reads to the end of the
 * stream, one reads a varint length prefix first, and one takes a caller-given length. Each loop
 * dispatches on the key byte and skips unknown fields. Serialize writes the fields in field-number
 * order and throws when a required string is null. SerializeToBytes and SerializeLengthDelimited
 * are built on top of it, and Serialize borrows a buffer from the shared ProtocolParser.Stack and
 * pushes it back at the end.
 */
namespace Com.Elroria.Millennium.Protobuf.Mail
{
    [global::System.Serializable]
    public class PlayerMailHeader : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, required: Serialize throws ProtocolBufferException when it is null. SenderName
        /// (field 2) and Text (field 4) are required the same way, while Subject (field 3) and
        /// AllianceTag (field 8) are simply left out of the output when null.
        /// </summary>
        public string Id = default(string);
        public string SenderName = default(string);
        public string Subject = default(string);
        public string Text = default(string);
        /// <summary>
        /// Fields 5, 6, 9 and 10 are varints that Serialize writes unconditionally, so a false or
        /// zero value still appears on the wire.
        /// </summary>
        public bool Read = default(bool);
        /// <summary>
        /// Stored as a varint through a ulong cast: -1 becomes 0xFFFFFFFFFFFFFFFF and is written as
        /// ten bytes, and the (long) cast on read turns it back into -1.
        /// </summary>
        public long SecondsSinceReceived = default(long);
        /// <summary>
        /// Field 7, repeated: each entry is its own key-and-string record. The constructor leaves
        /// it null, every Deserialize overload that parses fields creates it when null, and
        /// Serialize writes nothing for a null list.
        /// </summary>
        public global::System.Collections.Generic.List<string> Badwords;
        public string AllianceTag = default(string);
        /// <summary>
        /// The int is sign-extended by the ulong cast, so -2 goes out as 0xFFFFFFFFFFFFFFFE, and
        /// the (int) cast on read keeps the low 32 bits, giving -2 again.
        /// </summary>
        public int VisualWodId = default(int);
        public bool Saved = default(bool);
        public PlayerMailHeader()
        {
        }

        /// <summary>
        /// Parses into this same instance rather than a new one, so fields absent from the buffer
        /// keep their current values and Badwords entries are appended to whatever the list already
        /// holds.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        /// <summary>
        /// Parses until the stream ends, so any bytes after the message are read as further fields
        /// of it.
        /// </summary>
        public static PlayerMailHeader Deserialize(global::System.IO.Stream stream)
        {
            var instance = new PlayerMailHeader();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint length before the message bytes, the form SerializeLengthDelimited
        /// writes.
        /// </summary>
        public static PlayerMailHeader DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            var instance = new PlayerMailHeader();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// Reads exactly length bytes from the current position; no prefix is read.
        /// </summary>
        public static PlayerMailHeader DeserializeLength(global::System.IO.Stream stream, int length)
        {
            var instance = new PlayerMailHeader();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static PlayerMailHeader Deserialize(byte[] buffer)
        {
            var instance = new PlayerMailHeader();
            using (var ms = new global::System.IO.MemoryStream(buffer))
            	Deserialize(ms, instance);
            return instance;
        }

        public static PlayerMailHeader Deserialize(byte[] buffer, PlayerMailHeader instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
            	Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Unbounded parser: the only normal exit is ReadByte returning -1 at end of stream.
        /// </summary>
        public static PlayerMailHeader Deserialize(global::System.IO.Stream stream, PlayerMailHeader instance)
        {
            if (instance.Badwords == null)
                instance.Badwords = new global::System.Collections.Generic.List<string>();
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // A one-byte key is (field number << 3) | wire type: 10 is field 1 with wire type
                // 2 (length-delimited), 40 is field 5 with wire type 0 (varint), and so on up to
                // 80 for field 10.
                switch (keyByte)
                {
                    case 10:
                        // A repeated key for a single-valued field overwrites the earlier value,
                        // so the last occurrence wins.
                        instance.Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 18:
                        instance.SenderName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 26:
                        instance.Subject = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 34:
                        instance.Text = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 40:
                        instance.Read = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    case 48:
                        instance.SecondsSinceReceived = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 58:
                        // The repeated field is the one case that appends instead of overwriting.
                        instance.Badwords.Add(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream));
                        continue;
                    case 66:
                        instance.AllianceTag = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 72:
                        instance.VisualWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 80:
                        instance.Saved = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    default:
                        // Any other byte, including a known field with an unexpected wire type
                        // such as 41 (field 5, wire type 1), is decoded as a full key starting
                        // from this byte and its value is skipped.
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        // Field number 0 is not valid in protobuf, so seeing it means the reader
                        // has lost its place in the stream.
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            return instance;
        }

        /// <summary>
        /// The end position is the prefix value added to the position just after the prefix, so the
        /// stream must support Position. Example: a one-byte prefix of 5 read at position 0 leaves
        /// Position at 1, giving a limit of 6.
        /// </summary>
        public static PlayerMailHeader DeserializeLengthDelimited(global::System.IO.Stream stream, PlayerMailHeader instance)
        {
            if (instance.Badwords == null)
                instance.Badwords = new global::System.Collections.Generic.List<string>();
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // Running out of data before the limit is an error here, unlike the unbounded
                // overload where it ends the message.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 10:
                        instance.Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 18:
                        instance.SenderName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 26:
                        instance.Subject = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 34:
                        instance.Text = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 40:
                        instance.Read = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    case 48:
                        instance.SecondsSinceReceived = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 58:
                        instance.Badwords.Add(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream));
                        continue;
                    case 66:
                        instance.AllianceTag = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 72:
                        instance.VisualWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 80:
                        instance.Saved = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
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

            // A field whose bytes run past limit leaves Position beyond it; the loop then stops,
            // and this check rejects the message.
            if (stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Same loop as the length-delimited overload, but the caller supplies the length. A length
        /// of 0 returns the instance unchanged apart from the Badwords list being created.
        /// </summary>
        public static PlayerMailHeader DeserializeLength(global::System.IO.Stream stream, int length, PlayerMailHeader instance)
        {
            if (instance.Badwords == null)
                instance.Badwords = new global::System.Collections.Generic.List<string>();
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 10:
                        instance.Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 18:
                        instance.SenderName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 26:
                        instance.Subject = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 34:
                        instance.Text = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 40:
                        instance.Read = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    case 48:
                        instance.SecondsSinceReceived = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 58:
                        instance.Badwords.Add(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream));
                        continue;
                    case 66:
                        instance.AllianceTag = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 72:
                        instance.VisualWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 80:
                        instance.Saved = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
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
        /// Writes each field as its fixed key byte followed by the value, without an outer length
        /// prefix.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, PlayerMailHeader instance)
        {
            // Takes a buffer from the shared ProtocolParser.Stack; the Push at the end of the
            // method returns it.
            var data = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            if (instance.Id == null)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Id is required by the proto specification.");
            stream.WriteByte((byte)10);
            // WriteBytes writes the UTF-8 byte count as a varint and then the bytes, so the count
            // is in bytes, not characters: "é" counts as 2.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Id));
            // Required fields are checked as writing proceeds, so when SenderName or Text is null
            // the exception comes after earlier fields are already on stream.
            if (instance.SenderName == null)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("SenderName is required by the proto specification.");
            stream.WriteByte((byte)18);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.SenderName));
            if (instance.Subject != null)
            {
                stream.WriteByte((byte)26);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Subject));
            }

            if (instance.Text == null)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Text is required by the proto specification.");
            stream.WriteByte((byte)34);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Text));
            stream.WriteByte((byte)40);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Read);
            stream.WriteByte((byte)48);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsSinceReceived);
            // A null list writes nothing; a null entry inside it makes Encoding.UTF8.GetBytes
            // throw.
            if (instance.Badwords != null)
            {
                foreach (var i in instance.Badwords)
                {
                    stream.WriteByte((byte)58);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(i));
                }
            }

            if (instance.AllianceTag != null)
            {
                stream.WriteByte((byte)66);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.AllianceTag));
            }

            stream.WriteByte((byte)72);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.VisualWodId);
            stream.WriteByte((byte)80);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Saved);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(data);
        }

        /// <summary>
        /// Serializes into a fresh MemoryStream and returns a copy of its contents made by ToArray.
        /// </summary>
        public static byte[] SerializeToBytes(PlayerMailHeader instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
            	Serialize(ms, instance);
            	return ms.ToArray();
            }
        }

        /// <summary>
        /// Serializes the whole message first so its byte count is known, then writes that count as
        /// a varint before the bytes. DeserializeLengthDelimited reads this form back.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, PlayerMailHeader instance)
        {
            byte[] data = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }
}
