/*
 * Converts a response holding an optional nested report and an optional error message to and from
 * protocol buffer bytes. Both fields are length-delimited sub-messages. The readers hand each one
 * to the nested type's DeserializeLengthDelimited. Serialize measures each nested body in a
 * scratch stream borrowed from ProtocolParser.Stack, then writes its size and its bytes. Absent
 * fields stay null on read and are left out on write, and nothing stops Report and Error from both
 * being set at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
	[global::System.Serializable]
	public class GetReturningMarchReportResponse : IProtoBuf
	{
		/// <summary>
		/// Null when field 1 is absent. When present it is filled by the nested
		/// ReturningMarchReport reader.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport Report;
		public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
		
		public GetReturningMarchReportResponse() {}
		/// <summary>
		/// Decodes into this instance, so any existing Report or Error object is merged into rather
		/// than replaced.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return GetReturningMarchReportResponse.Deserialize(buffer, this);
		}
		public static GetReturningMarchReportResponse Deserialize(Stream stream)
		{
			GetReturningMarchReportResponse instance = new GetReturningMarchReportResponse();
			Deserialize(stream, instance);
			return instance;
		}
		public static GetReturningMarchReportResponse DeserializeLengthDelimited(Stream stream)
		{
			GetReturningMarchReportResponse instance = new GetReturningMarchReportResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static GetReturningMarchReportResponse DeserializeLength(Stream stream, int length)
		{
			GetReturningMarchReportResponse instance = new GetReturningMarchReportResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		public static GetReturningMarchReportResponse Deserialize(byte[] buffer)
		{
			GetReturningMarchReportResponse instance = new GetReturningMarchReportResponse();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static GetReturningMarchReportResponse Deserialize(byte[] buffer, GetReturningMarchReportResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static GetReturningMarchReportResponse Deserialize(Stream stream, GetReturningMarchReportResponse instance)
		{
			// Reads to the end of the stream, because the outer message has no length prefix here.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					// 10 is field 1 with wire type 2. A second occurrence is decoded into the
					// existing Report object instead of replacing it, so its fields merge.
					case 10:
						if(instance.Report == null)
							instance.Report = Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport.DeserializeLengthDelimited(stream, instance.Report);
						continue;
					// 18 is field 2 (2 << 3 | 2). It is merged into an existing Error the same way
					// Report is.
					case 18:
						if(instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					default:
						// Any other key is decoded and its payload skipped, including multi-byte
						// keys for field numbers above 15. Only field 0 is rejected.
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
		public static GetReturningMarchReportResponse DeserializeLengthDelimited(Stream stream, GetReturningMarchReportResponse instance)
		{
			// Reads the varint size of the body, then adds the current position to turn it into an
			// absolute end position for the loop.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{ 
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						if(instance.Report == null)
							instance.Report = Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport.DeserializeLengthDelimited(stream, instance.Report);
						continue;
					case 18:
						if(instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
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
			// Catches a nested field that read beyond the outer body.
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		public static GetReturningMarchReportResponse DeserializeLength(Stream stream, int length, GetReturningMarchReportResponse instance)
		{
			// Uses a caller-supplied length and is otherwise identical to the prefixed reader.
			long limit = stream.Position + length; 
			while (stream.Position < limit)
			{ 
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						if(instance.Report == null)
							instance.Report = Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport.DeserializeLengthDelimited(stream, instance.Report);
						continue;
					case 18:
						if(instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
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
			return GetReturningMarchReportResponse.SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, GetReturningMarchReportResponse instance)
		{
			// The scratch stream is pushed back onto the stack at the end so later serializations
			// can reuse it, so the pop and push must stay paired.
			var msField = ProtocolParser.Stack.Pop();
			
			if(instance.Report != null)
			{
				stream.WriteByte(10);
				// Clears whatever the previous use left behind. Without this, the size and bytes
				// written would include old content.
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport.Serialize(msField, instance.Report);
				// The nested body must be complete before its size is known, and the size varint
				// has to come first. A 5-byte report becomes 0x0A, 0x05, then the 5 bytes.
				uint Reportsize = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, Reportsize);
				msField.WriteTo(stream);
			}
			if(instance.Error != null)
			{
				stream.WriteByte(18);
				// Reset again because the same scratch stream was just used for Report.
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
				uint Errorsize = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, Errorsize);
				msField.WriteTo(stream);
			}
			
			ProtocolParser.Stack.Push(msField);
		}
		public static byte[] SerializeToBytes(GetReturningMarchReportResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		public static void SerializeLengthDelimited(Stream stream, GetReturningMarchReportResponse instance)
		{
			// Serializes fully into a byte array first so the outer length prefix can be written
			// before the body.
			byte[] buffer = GetReturningMarchReportResponse.SerializeToBytes(instance);
			uint length = (uint)buffer.Length;
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
	}
	
}
