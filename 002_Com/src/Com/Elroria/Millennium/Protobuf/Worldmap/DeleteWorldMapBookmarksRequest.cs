/*
 * Converts a list of 64-bit ids, repeated field 1 with key byte 8, to and from protobuf wire
 * format. Each id is a separate varint entry, and reading appends one id per entry in stream
 * order. The Deserialize overloads share one loop and differ only in the stop rule: end of stream,
 * a varint body-length prefix, or a length supplied by the caller. The overloads without an
 * instance create one and delegate. Serialize writes the entries directly, and the byte-array and
 * length-prefixed writers are built on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[global::System.Serializable]
	public class DeleteWorldMapBookmarksRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// A null list and an empty list both serialize to nothing. Every reader makes the list
		/// non-null before reading.
		/// </summary>
		public List<long> WorldMapBookmarkIds;

		#region Implementation of IProto

		/// <summary>
		/// Deserializes into this object, so ids from the buffer are added after any ids already in
		/// the list.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static DeleteWorldMapBookmarksRequest Deserialize(Stream stream)
		{
			var instance = new DeleteWorldMapBookmarksRequest();
			Deserialize(stream, instance);
			return instance;
		}

		public static DeleteWorldMapBookmarksRequest DeserializeLengthDelimited(Stream stream)
		{
			var instance = new DeleteWorldMapBookmarksRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static DeleteWorldMapBookmarksRequest DeserializeLength(Stream stream, int length)
		{
			var instance = new DeleteWorldMapBookmarksRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static DeleteWorldMapBookmarksRequest Deserialize(byte[] buffer)
		{
			var instance = new DeleteWorldMapBookmarksRequest();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static DeleteWorldMapBookmarksRequest Deserialize(byte[] buffer, DeleteWorldMapBookmarksRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static DeleteWorldMapBookmarksRequest Deserialize(Stream stream, DeleteWorldMapBookmarksRequest instance)
		{
			// The list is only created when missing, so reading into an instance that already has
			// ids appends to them.
			if (instance.WorldMapBookmarkIds == null)
				instance.WorldMapBookmarkIds = new List<long>();
			while (true)
			{
                int key = stream.ReadByte();
				// Reaching end of stream is how this unbounded reader finishes normally.
				if (key == -1)
					break;
				switch (key)
				{
				default:
					{
						// Unmatched bytes begin a varint key that is decoded and skipped by wire
						// type. Field 0 is rejected because no valid key carries it.
						Key key2 = ProtocolParser.ReadKey((byte)key, stream);
						uint field = key2.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key2);
						continue;
					}
				// 8 is field 1 with wire type 0, a varint: (1 << 3) | 0. Only this
				// one-entry-per-key form is read; any other key for field 1 goes to the default
				// branch.
				case 8:
					// The unsigned varint is cast back to long, so negative ids survive a round
					// trip; for example, -1 is written as 18446744073709551615 in ten varint bytes
					// and read back as -1.
					instance.WorldMapBookmarkIds.Add((long)ProtocolParser.ReadUInt64(stream));
					continue;
				}
			}
			return instance;
		}

		public static DeleteWorldMapBookmarksRequest DeserializeLengthDelimited(Stream stream, DeleteWorldMapBookmarksRequest instance)
		{
			if (instance.WorldMapBookmarkIds == null)
				instance.WorldMapBookmarkIds = new List<long>();
			// The stop position is the prefix value plus the position after the prefix; for
			// example, a prefix of 3 read from position 0 ends at 4.
			long num = (long)ProtocolParser.ReadUInt32(stream);
			num += stream.Position;
			while (true)
			{
				if (stream.Position >= num)
				{
					// Stopping exactly at the limit is success; a varint that overran it throws.
					if (stream.Position == num)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				int key = stream.ReadByte();
				// The body was shorter than its prefix claimed, so the read fails.
				if (key == -1)
					throw new EndOfStreamException();
				switch (key)
				{
				default:
					{
						Key key2 = ProtocolParser.ReadKey((byte)key, stream);
						uint field = key2.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key2);
						continue;
					}
				case 8:
					instance.WorldMapBookmarkIds.Add((long)ProtocolParser.ReadUInt64(stream));
					continue;
				}
			}
			return instance;
		}

		public static DeleteWorldMapBookmarksRequest DeserializeLength(Stream stream, int length, DeleteWorldMapBookmarksRequest instance)
		{
			if (instance.WorldMapBookmarkIds == null)
				instance.WorldMapBookmarkIds = new List<long>();
			// The caller's length gives the limit directly; for example, length 0 ends the loop at
			// once with the list empty but non-null.
			long num = stream.Position + (long)length;
			while (true)
			{
				if (stream.Position >= num)
				{
					if (stream.Position == num)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				int key = stream.ReadByte();
				if (key == -1)
					throw new EndOfStreamException();
				switch (key)
				{
				default:
					{
						Key key2 = ProtocolParser.ReadKey((byte)key, stream);
						uint field = key2.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key2);
						continue;
					}
				case 8:
					instance.WorldMapBookmarkIds.Add((long)ProtocolParser.ReadUInt64(stream));
					continue;
				}
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return DeleteWorldMapBookmarksRequest.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, DeleteWorldMapBookmarksRequest instance)
		{
			var memStream = ProtocolParser.Stack.Pop();
			if (instance.WorldMapBookmarkIds != null)
				foreach (long worldMapBookmarkId in instance.WorldMapBookmarkIds)
				{
					// Every id gets its own key byte, so ids 1 and 2 encode as 8, 1, 8, 2.
					stream.WriteByte(8);
					// Casting to ulong keeps the bit pattern, which makes each negative id a
					// ten-byte varint.
					ProtocolParser.WriteUInt64(stream, (ulong)worldMapBookmarkId);
				}
			ProtocolParser.Stack.Push(memStream);
		}

		public static byte[] SerializeToBytes(DeleteWorldMapBookmarksRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, DeleteWorldMapBookmarksRequest instance)
		{
			// The prefix counts body bytes; for ids 1 and 2 the body is 8, 1, 8, 2, so the prefix
			// is 4.
			byte[] bytes = DeleteWorldMapBookmarksRequest.SerializeToBytes(instance);
			uint length = (uint)bytes.Length;
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(bytes, 0, bytes.Length);
		}
		#endregion
	}
}
