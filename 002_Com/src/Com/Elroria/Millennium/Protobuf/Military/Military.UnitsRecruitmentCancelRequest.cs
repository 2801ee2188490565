/*
 * Holds a request to cancel a unit recruitment task as a protocol buffer message with two varint
 * fields, BaseId (field 1) and TaskId (field 2), and converts it to and from the wire format. The
 * Deserialize overloads all reach one of three parsing loops that stop at end of stream, after a
 * varint length prefix, or after a length given by the caller. Unknown or unexpected keys are
 * skipped, so input with extra fields still parses. Serialize always writes both fields, even when
 * they are zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Military
{
	[global::System.Serializable]
	public class UnitsRecruitmentCancelRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, sent as a varint; it keeps its value if the input does not contain the field.
		/// </summary>
		public long BaseId;
		public long TaskId;
		public UnitsRecruitmentCancelRequest()
		{
		}
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return (SilentOrbit.ProtocolBuffers.IProtoBuf)UnitsRecruitmentCancelRequest.Deserialize(buffer, this);
		}
		public static UnitsRecruitmentCancelRequest Deserialize(Stream stream)
		{
			UnitsRecruitmentCancelRequest instance = new UnitsRecruitmentCancelRequest();
			UnitsRecruitmentCancelRequest.Deserialize(stream, instance);
			return instance;
		}
		public static UnitsRecruitmentCancelRequest DeserializeLengthDelimited(Stream stream)
		{
			UnitsRecruitmentCancelRequest instance = new UnitsRecruitmentCancelRequest();
			UnitsRecruitmentCancelRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static UnitsRecruitmentCancelRequest DeserializeLength(Stream stream, int length)
		{
			UnitsRecruitmentCancelRequest instance = new UnitsRecruitmentCancelRequest();
			UnitsRecruitmentCancelRequest.DeserializeLength(stream, length, instance);
			return instance;
		}
		public static UnitsRecruitmentCancelRequest Deserialize(byte[] buffer)
		{
			UnitsRecruitmentCancelRequest instance = new UnitsRecruitmentCancelRequest();
			using(MemoryStream ms = new MemoryStream(buffer))
				UnitsRecruitmentCancelRequest.Deserialize(ms, instance);
			return instance;
		}
		public static UnitsRecruitmentCancelRequest Deserialize(byte[] buffer, UnitsRecruitmentCancelRequest instance)
		{
			using(MemoryStream ms = new MemoryStream(buffer))
				UnitsRecruitmentCancelRequest.Deserialize(ms, instance);
			return instance;
		}
		/// <summary>
		/// When a field appears more than once, the last value read wins, since each case simply
		/// assigns.
		/// </summary>
		public static UnitsRecruitmentCancelRequest Deserialize(Stream stream, UnitsRecruitmentCancelRequest instance)
		{
			while(true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				switch (keyByte)
				{
					// Key 8 is field 1 with wire type 0 (varint) and key 16 is field 2 with the
					// same wire type; any other byte, such as a field sent with another wire type,
					// falls through and is skipped.
					case 8:
						// The varint is read as unsigned and cast back, so a negative id survives
						// the trip: -1 is written as a ulong with all bits set and reads back as
						// -1.
						instance.BaseId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.TaskId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
				// Keys longer than one byte and unknown fields end up here; ReadKey finishes the
				// key, field 0 is rejected, and SkipKey moves past the value.
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if(field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				continue;
			}
			return instance;
		}
		public static UnitsRecruitmentCancelRequest DeserializeLengthDelimited(Stream stream, UnitsRecruitmentCancelRequest instance)
		{
			// If the prefix holds 4 and ends at position 1, the limit is 5; the loop must land
			// exactly on it or it throws.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// End of stream inside the declared length is treated as truncated input.
				if(keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.BaseId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.TaskId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if(field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				continue;
			}
			return instance;
		}
		public static UnitsRecruitmentCancelRequest DeserializeLength(Stream stream, int length, UnitsRecruitmentCancelRequest instance)
		{
			// The caller's length is counted from the current position, and no prefix is read.
			long limit = stream.Position + length;
			while(true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.BaseId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.TaskId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if(field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				continue;
			}
			return instance;
		}
		public byte[] ToBytes()
		{
			return UnitsRecruitmentCancelRequest.SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, UnitsRecruitmentCancelRequest instance)
		{
			var msField1 = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// Both fields are written every time, with no default check: BaseId 0 becomes the two
			// bytes 8, 0.
			stream.WriteByte((byte)8);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
			stream.WriteByte((byte)16);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.TaskId);
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField1);
		}
		public static byte[] SerializeToBytes(UnitsRecruitmentCancelRequest instance)
		{
			using(var ms = new MemoryStream())
			{
				UnitsRecruitmentCancelRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		public static void SerializeLengthDelimited(Stream stream, UnitsRecruitmentCancelRequest instance)
		{
			// The message is serialized once to learn its length, and that length is written as a
			// varint in front of it.
			byte[] buffer = UnitsRecruitmentCancelRequest.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
}
