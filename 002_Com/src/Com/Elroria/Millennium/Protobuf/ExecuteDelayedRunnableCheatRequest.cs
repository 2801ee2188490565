/*
 * Converts a request carrying three numeric values to and from Protocol Buffers wire format, using
 * the SilentOrbit ProtocolBuffers parser. The static Deserialize overloads all lead into three
 * stream loops. Each loop reads one key byte at a time, matches the tags of fields 1 to 3 directly
 * and skips any other field. The loops differ only in where they stop: at end of stream, after a
 * varint length prefix, or after a length the caller gives. Serialize writes all three fields as
 * varints in field order, and the byte-array and length-prefixed writers wrap it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf
{
	[global::System.Serializable]
	public class ExecuteDelayedRunnableCheatRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Fills this instance in place rather than a new one, so fields absent from the buffer
		/// keep their current values.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return ExecuteDelayedRunnableCheatRequest.Deserialize(buffer, this);
		}

		/// <summary>Standard static helpers for common operations</summary>
		public static ExecuteDelayedRunnableCheatRequest Deserialize(Stream stream)
		{
			ExecuteDelayedRunnableCheatRequest instance = new ExecuteDelayedRunnableCheatRequest();
			ExecuteDelayedRunnableCheatRequest.Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Expects a varint byte count before the message body, as written by
		/// SerializeLengthDelimited.
		/// </summary>
		public static ExecuteDelayedRunnableCheatRequest DeserializeLengthDelimited(Stream stream)
		{
			ExecuteDelayedRunnableCheatRequest instance = new ExecuteDelayedRunnableCheatRequest();
			ExecuteDelayedRunnableCheatRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static ExecuteDelayedRunnableCheatRequest DeserializeLength(Stream stream, int length)
		{
			ExecuteDelayedRunnableCheatRequest instance = new ExecuteDelayedRunnableCheatRequest();
			ExecuteDelayedRunnableCheatRequest.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static ExecuteDelayedRunnableCheatRequest Deserialize(byte[] buffer)
		{
			ExecuteDelayedRunnableCheatRequest instance = new ExecuteDelayedRunnableCheatRequest();
			using (MemoryStream ms = new MemoryStream(buffer))
				ExecuteDelayedRunnableCheatRequest.Deserialize(ms, instance);
			return instance;
		}

		public static ExecuteDelayedRunnableCheatRequest Deserialize(byte[] buffer, ExecuteDelayedRunnableCheatRequest instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
				ExecuteDelayedRunnableCheatRequest.Deserialize(ms, instance);
			return instance;
		}
		/// <summary>
		/// Reads until ReadByte returns -1, so the stream must hold exactly one message; an empty
		/// stream leaves the instance unchanged.
		/// </summary>
		public static ExecuteDelayedRunnableCheatRequest Deserialize(Stream stream, ExecuteDelayedRunnableCheatRequest instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					// Each key is the field number shifted left three bits plus wire type 0
					// (varint), so 8, 16 and 24 are fields 1, 2 and 3; a value of 5 in field 1
					// arrives as bytes 0x08 0x05.
					case 8:
						// The varint is read unsigned and cast back, so a negative long that
						// Serialize wrote as its 64-bit two's complement comes back unchanged.
						instance.UniqueClassId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.UniqueTimeManagerClassType = (Com.Elroria.Millennium.Protobuf.UniqueTimeManagerClassType)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.SecondsUntilExecution = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				// Any other key byte may begin a multi-byte key; ReadKey completes it so SkipKey
				// can step over that field's value.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				// Field 0 is never valid in protobuf and means the input is corrupt or misaligned.
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static ExecuteDelayedRunnableCheatRequest DeserializeLengthDelimited(Stream stream, ExecuteDelayedRunnableCheatRequest instance)
		{
			long length = (long)ProtocolParser.ReadUInt32(stream);
			// The limit is taken from Position, so the stream must support Position.
			long limit = stream.Position + length;
			while (true)
			{
				// Landing beyond the limit means the last field ran across the message boundary,
				// and that is reported rather than accepted.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Unlike the unbounded loop, end of stream before the limit is an error, because
				// the prefix promised more bytes.
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.UniqueClassId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.UniqueTimeManagerClassType = (Com.Elroria.Millennium.Protobuf.UniqueTimeManagerClassType)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.SecondsUntilExecution = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static ExecuteDelayedRunnableCheatRequest DeserializeLength(Stream stream, int length, ExecuteDelayedRunnableCheatRequest instance)
		{
			// Works like DeserializeLengthDelimited, but the caller gives the length; a length of
			// 0 returns at once with the instance untouched.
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
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.UniqueClassId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.UniqueTimeManagerClassType = (Com.Elroria.Millennium.Protobuf.UniqueTimeManagerClassType)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.SecondsUntilExecution = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return ExecuteDelayedRunnableCheatRequest.SerializeToBytes(this);
		}

		/// <summary>
		/// Writes every field even when it is zero, so each field takes one key byte plus a 1 to 10
		/// byte varint, which makes the output 6 to 33 bytes.
		/// </summary>
		public static void Serialize(Stream stream, ExecuteDelayedRunnableCheatRequest instance)
		{
			MemoryStream memStream = ProtocolParser.Stack.Pop();

			//write uniqueClassId
			stream.WriteByte((byte)8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.UniqueClassId);

			//write uniqueTimeManagerClassType
			stream.WriteByte((byte)16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.UniqueTimeManagerClassType);

			//write secondsUntilExecution
			stream.WriteByte((byte)24);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsUntilExecution);
			ProtocolParser.Stack.Push(memStream);
		}

		public static byte[] SerializeToBytes(ExecuteDelayedRunnableCheatRequest instance)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				ExecuteDelayedRunnableCheatRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// The prefix is the body's byte count as a varint, matching what
		/// DeserializeLengthDelimited reads.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, ExecuteDelayedRunnableCheatRequest instance)
		{
			byte[] buffer = ExecuteDelayedRunnableCheatRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

		/// <summary>
		/// Field 1 on the wire.
		/// </summary>
		public long UniqueClassId;

		/// <summary>
		/// Field 2; decoding casts the raw varint to the enum, so numbers with no named member are
		/// kept as they are.
		/// </summary>
		public UniqueTimeManagerClassType UniqueTimeManagerClassType;

		/// <summary>
		/// Field 3 on the wire.
		/// </summary>
		public long SecondsUntilExecution;

	}

}
