/*
 * Encodes and decodes a two-field message that carries WodId and Ammount as protocol buffer
 * varints. The readers dispatch on the one-byte keys 8 and 16 (fields 1 and 2, wire type 0) and
 * skip any other field. They differ only in whether they stop at the end of the stream, at a
 * length read from a prefix, or at a length the caller passes in. The writer always emits both
 * fields, and the byte-array and ToObject paths wrap buffers in a MemoryStream and call the stream
 * methods.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[global::System.Serializable]
	public class UnitsRecruitmentCheatRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		public int WodId;
		public long Ammount;
		
		/// <summary>
		/// Fills this object from buffer and returns it; fields not present in buffer keep their
		/// current values.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return UnitsRecruitmentCheatRequest.Deserialize(buffer, this);
		}
		
		public static UnitsRecruitmentCheatRequest Deserialize(System.IO.Stream stream)
		{
			UnitsRecruitmentCheatRequest instance = new UnitsRecruitmentCheatRequest();
			UnitsRecruitmentCheatRequest.Deserialize(stream, instance);
			return instance;
		}
		
		public static UnitsRecruitmentCheatRequest DeserializeLengthDelimited(System.IO.Stream stream)
		{
			UnitsRecruitmentCheatRequest instance = new UnitsRecruitmentCheatRequest();
			UnitsRecruitmentCheatRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static UnitsRecruitmentCheatRequest DeserializeLength(System.IO.Stream stream, int length)
		{
			UnitsRecruitmentCheatRequest instance = new UnitsRecruitmentCheatRequest();
			UnitsRecruitmentCheatRequest.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static UnitsRecruitmentCheatRequest Deserialize(byte[] buffer)
		{
			UnitsRecruitmentCheatRequest instance = new UnitsRecruitmentCheatRequest();
			using (var ms = new System.IO.MemoryStream(buffer))
				UnitsRecruitmentCheatRequest.Deserialize(ms, instance);
			return instance;
		}

		public static UnitsRecruitmentCheatRequest Deserialize(byte[] buffer, UnitsRecruitmentCheatRequest instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				UnitsRecruitmentCheatRequest.Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reaching the end of the stream ends the message without error, so this reader expects
		/// input that holds exactly one message.
		/// </summary>
		public static UnitsRecruitmentCheatRequest Deserialize(System.IO.Stream stream, UnitsRecruitmentCheatRequest instance)
		{
			while (true)
			{
				int b = stream.ReadByte();
				if (b == -1)
					break;
				switch (b)
				{
					case 8:
					{
						// The 64-bit varint is truncated to int. Because the writer sign-extends,
						// a WodId of -1 is sent as the ten-byte varint of 0xFFFFFFFFFFFFFFFF and
						// reads back as -1 once the cast keeps the low 32 bits.
						instance.WodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 16:
					{
						instance.Ammount = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					}
				}
				// Unknown keys, and known fields with an unexpected wire type, are decoded in full
				// and their payload skipped; field number 0 is never valid and aborts the read.
				var key = ProtocolParser.ReadKey((byte)b, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static UnitsRecruitmentCheatRequest DeserializeLengthDelimited(System.IO.Stream stream, UnitsRecruitmentCheatRequest instance)
		{
			// Reads the varint body length and stops exactly at Position + length. Overshooting
			// that limit inside a field throws, and reaching the end of the stream first throws
			// EndOfStreamException.
			long length = (long)ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int b = stream.ReadByte();
				if (b == -1)
					throw new EndOfStreamException();
				switch (b)
				{
					case 8:
					{
						instance.WodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 16:
					{
						instance.Ammount = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					}
				}
				var key = ProtocolParser.ReadKey((byte)b, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static UnitsRecruitmentCheatRequest DeserializeLength(System.IO.Stream stream, int length, UnitsRecruitmentCheatRequest instance)
		{
			// Applies the same limit checks as the length-delimited reader, with the length passed
			// in rather than read from the stream.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int b = stream.ReadByte();
				if (b == -1)
					throw new EndOfStreamException();
				switch (b)
				{
					case 8:
					{
						instance.WodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 16:
					{
						instance.Ammount = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					}
				}
				var key = ProtocolParser.ReadKey((byte)b, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		public byte[] ToBytes()
		{
			return UnitsRecruitmentCheatRequest.SerializeToBytes(this);
		}
		
		public static void Serialize(System.IO.Stream stream, UnitsRecruitmentCheatRequest instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			// Both fields are written unconditionally, so a zero value still costs two bytes: the
			// key byte and a single 0 varint byte. Ammount is cast to ulong, so a negative amount
			// takes ten varint bytes.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.WodId);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.Ammount);
			ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(UnitsRecruitmentCheatRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				UnitsRecruitmentCheatRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// The body is built in an array first so that its length can be written as the varint
		/// prefix DeserializeLengthDelimited expects.
		/// </summary>
		public static void SerializeLengthDelimited(System.IO.Stream stream, UnitsRecruitmentCheatRequest instance)
		{
			byte[] buffer = UnitsRecruitmentCheatRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
