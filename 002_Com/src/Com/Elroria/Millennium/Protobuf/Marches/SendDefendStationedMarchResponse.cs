/*
 * Converts a message holding an error, a march, a repeated list of quantities and a shield-seconds
 * count to and from the protocol buffer wire format, using SilentOrbit's ProtocolParser helpers.
 * The factory and byte-array overloads hand off to one of three stream readers. Deserialize reads
 * to end of stream, DeserializeLengthDelimited reads a varint length prefix first, and
 * DeserializeLength takes the byte count from the caller. Each reader fills the instance it is
 * given rather than clearing it first. Serialize writes the fields in tag order, and the
 * byte-array and length-delimited writers are built on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Com.Elroria.Millennium.Protobuf.Marches;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Marches
{
[global::System.Serializable]
public class SendDefendStationedMarchResponse : IProtoBuf
{
	/// <summary>
	/// Field 1, a nested message. Null means absent, and a null Error is then left out when
	/// serializing.
	/// </summary>
	public ErrorMessage Error;
	public March March;
	/// <summary>
	/// Field 3, repeated. Every reader creates the list when it is null and appends to it, so an
	/// instance reused for a second read keeps its earlier items.
	/// </summary>
	public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitList;
	/// <summary>
	/// Field 4, sent as a varint of its bits reinterpreted as ulong. It is always written, so a
	/// zero still costs two bytes: the tag and a one-byte varint.
	/// </summary>
	public long ShieldSecondsRemaining;

	public SendDefendStationedMarchResponse()
	{
	}

	/// <summary>
	/// Reads the buffer into this object. Fields already set are read into or appended to rather
	/// than replaced.
	/// </summary>
	public IProtoBuf ToObject(byte[] buffer)
	{
		return SendDefendStationedMarchResponse.Deserialize(buffer, this);
	}

	public static SendDefendStationedMarchResponse Deserialize(Stream stream)
	{
		SendDefendStationedMarchResponse sendDefendStationedMarchResponse = new SendDefendStationedMarchResponse();
		SendDefendStationedMarchResponse.Deserialize(stream, sendDefendStationedMarchResponse);
		return sendDefendStationedMarchResponse;
	}

	public static SendDefendStationedMarchResponse DeserializeLengthDelimited(Stream stream)
	{
		SendDefendStationedMarchResponse sendDefendStationedMarchResponse = new SendDefendStationedMarchResponse();
		SendDefendStationedMarchResponse.DeserializeLengthDelimited(stream, sendDefendStationedMarchResponse);
		return sendDefendStationedMarchResponse;
	}

	public static SendDefendStationedMarchResponse DeserializeLength(Stream stream, int length)
	{
		SendDefendStationedMarchResponse sendDefendStationedMarchResponse = new SendDefendStationedMarchResponse();
		SendDefendStationedMarchResponse.DeserializeLength(stream, length, sendDefendStationedMarchResponse);
		return sendDefendStationedMarchResponse;
	}

	/// <summary>
	/// Wraps the array in a MemoryStream and reads to its end. The stream is disposed before the
	/// new instance is returned.
	/// </summary>
	public static SendDefendStationedMarchResponse Deserialize(byte[] buffer)
	{
		SendDefendStationedMarchResponse sendDefendStationedMarchResponse = new SendDefendStationedMarchResponse();
		using (MemoryStream memoryStream = new MemoryStream(buffer))
			SendDefendStationedMarchResponse.Deserialize(memoryStream, sendDefendStationedMarchResponse);
		return sendDefendStationedMarchResponse;
	}

	public static SendDefendStationedMarchResponse Deserialize(byte[] buffer, SendDefendStationedMarchResponse instance)
	{
		using (MemoryStream stream = new MemoryStream(buffer))
			SendDefendStationedMarchResponse.Deserialize(stream, instance);
		return instance;
	}

	/// <summary>
	/// Reads tag bytes until ReadByte reports end of stream, so the stream must hold exactly one
	/// message. Nested messages inside it are read through their own length-delimited readers.
	/// </summary>
	public static SendDefendStationedMarchResponse Deserialize(Stream stream, SendDefendStationedMarchResponse instance)
	{
		if (instance.UnitList == null)
			instance.UnitList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
		for (;;)
		{
			int num1 = stream.ReadByte();
			if (num1 == -1)
				return instance;
			switch (num1)
			{
				// Tag 10 is field 1 with wire type 2 (1 << 3 | 2 = 10). A second occurrence is
				// read into the existing Error object instead of replacing it.
				case 10:
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				case 18:
					if (instance.March == null)
						instance.March = March.DeserializeLengthDelimited(stream);
					else
						March.DeserializeLengthDelimited(stream, instance.March);
					continue;
				// Tag 26 is field 3 with wire type 2. Each occurrence adds one list element.
				case 26:
					instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
					continue;
				// Tag 32 is field 4 with wire type 0 (varint). The cast back to long restores
				// negative values: -1 is sent as a ulong of all ones and read back as -1.
				case 32:
					instance.ShieldSecondsRemaining = (long) ProtocolParser.ReadUInt64(stream);
					continue;
				default:
					// Any other byte starts a key that may span several bytes, such as an unknown
					// or higher-numbered field. ReadKey decodes it from this first byte plus what
					// follows, and SkipKey discards the value according to its wire type.
					Key key = ProtocolParser.ReadKey((byte) num1, stream);
					uint field = key.Field;
					// Field number zero cannot occur in valid data, so the stream is treated as
					// corrupt.
					if ((long) field == 0L)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
					continue;
			}
		}
	}

	public static SendDefendStationedMarchResponse DeserializeLengthDelimited(Stream stream, SendDefendStationedMarchResponse instance)
	{
		if (instance.UnitList == null)
			instance.UnitList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
		// The prefix is read before Position is sampled, so the bound counts from the first byte
		// after the prefix. For example, a one-byte prefix of 12 read at position 4 gives 5 + 12 =
		// 17. This needs a stream that supports Position.
		long num1 = ProtocolParser.ReadUInt32(stream) + stream.Position;
		while (stream.Position < num1)
		{
			int num2 = stream.ReadByte();
			// Inside a bounded message, running out of bytes is an error rather than a normal end.
			if (num2 == -1)
				throw new EndOfStreamException();
			switch (num2)
			{
				case 10:
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				case 18:
					if (instance.March == null)
						instance.March = March.DeserializeLengthDelimited(stream);
					else
						March.DeserializeLengthDelimited(stream, instance.March);
					continue;
				case 26:
					instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
					continue;
				case 32:
					instance.ShieldSecondsRemaining = (long) ProtocolParser.ReadUInt64(stream);
					continue;
				default:
					Key key = ProtocolParser.ReadKey((byte) num2, stream);
					uint field = key.Field;
					if ((long) field == 0L)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
					continue;
			}
		}
		// A nested read can move past the bound before the loop checks it. Landing anywhere other
		// than exactly on the end means the declared length did not match the content.
		if (stream.Position != num1)
			throw new ProtocolBufferException("Read past max limit");
		return instance;
	}

	public static SendDefendStationedMarchResponse DeserializeLength(Stream stream, int length, SendDefendStationedMarchResponse instance)
	{
		if (instance.UnitList == null)
			instance.UnitList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
		// Works like the length-delimited reader, except the caller supplies the byte count and no
		// prefix is read.
		long num = stream.Position + (long) length;
		while (stream.Position < num)
		{
			int num2 = stream.ReadByte();
			if (num2 == -1)
				throw new EndOfStreamException();
			switch (num2)
			{
				case 10:
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				case 18:
					if (instance.March == null)
						instance.March = March.DeserializeLengthDelimited(stream);
					else
						March.DeserializeLengthDelimited(stream, instance.March);
					continue;
				case 26:
					instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
					continue;
				case 32:
					instance.ShieldSecondsRemaining = (long) ProtocolParser.ReadUInt64(stream);
					continue;
				default:
					Key key = ProtocolParser.ReadKey((byte) num2, stream);
					uint field = key.Field;
					if ((long) field == 0L)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
					continue;
			}
		}
		if (stream.Position != num)
			throw new ProtocolBufferException("Read past max limit");
		return instance;
	}

	public byte[] ToBytes()
	{
		return SendDefendStationedMarchResponse.SerializeToBytes(this);
	}

	public static void Serialize(Stream stream, SendDefendStationedMarchResponse instance)
	{
		// Borrows a scratch MemoryStream from ProtocolParser.Stack to size each nested message
		// before writing it, and pushes it back at the end.
		MemoryStream memoryStream = ProtocolParser.Stack.Pop();
		if (instance.Error != null)
		{
			// Nested messages are written as tag, varint length, then body. The body is built in
			// the scratch stream first because its length must come before it, and SetLength(0)
			// clears what the previous field left there.
			stream.WriteByte(10);
			memoryStream.SetLength(0L);
			ErrorMessage.Serialize(memoryStream, instance.Error);
			uint count = (uint) memoryStream.Length;
			ProtocolParser.WriteUInt32(stream, count);
			memoryStream.WriteTo(stream);
		}
		if (instance.March != null)
		{
			stream.WriteByte(18);
			memoryStream.SetLength(0L);
			March.Serialize(memoryStream, instance.March);
			uint count = (uint) memoryStream.Length;
			ProtocolParser.WriteUInt32(stream, count);
			memoryStream.WriteTo(stream);
		}
		// A null or empty list writes nothing. Each element gets its own tag-26 record.
		if (instance.UnitList != null)
		{
			foreach (Com.Elroria.Millennium.Protobuf.Commons.Quantity quantity in instance.UnitList)
			{
				stream.WriteByte(26);
				memoryStream.SetLength(0L);
				Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(memoryStream, quantity);
				uint count = (uint) memoryStream.Length;
				ProtocolParser.WriteUInt32(stream, count);
				memoryStream.WriteTo(stream);
			}
		}
		// Written unconditionally, with no check for zero.
		stream.WriteByte(32);
		ProtocolParser.WriteUInt64(stream, (ulong) instance.ShieldSecondsRemaining);
		ProtocolParser.Stack.Push(memoryStream);
	}

	public static byte[] SerializeToBytes(SendDefendStationedMarchResponse instance)
	{
		using (MemoryStream memoryStream = new MemoryStream())
		{
			SendDefendStationedMarchResponse.Serialize(memoryStream, instance);
			return memoryStream.ToArray();
		}
	}

	public static void SerializeLengthDelimited(Stream stream, SendDefendStationedMarchResponse instance)
	{
		// Serializes to a full array first so that the length prefix can be written ahead of the
		// body.
		byte[] bytes = SendDefendStationedMarchResponse.SerializeToBytes(instance);
		ProtocolParser.WriteUInt32(stream, (uint) bytes.Length);
		stream.Write(bytes, 0, bytes.Length);
	}
}

}
