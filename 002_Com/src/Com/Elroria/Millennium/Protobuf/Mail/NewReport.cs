/*
 * Reads and writes a protocol buffer message whose only field, number 1, holds a nested
 * ReportMail, using the SilentOrbit parser. Each public Deserialize overload creates or takes an
 * instance and ends in one of three loops that differ only in where they stop: at end of stream,
 * at a length prefix read from the stream, or at a length given by the caller. Serialize writes
 * the nested mail into a scratch MemoryStream borrowed from the parser's shared stack, so its size
 * can be written before its bytes. Mail must be set before any serialize call.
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
    public class NewReport : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1; stays null after decoding if the input lacks it, and Serialize throws while it
        /// is null.
        /// </summary>
        public ReportMail Mail;

        public NewReport() {}
        /// <summary>
        /// Decodes into this existing instance rather than a new one, so a mail already present is
        /// merged with the decoded one.
        /// </summary>
        public pb::IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        public static NewReport Deserialize(Stream stream)
        {
            NewReport instance = new NewReport();
            Deserialize(stream, instance);
            return instance;
        }

        public static NewReport DeserializeLengthDelimited(Stream stream)
        {
            NewReport instance = new NewReport();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static NewReport DeserializeLength(Stream stream, int length)
        {
            NewReport instance = new NewReport();
            DeserializeLength(stream, length, instance);
            return instance;
        }

		public static NewReport Deserialize(byte[] buffer)
        {
            NewReport instance = new NewReport();
			using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

		public static NewReport Deserialize(byte[] buffer, NewReport instance)
        {
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads keys until ReadByte returns -1, so the whole rest of the stream is taken as one
        /// message; use the length-bounded overloads when more data follows.
        /// </summary>
        public static NewReport Deserialize(Stream stream, NewReport instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                    default:
                        // Any key byte other than 10 is decoded as a full varint key, so unknown
                        // fields can be skipped by wire type; field number 0 is never valid and
                        // points to a misaligned stream.
                        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        pb::ProtocolParser.SkipKey(stream, key);
                        continue;
                    // 10 is the key for field 1 with wire type 2 (length-delimited): (1 << 3) | 2
                    // = 10.
                    case 10:
                    {
                            // A repeated field 1 is merged into the mail already read instead of
                            // replacing it.
                            if (instance.Mail == null)
                                instance.Mail = ReportMail.DeserializeLengthDelimited(stream);
                            else
                                ReportMail.DeserializeLengthDelimited(stream, instance.Mail);
                        continue;
                    }
                }
            }

            
            return instance;
        }

        public static NewReport DeserializeLengthDelimited(Stream stream, NewReport instance)
        {
            // The varint prefix becomes an absolute end position, e.g. prefix 5 read leaving
            // Position at 2 gives limit 7; the stream must support Position.
            long limit = pb::ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    // Stopping exactly on the limit ends the message; being past it means a field
                    // overran the declared length.
                    if (stream.Position == limit)
                        break;
                    else
                        throw new pb::ProtocolBufferException("Read past max limit");
                }
                
                int keyByte = stream.ReadByte();
                // Unlike the unbounded loop, running out of data before the limit is an error,
                // since the prefix promised more bytes.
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
                            if (instance.Mail == null)
                                instance.Mail = ReportMail.DeserializeLengthDelimited(stream);
                            else
                                ReportMail.DeserializeLengthDelimited(stream, instance.Mail);
                        continue;
                    }
                }
            }

            
            return instance;
        }
        
        public static NewReport DeserializeLength(Stream stream, int length, NewReport instance)
        {
            // Same bounded loop, but the byte count comes from the caller instead of from the
            // stream.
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
                            if (instance.Mail == null)
                                instance.Mail = ReportMail.DeserializeLengthDelimited(stream);
                            else
                                ReportMail.DeserializeLengthDelimited(stream, instance.Mail);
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
        /// Writes field 1 with no outer length prefix, so the output pairs with Deserialize(Stream)
        /// or DeserializeLength.
        /// </summary>
        public static void Serialize(Stream stream, NewReport instance)
        {
            // The nested size is only known after writing it, so it goes to a scratch stream from
            // the shared stack, cleared first and pushed back afterwards for reuse.
            MemoryStream msInstanceMail = pb::ProtocolParser.Stack.Pop();
            if(instance.Mail == null)
                throw new pb::ProtocolBufferException("Mail is required by the proto specification.");
            stream.WriteByte(0xa);
            msInstanceMail.SetLength(0);
            ReportMail.Serialize(msInstanceMail, instance.Mail);
            uint sizeInstanceMail = (uint)msInstanceMail.Length;
            // Varint length, then the buffered bytes, which is the layout the case 10 branch reads
            // back.
            pb::ProtocolParser.WriteUInt32(stream, sizeInstanceMail);
            msInstanceMail.WriteTo(stream);
            pb::ProtocolParser.Stack.Push(msInstanceMail);
        }
        
		public static byte[] SerializeToBytes(NewReport instance)
		{
			using(var stream = new MemoryStream())
			{
				Serialize(stream, instance);
				return stream.ToArray();
			}
		}
		
        /// <summary>
        /// Serializes to an array first so the total size is known for the prefix that
        /// DeserializeLengthDelimited expects.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, NewReport instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
    
}

#endregion

#pragma warning restore 1591
