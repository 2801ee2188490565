/*
 * Reads and writes a mail item in protocol buffer wire format: a required Id, an optional
 * translated subject and a repeated list of nested MailMessage records. The public Deserialize
 * overloads funnel into three parsing loops, which read to end of stream, after a varint length
 * prefix, or over a caller-given length. Each nested message is handed to
 * MailMessage.DeserializeLengthDelimited. Serialize writes each nested message into a scratch
 * buffer borrowed from ProtocolParser.Stack so its length is known before it is written, then
 * returns the buffer to the stack.
 */
namespace Com.Elroria.Millennium.Protobuf.Mail
{
    [global::System.Serializable]
    public class PlayerMailItem : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, required: Serialize throws ProtocolBufferException when it is null, and this
        /// check comes before any byte is written.
        /// </summary>
        public string Id = default(string);
        /// <summary>
        /// Field 2, optional: left out of the output when null.
        /// </summary>
        public string TranslatedSubject = default(string);
        /// <summary>
        /// Field 3, repeated nested messages; it stays null until a Deserialize overload or a
        /// caller creates it.
        /// </summary>
        public global::System.Collections.Generic.List<MailMessage> Messages;
        public PlayerMailItem()
        {
        }

        /// <summary>
        /// Parses into this instance, so decoded messages are appended to the existing Messages
        /// list and absent fields keep their values.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        public static PlayerMailItem Deserialize(global::System.IO.Stream stream)
        {
            var instance = new PlayerMailItem();
            Deserialize(stream, instance);
            return instance;
        }

        public static PlayerMailItem DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            var instance = new PlayerMailItem();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PlayerMailItem DeserializeLength(global::System.IO.Stream stream, int length)
        {
            var instance = new PlayerMailItem();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static PlayerMailItem Deserialize(byte[] buffer)
        {
            var instance = new PlayerMailItem();
            using (var ms = new global::System.IO.MemoryStream(buffer))
            	Deserialize(ms, instance);
            return instance;
        }

        public static PlayerMailItem Deserialize(byte[] buffer, PlayerMailItem instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
            	Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Treats the whole remaining stream as this message and stops only when ReadByte returns
        /// -1.
        /// </summary>
        public static PlayerMailItem Deserialize(global::System.IO.Stream stream, PlayerMailItem instance)
        {
            if (instance.Messages == null)
                instance.Messages = new global::System.Collections.Generic.List<MailMessage>();
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // Keys 10, 18 and 26 are fields 1, 2 and 3, all with wire type 2
                // (length-delimited).
                switch (keyByte)
                {
                    case 10:
                        instance.Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 18:
                        instance.TranslatedSubject = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 26:
                        // The bytes after the key go to MailMessage.DeserializeLengthDelimited,
                        // matching the key, varint length and bytes layout Serialize writes for
                        // each message.
                        instance.Messages.Add(MailMessage.DeserializeLengthDelimited(stream));
                        continue;
                    default:
                        // Unknown keys, and known fields with a different wire type, are decoded
                        // as full keys and skipped; field 0 is rejected.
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
        /// Limit is the prefix value plus the position just after the prefix, so the stream must
        /// support Position.
        /// </summary>
        public static PlayerMailItem DeserializeLengthDelimited(global::System.IO.Stream stream, PlayerMailItem instance)
        {
            if (instance.Messages == null)
                instance.Messages = new global::System.Collections.Generic.List<MailMessage>();
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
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
                        instance.TranslatedSubject = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 26:
                        instance.Messages.Add(MailMessage.DeserializeLengthDelimited(stream));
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

            // A nested message or string that ran past the limit leaves Position beyond it, and
            // this check rejects the result.
            if (stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// No prefix is read; a length of 0 returns the instance with only an empty Messages list
        /// created if it was null.
        /// </summary>
        public static PlayerMailItem DeserializeLength(global::System.IO.Stream stream, int length, PlayerMailItem instance)
        {
            if (instance.Messages == null)
                instance.Messages = new global::System.Collections.Generic.List<MailMessage>();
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
                        instance.TranslatedSubject = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 26:
                        instance.Messages.Add(MailMessage.DeserializeLengthDelimited(stream));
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

        public static void Serialize(global::System.IO.Stream stream, PlayerMailItem instance)
        {
            // Borrows a MemoryStream from ProtocolParser.Stack as scratch space for nested
            // messages; the Push at the end returns it.
            var data = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            if (instance.Id == null)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Id is required by the proto specification.");
            stream.WriteByte((byte)10);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Id));
            if (instance.TranslatedSubject != null)
            {
                stream.WriteByte((byte)18);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.TranslatedSubject));
            }

            if (instance.Messages != null)
            {
                foreach (var i in instance.Messages)
                {
                    stream.WriteByte((byte)26);
                    // Clearing the scratch buffer for each message keeps the previous message's
                    // bytes out of the measured length.
                    data.SetLength(0);
                    MailMessage.Serialize(data, i);
                    // The length must be known before the nested bytes are copied, because the
                    // prefix comes first: a message that serializes to 12 bytes goes out as key
                    // 26, varint 12, then those 12 bytes.
                    uint length = (uint)data.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                    // MemoryStream.WriteTo copies the buffer's entire contents whatever its
                    // current Position.
                    data.WriteTo(stream);
                }
            }

            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(data);
        }

        /// <summary>
        /// Serializes into a fresh MemoryStream and returns a copy of the bytes made by ToArray.
        /// </summary>
        public static byte[] SerializeToBytes(PlayerMailItem instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
            	Serialize(ms, instance);
            	return ms.ToArray();
            }
        }

        /// <summary>
        /// Serializes to an array first to learn the byte count, then writes the count as a varint
        /// followed by the bytes, the form DeserializeLengthDelimited expects.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, PlayerMailItem instance)
        {
            byte[] data = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }
}
