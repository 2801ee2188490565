/*
 * Carries a single alliance id, encoded as protocol buffer field 1 with the varint wire type. The
 * byte-array and ToObject entry points wrap a MemoryStream and call one of three read loops. These
 * loops stop at end of stream, at a varint length prefix, or at a length given by the caller. All
 * the writers go through Serialize.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Alliance.General
{
	[Serializable]
	public class AllianceProfileQueryRequest : IProtoBuf
	{
		public long AllianceId;

		/// <summary>
		/// Overwrites AllianceId on this object only if the buffer contains field 1; otherwise the
		/// current value remains.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return AllianceProfileQueryRequest.Deserialize(buffer, this);
		}

		public static AllianceProfileQueryRequest Deserialize(Stream stream)
		{
			var instance = new AllianceProfileQueryRequest() ;
			
			AllianceProfileQueryRequest.Deserialize(stream, instance);
			return instance;
		}

		public static AllianceProfileQueryRequest DeserializeLengthDelimited(Stream stream)
		{
			var instance = new AllianceProfileQueryRequest() ;
			AllianceProfileQueryRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static AllianceProfileQueryRequest DeserializeLength(Stream stream, int length)
		{
			var instance = new AllianceProfileQueryRequest() ;
			AllianceProfileQueryRequest.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static AllianceProfileQueryRequest Deserialize(byte[] buffer)
		{
			var instance = new AllianceProfileQueryRequest() ;

			using (var ms = new MemoryStream(buffer))
				AllianceProfileQueryRequest.Deserialize(ms, instance);
			return instance;
		}

		public static AllianceProfileQueryRequest Deserialize(byte[] buffer, AllianceProfileQueryRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				AllianceProfileQueryRequest.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// With no length bound, reading continues to the end of the stream; an empty stream
		/// returns the instance unchanged.
		/// </summary>
		public static AllianceProfileQueryRequest Deserialize(Stream stream, AllianceProfileQueryRequest instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;

				switch (keyByte)
				{
					// Key byte 8 is field 1 with wire type 0, which is varint.
					case 8:
						// Reinterprets the 64-bit varint as signed, so a negative id written as
						// ten bytes reads back unchanged.
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Keys that do not match are decoded in full and their payload skipped;
						// field number 0 is rejected because protobuf does not allow it.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if ((int)field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;
		}

		public static AllianceProfileQueryRequest DeserializeLengthDelimited(Stream stream, AllianceProfileQueryRequest instance)
		{
			// Reads the varint length and turns it into an absolute end position; the stream must
			// support Position.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Arriving exactly at the limit ends the message; overshooting it signals
				// malformed field data.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Reaching the end of the stream before the limit means the message was cut short.
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if ((int)field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static AllianceProfileQueryRequest DeserializeLength(Stream stream, int length, AllianceProfileQueryRequest instance)
		{
			// The caller-supplied length takes the place of the varint prefix used by
			// DeserializeLengthDelimited.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if ((int)field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return AllianceProfileQueryRequest.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, AllianceProfileQueryRequest instance)
		{
			var intStack = ProtocolParser.Stack.Pop();
				
			// Always writes the key and the value, so an id of 0 still produces two bytes: 8, then
			// 0.
			stream.WriteByte((byte)8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
			ProtocolParser.Stack.Push(intStack);
		}

		public static byte[] SerializeToBytes(AllianceProfileQueryRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				AllianceProfileQueryRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, AllianceProfileQueryRequest instance)
		{
			// Encodes to a temporary array to learn its size, then writes that size as a varint
			// ahead of the bytes.
			byte[] bytes = AllianceProfileQueryRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
			stream.Write(bytes, 0, bytes.Length);
		}
	}
	
}
