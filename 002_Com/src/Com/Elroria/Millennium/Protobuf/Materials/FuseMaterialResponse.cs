/*
 * Reads and writes a protocol-buffer message with an optional ErrorMessage (field 1), an int sent
 * as a varint (field 2) and a repeated Quantity list (field 3). The three Deserialize variants
 * share one dispatch loop and differ only in their stop condition: end of stream, a varint length
 * prefix, or a length the caller gives. Decoding overwrites the int, merges the error and appends
 * quantities, skipping unknown fields by wire type. Serialize always writes the int field, but
 * writes the error and the list entries only when they are present, framing nested messages
 * through a scratch MemoryStream taken from ProtocolParser.Stack.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Materials
{
	[Serializable]
	public class FuseMaterialResponse : IProtoBuf
	{
		/// <summary>
		/// Field 1, tag byte 10; null leaves it out of the serialized bytes.
		/// </summary>
		public ErrorMessage Error;

		/// <summary>
		/// Field 2, tag byte 16 (wire type 0, varint); if it occurs more than once while decoding,
		/// the last value wins.
		/// </summary>
		public int NewMaterialWodId;

		/// <summary>
		/// Field 3, tag byte 26; one length-prefixed Quantity per entry.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> MaterialInventory;

		public FuseMaterialResponse()
		{
		}

		/// <summary>
		/// Merges into this object: the id is overwritten only if the buffer contains field 2, and
		/// quantities are appended after the existing entries.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return FuseMaterialResponse.Deserialize(buffer, this);
		}

		public static FuseMaterialResponse Deserialize(Stream stream)
		{
			FuseMaterialResponse fuseMaterialResponse = new FuseMaterialResponse();
			FuseMaterialResponse.Deserialize(stream, fuseMaterialResponse);
			return fuseMaterialResponse;
		}

		public static FuseMaterialResponse DeserializeLengthDelimited(Stream stream)
		{
			FuseMaterialResponse fuseMaterialResponse = new FuseMaterialResponse();
			FuseMaterialResponse.DeserializeLengthDelimited(stream, fuseMaterialResponse);
			return fuseMaterialResponse;
		}

		public static FuseMaterialResponse DeserializeLength(Stream stream, int length)
		{
			FuseMaterialResponse fuseMaterialResponse = new FuseMaterialResponse();
			FuseMaterialResponse.DeserializeLength(stream, length, fuseMaterialResponse);
			return fuseMaterialResponse;
		}

		public static FuseMaterialResponse Deserialize(byte[] buffer)
		{
			FuseMaterialResponse fuseMaterialResponse = new FuseMaterialResponse();
			MemoryStream memoryStream = new MemoryStream(buffer);
			try
			{
				FuseMaterialResponse.Deserialize(memoryStream, fuseMaterialResponse);
			}
			finally
			{
				if (memoryStream != null)
				{
					((IDisposable)memoryStream).Dispose();
				}
			}
			return fuseMaterialResponse;
		}

		public static FuseMaterialResponse Deserialize(byte[] buffer, FuseMaterialResponse instance)
		{
			MemoryStream memoryStream = new MemoryStream(buffer);
			try
			{
				FuseMaterialResponse.Deserialize(memoryStream, instance);
			}
			finally
			{
				if (memoryStream != null)
				{
					((IDisposable)memoryStream).Dispose();
				}
			}
			return instance;
		}

		/// <summary>
		/// Only MaterialInventory needs creating up front; NewMaterialWodId is a value type and
		/// Error is built on its first occurrence.
		/// </summary>
		public static FuseMaterialResponse Deserialize(Stream stream, FuseMaterialResponse instance)
		{
			if (instance.MaterialInventory == null)
			{
				instance.MaterialInventory = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			}
			while (true)
			{
				// A clean end of stream between fields is the only way out of this loop without an
				// exception.
				int num = stream.ReadByte();
				if (num == -1)
				{
					break;
				}
				switch (num)
				{
				case 10:
				{
					if (instance.Error == null)
					{
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						continue;
					}
					ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				}
				// Bytes 11–15, and any byte the switch does not handle, are read as full keys and
				// skipped by wire type; a key with field number 0 throws.
				case 11:
				case 12:
				{
					Key key = ProtocolParser.ReadKey((byte)num, stream);
					uint field = key.Field;
					if (field != 0u)
					{
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					else
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
				case 13:
				case 14:
				case 15:
				{
					Key key = ProtocolParser.ReadKey((byte)num, stream);
					uint field2 = key.Field;
					if (field2 != 0u)
					{
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					else
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
				// 16 is field 2 with wire type 0 (2 << 3 | 0).
				case 16:
				{
					// (int) keeps only the low 32 bits of the 64-bit varint, which also restores
					// negatives: the ten-byte encoding of -1 that Serialize writes decodes to
					// 0xFFFFFFFFFFFFFFFF and truncates back to -1.
					instance.NewMaterialWodId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				}
				// 26 is field 3 with wire type 2 and appends one Quantity; any other byte, such as
				// 0–9, 17–25 or those above 26, takes the unknown-field path.
				if (num != 26)
				{
					Key key = ProtocolParser.ReadKey((byte)num, stream);
					uint field3 = key.Field;
					if (field3 != 0u)
					{
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					else
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
				instance.MaterialInventory.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
			}
			return instance;
		}

		/// <summary>
		/// Reads a varint byte count, then reads fields until Position reaches the position after
		/// the prefix plus that count; data that ends before then throws EndOfStreamException.
		/// </summary>
		public static FuseMaterialResponse DeserializeLengthDelimited(Stream stream, FuseMaterialResponse instance)
		{
			if (instance.MaterialInventory == null)
			{
				instance.MaterialInventory = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			}
			long num = (long)ProtocolParser.ReadUInt32(stream);
			num += stream.Position;
			while (true)
			{
				if (stream.Position >= num)
				{
					break;
				}
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				switch (num2)
				{
				case 10:
				{
					if (instance.Error == null)
					{
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						continue;
					}
					ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				}
				case 11:
				case 12:
				{
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field = key.Field;
					if (field != 0u)
					{
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					else
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
				case 13:
				case 14:
				case 15:
				{
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field2 = key.Field;
					if (field2 != 0u)
					{
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					else
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
				case 16:
				{
					instance.NewMaterialWodId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				}
				if (num2 != 26)
				{
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field3 = key.Field;
					if (field3 != 0u)
					{
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					else
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
				else
				{
					instance.MaterialInventory.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
				}
			}
			// Overshooting the announced end, for example when the last nested Quantity's own
			// length crosses it, throws instead of returning a partial result.
			if (stream.Position == num)
			{
				return instance;
			}
			throw new ProtocolBufferException("Read past max limit");
		}

		/// <summary>
		/// Bounded by a length the caller gives instead of a prefix; a length of 0 returns the
		/// instance with nothing changed except list creation.
		/// </summary>
		public static FuseMaterialResponse DeserializeLength(Stream stream, int length, FuseMaterialResponse instance)
		{
			if (instance.MaterialInventory == null)
			{
				instance.MaterialInventory = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			}
			long num = stream.Position + (long)length;
			while (true)
			{
				if (stream.Position >= num)
				{
					break;
				}
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				switch (num2)
				{
				case 10:
				{
					if (instance.Error == null)
					{
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						continue;
					}
					ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				}
				case 11:
				case 12:
				{
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field = key.Field;
					if (field != 0u)
					{
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					else
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
				case 13:
				case 14:
				case 15:
				{
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field2 = key.Field;
					if (field2 != 0u)
					{
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					else
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
				case 16:
				{
					instance.NewMaterialWodId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				}
				if (num2 != 26)
				{
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field3 = key.Field;
					if (field3 != 0u)
					{
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					else
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
				else
				{
					instance.MaterialInventory.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
				}
			}
			if (stream.Position == num)
			{
				return instance;
			}
			throw new ProtocolBufferException("Read past max limit");
		}

		public byte[] ToBytes()
		{
			return FuseMaterialResponse.SerializeToBytes(this);
		}

		/// <summary>
		/// Writes field 1 only when it is set, field 2 every time, then one framed entry per
		/// Quantity, with no outer length prefix.
		/// </summary>
		public static void Serialize(Stream stream, FuseMaterialResponse instance)
		{
			// Each nested message is serialized into this borrowed stream after SetLength(0), so
			// its length can be written before its bytes; the stream is pushed back onto the
			// shared stack at the end.
			MemoryStream memoryStream = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				((Stream)memoryStream).SetLength(0L);
				ErrorMessage.Serialize(memoryStream, instance.Error);
				uint num = (uint)((Stream)memoryStream).Length;
				ProtocolParser.WriteUInt32(stream, num);
				memoryStream.WriteTo(stream);
			}
			// Written unconditionally, so an id of zero still takes two bytes: 16, then 0.
			stream.WriteByte(16);
			// Casting through long sign-extends negatives, so -1 becomes ulong 0xFFFFFFFFFFFFFFFF
			// and takes ten varint bytes; 5 is written as the single byte 5.
			ProtocolParser.WriteUInt64(stream, (ulong)((long)instance.NewMaterialWodId));
			// A null list and an empty list both write nothing, and both decode to an empty list.
			if (instance.MaterialInventory != null)
			{
				foreach (Com.Elroria.Millennium.Protobuf.Commons.Quantity current in instance.MaterialInventory)
				{
					stream.WriteByte(26);
					((Stream)memoryStream).SetLength(0L);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(memoryStream, current);
					uint num2 = (uint)((Stream)memoryStream).Length;
					ProtocolParser.WriteUInt32(stream, num2);
					memoryStream.WriteTo(stream);
				}
			}
			ProtocolParser.Stack.Push(memoryStream);
		}

		/// <summary>
		/// Produces the unprefixed bytes in a fresh MemoryStream; ToBytes and
		/// SerializeLengthDelimited both use it.
		/// </summary>
		public static byte[] SerializeToBytes(FuseMaterialResponse instance)
		{
			byte[] result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				FuseMaterialResponse.Serialize(memoryStream, instance);
				result = memoryStream.ToArray();
			}
			return result;
		}

		/// <summary>
		/// Builds the whole body first because its varint length must be written before it; the
		/// result is what DeserializeLengthDelimited expects.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, FuseMaterialResponse instance)
		{
			byte[] array = FuseMaterialResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)array.Length);
			stream.Write(array, 0, array.Length);
		}
	}
}
