/*
 * Carries a single 64-bit identifier for a revealed-vein query and converts it to and from
 * protocol buffer bytes. The read methods share one field loop that stops at end of stream, at a
 * varint length prefix, or at a length the caller gives, skipping any field other than field 1.
 * Serialize writes that one field, and the byte-array and length-prefixed helpers wrap it.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[global::System.Serializable]
	public class RevealedVeinQueryRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, a varint. It is always written, so a zero Id still produces the two bytes 0x08
		/// 0x00.
		/// </summary>
		public long Id;

		public RevealedVeinQueryRequest()
		{
		}

		/// <summary>
		/// Merges into this instance, so Id keeps its current value if the buffer lacks field 1.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static RevealedVeinQueryRequest Deserialize(global::System.IO.Stream stream)
		{
			RevealedVeinQueryRequest instance = new RevealedVeinQueryRequest();
			Deserialize(stream, instance);
			return instance;
		}

		public static RevealedVeinQueryRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			RevealedVeinQueryRequest instance = new RevealedVeinQueryRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static RevealedVeinQueryRequest DeserializeLength(global::System.IO.Stream stream, int length)
		{
			RevealedVeinQueryRequest instance = new RevealedVeinQueryRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static RevealedVeinQueryRequest Deserialize(byte[] buffer)
		{
			RevealedVeinQueryRequest instance = new RevealedVeinQueryRequest();
			using (var ms = new MemoryStream(buffer))
			    Deserialize(ms, instance);
			return instance;
		}

		public static RevealedVeinQueryRequest Deserialize(byte[] buffer, RevealedVeinQueryRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
			    Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads until end of stream. If field 1 appears more than once, the last value wins.
		/// </summary>
		public static RevealedVeinQueryRequest Deserialize(Stream stream, RevealedVeinQueryRequest instance)
		{
			while (true)
			{
				int num = stream.ReadByte();
				switch (num)
				{
					case -1:
						return instance;
					// Tag 8 is (1 << 3) | 0: field 1, varint. The value is read as ulong and cast,
					// so negative Ids round-trip through their two's-complement form.
					case 8:
						instance.Id = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}

				// Any other key, including multi-byte ones, is parsed by ReadKey and skipped, so
				// unknown fields are ignored rather than rejected.
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num, stream);
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
		}

		/// <summary>
		/// Bounded by a varint length prefix. Running out of stream before the limit throws
		/// EndOfStreamException, and reading past the limit throws ProtocolBufferException.
		/// </summary>
		public static RevealedVeinQueryRequest DeserializeLengthDelimited(Stream stream, RevealedVeinQueryRequest instance)
		{
			long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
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
				int num = stream.ReadByte();
				switch (num)
				{
					case -1:
						throw new EndOfStreamException();
					case 8:
						instance.Id = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					}

				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num, stream);
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		/// <summary>
		/// The caller gives the length, so no prefix is read. The equality check comes first so
		/// that a message ending exactly at the limit returns normally.
		/// </summary>
		public static RevealedVeinQueryRequest DeserializeLength(Stream stream, int length, RevealedVeinQueryRequest instance)
		{
			long endPosition = stream.Position + length;
			while (true)
			{
				if (stream.Position == endPosition)
					break;
				if (stream.Position > endPosition)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				int num = stream.ReadByte();
				switch (num)
				{
					case -1:
						throw new EndOfStreamException();
					case 8:
						instance.Id = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					}

				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num, stream);
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		/// <summary>
		/// For Id 300 this writes 0x08 and then the varint 0xAC 0x02: 300 is 44 + 2 * 128, and the
		/// first byte has its continuation bit set.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, RevealedVeinQueryRequest instance)
		{
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			stream.WriteByte(8 * 1 + 0);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Id);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(RevealedVeinQueryRequest instance)
		{
			using(var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Writes the length as a varint and then the body, the layout DeserializeLengthDelimited
		/// reads back. For example, Id 300 gives 0x03 0x08 0xAC 0x02.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, RevealedVeinQueryRequest instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
}
