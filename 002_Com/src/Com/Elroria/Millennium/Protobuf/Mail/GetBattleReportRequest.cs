using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
	[global::System.Serializable]
	public class GetBattleReportRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Unique mail id of the report
		/// </summary>
		public string MailId;
		#region implemented abstract members of ProtocolBuffers
		/// <summary>
		/// Convert the given input into an object of this class. The input should
		/// correspond to this message-object as defined in the .proto file.
		/// </summary>
		/// <returns>The buffer <see cref="SilentOrbit.ProtocolBuffers.IProtoBuf"/>.</returns>
		/// <param name="buffer">Buffer.</param>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject (byte[] buffer)
		{
			// Fills this object in place, so fields absent from the buffer keep their current
			// values.
			return Deserialize (buffer, this);
		}
		/// <summary>
		/// Deserializes an instance of this class from the given stream. The stream
		/// data should conform to the format associated with this message-object in the
		/// .proto file.
		/// </summary>
		/// <param name="stream">Stream.</param>
		public static GetBattleReportRequest Deserialize(Stream stream)
		{
			var instance = new GetBattleReportRequest();
			Deserialize(stream, instance);
			return instance;
		}
		/// <summary>
		/// Deserializes an instance of this class and the length prefix from the given stream.
		/// </summary>
		/// <param name="stream">Stream.</param>
		public static GetBattleReportRequest DeserializeLengthDelimited (Stream stream)
		{
			var instance = new GetBattleReportRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		/// <summary>
		/// Deserializes an instance of this class and the given length from the given stream.
		/// </summary>
		/// <param name="stream">Stream.</param>
		public static GetBattleReportRequest DeserializeLength (Stream stream, int length)
		{
			var instance = new GetBattleReportRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		public static GetBattleReportRequest Deserialize(byte[] buffer)
		{
			var instance = new GetBattleReportRequest();
			using(var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static GetBattleReportRequest Deserialize(byte[] buffer, GetBattleReportRequest instance)
		{
			using(var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static GetBattleReportRequest Deserialize(Stream stream, GetBattleReportRequest instance)
		{
			// Reads until the stream ends, so the stream must hold only this message. A repeated
			// MailId replaces the earlier one.
			while (true)
			{
				int field = stream.ReadByte();
				if (field == -1)
					break;
				switch (field)
				{
					default:
						{
							// The byte already read is handed back so keys longer than one byte
							// are completed before the field is skipped.
							Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
							if(key.Field == 0)
								throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
							continue;
						}
					// Tag 10 is field 1 with wire type 2, a length-prefixed value. Field 1 sent
					// with any other wire type falls to default and is skipped.
					case 10:
						instance.MailId = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
				}
			}
			
			return instance;
		}
		
		public static GetBattleReportRequest DeserializeLengthDelimited(Stream stream, GetBattleReportRequest instance)
		{
			// The varint length prefix comes before the body.
			long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}
		
		public static GetBattleReportRequest DeserializeLength(Stream stream, int length, GetBattleReportRequest instance)
		{
			// Needs a stream that reports Position. The message must end exactly at limit, so a
			// field running past the declared length is rejected rather than cut short.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
					if(stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				int field = stream.ReadByte();
				switch (field)
				{
					case -1:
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
						instance.MailId = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
				}
			}
			
			
			return instance;
		}
		
		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, GetBattleReportRequest instance)
		{
			// A shared scratch stream is taken here and put back at the end.
			var stackItem = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if(instance.MailId == null)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("MailId is required by the proto specification.");
			stream.WriteByte(10);
			// The UTF-8 bytes are written after their byte count, so "abc" gives 10, 3, 'a', 'b',
			// 'c', five bytes in all. An empty MailId is accepted; only null is rejected.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.MailId));
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(stackItem);
		}
		
		#endregion
		
		
		public static byte[] SerializeToBytes(GetBattleReportRequest instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, GetBattleReportRequest instance)
		{
			// The body is built first so its size can be written ahead of it. The five-byte body
			// above becomes six bytes on the stream.
			var data = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		
	}
	
}
