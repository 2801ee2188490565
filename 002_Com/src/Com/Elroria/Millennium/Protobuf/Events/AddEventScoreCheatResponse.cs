/*
 * Reads and writes a protocol buffers message with three optional nested messages: an
 * ErrorMessage, a ScheduledEventId and a ScheduledEventSimpleRanking. They are fields 1 to 3, each
 * length-delimited. Every Deserialize path ends in one of three loops, bounded by end of stream,
 * by a varint length prefix, or by a caller-given length. Each loop hands nested records to the
 * field type's DeserializeLengthDelimited. Serialize measures each non-null nested message in a
 * scratch stream from ProtocolParser.Stack before writing its tag, length and bytes.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Events
{
	[global::System.Serializable]
	public class AddEventScoreCheatResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, tag byte 10 ((1 &lt;&lt; 3) | 2, length-delimited). It is null when absent.
		/// </summary>
		public global::Com.Elroria.Millennium.Protobuf.ErrorMessage Error;

		/// <summary>
		/// Field 2, tag byte 18. It is null when absent.
		/// </summary>
		public global::Com.Elroria.Millennium.Protobuf.Events.ScheduledEventId EventId;

		/// <summary>
		/// Field 3, tag byte 26. It is null when absent.
		/// </summary>
		public global::Com.Elroria.Millennium.Protobuf.Events.ScheduledEventSimpleRanking Ranking;
		/// <summary>
		/// Deserializes into this object, so fields the buffer lacks keep their current values, and
		/// nested objects already set are merged into.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		public static AddEventScoreCheatResponse Deserialize(Stream stream)
		{
			var instance = new AddEventScoreCheatResponse();
			Deserialize(stream, instance);
			return instance;
		}
		public static AddEventScoreCheatResponse DeserializeLengthDelimited(Stream stream)
		{
			AddEventScoreCheatResponse instance = new AddEventScoreCheatResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static AddEventScoreCheatResponse DeserializeLength(Stream stream, int length)
		{
			AddEventScoreCheatResponse instance = new AddEventScoreCheatResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		public static AddEventScoreCheatResponse Deserialize(byte[] buffer)
		{
			var instance = new AddEventScoreCheatResponse();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static AddEventScoreCheatResponse Deserialize(byte[] buffer, AddEventScoreCheatResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		/// <summary>
		/// The loop stops only at end of stream, so trailing bytes from another message would be
		/// parsed as part of this one.
		/// </summary>
		public static AddEventScoreCheatResponse Deserialize(Stream stream, AddEventScoreCheatResponse instance)
		{
			while (true)
			{
				int t = stream.ReadByte();
				switch (t)
				{
					case -1:
						return instance;

					case 10:
						// If Error is already set, the record is merged into the existing object,
						// as protocol buffers does for repeated occurrences of a singular message
						// field. Otherwise a new object is created.
						if(instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if(instance.EventId == null)
							instance.EventId = Com.Elroria.Millennium.Protobuf.Events.ScheduledEventId.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Events.ScheduledEventId.DeserializeLengthDelimited(stream, instance.EventId);
						continue;
					case 26:
						if(instance.Ranking == null)
							instance.Ranking = Com.Elroria.Millennium.Protobuf.Events.ScheduledEventSimpleRanking.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Events.ScheduledEventSimpleRanking.DeserializeLengthDelimited(stream, instance.Ranking);
						continue;
					default:
						// Handles keys that are not one of the three single-byte tags. Field 0
						// means the stream is misaligned and raises an error. Any other field is
						// skipped by its wire type.
						Key key = ProtocolParser.ReadKey((byte)t, stream);
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}
		public static AddEventScoreCheatResponse DeserializeLengthDelimited(Stream stream, AddEventScoreCheatResponse instance)
		{
			// For example, a prefix of 12 read when Position reaches 40 gives a limit of 52.
			// Reading continues while Position is below 52.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int t = stream.ReadByte();
				if (t == -1)
					throw new EndOfStreamException();
				switch (t)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if(instance.EventId == null)
							instance.EventId = Com.Elroria.Millennium.Protobuf.Events.ScheduledEventId.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Events.ScheduledEventId.DeserializeLengthDelimited(stream, instance.EventId);
						continue;
					case 26:
						if(instance.Ranking == null)
							instance.Ranking = Com.Elroria.Millennium.Protobuf.Events.ScheduledEventSimpleRanking.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Events.ScheduledEventSimpleRanking.DeserializeLengthDelimited(stream, instance.Ranking);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)t, stream);
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			// Reaching the limit exactly is required. Finishing at 53 in the example above means a
			// nested record crossed the boundary.
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		public static AddEventScoreCheatResponse DeserializeLength(Stream stream, int length, AddEventScoreCheatResponse instance)
		{
			// The length comes from the caller, with no prefix in the stream.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int t = stream.ReadByte();
				if (t == -1)
					throw new EndOfStreamException();
				switch (t)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if(instance.EventId == null)
							instance.EventId = Com.Elroria.Millennium.Protobuf.Events.ScheduledEventId.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Events.ScheduledEventId.DeserializeLengthDelimited(stream, instance.EventId);
						continue;
					case 26:
						if(instance.Ranking == null)
							instance.Ranking = Com.Elroria.Millennium.Protobuf.Events.ScheduledEventSimpleRanking.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Events.ScheduledEventSimpleRanking.DeserializeLengthDelimited(stream, instance.Ranking);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)t, stream);
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, AddEventScoreCheatResponse instance)
		{
			// The scratch stream goes back onto the stack at the end so later Serialize calls can
			// reuse it.
			var msField = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Resetting the length discards whatever the stream last held, so the written
				// length covers only the ErrorMessage bytes.
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
				uint length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
			// Fields are written in ascending field order. A null field is left out entirely, and
			// a reader then leaves it null.
			if (instance.EventId != null)
			{
				stream.WriteByte(18);
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Events.ScheduledEventId.Serialize(msField, instance.EventId);
				uint length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
			if (instance.Ranking != null)
			{
				// The scratch stream is reset and reused here in the same way as for fields 1 and
				// 2.
				stream.WriteByte(26);
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Events.ScheduledEventSimpleRanking.Serialize(msField, instance.Ranking);
				uint length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(AddEventScoreCheatResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, AddEventScoreCheatResponse instance)
		{
			// The message is serialized to a byte array so its length can precede it as a varint.
			// A message containing only a 4-byte EventId record is 6 bytes, with prefix 06.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}

}
