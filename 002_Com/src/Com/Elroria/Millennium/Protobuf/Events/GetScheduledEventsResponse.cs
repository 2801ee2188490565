/*
 * Carries the reply to a scheduled events request, an optional error plus the list of events, and
 * converts it between objects and protocol buffer bytes. The byte-array and stream overloads lead
 * into three reading loops that differ only in where they stop: at the end of the stream, after a
 * length read from a prefix, or after a length the caller passes. Serialize writes both fields
 * through a scratch stream from the parser's shared stack, and SerializeLengthDelimited puts the
 * byte count of that output in front.
 */
using System;	
using System.IO;	
using System.Collections.Generic;	
using SilentOrbit.ProtocolBuffers;	

namespace Com.Elroria.Millennium.Protobuf.Events
{	
	[Serializable]	
	public class GetScheduledEventsResponse : IProtoBuf
	{		
		public GetScheduledEventsResponse()
		{
		}

		/// <summary>
		/// Reads the buffer into this very instance and returns it, as the IProtoBuf interface
		/// asks.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		#region Properties
		public ErrorMessage Error;

		/// <summary>
		/// List of all events.
		/// </summary>
		public List<ScheduledEvent> Events;
		#endregion

		#region Methods
		/// <summary>
		/// Parse the given stream and create a new instance.
		/// </summary>
		public static GetScheduledEventsResponse Deserialize(Stream stream)
		{
			var instance = new GetScheduledEventsResponse();
			Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Parse the given stream and create a new instance.
		/// </summary>
		public static GetScheduledEventsResponse DeserializeLengthDelimited(Stream stream)
		{
			var instance = new GetScheduledEventsResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		/// <summary>
		/// Parse a length limited stream and create a new instance.
		/// </summary>
		public static GetScheduledEventsResponse DeserializeLength(Stream stream, int length)
		{
			var instance = new GetScheduledEventsResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		/// <summary>
		/// Parse the given buffer and create a new instance.
		/// </summary>
		public static GetScheduledEventsResponse Deserialize(byte[] buffer)
		{
			var instance = new GetScheduledEventsResponse();
			// The buffer must hold a bare message body, without a length prefix.
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Parse the given buffer into an existing instance.
		/// </summary>
		public static GetScheduledEventsResponse Deserialize(byte[] buffer, GetScheduledEventsResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads the stream and adds the values to the current instance.
		/// Values are _added_ as they are read from the stream suitable for merging.
		/// </summary>
		/// <param name="stream">The stream to deserialize the data from.</param>
		/// <param name="instance">Place to store the data, must not be null.</param>
		/// <returns>Instance for easy chaining.</returns>
		public static GetScheduledEventsResponse Deserialize(Stream stream, GetScheduledEventsResponse instance)
		{
			// Makes Events non-null afterwards; an empty input gives an empty list and a null
			// Error.
			if(instance.Events == null)
				instance.Events = new List<ScheduledEvent>();
			while (true)
			{
				// End of stream is the only normal stop here, so the stream must contain this
				// message and nothing after it.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
				// 10 is field 1 shifted by three bits plus wire type 2, the length-delimited
				// error; a repeated error field merges into the one already read.
				case 10:
					if(instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				// 18 is field 2 shifted by three bits plus wire type 2; every occurrence adds one
				// ScheduledEvent, so three events arrive as three such entries.
				case 18:
					instance.Events.Add(ScheduledEvent.DeserializeLengthDelimited(stream));
					continue;
				default:
					// Unknown keys may span several bytes; ReadKey continues from this byte, and
					// SkipKey then passes over the value according to its wire type.
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					// Field number 0 never occurs in valid protocol buffer data, so the stream is
					// treated as corrupt.
					if (field == 0U)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			return instance;
		}

		public static GetScheduledEventsResponse DeserializeLengthDelimited(Stream stream, GetScheduledEventsResponse instance)
		{
			if(instance.Events == null)
				instance.Events = new List<ScheduledEvent>();
			// Reads the length prefix and turns it into an absolute stream position; a 12-byte
			// body whose prefix ends at position 40 gives a limit of 52.
			long limit = (long)ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Stopping exactly at the limit leaves the stream just after this message;
				// overshooting throws.
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				int keyByte = stream.ReadByte();
				if (keyByte == -1) throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
				case 10:
					if(instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				case 18:
					instance.Events.Add(ScheduledEvent.DeserializeLengthDelimited(stream));
					continue;
				default:
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0U)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			return instance;
		}

		/// <summary>
		/// Parse a length limited stream and merge it with the given instance.
		/// </summary>
		public static GetScheduledEventsResponse DeserializeLength(Stream stream, int length, GetScheduledEventsResponse instance)
		{
			if(instance.Events == null)
				instance.Events = new List<ScheduledEvent>();
			// Same loop with a length from the caller instead of a prefix; the stream must support
			// Position.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				int keyByte = stream.ReadByte();
				if (keyByte == -1) throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
				case 10:
					if(instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				case 18:
					instance.Events.Add(ScheduledEvent.DeserializeLengthDelimited(stream));
					continue;
				default:
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0U)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, GetScheduledEventsResponse instance)
		{
			// Each nested message is serialized into this scratch stream to learn its length, then
			// copied after its tag and length.
			var msField = ProtocolParser.Stack.Pop();
			if(instance.Error != null)
			{
				stream.WriteByte(10);
				// Emptied before each use so no bytes from the previous field remain.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				uint sizeField = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, sizeField);
				msField.WriteTo(stream);
			}
			if(instance.Events != null)
			{
				// Events are written in list order, each with its own tag 18; a null list writes
				// nothing.
				foreach(var item in instance.Events)
				{
					stream.WriteByte(18);
					msField.SetLength(0);
					ScheduledEvent.Serialize(msField, item);
					uint sizeField = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, sizeField);
					msField.WriteTo(stream);
				}
			}
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(GetScheduledEventsResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, GetScheduledEventsResponse instance)
		{
			// Serializing to a separate array first gives the total length needed for the prefix.
			byte[] data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		#endregion
	}
}
