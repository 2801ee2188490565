/*
 * Encodes and decodes a reply that carries an optional battle report and an optional error in
 * protocol buffer wire format. Decoding loops over tag bytes. Field 1 goes to the nested report's
 * length-delimited reader, field 2 goes to the error's, and any other field is skipped. The
 * whole-stream readers stop at end of stream, while the length readers stop at a computed byte
 * limit. Encoding writes each non-null field as a tag, a length prefix and a body, borrowing a
 * scratch stream from the parser's shared stack for the body. The byte array helpers wrap these
 * stream methods with a MemoryStream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
	[global::System.Serializable]
	public class GetBattleReportResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1 on the wire. It stays null when the field is absent, and it is left out when
		/// serializing if null.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Military.BattleUpdateNotice Report;
		/// <summary>
		/// Error Response
		/// </summary>
		public ErrorMessage Error;

		#region implemented abstract members of ProtocolBuffers
		/// <summary>
		/// Convert the given input into an object of this class. The input should
		/// correspond to this message-object as defined in the .proto file.
		/// </summary>
		/// <returns>The buffer <see cref="SilentOrbit.ProtocolBuffers.IProtoBuf"/>.</returns>
		/// <param name="buffer">Buffer.</param>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject (byte[] buffer)
		{
			// Decodes into this same object, so fields already set are merged with or overwritten
			// by the buffer's contents rather than reset.
			return Deserialize (buffer, this);
		}
		/// <summary>
		/// Deserializes an instance of this class from the given stream. The stream
		/// data should conform to the format associated with this message-object in the
		/// .proto file.
		/// </summary>
		/// <param name="stream">Stream.</param>
		public static GetBattleReportResponse Deserialize(Stream stream)
		{
			var instance = new GetBattleReportResponse();
			Deserialize(stream, instance);
			return instance;
		}
		/// <summary>
		/// Deserializes an instance of this class and the length prefix from the given stream.
		/// </summary>
		/// <param name="stream">Stream.</param>
		public static GetBattleReportResponse DeserializeLengthDelimited (Stream stream)
		{
			var instance = new GetBattleReportResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		/// <summary>
		/// Deserializes an instance of this class and the given length from the given stream.
		/// </summary>
		/// <param name="stream">Stream.</param>
		public static GetBattleReportResponse DeserializeLength (Stream stream, int length)
		{
			var instance = new GetBattleReportResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		public static GetBattleReportResponse Deserialize(byte[] buffer)
		{
			var instance = new GetBattleReportResponse();
			using(var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static GetBattleReportResponse Deserialize(byte[] buffer, GetBattleReportResponse instance)
		{
			using(var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		/// <summary>
		/// Reads until the stream reports end (-1), so the stream must hold exactly one message; a
		/// trailing second message would be merged into this one.
		/// </summary>
		public static GetBattleReportResponse Deserialize(Stream stream, GetBattleReportResponse instance)
		{
			while (true)
			{
				int field = stream.ReadByte();
				if (field == -1)
					break;
				switch (field)
				{
					default:
						{
							// Any other tag is read as a full key and its value is skipped, so
							// unknown fields are passed over. Field number 0 is never valid and
							// aborts decoding.
							Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
							if(key.Field == 0)
								throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
							continue;
						}
					// Tag 10 is field 1 with wire type 2 (1 << 3 | 2 = 10), a length-prefixed
					// nested message. If a report already exists, the new bytes merge into it
					// rather than replacing it.
					case 10:
						if(instance.Report == null)
							instance.Report = global::Com.Elroria.Millennium.Protobuf.Military.BattleUpdateNotice.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Military.BattleUpdateNotice.DeserializeLengthDelimited(stream, instance.Report);
						continue;
					// Tag 18 is field 2 with wire type 2 (2 << 3 | 2 = 18), the error message,
					// handled the same way as the report.
					case 18:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
				}
			}
			
			return instance;
		}
		
		public static GetBattleReportResponse DeserializeLengthDelimited(Stream stream, GetBattleReportResponse instance)
		{
			// The length prefix is read as a varint and cast to int for DeserializeLength.
			long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}
		
		public static GetBattleReportResponse DeserializeLength(Stream stream, int length, GetBattleReportResponse instance)
		{
			// The limit is an absolute stream position: position 5 with length 20 gives 25, and
			// the loop ends exactly there. The stream must report Position.
			long limit = stream.Position + length;
			while (true)
			{
				// Landing beyond the limit means a nested field ran past the declared length,
				// which is treated as a format error rather than a normal stop.
				if(stream.Position >= limit)
					if(stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				int field = stream.ReadByte();
				switch (field)
				{
					case -1:
						// Unlike the unbounded Deserialize, reaching end of stream before the
						// limit means the data is truncated.
						throw new global::System.IO.EndOfStreamException();
					default:
						{
							Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
							if(key.Field == 0)
								throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
							continue;
						}
					case 10:
						if(instance.Report == null)
							instance.Report = global::Com.Elroria.Millennium.Protobuf.Military.BattleUpdateNotice.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Military.BattleUpdateNotice.DeserializeLengthDelimited(stream, instance.Report);
						continue;
					case 18:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
				}
			}
			
			
			return instance;
		}
		
		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, GetBattleReportResponse instance)
		{
			// A nested body must be serialized first to learn its length, which precedes it on the
			// wire, so a pooled scratch stream holds it.
			var stackItem = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if(instance.Report != null)
			{
				stream.WriteByte(10);
				// Clearing the scratch stream before each nested field keeps bytes from an earlier
				// use out of this field.
				stackItem.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.Military.BattleUpdateNotice.Serialize(stackItem, instance.Report);
				// The body length is written as a varint before the body is copied: a 3-byte
				// report body yields bytes 10, 3, then the body.
				uint size_Report = (uint)stackItem.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size_Report);
				stackItem.WriteTo(stream);
			}
			if(instance.Error != null)
			{
				stream.WriteByte(18);
				stackItem.SetLength(0);
				ErrorMessage.Serialize(stackItem, instance.Error);
				uint size_Error = (uint)stackItem.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size_Error);
				stackItem.WriteTo(stream);
			}
			// Returns the scratch stream to the shared stack so later Serialize calls can reuse
			// it.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(stackItem);
		}
		
		#endregion
		
		
		/// <summary>
		/// Null fields produce no bytes, so a response with both fields null serializes to an empty
		/// array.
		/// </summary>
		public static byte[] SerializeToBytes(GetBattleReportResponse instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Writes the encoded message after its varint byte count, matching what
		/// DeserializeLengthDelimited reads.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, GetBattleReportResponse instance)
		{
			var data = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		
	}
	
}
