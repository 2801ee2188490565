/*
 * Encodes and decodes a scheduled event message in protocol buffer wire format, with five nested
 * messages as fields 1 to 5. Each Deserialize overload ends in one of three loops, which differ
 * only in where they stop: at the end of the stream, after a varint length prefix's worth of
 * bytes, or after a length the caller gives. Each loop matches known key bytes directly, merges a
 * repeated field into the existing nested object, and skips unknown fields. Serialize writes the
 * fields in number order through a scratch MemoryStream taken from ProtocolParser.Stack and pushed
 * back when done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Events {
	[global::System.Serializable]
	public class ScheduledEvent : IProtoBuf
	{
		/// <summary>
		/// Field 1. Serialize throws if it is null, but no Deserialize overload checks that it
		/// arrived, so a decoded instance may still hold null here.
		/// </summary>
		public ScheduledEventId Id = null;
		public ScheduledEventTiming Timing = null;
		public ScheduledEventSimpleRanking Ranking = null;
		public ScheduledEventAllianceData AllianceData = null;
		public ScheduledEventPayload Payload = null;
	
		/// <summary>
		/// Decodes into this same object rather than a new one and returns it. Fields the buffer
		/// lacks keep their values, and nested messages present in both are merged.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		public static ScheduledEvent Deserialize(Stream stream)
		{
			ScheduledEvent instance = new ScheduledEvent();
			Deserialize(stream, instance);
			return instance;
		}
		/// <summary>
		/// Expects a varint byte count before the message body, which is the form in which a parent
		/// message embeds a ScheduledEvent.
		/// </summary>
		public static ScheduledEvent DeserializeLengthDelimited(Stream stream)
		{
			ScheduledEvent instance = new ScheduledEvent();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static ScheduledEvent DeserializeLength(Stream stream, int length)
		{
			ScheduledEvent instance = new ScheduledEvent();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		public static ScheduledEvent Deserialize(byte[] buffer)
		{
			ScheduledEvent instance = new ScheduledEvent();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static ScheduledEvent Deserialize(byte[] buffer, ScheduledEvent instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		/// <summary>
		/// Reads until ReadByte returns -1, so the message must fill the rest of the stream; an
		/// empty stream returns the instance untouched.
		/// </summary>
		public static ScheduledEvent Deserialize(Stream stream, ScheduledEvent instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					// A key byte is (field number << 3) | wire type, and wire type 2 means
					// length-delimited: field 1 gives 8 + 2 = 10, field 2 gives 18, and so on up
					// to 42 for field 5. A field seen again is merged into the existing object,
					// not replaced.
					case 10:
						if (instance.Id == null)
							instance.Id = ScheduledEventId.DeserializeLengthDelimited(stream);
						else
							ScheduledEventId.DeserializeLengthDelimited(stream, instance.Id);
						continue;
					case 18:
						if (instance.Timing == null)
							instance.Timing = ScheduledEventTiming.DeserializeLengthDelimited(stream);
						else
							ScheduledEventTiming.DeserializeLengthDelimited(stream, instance.Timing);
						continue;
					case 26:
						if (instance.Ranking == null)
							instance.Ranking = ScheduledEventSimpleRanking.DeserializeLengthDelimited(stream);
						else
							ScheduledEventSimpleRanking.DeserializeLengthDelimited(stream, instance.Ranking);
						continue;
					case 34:
						if (instance.AllianceData == null)
							instance.AllianceData = ScheduledEventAllianceData.DeserializeLengthDelimited(stream);
						else
							ScheduledEventAllianceData.DeserializeLengthDelimited(stream, instance.AllianceData);
						continue;
					case 42:
						if (instance.Payload == null)
							instance.Payload = ScheduledEventPayload.DeserializeLengthDelimited(stream);
						else
							ScheduledEventPayload.DeserializeLengthDelimited(stream, instance.Payload);
						continue;
				}
				
				// Any other byte starts a key the switch does not know, possibly a multi-byte
				// varint for a higher field number. It is parsed in full and its value skipped, so
				// extra fields do not stop decoding. Field 0 is never valid and means the reader
				// is out of step with the data.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		/// <summary>
		/// The limit is an absolute stream position. If a prefix of 20 is read and leaves the
		/// stream at 100, decoding must end exactly at 120. This depends on stream.Position, so the
		/// stream has to support it.
		/// </summary>
		public static ScheduledEvent DeserializeLengthDelimited(Stream stream, ScheduledEvent instance)
		{
			long limit = ProtocolParser.ReadUInt32(stream);
	        limit += stream.Position;
			while (true)
		    {
				// Landing exactly on the limit ends the message. Overshooting means a nested value
				// ran across the boundary, and that throws rather than stopping quietly.
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
					
				// The end of the stream before the limit means the input is truncated, so this
				// loop throws where the unbounded loop breaks.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 10:
						if (instance.Id == null)
							instance.Id = ScheduledEventId.DeserializeLengthDelimited(stream);
						else
							ScheduledEventId.DeserializeLengthDelimited(stream, instance.Id);
						continue;
					case 18:
						if (instance.Timing == null)
							instance.Timing = ScheduledEventTiming.DeserializeLengthDelimited(stream);
						else
							ScheduledEventTiming.DeserializeLengthDelimited(stream, instance.Timing);
						continue;
					case 26:
						if (instance.Ranking == null)
							instance.Ranking = ScheduledEventSimpleRanking.DeserializeLengthDelimited(stream);
						else
							ScheduledEventSimpleRanking.DeserializeLengthDelimited(stream, instance.Ranking);
						continue;
					case 34:
						if (instance.AllianceData == null)
							instance.AllianceData = ScheduledEventAllianceData.DeserializeLengthDelimited(stream);
						else
							ScheduledEventAllianceData.DeserializeLengthDelimited(stream, instance.AllianceData);
						continue;
					case 42:
						if (instance.Payload == null)
							instance.Payload = ScheduledEventPayload.DeserializeLengthDelimited(stream);
						else
							ScheduledEventPayload.DeserializeLengthDelimited(stream, instance.Payload);
						continue;
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		public static ScheduledEvent DeserializeLength(Stream stream, int length, ScheduledEvent instance)
		{
			long limit = stream.Position + length;
			while (true)
		    {
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
					
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 10:
						if (instance.Id == null)
							instance.Id = ScheduledEventId.DeserializeLengthDelimited(stream);
						else
							ScheduledEventId.DeserializeLengthDelimited(stream, instance.Id);
						continue;
					case 18:
						if (instance.Timing == null)
							instance.Timing = ScheduledEventTiming.DeserializeLengthDelimited(stream);
						else
							ScheduledEventTiming.DeserializeLengthDelimited(stream, instance.Timing);
						continue;
					case 26:
						if (instance.Ranking == null)
							instance.Ranking = ScheduledEventSimpleRanking.DeserializeLengthDelimited(stream);
						else
							ScheduledEventSimpleRanking.DeserializeLengthDelimited(stream, instance.Ranking);
						continue;
					case 34:
						if (instance.AllianceData == null)
							instance.AllianceData = ScheduledEventAllianceData.DeserializeLengthDelimited(stream);
						else
							ScheduledEventAllianceData.DeserializeLengthDelimited(stream, instance.AllianceData);
						continue;
					case 42:
						if (instance.Payload == null)
							instance.Payload = ScheduledEventPayload.DeserializeLengthDelimited(stream);
						else
							ScheduledEventPayload.DeserializeLengthDelimited(stream, instance.Payload);
						continue;
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		
		/// <summary>
		/// Each nested message is first written into msField so that its length is known before any
		/// of its bytes go out. SetLength(0) empties the buffer before each reuse.
		/// </summary>
		public static void Serialize(Stream stream, ScheduledEvent instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			if (instance.Id == null)
				throw new ProtocolBufferException("Id is required by the proto specification.");
			// Example: if Id serializes to 3 bytes, the output gets 10, then the varint 3, then
			// those 3 bytes. A length below 128 takes one prefix byte.
			stream.WriteByte(10);
			msField.SetLength(0);
			ScheduledEventId.Serialize(msField, instance.Id);
			uint num = (uint)msField.Length;
			ProtocolParser.WriteUInt32(stream, num);
			msField.WriteTo(stream);
			// Timing is required like Id. A null here throws after field 1 has already been
			// written to the stream.
			if (instance.Timing == null)
				throw new ProtocolBufferException("Timing is required by the proto specification.");
			stream.WriteByte(18);
			msField.SetLength(0);
			ScheduledEventTiming.Serialize(msField, instance.Timing);
			uint num1 = (uint)msField.Length;
			ProtocolParser.WriteUInt32(stream, num1);
			msField.WriteTo(stream);
			// Optional fields are written only when set, which keeps the order 3, 4, 5.
			if (instance.Ranking != null)
			{
				stream.WriteByte(26);
				msField.SetLength(0);
				ScheduledEventSimpleRanking.Serialize(msField, instance.Ranking);
				uint num2 = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, num2);
				msField.WriteTo(stream);
			}
			if (instance.AllianceData != null)
			{
				stream.WriteByte(34);
				msField.SetLength(0);
				ScheduledEventAllianceData.Serialize(msField, instance.AllianceData);
				uint num3 = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, num3);
				msField.WriteTo(stream);
			}
			if (instance.Payload != null)
			{
				stream.WriteByte(42);
				msField.SetLength(0);
				ScheduledEventPayload.Serialize(msField, instance.Payload);
				uint num4 = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, num4);
				msField.WriteTo(stream);
			}
			ProtocolParser.Stack.Push(msField);
		}
		public static byte[] SerializeToBytes(ScheduledEvent instance)
		{
			using (var stream = new MemoryStream())
			{
				Serialize(stream, instance);
				return stream.ToArray();
			}
		}
		/// <summary>
		/// Serializes to an array first so the total length is known, then writes that length as a
		/// varint followed by the bytes. DeserializeLengthDelimited reads this form back.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, ScheduledEvent instance)
		{
			var data = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	
	}
	
}
