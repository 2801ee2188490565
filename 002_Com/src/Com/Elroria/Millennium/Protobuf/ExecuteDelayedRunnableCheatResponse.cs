using System;	
using System.IO;	
using System.Collections.Generic;	
using SilentOrbit.ProtocolBuffers;	

namespace Com.Elroria.Millennium.Protobuf
{	
	/// <summary>	
	/// Response to a delayedCheats command
	/// </summary>
	[Serializable]	
	public class ExecuteDelayedRunnableCheatResponse : IProtoBuf
	{		
		public ExecuteDelayedRunnableCheatResponse()
		{
		}

		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		#region Properties
		/// <summary>
		/// Field 1, an embedded error. It is null when the command reply carries no error, and then
		/// nothing is written.
		/// </summary>
		public ErrorMessage Error;

		#endregion

		#region Methods
		/// <summary>
		/// Parse the given stream and create a new instance.
		/// </summary>
		public static ExecuteDelayedRunnableCheatResponse Deserialize(Stream stream)
		{
			var instance = new ExecuteDelayedRunnableCheatResponse();
			Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Parse the given stream and create a new instance.
		/// </summary>
		public static ExecuteDelayedRunnableCheatResponse DeserializeLengthDelimited(Stream stream)
		{
			var instance = new ExecuteDelayedRunnableCheatResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		/// <summary>
		/// Parse a length limited stream and create a new instance.
		/// </summary>
		public static ExecuteDelayedRunnableCheatResponse DeserializeLength(Stream stream, int length)
		{
			var instance = new ExecuteDelayedRunnableCheatResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		/// <summary>
		/// Parse the given buffer and create a new instance.
		/// </summary>
		public static ExecuteDelayedRunnableCheatResponse Deserialize(byte[] buffer)
		{
			var instance = new ExecuteDelayedRunnableCheatResponse();
			// The whole buffer is read as one message, with no length prefix expected.
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Parse the given buffer into an existing instance.
		/// </summary>
		public static ExecuteDelayedRunnableCheatResponse Deserialize(byte[] buffer, ExecuteDelayedRunnableCheatResponse instance)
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
		public static ExecuteDelayedRunnableCheatResponse Deserialize(Stream stream, ExecuteDelayedRunnableCheatResponse instance)
		{
			// Runs until end of stream. An empty stream returns the instance unchanged, with Error
			// still null.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
				// Key 10 is field 1, length-delimited. The nested error reads its own varint
				// length prefix from here.
				case 10:
					// A second Error field merges into the first rather than replacing it.
					if(instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				// Any other field is skipped according to its wire type, so that unknown additions
				// are tolerated.
				default:
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					// Field 0 cannot occur in valid input, so reading stops with an exception.
					if (field == 0U)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			return instance;
		}

		public static ExecuteDelayedRunnableCheatResponse DeserializeLengthDelimited(Stream stream, ExecuteDelayedRunnableCheatResponse instance)
		{
			// The limit is the prefix value plus the position after the prefix. For example, a
			// prefix of 4 at offset 1 means the message ends at offset 5.
			long limit = (long)ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Stopping exactly at the limit is required. Going past it means a nested length
				// ran beyond this message.
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				int keyByte = stream.ReadByte();
				// The stream ending before the limit is truncated input, not a normal end.
				if (keyByte == -1) throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
				case 10:
					if(instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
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
		public static ExecuteDelayedRunnableCheatResponse DeserializeLength(Stream stream, int length, ExecuteDelayedRunnableCheatResponse instance)
		{
			// The length is counted from the current position, and the caller has already consumed
			// any prefix.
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

		public static void Serialize(Stream stream, ExecuteDelayedRunnableCheatResponse instance)
		{
			// Takes the shared scratch stream from the pool, and it must be pushed back before
			// returning for later serializers.
			var msField = ProtocolParser.Stack.Pop();
			if(instance.Error != null)
			{
				stream.WriteByte(10);
				// Resets the pooled buffer, which may still hold bytes from its last user.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				// The nested error's size must be known before its bytes, because the length
				// prefix comes first on the wire.
				uint sizeField = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, sizeField);
				msField.WriteTo(stream);
			}
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(ExecuteDelayedRunnableCheatResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, ExecuteDelayedRunnableCheatResponse instance)
		{
			// The body is built separately so that its byte count can be written as the varint
			// prefix.
			byte[] data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		#endregion
	}
}
