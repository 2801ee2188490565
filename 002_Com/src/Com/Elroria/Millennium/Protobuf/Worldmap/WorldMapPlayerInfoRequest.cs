/*
 * Reads and writes a message holding one 64-bit integer, PlayerId, in protocol buffers wire format
 * as field 1 with varint encoding. Every deserialize entry point ends in one of three loops: one
 * reads to end of stream, one stops at a length prefix read from the stream, and one stops after a
 * byte count the caller gives. Serialization always writes the field.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[global::System.Serializable]
	public class WorldMapPlayerInfoRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		public long PlayerId = default(long);


		public WorldMapPlayerInfoRequest()
		{
		}

		/// <summary>
		/// Fills this same object rather than a new one, so if the buffer lacks field 1 the
		/// PlayerId already held is kept.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return WorldMapPlayerInfoRequest.Deserialize(buffer, this);
		}

		public static WorldMapPlayerInfoRequest Deserialize(global::System.IO.Stream stream)
		{

			var instance = new WorldMapPlayerInfoRequest();
			WorldMapPlayerInfoRequest.Deserialize(stream, instance);
			return instance;
		}

		public static WorldMapPlayerInfoRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new WorldMapPlayerInfoRequest();
			WorldMapPlayerInfoRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static WorldMapPlayerInfoRequest DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new WorldMapPlayerInfoRequest();
			WorldMapPlayerInfoRequest.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static WorldMapPlayerInfoRequest Deserialize(byte[] buffer)
		{
			var instance = new WorldMapPlayerInfoRequest();
			using (var ms = new MemoryStream(buffer))
			WorldMapPlayerInfoRequest.Deserialize(ms, instance);
			return instance;
		}

		public static WorldMapPlayerInfoRequest Deserialize(byte[] buffer, WorldMapPlayerInfoRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
			WorldMapPlayerInfoRequest.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads until end of stream and never resets fields, so a trailing second message would
		/// overwrite PlayerId and an absent field keeps the instance's prior value.
		/// </summary>
		public static WorldMapPlayerInfoRequest Deserialize(Stream stream, WorldMapPlayerInfoRequest instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					return instance;
				}
				switch (keyByte)
				{
					// Key byte 8 is field 1 with wire type 0 (varint). The unsigned read is cast
					// back to long, so -1, written as 0xFFFFFFFFFFFFFFFF, comes back as -1.
					case 8:
						instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Any other key, possibly several bytes long, is decoded and its value
						// skipped so unknown fields are tolerated; field 0 is invalid and signals
						// a corrupt stream.
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}

		public static WorldMapPlayerInfoRequest DeserializeLengthDelimited(Stream stream, WorldMapPlayerInfoRequest instance)
		{
			// The prefix becomes an absolute end position, so the stream must support Position.
			// Example: prefix 02 at position 0 leaves position 1, end 3; bytes 08 05 then set
			// PlayerId to 5 and stop exactly at 3.
			long len = ProtocolParser.ReadUInt32(stream);
			len += stream.Position;
			while (stream.Position < len)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					throw new System.IO.EndOfStreamException();
				}
				switch (keyByte)
				{
					case 8:
						instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			// A field that straddles the end overshoots it and is rejected here; running out of
			// bytes before the end throws EndOfStreamException above.
			if (stream.Position != len)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		public static WorldMapPlayerInfoRequest DeserializeLength(Stream stream, int length, WorldMapPlayerInfoRequest instance)
		{
			// The byte count comes from the caller instead of a prefix in the stream.
			var limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					throw new System.IO.EndOfStreamException();
				}
				switch (keyByte)
				{
					case 8:
						instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			if (stream.Position != limit)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		public static void Serialize(global::System.IO.Stream stream, WorldMapPlayerInfoRequest instance)
		{
			var msField1 = ProtocolParser.Stack.Pop();
			// Written even when PlayerId is 0, giving the bytes 08 00, so output is never empty.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
			ProtocolParser.Stack.Push(msField1);
		}

		public static byte[] SerializeToBytes(WorldMapPlayerInfoRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, WorldMapPlayerInfoRequest instance)
		{
			// Serializes into a temporary array first because the length prefix must precede the
			// body and the size is known only afterwards.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}

}
