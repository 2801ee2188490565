/*
 * Reads and writes a protocol buffer message whose only field, number 1, holds a nested SavedMail,
 * using the SilentOrbit parser. Every public Deserialize overload funnels into one of three loops
 * that share the same field handling and differ only in their stopping rule: end of stream, a
 * varint length prefix, or a length passed in by the caller. Serialization buffers the nested
 * SavedMail in a MemoryStream taken from the parser's shared stack so its length can precede it,
 * and SerializeToBytes and SerializeLengthDelimited build on that. SavedMails must be non-null
 * before serializing.
 */
#pragma warning disable 1591

#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;
namespace Com.Elroria.Millennium.Protobuf.Mail
{
    [global::System.Serializable]
    public class NewSavedMail : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1; decoding leaves it null when the input has no field 1, and Serialize rejects
        /// that state.
        /// </summary>
        public SavedMail SavedMails;

        public NewSavedMail() {}
        /// <summary>
        /// Decodes into this instance instead of allocating one, so an existing SavedMails value is
        /// merged with the input.
        /// </summary>
        public pb::IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        public static NewSavedMail Deserialize(Stream stream)
        {
            NewSavedMail instance = new NewSavedMail();
            Deserialize(stream, instance);
            return instance;
        }

        public static NewSavedMail DeserializeLengthDelimited(Stream stream)
        {
            NewSavedMail instance = new NewSavedMail();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static NewSavedMail DeserializeLength(Stream stream, int length)
        {
            NewSavedMail instance = new NewSavedMail();
            DeserializeLength(stream, length, instance);
            return instance;
        }

		public static NewSavedMail Deserialize(byte[] buffer)
        {
            NewSavedMail instance = new NewSavedMail();
			using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

		public static NewSavedMail Deserialize(byte[] buffer, NewSavedMail instance)
        {
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// End of stream is the normal exit here, so the entire remaining stream must belong to
        /// this message.
        /// </summary>
        public static NewSavedMail Deserialize(Stream stream, NewSavedMail instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                    default:
                        // Key bytes other than 10 are read as a full varint key and skipped by
                        // wire type; field 0 cannot occur in valid data and means the read
                        // position is off.
                        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        pb::ProtocolParser.SkipKey(stream, key);
                        continue;
                    // Key 10 means field 1, wire type 2: (1 << 3) | 2.
                    case 10:
                    {
                            // A second occurrence of field 1 merges into the already decoded
                            // SavedMail rather than replacing it.
                            if (instance.SavedMails == null)
                                instance.SavedMails = SavedMail.DeserializeLengthDelimited(stream);
                            else
                                SavedMail.DeserializeLengthDelimited(stream, instance.SavedMails);
                        continue;
                    }
                }
            }

            
            return instance;
        }

        public static NewSavedMail DeserializeLengthDelimited(Stream stream, NewSavedMail instance)
        {
            // The length prefix is added to the current position to get an absolute limit, e.g.
            // prefix 12 read with Position then at 4 gives limit 16.
            long limit = pb::ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    // Equality with the limit is the clean exit; overshooting means a skipped or
                    // nested field was longer than the prefix allowed.
                    if (stream.Position == limit)
                        break;
                    else
                        throw new pb::ProtocolBufferException("Read past max limit");
                }
                
                int keyByte = stream.ReadByte();
                // Hitting end of stream before the limit is an error here, because the prefix
                // declared more bytes than exist.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                
                switch (keyByte)
                {
                    default:
                        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        pb::ProtocolParser.SkipKey(stream, key);
                        continue;
                    case 10:
                    {
                            if (instance.SavedMails == null)
                                instance.SavedMails = SavedMail.DeserializeLengthDelimited(stream);
                            else
                                SavedMail.DeserializeLengthDelimited(stream, instance.SavedMails);
                        continue;
                    }
                }
            }

            
            return instance;
        }
        
        public static NewSavedMail DeserializeLength(Stream stream, int length, NewSavedMail instance)
        {
            // The caller supplies the byte count, so no prefix is read from the stream.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new pb::ProtocolBufferException("Read past max limit");
                }
                
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                
                switch (keyByte)
                {
                    default:
                        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        pb::ProtocolParser.SkipKey(stream, key);
                        continue;
                    case 10:
                    {
                            if (instance.SavedMails == null)
                                instance.SavedMails = SavedMail.DeserializeLengthDelimited(stream);
                            else
                                SavedMail.DeserializeLengthDelimited(stream, instance.SavedMails);
                        continue;
                    }
                }
            }

            
            return instance;
        }

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

        /// <summary>
        /// Emits field 1 without an outer length prefix; readers must use the unbounded or
        /// caller-length overloads.
        /// </summary>
        public static void Serialize(Stream stream, NewSavedMail instance)
        {
            // A scratch stream from the shared stack holds the nested message so its size is known
            // first; it is cleared before use and pushed back after copying.
            MemoryStream msInstanceSavedMails = pb::ProtocolParser.Stack.Pop();
            if(instance.SavedMails == null)
                throw new pb::ProtocolBufferException("SavedMails is required by the proto specification.");
            stream.WriteByte(0xa);
            msInstanceSavedMails.SetLength(0);
            SavedMail.Serialize(msInstanceSavedMails, instance.SavedMails);
            uint sizeInstanceSavedMails = (uint)msInstanceSavedMails.Length;
            // Varint size, then the buffered bytes, the same layout the key 10 branch consumes.
            pb::ProtocolParser.WriteUInt32(stream, sizeInstanceSavedMails);
            msInstanceSavedMails.WriteTo(stream);
            pb::ProtocolParser.Stack.Push(msInstanceSavedMails);
        }
        
		public static byte[] SerializeToBytes(NewSavedMail instance)
		{
			using(var stream = new MemoryStream())
			{
				Serialize(stream, instance);
				return stream.ToArray();
			}
		}
		
        /// <summary>
        /// Builds the full message as an array first so its length can be written as the varint
        /// prefix that DeserializeLengthDelimited reads.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, NewSavedMail instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
    
}

#endregion

#pragma warning restore 1591
