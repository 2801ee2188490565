/*
 * Carries one 64-bit alliance id and converts it to and from protobuf wire bytes. The id is field
 * 1 with varint wire type, so on the wire it is tag byte 8 followed by the varint, and any other
 * field in the input is skipped. Reading has three framings that share one parsing loop: until end
 * of stream, after a varint length prefix, or for a length the caller gives. The byte-array
 * overloads wrap a MemoryStream and use the first framing. Writing goes through Serialize, and
 * SerializeToBytes and SerializeLengthDelimited build on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Alliance.General
{
	[global::System.Serializable]
	public partial class GetAllianceRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Written through a cast to ulong, so a negative id goes out as a ten-byte varint, and the
		/// reverse cast on read restores the same signed value.
		/// </summary>
		public long AllianceId;
		public GetAllianceRequest() {
		}
		/// <summary>
		/// Fills this existing instance, not a new one; AllianceId keeps its old value when the
		/// buffer has no field 1.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer) {
			return  Deserialize(buffer, this); 
		}
		public static GetAllianceRequest Deserialize(Stream stream)
		{
			var instance = new GetAllianceRequest();
			Deserialize(stream, instance);
			return instance;
		}
		public static GetAllianceRequest DeserializeLengthDelimited(Stream stream)
		{
			GetAllianceRequest instance = new GetAllianceRequest();
			GetAllianceRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static GetAllianceRequest DeserializeLength(Stream stream, int length)
		{
			GetAllianceRequest instance = new GetAllianceRequest();
			GetAllianceRequest.DeserializeLength(stream, length, instance);
			return instance;
		}
		public static GetAllianceRequest Deserialize(byte[] buffer)
		{
			GetAllianceRequest instance = new GetAllianceRequest();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static GetAllianceRequest Deserialize(byte[] buffer, GetAllianceRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static GetAllianceRequest Deserialize(Stream stream, GetAllianceRequest instance)
		{
			// Reads until ReadByte returns -1, so the rest of the stream is taken as this message;
			// a message embedded among other data must use a length-bounded overload.
			while (true)
			{
				int num = stream.ReadByte();
				if (num == -1)
				{
					break;
				}
				// Any other byte is decoded as the start of a key, which may be several bytes
				// long, and that field's value is skipped; a key with field number 0 aborts the
				// read.
				if (num != 8)
				{
					Key key = ProtocolParser.ReadKey((byte)num, stream);
					uint field = key.Field;
					if (field == 0u)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					ProtocolParser.SkipKey(stream, key);
				}
				else
				{
					// If field 1 appears more than once, the last value wins.
					instance.AllianceId = (long) ProtocolParser.ReadUInt64(stream);
				}
			}
			return instance;
		}
		public static GetAllianceRequest DeserializeLengthDelimited(Stream stream, GetAllianceRequest instance)
		{
			// Example: for input 03 08 AC 02 read from position 0, the length is 3, Position is 1
			// after the prefix, and the end mark is 4; the loop then reads tag 8 and varint AC 02,
			// which is 300.
			long num = (long) ProtocolParser.ReadUInt32(stream);
			num += stream.Position;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				if (num2 != 8)
				{
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field = key.Field;
					if (field == 0u)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					ProtocolParser.SkipKey(stream, key);
				}
				else
				{
					instance.AllianceId = (long) ProtocolParser.ReadUInt64(stream);
				}
			}
			// A field whose value runs past the end mark leaves Position beyond it, and that is
			// rejected here; running out of bytes before the mark throws EndOfStreamException
			// instead.
			if (stream.Position != num)
			{
				throw new ProtocolBufferException("Read past max limit");
			}
			return instance;
		}
		public static GetAllianceRequest DeserializeLength(Stream stream, int length, GetAllianceRequest instance)
		{
			// Same loop as the length-delimited form, but the caller supplies the byte count
			// instead of a prefix being read.
			long num = stream.Position + (long) length;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				if (num2 != 8)
				{
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field = key.Field;
					if (field == 0u)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					ProtocolParser.SkipKey(stream, key);
				}
				else
				{
					instance.AllianceId = (long) ProtocolParser.ReadUInt64(stream);
				}
			}
			if (stream.Position != num)
			{
				throw new ProtocolBufferException("Read past max limit");
			}
			return instance;
		}
		public byte[] ToBytes()
		{
			return GetAllianceRequest.SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, GetAllianceRequest instance)
		{
			// A scratch stream is popped from ProtocolParser's shared stack and pushed back at the
			// end; the field itself is written straight to the target stream.
			MemoryStream stream2 = ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			// AllianceId 300 is written as 08 AC 02. There is no default check, so 0 is also
			// written, as 08 00.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
			ProtocolParser.Stack.Push(stream2);
		}
		public static byte[] SerializeToBytes(GetAllianceRequest instance)
		{
			byte[] result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				GetAllianceRequest.Serialize(memoryStream, instance);
				result = memoryStream.ToArray();
			}
			return result;
		}
		public static void SerializeLengthDelimited(Stream stream, GetAllianceRequest instance)
		{
			// The body is built as an array first so its length is known and can be written as a
			// varint prefix; the 300 example gives 03 08 AC 02.
			byte[] array = GetAllianceRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)array.Length);
			stream.Write(array, 0, array.Length);
		}
	}
}
