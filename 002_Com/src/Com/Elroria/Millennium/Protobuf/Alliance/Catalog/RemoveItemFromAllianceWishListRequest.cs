/*
 * Encodes and decodes a two-field protocol buffer message holding an alliance id (field 1) and an
 * item id (field 2), both as varints. Each Deserialize overload either creates an instance or
 * takes one, then runs one of three parse loops. The first reads to the end of the stream, the
 * second reads a varint length prefix and then that many bytes, and the third reads a byte count
 * the caller gives. Serialize always writes both fields. SerializeLengthDelimited puts a varint
 * size in front of that output, which is the form DeserializeLengthDelimited reads back.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Catalog
{
	[System.Serializable]
	public class RemoveItemFromAllianceWishListRequest : IProtoBuf
	{
		/// <summary>
		/// Field 1, wire key 8, which is (1 &lt;&lt; 3) with varint wire type 0. It stays 0 when
		/// the field is missing from the input.
		/// </summary>
		public long AllianceId;

		/// <summary>
		/// Field 2, wire key 16. A negative value is written as a ten-byte sign-extended varint,
		/// and the int cast on read restores it: -1 goes out as 0xFFFFFFFFFFFFFFFF and comes back
		/// as -1.
		/// </summary>
		public int ItemWodId;


		public RemoveItemFromAllianceWishListRequest()
		{
		}

		/// <summary>
		/// Parses into this same object, so any field absent from the buffer keeps the value this
		/// instance already had.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return RemoveItemFromAllianceWishListRequest.Deserialize(buffer, this);
		}

		public static RemoveItemFromAllianceWishListRequest Deserialize(Stream stream)
		{
			RemoveItemFromAllianceWishListRequest instance = new RemoveItemFromAllianceWishListRequest();
			Deserialize(stream, instance);
			return instance;
		}

		public static RemoveItemFromAllianceWishListRequest DeserializeLengthDelimited(Stream stream)
		{
			RemoveItemFromAllianceWishListRequest instance = new RemoveItemFromAllianceWishListRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static RemoveItemFromAllianceWishListRequest DeserializeLength(Stream stream, int length)
		{
			RemoveItemFromAllianceWishListRequest instance = new RemoveItemFromAllianceWishListRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static RemoveItemFromAllianceWishListRequest Deserialize(byte[] buffer)
		{
			RemoveItemFromAllianceWishListRequest instance = new RemoveItemFromAllianceWishListRequest();
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static RemoveItemFromAllianceWishListRequest Deserialize(byte[] buffer, RemoveItemFromAllianceWishListRequest instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads until ReadByte returns -1. Any bytes after the message are taken as more fields,
		/// so use a bounded variant for a message embedded in a larger stream.
		/// </summary>
		public static RemoveItemFromAllianceWishListRequest Deserialize(Stream stream, RemoveItemFromAllianceWishListRequest instance)
		{
			
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				// Keys for fields 1 to 15 with small wire types fit in one byte, so the cases
				// compare the raw first byte. Any other key, including multi-byte ones, is decoded
				// in full by ReadKey.
				switch (keyByte)
				{
				default:
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					
					// Field number 0 is not legal in protocol buffers and means the reader has
					// lost its place in the data.
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					// Unknown fields are skipped according to their wire type rather than
					// rejected, so input with extra fields still parses.
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				case 8:
					// If field 1 appears more than once, each occurrence overwrites the last, so
					// the final value wins.
					instance.AllianceId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				case 16:
					instance.ItemWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				break;
			}
			return instance;
		}

		/// <summary>
		/// The stream must support Position, because the end is computed as the position after the
		/// prefix plus the prefix value. A one-byte prefix of 04 read from the start gives a limit
		/// of 5.
		/// </summary>
		public static RemoveItemFromAllianceWishListRequest DeserializeLengthDelimited(Stream stream, RemoveItemFromAllianceWishListRequest instance)
		{
			long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				// Stopping exactly on the limit is the normal exit. Landing past it means a field
				// ran over the declared boundary, and that is rejected.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Here end of stream is an error, because the prefix promised bytes that are not
				// there.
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
					instance.AllianceId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				case 16:
					instance.ItemWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				break;
			}
			return instance;
		}

		public static RemoveItemFromAllianceWishListRequest DeserializeLength(Stream stream, int length, RemoveItemFromAllianceWishListRequest instance)
		{
			// Works like the length-delimited reader, except the caller supplies the byte count
			// and no prefix is read.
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
					instance.AllianceId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				case 16:
					instance.ItemWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				break;
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return RemoveItemFromAllianceWishListRequest.SerializeToBytes(this);
		}

		/// <summary>
		/// Writes both fields even when they are zero. AllianceId 5 and ItemWodId 3 produce the
		/// bytes 08 05 10 03.
		/// </summary>
		public static void Serialize(Stream stream, RemoveItemFromAllianceWishListRequest instance)
		{
			// The scratch stream taken from the shared parser stack has to be pushed back before
			// returning, so that later Pop calls still find one.
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
			stream.WriteByte(16);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemWodId);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(RemoveItemFromAllianceWishListRequest instance)
		{
			using(var ms = new MemoryStream())
			{
				RemoveItemFromAllianceWishListRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Encodes the whole body first so its size is known, then writes that size as a varint in
		/// front of it. The example above becomes 04 08 05 10 03.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, RemoveItemFromAllianceWishListRequest instance)
		{
			var data = RemoveItemFromAllianceWishListRequest.SerializeToBytes(instance);
			var count = (uint)data.Length;
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, count);
			stream.Write(data, 0, data.Length);
		}
	}
}
