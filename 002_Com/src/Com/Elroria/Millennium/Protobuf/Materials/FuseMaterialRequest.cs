/*
 * Encodes and decodes a request that names one material id (field 1, varint) and a list of
 * Quantity entries (field 2, each a length-delimited nested message) in the protocol buffers wire
 * format. Every Deserialize overload reaches one of three loops, bounded by the end of the stream,
 * by a varint length prefix, or by a length the caller gives. Each loop first makes sure the list
 * exists, then appends every Quantity it reads. Serialize writes the id unconditionally, then
 * writes each list item through a temporary stream borrowed from ProtocolParser.Stack, which gives
 * the item's length before its bytes are copied out.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace Com.Elroria.Millennium.Protobuf.Materials
{
	[Serializable]
	public class FuseMaterialRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Held as a signed 32-bit value but read and written through 64-bit varints.
		/// </summary>
		public int MaterialWodId;
		/// <summary>
		/// May be null on a newly constructed object. Deserializing creates the list, and Serialize
		/// writes nothing for a null or empty list.
		/// </summary>
		public List<Quantity> MaterialsToFuse;

		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static FuseMaterialRequest Deserialize(global::System.IO.Stream stream)
		{
			FuseMaterialRequest instance = new FuseMaterialRequest();
			Deserialize(stream, instance);
			return instance;
		}

		public static FuseMaterialRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			FuseMaterialRequest instance = new FuseMaterialRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static FuseMaterialRequest DeserializeLength(global::System.IO.Stream stream, int length)
		{
			FuseMaterialRequest instance = new FuseMaterialRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static FuseMaterialRequest Deserialize(byte[] buffer)
		{
			FuseMaterialRequest instance = new FuseMaterialRequest();
			using (var ms = new global::System.IO.MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		public static FuseMaterialRequest Deserialize(byte[] buffer, FuseMaterialRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		public static FuseMaterialRequest Deserialize(global::System.IO.Stream stream, FuseMaterialRequest instance)
		{
			// Creating the list up front lets the loop call Add without checks. An existing list
			// keeps its items, so reading into an instance that already has entries appends to
			// them.
			if (instance.MaterialsToFuse == null)
				instance.MaterialsToFuse = new List<Quantity>();
			while (true)
			{
				int _b = stream.ReadByte();
				if (_b == -1)
					break;
				// 8 is field 1 with wire type 0 (varint), and 18 is field 2 with wire type 2
				// (length-delimited). Matching single bytes works for field numbers below 16, and
				// longer keys fall to default.
				switch (_b)
				{
					case 8:
						// The cast keeps the low 32 bits. For example, -5 goes out as (ulong)-5,
						// which is 0xFFFFFFFFFFFFFFFB, and reads back as -5.
						instance.MaterialWodId = (Int32) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						// Each occurrence of field 2 adds one entry in wire order, and duplicate
						// entries are kept.
						instance.MaterialsToFuse.Add(Quantity.DeserializeLengthDelimited(stream));
						continue;
					default:
						{
							var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)_b, stream);
							if (key.Field == 0)
								throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
							continue;
						}
				}
			}
			return instance;
		}

		public static FuseMaterialRequest DeserializeLengthDelimited(global::System.IO.Stream stream, FuseMaterialRequest instance)
		{
			if (instance.MaterialsToFuse == null)
				instance.MaterialsToFuse = new List<Quantity>();
			// The prefix plus Position after reading it gives an absolute end. For example, prefix
			// 4 that ends at Position 1 gives limit 5.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
				{
					// Exactly at the limit is a clean end. Beyond it, a nested value overran the
					// declared length.
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int _b = stream.ReadByte();
				if (_b == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (_b)
				{
					case 8:
						instance.MaterialWodId = (Int32) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.MaterialsToFuse.Add(Quantity.DeserializeLengthDelimited(stream));
						continue;
					default:
						{
							var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)_b, stream);
							if (key.Field == 0)
								throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
							continue;
						}
				}
			}
			return instance;
		}

		public static FuseMaterialRequest DeserializeLength(global::System.IO.Stream stream, int length, FuseMaterialRequest instance)
		{
			if (instance.MaterialsToFuse == null)
				instance.MaterialsToFuse = new List<Quantity>();
			// The caller supplies the length, so no prefix is read here.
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
				int _b = stream.ReadByte();
				if (_b == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (_b)
				{
					case 8:
						instance.MaterialWodId = (Int32) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.MaterialsToFuse.Add(Quantity.DeserializeLengthDelimited(stream));
						continue;
					default:
						{
							var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)_b, stream);
							if (key.Field == 0)
								throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
							continue;
						}
				}
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return  SerializeToBytes(this);
		}

		public static void Serialize(global::System.IO.Stream stream, FuseMaterialRequest instance)
		{
			var stream_tmp_reusable = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			// Written even when 0. A negative id is sign-extended to 64 bits and takes ten bytes.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.MaterialWodId);
			if (instance.MaterialsToFuse != null)
				foreach (Quantity item in instance.MaterialsToFuse)
				{
					stream.WriteByte(18);
					// Resetting the length discards the previous item's bytes, so each written
					// length covers one Quantity only.
					stream_tmp_reusable.SetLength(0);
					Quantity.Serialize(stream_tmp_reusable, item);
					uint length = (uint) stream_tmp_reusable.Length;
					// The item's length must precede its bytes, so the item is serialized into the
					// temporary stream first and then copied out with WriteTo.
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					stream_tmp_reusable.WriteTo(stream);
				}
			// Pushing the stream back onto the stack lets the next Serialize call reuse it.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(stream_tmp_reusable);
		}

		public static byte[] SerializeToBytes(FuseMaterialRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(global::System.IO.Stream stream, FuseMaterialRequest instance)
		{
			// The whole body is built first so its byte count can be written as the varint prefix.
			// For example, a 3-byte body goes out as prefix byte 3 followed by the 3 bytes.
			byte[] data = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}

}
