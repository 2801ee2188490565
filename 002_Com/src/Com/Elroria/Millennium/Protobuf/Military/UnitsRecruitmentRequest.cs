/*
 * Converts a recruitment request between its three field values and protocol buffer bytes. The
 * readers scan the input one key at a time and fill BaseId, Quantity and IsInstant by tag. They
 * skip tags they do not recognise, and they differ only in where they stop. The writer emits all
 * three fields in tag order and frames Quantity with its byte length, which it measures by first
 * serializing Quantity into a scratch stream borrowed from ProtocolParser.Stack. The byte-array
 * and ToObject entry points wrap the buffer in a MemoryStream and delegate to the stream readers.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace Com.Elroria.Millennium.Protobuf.Military
{
	[global::System.Serializable]
	public class UnitsRecruitmentRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		public long BaseId;
		public Com.Elroria.Millennium.Protobuf.Commons.Quantity Quantity;
		public bool IsInstant;
		
		/// <summary>
		/// Decodes buffer into this existing object and returns it, so fields missing from buffer
		/// keep the values they already had.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return UnitsRecruitmentRequest.Deserialize(buffer, this);
		}
		
		public static UnitsRecruitmentRequest Deserialize(System.IO.Stream stream)
		{
			UnitsRecruitmentRequest instance = new UnitsRecruitmentRequest();
			UnitsRecruitmentRequest.Deserialize(stream, instance);
			return instance;
		}
		
		public static UnitsRecruitmentRequest DeserializeLengthDelimited(System.IO.Stream stream)
		{
			UnitsRecruitmentRequest instance = new UnitsRecruitmentRequest();
			UnitsRecruitmentRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static UnitsRecruitmentRequest DeserializeLength(System.IO.Stream stream, int length)
		{
			UnitsRecruitmentRequest instance = new UnitsRecruitmentRequest();
			UnitsRecruitmentRequest.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static UnitsRecruitmentRequest Deserialize(byte[] buffer)
		{
			UnitsRecruitmentRequest instance = new UnitsRecruitmentRequest();
			using (var ms = new System.IO.MemoryStream(buffer))
				UnitsRecruitmentRequest.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// The caller's instance is filled in place without being cleared first, and a Quantity it
		/// already holds is merged into rather than replaced.
		/// </summary>
		public static UnitsRecruitmentRequest Deserialize(byte[] buffer, UnitsRecruitmentRequest instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				UnitsRecruitmentRequest.Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads until the stream runs out, so the message must be the last thing in the stream;
		/// reaching the end here is a normal stop, not an error.
		/// </summary>
		public static UnitsRecruitmentRequest Deserialize(System.IO.Stream stream, UnitsRecruitmentRequest instance)
		{
			while (true)
			{
				int b = stream.ReadByte();
				if (b == -1)
					break;
				// Keys that fit in one byte are matched directly: 8 is field 1 as a varint, 18 is
				// field 2 length-delimited ((2 << 3) | 2), and 24 is field 3 as a varint. A known
				// field arriving with another wire type falls through to the generic skip below.
				switch (b)
				{
					case 8:
					{
						// The varint is read as unsigned and cast back, so a negative BaseId,
						// which is written as a ten-byte varint, returns to the same value.
						instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 18:
					{
						// Repeated occurrences of field 2 merge into one Quantity instead of the
						// last one winning.
						if (instance.Quantity == null)
							instance.Quantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
						continue;
					}
					case 24:
					{
						instance.IsInstant = ProtocolParser.ReadBool(stream);
						continue;
					}
				}
				// Any other key, including two-byte keys for field numbers 16 and above (16 << 3 =
				// 128 needs a second byte), is decoded in full and its value skipped.
				var key = ProtocolParser.ReadKey((byte)b, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static UnitsRecruitmentRequest DeserializeLengthDelimited(System.IO.Stream stream, UnitsRecruitmentRequest instance)
		{
			// The prefix gives the body length, and the loop must end exactly at Position +
			// length, so the stream has to support Position. If the last field runs past that
			// limit, Position overshoots and the read throws.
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
				// Running out of bytes before the limit means the prefix promised more bytes than
				// the stream holds.
				if (b == -1)
					throw new EndOfStreamException();
				switch (b)
				{
					case 8:
					{
						instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 18:
					{
						if (instance.Quantity == null)
							instance.Quantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
						continue;
					}
					case 24:
					{
						instance.IsInstant = ProtocolParser.ReadBool(stream);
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
		
		public static UnitsRecruitmentRequest DeserializeLength(System.IO.Stream stream, int length, UnitsRecruitmentRequest instance)
		{
			// Uses the same bounded loop as the length-delimited reader, but the caller supplies
			// the length instead of it being read from a prefix.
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
						instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 18:
					{
						if (instance.Quantity == null)
							instance.Quantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
						continue;
					}
					case 24:
					{
						instance.IsInstant = ProtocolParser.ReadBool(stream);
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
			return UnitsRecruitmentRequest.SerializeToBytes(this);
		}
		
		public static void Serialize(System.IO.Stream stream, UnitsRecruitmentRequest instance)
		{
			// The scratch MemoryStream from ProtocolParser.Stack holds the nested Quantity so that
			// its length is known before its bytes are written; it is pushed back onto the stack
			// at the end.
			var msField = ProtocolParser.Stack.Pop();
			// BaseId and IsInstant are written even when they are zero or false, so every
			// completed output carries all three fields.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
			if (instance.Quantity == null)
				throw new ProtocolBufferException("Quantity is required by the proto specification.");
			stream.WriteByte(18);
			// Truncating clears any leftover bytes from an earlier use of the borrowed buffer.
			// Example: a Quantity that encodes to 4 bytes produces 18, then the length 4 as one
			// varint byte, then those 4 bytes.
			msField.SetLength(0);
			Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, instance.Quantity);
			uint msKey_Quantity = (uint)msField.Length;
			ProtocolParser.WriteUInt32(stream, msKey_Quantity);
			msField.WriteTo(stream);
			stream.WriteByte(24);
			ProtocolParser.WriteBool(stream, instance.IsInstant);
			ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(UnitsRecruitmentRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				UnitsRecruitmentRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Serializes into an array first to learn the body size, then writes that size as a varint
		/// prefix ahead of the body, which is the layout DeserializeLengthDelimited reads.
		/// </summary>
		public static void SerializeLengthDelimited(System.IO.Stream stream, UnitsRecruitmentRequest instance)
		{
			byte[] buffer = UnitsRecruitmentRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
