using System;	
using System.IO;	
using System.Collections.Generic;	
using SilentOrbit.ProtocolBuffers;	

namespace Com.Elroria.Millennium.Protobuf.Events
{	
	/// <summary>	
	/// Message to request a list of events that will happen in a
	/// region.
	/// </summary>
	[Serializable]	
	public class EventsRequest : IProtoBuf
	{		
		public EventsRequest()
		{
		}

		/// <summary>
		/// Merges the buffer into this instance rather than a fresh one, so fields already set are
		/// overwritten and any not in the buffer are kept.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		#region Properties
		/// <summary>
		/// Field 1, sent as a varint. It is always written, even when zero.
		/// </summary>
		public int RegionId;

		#endregion

		#region Methods
		/// <summary>
		/// Parse the given stream and create a new instance.
		/// </summary>
		public static EventsRequest Deserialize(Stream stream)
		{
			var instance = new EventsRequest();
			Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Parse the given stream and create a new instance.
		/// </summary>
		public static EventsRequest DeserializeLengthDelimited(Stream stream)
		{
			var instance = new EventsRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		/// <summary>
		/// Parse a length limited stream and create a new instance.
		/// </summary>
		public static EventsRequest DeserializeLength(Stream stream, int length)
		{
			var instance = new EventsRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		/// <summary>
		/// Parse the given buffer and create a new instance.
		/// </summary>
		public static EventsRequest Deserialize(byte[] buffer)
		{
			var instance = new EventsRequest();
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Parse the given buffer into an existing instance.
		/// </summary>
		public static EventsRequest Deserialize(byte[] buffer, EventsRequest instance)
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
		public static EventsRequest Deserialize(Stream stream, EventsRequest instance)
		{
			// Reads until the stream ends, so the whole remaining stream must belong to this
			// message. Use the length-limited readers when more data follows.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
				// Key byte 8 is field 1 with wire type 0 (varint), since (1 << 3) | 0 = 8.
				case 8:
					// A negative id is written as a 10-byte varint. Casting the 64-bit value back
					// to int keeps the low 32 bits and restores the sign, so -1 round-trips.
					instance.RegionId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				// Unknown fields are skipped so that newer senders can add fields. Keys with field
				// numbers above 15 take more than one byte and always come through here.
				default:
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					// Field number 0 is never valid in the wire format, so it points to corrupt or
					// misaligned input.
					if (field == 0U)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			return instance;
		}

		public static EventsRequest DeserializeLengthDelimited(Stream stream, EventsRequest instance)
		{
			// The varint length prefix is relative to the position after it, which needs a stream
			// that reports Position.
			long limit = (long)ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Ending exactly on the limit is the only clean exit. Overshooting means a field
				// crossed the message boundary.
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				int keyByte = stream.ReadByte();
				if (keyByte == -1) throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
				case 8:
					instance.RegionId = (int)ProtocolParser.ReadUInt64(stream);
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
		public static EventsRequest DeserializeLength(Stream stream, int length, EventsRequest instance)
		{
			// The stream must support Position. A length of 0 reads nothing and leaves the
			// instance unchanged.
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
				case 8:
					instance.RegionId = (int)ProtocolParser.ReadUInt64(stream);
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

		public static void Serialize(Stream stream, EventsRequest instance)
		{
			// Takes a shared scratch stream and returns it afterwards. This message never uses it,
			// but it keeps the same pattern as the other types.
			var msField = ProtocolParser.Stack.Pop();
			// RegionId 5 serializes to the two bytes 08 05.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.RegionId);
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(EventsRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Serializes to a temporary array first, because the varint length prefix must be written
		/// before the body.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, EventsRequest instance)
		{
			byte[] data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		#endregion
	}
}
