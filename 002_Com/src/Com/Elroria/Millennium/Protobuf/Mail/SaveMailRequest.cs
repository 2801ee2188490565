/*
 * Reads and writes a two-field protocol buffer message holding a mail category and a mail id
 * string. The byte-array, stream, length-prefixed and caller-bounded readers all lead into one of
 * three loops. Each loop matches the key byte against the known tags, skips any other field, and
 * fills a caller-supplied or freshly made instance. Writing goes through Serialize, which emits
 * field 1 as a varint and field 2 as a UTF-8 string. SerializeToBytes and SerializeLengthDelimited
 * wrap Serialize, and the latter adds the varint byte count that DeserializeLengthDelimited
 * expects on the way back in.
 */
using System;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
    [Serializable]
    public class SaveMailRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Fills this same object rather than a new one, so any field the buffer leaves out keeps
        /// the value it already had.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return SaveMailRequest.Deserialize(buffer, this);
        }

        /// <summary>
        /// Field 1, sent as a varint; Serialize writes it even when it holds its default value.
        /// </summary>
        public global::Com.Elroria.Millennium.Protobuf.Mail.Category Category;

        /// <summary>
        /// Field 2; must be non-null when Serialize is called.
        /// </summary>
        public string MailId;

        public SaveMailRequest()
        {
        }

        public static SaveMailRequest Deserialize(System.IO.Stream stream)
        {
            var instance = new global::Com.Elroria.Millennium.Protobuf.Mail.SaveMailRequest();
            global::Com.Elroria.Millennium.Protobuf.Mail.SaveMailRequest.Deserialize(stream, instance);
            return instance;
        }

        public static SaveMailRequest DeserializeLengthDelimited(System.IO.Stream stream)
        {
            var instance = new global::Com.Elroria.Millennium.Protobuf.Mail.SaveMailRequest();
            SaveMailRequest.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static SaveMailRequest DeserializeLength(System.IO.Stream stream, int length)
        {
            var instance = new global::Com.Elroria.Millennium.Protobuf.Mail.SaveMailRequest();
            SaveMailRequest.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static SaveMailRequest Deserialize(byte[] buffer)
        {
            global::Com.Elroria.Millennium.Protobuf.Mail.SaveMailRequest instance = new global::Com.Elroria.Millennium.Protobuf.Mail.SaveMailRequest();
            using (var ms = new System.IO.MemoryStream(buffer))
                global::Com.Elroria.Millennium.Protobuf.Mail.SaveMailRequest.Deserialize(ms, instance);
            return instance;
        }

        public static SaveMailRequest Deserialize(byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Mail.SaveMailRequest instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                global::Com.Elroria.Millennium.Protobuf.Mail.SaveMailRequest.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads tags until ReadByte returns -1, so the whole rest of the stream is taken as this
        /// message. An empty stream returns the instance untouched, and when a tag appears twice
        /// the later value overwrites the earlier one.
        /// </summary>
        public static SaveMailRequest Deserialize(System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Mail.SaveMailRequest instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                    // Key 8 is field 1 with wire type 0 (1 << 3 | 0). The varint is cast straight
                    // to Category with no check that it names a defined value.
                    case 8:
                        instance.Category = (global::Com.Elroria.Millennium.Protobuf.Mail.Category) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // Key 18 is field 2 with wire type 2 (2 << 3 | 2), a length-prefixed string.
                    case 18:
                        instance.MailId = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                }

                // Any other byte begins a key for a field this class does not handle; ReadKey is
                // given the byte already read plus the stream to decode the full key, and SkipKey
                // moves past that field's value.
                var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
                uint field = key.Field;
                // Field number 0 is not valid in protocol buffers, so it is treated as a sign the
                // stream is out of step and parsing stops with an exception.
                if (field == 0U)
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static SaveMailRequest DeserializeLengthDelimited(System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Mail.SaveMailRequest instance)
        {
            // The message is preceded by its byte count as a varint, and adding the position after
            // that prefix gives the absolute end. For example, a prefix of 5 read from position 0
            // leaves the stream at 1, so the limit is 6. The stream must be able to report
            // Position.
            long limit = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte != -1)
                    {
                        switch (keyByte)
                        {
                            case 8:
                                instance.Category = (global::Com.Elroria.Millennium.Protobuf.Mail.Category) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 18:
                                instance.MailId = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                                continue;
                        }

                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    }

                    // The stream ended before the limit was reached, so the message is truncated.
                    throw new System.IO.EndOfStreamException();
                }
                // Stopping exactly at the limit means every field ended on the boundary. Being
                // beyond it means the last value ran over the declared length, and that throws.
                if (stream.Position == limit)
                    break;
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            }
            return instance;
        }

        public static SaveMailRequest DeserializeLength(System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Mail.SaveMailRequest instance)
        {
            // Same loop as DeserializeLengthDelimited, but the caller supplies the byte count, so
            // no prefix is read; a length of 0 returns the instance unchanged.
            long limit = (long) (stream.Position + length);
            while (true)
            {
                if (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte != -1)
                    {
                        switch (keyByte)
                        {
                            case 8:
                                instance.Category = (global::Com.Elroria.Millennium.Protobuf.Mail.Category) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 18:
                                instance.MailId = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                                continue;
                        }

                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    }

                    throw new System.IO.EndOfStreamException();
                }
                if (stream.Position == limit)
                    break;
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            }
            return instance;
        }

        public byte[] ToBytes()
        {
            return SaveMailRequest.SerializeToBytes(this);
        }

        public static void Serialize(System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Mail.SaveMailRequest instance)
        {
            var ms = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            
            // Category is always written as tag then varint, so a zero category still costs two
            // bytes: 8 and 0.
            stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Category);
            
            // The null check comes after Category has been written, so a missing MailId throws
            // with the tag and category already in the output stream.
            if (instance.MailId == null) throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("MailId is required by the proto specification.");
            
            stream.WriteByte(18);
            // The string goes out as UTF-8 bytes under wire type 2, length-prefixed, which is the
            // form ReadString reads back.
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.MailId));

            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Mail.SaveMailRequest instance)
        {
            // Uses a fresh MemoryStream per call; ToArray copies out exactly the bytes written.
            using (var ms = new System.IO.MemoryStream())
            {
                global::Com.Elroria.Millennium.Protobuf.Mail.SaveMailRequest.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Mail.SaveMailRequest instance)
        {
            // Serializing into a byte array first makes the length known before it must be
            // written. The varint count then precedes the bytes, matching what
            // DeserializeLengthDelimited reads.
            byte[] buffer = global::Com.Elroria.Millennium.Protobuf.Mail.SaveMailRequest.SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
