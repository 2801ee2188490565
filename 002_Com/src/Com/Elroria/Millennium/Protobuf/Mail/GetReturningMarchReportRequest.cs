/*
 * Converts a mail request that carries one string identifier to and from protocol buffer bytes.
 * Reading scans key bytes: 10 marks the identifier, and any other key is decoded and its payload
 * skipped, so unknown fields pass without error. The three readers differ only in where they stop:
 * at the end of the stream, at a varint length prefix, or at a length the caller gives. Writing
 * refuses a null identifier. The length-delimited writer frames the plain bytes with a varint size
 * that DeserializeLengthDelimited reads back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
	[global::System.Serializable]
	public class GetReturningMarchReportRequest : IProtoBuf
	{
		/// <summary>
		/// Serialize requires this and throws if it is null. Reading leaves it null when the field
		/// is absent, or at its earlier value on a reused instance.
		/// </summary>
		public string MailId;
		
		public GetReturningMarchReportRequest() {}
		/// <summary>
		/// Fills this instance rather than a new one, so a field missing from buffer keeps whatever
		/// value it already had.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return GetReturningMarchReportRequest.Deserialize(buffer, this);
		}
		public static GetReturningMarchReportRequest Deserialize(Stream stream)
		{
			GetReturningMarchReportRequest instance = new GetReturningMarchReportRequest();
			Deserialize(stream, instance);
			return instance;
		}
		public static GetReturningMarchReportRequest DeserializeLengthDelimited(Stream stream)
		{
			GetReturningMarchReportRequest instance = new GetReturningMarchReportRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static GetReturningMarchReportRequest DeserializeLength(Stream stream, int length)
		{
			GetReturningMarchReportRequest instance = new GetReturningMarchReportRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		public static GetReturningMarchReportRequest Deserialize(byte[] buffer)
		{
			GetReturningMarchReportRequest instance = new GetReturningMarchReportRequest();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static GetReturningMarchReportRequest Deserialize(byte[] buffer, GetReturningMarchReportRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static GetReturningMarchReportRequest Deserialize(Stream stream, GetReturningMarchReportRequest instance)
		{
			// Runs until ReadByte returns -1, so the message must fill the rest of the stream. An
			// empty stream yields an instance with MailId unset.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					// 10 is field 1 with wire type 2 (1 << 3 | 2), meaning a varint length
					// followed by UTF-8 bytes. If the field appears twice, the last value wins.
					case 10:
						instance.MailId = ProtocolParser.ReadString(stream);
						continue;
					default:
						// A key may span several bytes, so ReadKey continues the varint from the
						// byte already read. SkipKey then consumes the value according to its wire
						// type.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		public static GetReturningMarchReportRequest DeserializeLengthDelimited(Stream stream, GetReturningMarchReportRequest instance)
		{
			// The limit is absolute. With the stream at position 4 and a one-byte prefix of 6, the
			// prefix read leaves Position at 5, so the body ends at 11. Reading Position needs a
			// stream that supports it.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{ 
				int keyByte = stream.ReadByte();
				// Inside a framed body, running out of bytes is an error rather than a normal end.
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						instance.MailId = ProtocolParser.ReadString(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			// A field whose payload crosses the limit leaves Position beyond it. That is reported
			// here instead of returning a half-read message.
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		public static GetReturningMarchReportRequest DeserializeLength(Stream stream, int length, GetReturningMarchReportRequest instance)
		{
			// The caller supplies the body length, measured from the current position. A length of
			// zero returns the instance unchanged. A negative length puts the limit behind
			// Position, so the loop never runs and the final check throws.
			long limit = stream.Position + length; 
			while (stream.Position < limit)
			{ 
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						instance.MailId = ProtocolParser.ReadString(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		public byte[] ToBytes()
		{
			return GetReturningMarchReportRequest.SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, GetReturningMarchReportRequest instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			
			if(instance.MailId == null)
				throw new ProtocolBufferException("MailId is required by the proto specification.");
			// For MailId "abc" this writes 0x0A, then WriteBytes writes the length 3 and the three
			// bytes, five bytes in all.
			stream.WriteByte(10);
			ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.MailId));
			
			ProtocolParser.Stack.Push(msField);
		}
		public static byte[] SerializeToBytes(GetReturningMarchReportRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		public static void SerializeLengthDelimited(Stream stream, GetReturningMarchReportRequest instance)
		{
			// The body is built first because its size must be written before it.
			byte[] buffer = GetReturningMarchReportRequest.SerializeToBytes(instance);
			uint length = (uint)buffer.Length;
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
	}
	
}
