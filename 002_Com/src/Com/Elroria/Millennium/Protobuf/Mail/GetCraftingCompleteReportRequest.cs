/*
 * Converts a request holding one string id between an object and protobuf bytes, with the id as
 * field 1, wire type 2, in UTF-8. Decoding follows the same three entry loops as the other
 * messages, and unknown fields are skipped. Serialize treats the id as required and throws before
 * writing anything when it is null.
 */
namespace Com.Elroria.Millennium.Protobuf.Mail
{
    /// <summary>
    /// A single string field. A new instance has it null, and decoding sets it only if field 1
    /// appears.
    /// </summary>
    [global::System.Serializable]
    public class GetCraftingCompleteReportRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Required when serializing. When decoding, the last field-1 record wins.
        /// </summary>
        public string MailId;
        public GetCraftingCompleteReportRequest()
        {
        }
        /// <summary>
        /// Overwrites MailId on this object when the buffer contains it; otherwise the current
        /// value is left as is.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest.Deserialize(buffer, this);
        }
        /// <summary>
        /// Reads until the stream ends, so the stream must contain only this message.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest Deserialize(global::System.IO.Stream stream)
        {
            Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest instance = new Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest();
            Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest.Deserialize(stream, instance);
            return instance;
        }
        /// <summary>
        /// Reads a varint length, then exactly that many body bytes.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest instance = new Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest();
            Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        /// <summary>
        /// The length comes from the caller, with no prefix on the stream.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest DeserializeLength(global::System.IO.Stream stream, int length)
        {
            Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest instance = new Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest();
            Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest.DeserializeLength(stream, length, instance);
            return instance;
        }
        /// <summary>
        /// Parses the whole array as one message.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest Deserialize(byte[] buffer)
        {
            Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest instance = new Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest.Deserialize(ms, instance);
            return instance;
        }
        public static Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest.Deserialize(ms, instance);
            return instance;
        }
        public static Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest Deserialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest instance)
        {
            // There is no list to prepare, so the loop starts at once, and -1 from ReadByte is the
            // normal end.
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    // 10 is field 1 with wire type 2. ReadString reads a varint length and then
                    // the string's bytes.
                    case 10:
                        instance.MailId = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                }
                // An unknown key is fully decoded and its value skipped by wire type.
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                uint fieldId = key.Field;
                // Field number zero is invalid protobuf, pointing to misaligned or damaged input.
                if (fieldId == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }
        public static Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest DeserializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest instance)
        {
            // Example: after a one-byte prefix of 4 read at Position 0, limit is 5, enough for 0A
            // 02 61 62, which is MailId "ab".
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // The data ends before the limit, so the body is truncated.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 10:
                        instance.MailId = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                uint fieldId = key.Field;
                if (fieldId == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            // A string that runs past the limit leaves Position beyond it and is rejected.
            if(stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }
        public static Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest DeserializeLength(global::System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest instance)
        {
            // A length of 0 leaves MailId untouched, and a negative length throws at the check
            // after the loop.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 10:
                        instance.MailId = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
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
        /// The result carries no length prefix.
        /// </summary>
        public byte[] ToBytes()
        {
            return Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest.SerializeToBytes(this);
        }
        public static void Serialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest instance)
        {
            global::System.IO.MemoryStream ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // The required-field check happens before the key is written, so a null id leaves the
            // output stream untouched.
            if(instance.MailId == null)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("MailId is required by the proto specification.");
            // Field 1, wire type 2: (1 << 3) | 2.
            stream.WriteByte((byte)10);
            // WriteBytes prefixes the UTF-8 bytes with their varint count, so the byte length is
            // sent rather than the character count: a one-character "é" goes out as 0A 02 C3 A9.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.MailId));
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }
        public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest instance)
        {
            // A private MemoryStream whose contents become the returned array.
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
            {
            Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest.Serialize(ms, instance);
            return ms.ToArray();
            }
        }
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest instance)
        {
            // The body is encoded first so the varint length can precede it. A null MailId throws
            // here, before anything reaches the stream.
            byte[] bytes = Com.Elroria.Millennium.Protobuf.Mail.GetCraftingCompleteReportRequest.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
