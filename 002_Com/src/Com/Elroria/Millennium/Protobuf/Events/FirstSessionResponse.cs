/*
 * Holds a reply with an optional nested ErrorMessage (field 1) and a signed 64-bit count of
 * seconds (field 2), and converts it to and from the protocol buffers wire format. All Deserialize
 * overloads land in three loops that differ only in where they stop: the end of the stream, a
 * varint length prefix, or a length the caller gives. Inside the loops, the single-byte keys of
 * the two known fields are matched directly, and any other key is decoded and skipped. Serialize
 * writes the nested message through a temporary stream borrowed from ProtocolParser.Stack, because
 * its length must be written before its bytes.
 */
using System;

namespace Com.Elroria.Millennium.Protobuf.Events
{
	[Serializable]
	public class FirstSessionResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Null means field 1 was never read, and Serialize leaves it out while it is null.
		/// </summary>
		public ErrorMessage Error;
		/// <summary>
		/// Always written, even when 0, as an unsigned varint of its two's-complement bits.
		/// </summary>
		public long SecondsSinceEventButtonActivation;

		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static FirstSessionResponse Deserialize(global::System.IO.Stream stream)
		{
			FirstSessionResponse instance = new FirstSessionResponse();
			Deserialize(stream, instance);
			return instance;
		}

		public static FirstSessionResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			FirstSessionResponse instance = new FirstSessionResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static FirstSessionResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			FirstSessionResponse instance = new FirstSessionResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static FirstSessionResponse Deserialize(byte[] buffer)
		{
			FirstSessionResponse instance = new FirstSessionResponse();
			using (var ms = new global::System.IO.MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		public static FirstSessionResponse Deserialize(byte[] buffer, FirstSessionResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		public static FirstSessionResponse Deserialize(global::System.IO.Stream stream, FirstSessionResponse instance)
		{
			while (true)
			{
				int _b = stream.ReadByte();
				if (_b == -1)
					break;
				// Keys are matched as raw bytes: 10 is field 1 with wire type 2
				// (length-delimited), and 16 is field 2 with wire type 0 (varint). This works
				// because field numbers below 16 fit their key in one byte. Longer keys fall to
				// default.
				switch (_b)
				{
					case 10:
						// A second field 1 is read into the existing object instead of a freshly
						// allocated one.
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 16:
						// The cast back to long restores negative values. For example, -1 goes out
						// as 0xFFFFFFFFFFFFFFFF, a ten-byte varint, and reads back as -1.
						instance.SecondsSinceEventButtonActivation = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					// Unknown fields are decoded only far enough to skip them, so the loop
					// continues on the next key.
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

		public static FirstSessionResponse DeserializeLengthDelimited(global::System.IO.Stream stream, FirstSessionResponse instance)
		{
			// The limit is the length prefix plus Position after the prefix. For example, prefix 5
			// that ends at Position 2 gives limit 7.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
				{
					// Stopping exactly at the limit is the normal end. Going past it means a field
					// value ran over the declared length.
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
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 16:
						instance.SecondsSinceEventButtonActivation = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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

		public static FirstSessionResponse DeserializeLength(global::System.IO.Stream stream, int length, FirstSessionResponse instance)
		{
			// The caller gives the length, so no prefix is consumed.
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
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 16:
						instance.SecondsSinceEventButtonActivation = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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

		public static void Serialize(global::System.IO.Stream stream, FirstSessionResponse instance)
		{
			// The temporary stream taken here is pushed back at the end so later calls can reuse
			// it.
			var stream_tmp_reusable = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Clearing it first drops bytes from an earlier use, so the measured length counts
				// only this ErrorMessage.
				stream_tmp_reusable.SetLength(0);
				ErrorMessage.Serialize(stream_tmp_reusable, instance.Error);
				uint length = (uint) stream_tmp_reusable.Length;
				// The nested length goes out as a varint ahead of the bytes, which is why the
				// message was serialized to the side first.
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
				stream_tmp_reusable.WriteTo(stream);
			}
			stream.WriteByte(16);
			// The cast keeps all 64 bits, so a negative value takes ten bytes on the wire.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.SecondsSinceEventButtonActivation);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(stream_tmp_reusable);
		}

		public static byte[] SerializeToBytes(FirstSessionResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(global::System.IO.Stream stream, FirstSessionResponse instance)
		{
			// Serializing to an array first gives the byte count needed for the varint prefix.
			byte[] data = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}

}
