/*
 * Encodes and decodes a two-field protocol buffer message with a slot id (field 1, int) and a base
 * id (field 2, long), both as varints. The Deserialize overloads share one field switch. They
 * differ only in where they stop: at end of stream, after a varint length prefix's worth of bytes,
 * or after a byte count the caller gives. Serialize writes both fields every time, and
 * SerializeLengthDelimited puts the encoded size in front of that output.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Building
{
	[System.Serializable]
	public class RemoveBuildingRequest : IProtoBuf
	{
		/// <summary>
		/// Field 1, wire key 8. When decoded, the 64-bit varint is truncated to int, which gives
		/// back any value that was written from an int, including negatives.
		/// </summary>
		public int SlotId;

		/// <summary>
		/// Field 2, wire key 16. It is read as an unsigned 64-bit varint and reinterpreted as long.
		/// </summary>
		public long BaseId;


		public RemoveBuildingRequest()
		{
		}

		/// <summary>
		/// Fills this object in place, and fields absent from the buffer keep their current values.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return RemoveBuildingRequest.Deserialize(buffer, this);
		}

		public static RemoveBuildingRequest Deserialize(Stream stream)
		{
			RemoveBuildingRequest instance = new RemoveBuildingRequest();
			Deserialize(stream, instance);
			return instance;
		}

		public static RemoveBuildingRequest DeserializeLengthDelimited(Stream stream)
		{
			RemoveBuildingRequest instance = new RemoveBuildingRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static RemoveBuildingRequest DeserializeLength(Stream stream, int length)
		{
			RemoveBuildingRequest instance = new RemoveBuildingRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static RemoveBuildingRequest Deserialize(byte[] buffer)
		{
			RemoveBuildingRequest instance = new RemoveBuildingRequest();
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static RemoveBuildingRequest Deserialize(byte[] buffer, RemoveBuildingRequest instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Unbounded reader: it ends only when ReadByte returns -1, so the stream must contain this
		/// message and nothing after it.
		/// </summary>
		public static RemoveBuildingRequest Deserialize(Stream stream, RemoveBuildingRequest instance)
		{
			
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				// The one-byte case values cover the common keys. A key longer than one byte, or
				// one these cases do not know, goes to ReadKey in the default branch.
				switch (keyByte)
				{
				default:
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					
					// Field 0 cannot occur in valid data, so reaching it means the bytes are not a
					// message of this shape.
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					// Skipping unknown keys by wire type lets newer senders add fields without
					// breaking this reader.
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				case 8:
					instance.SlotId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				case 16:
					instance.BaseId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				break;
			}
			return instance;
		}

		/// <summary>
		/// The end is found by adding the prefix value to the position just after the prefix, so
		/// the stream must report Position.
		/// </summary>
		public static RemoveBuildingRequest DeserializeLengthDelimited(Stream stream, RemoveBuildingRequest instance)
		{
			long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				// An exact match with the limit is the normal stop. Going beyond it means the last
				// field crossed the declared size, and that is thrown as an error.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// A bounded read that runs out of input before its limit is truncated data, unlike
				// the unbounded reader, where -1 simply ends the loop.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
				default:
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				case 8:
					instance.SlotId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				case 16:
					instance.BaseId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				break;
			}
			return instance;
		}

		public static RemoveBuildingRequest DeserializeLength(Stream stream, int length, RemoveBuildingRequest instance)
		{
			// The same limit check as the length-delimited reader, with the caller supplying the
			// size in place of a prefix.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
				default:
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				case 8:
					instance.SlotId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				case 16:
					instance.BaseId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				break;
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return RemoveBuildingRequest.SerializeToBytes(this);
		}

		/// <summary>
		/// Writes both keys and values even when the values are zero. SlotId 2 and BaseId 300
		/// produce 08 02 10 AC 02, where 300 takes two varint bytes.
		/// </summary>
		public static void Serialize(Stream stream, RemoveBuildingRequest instance)
		{
			// The scratch stream is taken from the shared stack and pushed back at the end of this
			// method.
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.SlotId);
			stream.WriteByte(16);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(RemoveBuildingRequest instance)
		{
			using(var ms = new MemoryStream())
			{
				RemoveBuildingRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Encodes the body to an array to get its size, writes that size as a varint, then the
		/// body. The example above becomes 05 08 02 10 AC 02.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, RemoveBuildingRequest instance)
		{
			var data = RemoveBuildingRequest.SerializeToBytes(instance);
			var count = (uint)data.Length;
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, count);
			stream.Write(data, 0, data.Length);
		}
	}
}
