/*
 * Converts a message of two 64-bit ids, a 32-bit id and a flag between objects and the Protocol
 * Buffers wire format. Each Deserialize overload ends in one of three stream parsers. The first
 * reads until the stream ends, the second reads a varint length prefix first, and the third is
 * bounded by a length the caller passes. Serialize writes the fields in a fixed order, and
 * SerializeToBytes, ToBytes and SerializeLengthDelimited build on it. SerializeLengthDelimited's
 * output is the form DeserializeLengthDelimited reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Marches
{
	[global::System.Serializable]
	public class SpeedUpMarchRequest : IProtoBuf
	{
		/// <summary>
		/// Field 1 has tag byte 8 (1 &lt;&lt; 3 with wire type 0, varint). MarchId is field 2 with
		/// tag 16, ConsumableWodId is field 3 with tag 24, and PurchaseAndUse is field 4 with tag
		/// 32.
		/// </summary>
		public long BaseId;
		public long MarchId;
		public int ConsumableWodId;
		public bool PurchaseAndUse;
		public SpeedUpMarchRequest()
		{
		}

		/// <summary>
		/// Parses into this same instance, so fields missing from the buffer keep their current
		/// values and fields present overwrite them.
		/// </summary>
		public IProtoBuf ToObject (byte[] buffer)
		{
			return SpeedUpMarchRequest.Deserialize(buffer, this);
		}

		public static SpeedUpMarchRequest Deserialize(Stream stream)
		{
			var instance = new SpeedUpMarchRequest();
			Deserialize(stream, instance);
			return instance;
		}

		public static SpeedUpMarchRequest DeserializeLengthDelimited(Stream stream)
		{
			var instance = new SpeedUpMarchRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static SpeedUpMarchRequest DeserializeLength(Stream stream, int length)
		{
			var instance = new SpeedUpMarchRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static SpeedUpMarchRequest Deserialize(byte[] buffer)
		{
			var instance = new SpeedUpMarchRequest();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static SpeedUpMarchRequest Deserialize(byte[] buffer, SpeedUpMarchRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// A key byte of -1 means end of stream, which ends the message normally. Whatever bytes
		/// remain in the stream are therefore read as fields of this message.
		/// </summary>
		public static SpeedUpMarchRequest Deserialize(Stream stream, SpeedUpMarchRequest instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				switch (keyByte)
				{
					case 8:
						// The varint is read as an unsigned 64-bit value and cast back, so a
						// negative id written as its two's-complement ulong returns unchanged.
						instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.MarchId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						// Example: -1 was written as ulong 0xFFFFFFFFFFFFFFFF, and the int cast
						// keeps the low 32 bits, giving -1 again.
						instance.ConsumableWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
						continue;
					default:
						// Other tags, including multi-byte keys, are decoded here and their
						// payload skipped. Field number 0 is not a legal protobuf field.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static SpeedUpMarchRequest DeserializeLengthDelimited(Stream stream, SpeedUpMarchRequest instance)
		{
			// The limit is absolute: the prefix value plus the position after the prefix. For
			// example, a prefix of 8 read from position 0 leaves Position at 1, so the limit is 9.
			// The stream must support Position.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				// Unlike Deserialize, running out of data inside the declared length is an error.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
					switch (keyByte)
				{
					case 8:
						instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.MarchId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.ConsumableWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			// A value that straddles the limit leaves Position beyond it, and that case is caught
			// here.
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;
		}

		public static SpeedUpMarchRequest DeserializeLength(Stream stream, int length, SpeedUpMarchRequest instance)
		{
			// No prefix is read here; the caller supplies the length, and the same end checks as
			// DeserializeLengthDelimited apply.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
					switch (keyByte)
				{
					case 8:
						instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.MarchId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.ConsumableWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;
		}

		public byte[] ToBytes()
		{
			return SpeedUpMarchRequest.SerializeToBytes(this);
		}

		/// <summary>
		/// All four fields are always written in field order, even when zero or false. With default
		/// values, the first three produce 08 00, 10 00 and 18 00.
		/// </summary>
		public static void Serialize(Stream stream, SpeedUpMarchRequest instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.MarchId);
			stream.WriteByte(24);
			// The int is sign-extended to 64 bits, so a negative value takes a full ten-byte
			// varint.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.ConsumableWodId);
			stream.WriteByte(32);
			ProtocolParser.WriteBool(stream, instance.PurchaseAndUse);
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(SpeedUpMarchRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Serializing to a buffer first gives the byte count needed for the length prefix.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, SpeedUpMarchRequest instance)
		{
			byte[] buffer = SpeedUpMarchRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

	}
	
}
