/*
 * Holds the reply to a recruitment cancel request as a protocol buffer message and converts it to
 * and from the wire format. Field 1 is a nested error message, field 2 the cancel flag as a varint
 * boolean, field 3 a repeated list of nested stats and field 4 the task id as a varint. Every
 * Deserialize overload ends in one of three parsing loops that stop at end of stream, after a
 * varint length prefix, or after a length given by the caller, and parsing into an existing
 * instance merges into it. Serialize writes the fields in number order, leaving out only a null
 * Error and an empty or null stat list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Military
{
	[global::System.Serializable]
	public class UnitsRecruitmentCancelResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		public ErrorMessage Error;
		/// <summary>
		/// Field 2. It stays false when the input does not contain it, and it is always written
		/// out.
		/// </summary>
		public bool IsCanceled;
		/// <summary>
		/// Field 3, repeated; deserializers make it non-null and append one entry for each
		/// occurrence.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
		/// <summary>
		/// Field 4, carried as an unsigned varint and cast back to long, so negative values
		/// round-trip.
		/// </summary>
		public long TaskId;
		public UnitsRecruitmentCancelResponse()
		{
		}
		/// <summary>
		/// Decodes into this object, so an existing Error is merged into and stats are added after
		/// the ones already held.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return (SilentOrbit.ProtocolBuffers.IProtoBuf)UnitsRecruitmentCancelResponse.Deserialize(buffer, this);
		}
		public static UnitsRecruitmentCancelResponse Deserialize(Stream stream)
		{
			UnitsRecruitmentCancelResponse instance = new UnitsRecruitmentCancelResponse();
			UnitsRecruitmentCancelResponse.Deserialize(stream, instance);
			return instance;
		}
		public static UnitsRecruitmentCancelResponse DeserializeLengthDelimited(Stream stream)
		{
			UnitsRecruitmentCancelResponse instance = new UnitsRecruitmentCancelResponse();
			UnitsRecruitmentCancelResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static UnitsRecruitmentCancelResponse DeserializeLength(Stream stream, int length)
		{
			UnitsRecruitmentCancelResponse instance = new UnitsRecruitmentCancelResponse();
			UnitsRecruitmentCancelResponse.DeserializeLength(stream, length, instance);
			return instance;
		}
		public static UnitsRecruitmentCancelResponse Deserialize(byte[] buffer)
		{
			UnitsRecruitmentCancelResponse instance = new UnitsRecruitmentCancelResponse();
			using(MemoryStream ms = new MemoryStream(buffer))
				UnitsRecruitmentCancelResponse.Deserialize(ms, instance);
			return instance;
		}
		public static UnitsRecruitmentCancelResponse Deserialize(byte[] buffer, UnitsRecruitmentCancelResponse instance)
		{
			using(MemoryStream ms = new MemoryStream(buffer))
				UnitsRecruitmentCancelResponse.Deserialize(ms, instance);
			return instance;
		}
		public static UnitsRecruitmentCancelResponse Deserialize(Stream stream, UnitsRecruitmentCancelResponse instance)
		{
			// Creating the list up front lets case 26 add to it without a null check and leaves an
			// empty, not null, list when no stats arrive.
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			while(true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				switch (keyByte)
				{
					// Single-byte keys are (field << 3) | wire type: 10 and 26 are fields 1 and 3
					// with wire type 2 (length-delimited), and 16 and 32 are fields 2 and 4 with
					// wire type 0 (varint).
					case 10:
						// A second field 1 in the input is merged into the Error already read
						// rather than replacing it.
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 16:
						// The flag is read as a varint boolean; a repeated field 2 overwrites the
						// earlier value.
						instance.IsCanceled = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 26:
						instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.TaskId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
				// Any other key, including these fields sent with an unexpected wire type, is
				// decoded in full by ReadKey and skipped; field 0 is rejected as corrupt.
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if(field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				continue;
			}
			return instance;
		}
		public static UnitsRecruitmentCancelResponse DeserializeLengthDelimited(Stream stream, UnitsRecruitmentCancelResponse instance)
		{
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			// The limit is the prefix value plus the position right after the prefix: a prefix of
			// 12 ending at position 1 gives a limit of 13.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(true)
			{
				// Stopping only at the exact limit catches nested reads that ran past this
				// message's end.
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
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 16:
						instance.IsCanceled = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 26:
						instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 32:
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
		public static UnitsRecruitmentCancelResponse DeserializeLength(Stream stream, int length, UnitsRecruitmentCancelResponse instance)
		{
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			// The limit is counted from the current position using the caller's length, with no
			// prefix read.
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
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 16:
						instance.IsCanceled = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 26:
						instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 32:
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
			return UnitsRecruitmentCancelResponse.SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, UnitsRecruitmentCancelResponse instance)
		{
			// A scratch stream from the shared stack holds each nested message so its length can
			// be written first; it goes back onto the stack at the end.
			var msField1 = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte((byte)10);
				// The scratch stream is emptied before each use so no earlier bytes leak into this
				// field.
				msField1.SetLength(0);
				ErrorMessage.Serialize(msField1, instance.Error);
				uint lengthField1 = (uint)msField1.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthField1);
				msField1.WriteTo(stream);
			}
			// The flag is written every time, even when it is false, unlike the optional Error.
			stream.WriteByte((byte)16);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsCanceled);
			// Each stat is written as its own key 26 with a length prefix; a null or empty list
			// writes nothing for field 3.
			if(instance.StatList != null)
			{
				foreach(var elem in instance.StatList)
				{
					stream.WriteByte((byte)26);
					msField1.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField1, elem);
					uint lengthField2 = (uint)msField1.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthField2);
					msField1.WriteTo(stream);
				}
			}
			// TaskId follows the stats and is always written: TaskId 5 becomes the bytes 32, 5.
			stream.WriteByte((byte)32);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.TaskId);
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField1);
		}
		public static byte[] SerializeToBytes(UnitsRecruitmentCancelResponse instance)
		{
			using(var ms = new MemoryStream())
			{
				UnitsRecruitmentCancelResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		public static void SerializeLengthDelimited(Stream stream, UnitsRecruitmentCancelResponse instance)
		{
			// The message is serialized in full first, because its byte count has to go in front
			// of it as a varint prefix.
			byte[] buffer = UnitsRecruitmentCancelResponse.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
}
