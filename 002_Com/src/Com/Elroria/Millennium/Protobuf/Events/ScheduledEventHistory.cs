/*
 * Encodes and decodes a history record that pairs a ScheduledEvent (field 1) with a
 * ScheduledEventRanking (field 2), both embedded as length-prefixed messages. On read, each field
 * goes to the nested type's length-delimited decoder, which stops at that field's own byte count,
 * so the outer loop picks up at the next key. Serialize writes Event, which must be set, and then
 * Ranking if present, building each one first in a pooled scratch buffer to learn its length.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Events {
	[global::System.Serializable]
	public class ScheduledEventHistory : IProtoBuf
	{
		/// <summary>
		/// Required on write: Serialize throws when it is null. Decoding leaves it null if field 1
		/// never appears.
		/// </summary>
		public ScheduledEvent Event = null;
		/// <summary>
		/// Optional field 2. It is a ScheduledEventRanking, not the ScheduledEventSimpleRanking
		/// held inside ScheduledEvent.
		/// </summary>
		public ScheduledEventRanking Ranking = null;
	
		/// <summary>
		/// Merges the buffer into this object and returns it. An Event already present is filled in
		/// place, so its fields missing from the buffer are kept.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		public static ScheduledEventHistory Deserialize(Stream stream)
		{
			ScheduledEventHistory instance = new ScheduledEventHistory();
			Deserialize(stream, instance);
			return instance;
		}
		public static ScheduledEventHistory DeserializeLengthDelimited(Stream stream)
		{
			ScheduledEventHistory instance = new ScheduledEventHistory();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static ScheduledEventHistory DeserializeLength(Stream stream, int length)
		{
			ScheduledEventHistory instance = new ScheduledEventHistory();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		public static ScheduledEventHistory Deserialize(byte[] buffer)
		{
			ScheduledEventHistory instance = new ScheduledEventHistory();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static ScheduledEventHistory Deserialize(byte[] buffer, ScheduledEventHistory instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		/// <summary>
		/// Reads to the end of the stream, so the record must be the last thing in it. A stream
		/// already at its end returns the instance unchanged.
		/// </summary>
		public static ScheduledEventHistory Deserialize(Stream stream, ScheduledEventHistory instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					case 10:
						// Key 10 is field 1 with wire type 2. A second occurrence merges into the
						// first Event rather than replacing it, as protocol buffers specify for
						// embedded messages.
						if (instance.Event == null)
							instance.Event = ScheduledEvent.DeserializeLengthDelimited(stream);
						else
							ScheduledEvent.DeserializeLengthDelimited(stream, instance.Event);
						continue;
					case 18:
						if (instance.Ranking == null)
							instance.Ranking = ScheduledEventRanking.DeserializeLengthDelimited(stream);
						else
							ScheduledEventRanking.DeserializeLengthDelimited(stream, instance.Ranking);
						continue;
				}
				
				// Unknown keys, including multi-byte ones, are parsed in full and their values
				// skipped. Field 0 means the data is being misread.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		public static ScheduledEventHistory DeserializeLengthDelimited(Stream stream, ScheduledEventHistory instance)
		{
			// Example: if the prefix reads 50 and leaves the stream at position 4, the limit is
			// 54.
			long limit = ProtocolParser.ReadUInt32(stream);
	        limit += stream.Position;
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
						if (instance.Event == null)
							instance.Event = ScheduledEvent.DeserializeLengthDelimited(stream);
						else
							ScheduledEvent.DeserializeLengthDelimited(stream, instance.Event);
						continue;
					case 18:
						if (instance.Ranking == null)
							instance.Ranking = ScheduledEventRanking.DeserializeLengthDelimited(stream);
						else
							ScheduledEventRanking.DeserializeLengthDelimited(stream, instance.Ranking);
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
		public static ScheduledEventHistory DeserializeLength(Stream stream, int length, ScheduledEventHistory instance)
		{
			// The caller gives the length, so no prefix is read; otherwise this is the same
			// bounded loop.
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
						if (instance.Event == null)
							instance.Event = ScheduledEvent.DeserializeLengthDelimited(stream);
						else
							ScheduledEvent.DeserializeLengthDelimited(stream, instance.Event);
						continue;
					case 18:
						if (instance.Ranking == null)
							instance.Ranking = ScheduledEventRanking.DeserializeLengthDelimited(stream);
						else
							ScheduledEventRanking.DeserializeLengthDelimited(stream, instance.Ranking);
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
		
		public static void Serialize(Stream stream, ScheduledEventHistory instance)
		{
			// msField stays popped while ScheduledEvent.Serialize runs. That call pops its own
			// buffer from the same stack for Event's nested fields before this one is pushed back.
			var msField = ProtocolParser.Stack.Pop();
			if (instance.Event == null)
				throw new ProtocolBufferException("Event is required by the proto specification.");
			stream.WriteByte(10);
			msField.SetLength(0);
			// This can also throw if Event lacks its own required Id or Timing.
			ScheduledEvent.Serialize(msField, instance.Event);
			uint num = (uint)msField.Length;
			ProtocolParser.WriteUInt32(stream, num);
			msField.WriteTo(stream);
			if (instance.Ranking != null)
			{
				stream.WriteByte(18);
				msField.SetLength(0);
				ScheduledEventRanking.Serialize(msField, instance.Ranking);
				uint num1 = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, num1);
				msField.WriteTo(stream);
			}
			ProtocolParser.Stack.Push(msField);
		}
		public static byte[] SerializeToBytes(ScheduledEventHistory instance)
		{
			using (var stream = new MemoryStream())
			{
				Serialize(stream, instance);
				return stream.ToArray();
			}
		}
		/// <summary>
		/// Writes the total length as a varint before the bytes, which is the form
		/// DeserializeLengthDelimited reads.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, ScheduledEventHistory instance)
		{
			var data = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	
	}
	
}
