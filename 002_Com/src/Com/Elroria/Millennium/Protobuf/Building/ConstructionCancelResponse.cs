/*
 * Holds a message with an optional error, a base id, an optional nested Building, a repeated list
 * of Stat entries, a task id and a flag, and converts it to and from the protocol buffer wire
 * format through the SilentOrbit runtime. The three stream Deserialize variants differ only in how
 * they find the message's end: the end of the stream, a varint length prefix, or a length given by
 * the caller. Each fills an instance, and the forms without an instance argument create one first.
 * Serialize writes fields in field-number order, borrowing a scratch MemoryStream from
 * ProtocolParser.Stack to measure each nested message before writing its length prefix.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;
using System;
using System.Collections.Generic;

namespace Com.Elroria.Millennium.Protobuf.Building
{
[global::System.Serializable]
public class ConstructionCancelResponse : pb::IProtoBuf
{
	#region Fields
	/// <summary>
	/// Field 1, a nested message; it is written only when non-null, and on read an existing object
	/// is filled in place rather than replaced.
	/// </summary>
	public ErrorMessage Error;
	/// <summary>
	/// Field 2, a varint. It is cast to UInt64 on write and back to long on read, so negatives
	/// round-trip: -1 is sent as ten varint bytes and reads back as -1.
	/// </summary>
	public long BaseId;
	public Building Building;
	/// <summary>
	/// Field 4, repeated. Reading appends to the list, so reusing an instance keeps the entries it
	/// already had.
	/// </summary>
	public List<Commons.Stat> StatList;
	/// <summary>
	/// Fields 5 and 6 are always written, even when they are 0 or false.
	/// </summary>
	public long Taskid;
	public bool IsCancelled;
	#endregion
	#region Implementation of IProtoBuf
	/// <summary>
	/// Parses into this same instance, so the parse merges: scalar fields are overwritten and
	/// StatList grows.
	/// </summary>
	public pb::IProtoBuf ToObject(byte[] buffer)
	{
		return Deserialize(buffer, this);
	}
	#endregion
	#region Static Deserialize methods
	public static ConstructionCancelResponse Deserialize(global::System.IO.Stream stream) { var instance = new ConstructionCancelResponse(); Deserialize(stream, instance); return instance; }
	public static ConstructionCancelResponse DeserializeLengthDelimited(global::System.IO.Stream stream) { var instance = new ConstructionCancelResponse(); DeserializeLengthDelimited(stream, instance); return instance; }
	public static ConstructionCancelResponse DeserializeLength(global::System.IO.Stream stream, int length) { var instance = new ConstructionCancelResponse(); DeserializeLength(stream, length, instance); return instance; }
	public static ConstructionCancelResponse Deserialize(byte[] buffer) { var instance = new ConstructionCancelResponse(); using (var ms = new global::System.IO.MemoryStream(buffer)) Deserialize(ms, instance); return instance; }

	public static ConstructionCancelResponse Deserialize(byte[] buffer, ConstructionCancelResponse instance) { using (var ms = new global::System.IO.MemoryStream(buffer)) Deserialize(ms, instance); return instance; }
	/// <summary>
	/// Required, otherwise deserialize on new instance!
	/// </summary>
	public static ConstructionCancelResponse Deserialize(global::System.IO.Stream stream, ConstructionCancelResponse instance)
	{
		// The list is created before the loop so case 34 can Add without a null check, and an
		// empty message still leaves an empty list, not null.
		if(instance.StatList == null)
			instance.StatList = new List<Commons.Stat>();
		while (true)
		{
			// A return of -1 is the normal end here, so the stream must hold only this message.
			// Any bytes after it would be parsed as more fields.
			int keyByte = stream.ReadByte();
			if (keyByte == -1)
				break;
			// Each case matches a whole one-byte key, computed as field << 3 | wire type. For
			// example, 34 is 4 << 3 | 2, which means field 4, length-delimited.
			switch (keyByte)
			{
				default:
				{
					// ReadKey reads the rest of a key that may span several bytes. Unknown fields
					// are skipped by their wire type, and field 0 can never be valid.
					var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					pb::ProtocolParser.SkipKey(stream, key);
					continue;
				}
				case 10:
				{
					if(instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				}
				case 16:
				{
					instance.BaseId = (long)pb::ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 26:
				{
					if(instance.Building == null)
						instance.Building = Building.DeserializeLengthDelimited(stream);
					else
						Building.DeserializeLengthDelimited(stream, instance.Building);
					continue;
				}
				case 34:
				{
					instance.StatList.Add(Stat.DeserializeLengthDelimited(stream));
					continue;
				}
				case 40:
				{
					instance.Taskid = (long)pb::ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 48:
				{
					instance.IsCancelled = pb::ProtocolParser.ReadBool(stream);
					continue;
				}
			}
		}
		return instance;
	}

	public static ConstructionCancelResponse DeserializeLengthDelimited(global::System.IO.Stream stream, ConstructionCancelResponse instance)
	{
		// The prefix gives a byte count, and the limit is an absolute stream position. For
		// example, a prefix of 12 read up to Position 5 gives a limit of 17. The stream must
		// support Position.
		long limit = pb::ProtocolParser.ReadUInt32(stream);
		limit += stream.Position;
		//initialize, if not already
		if(instance.StatList == null)
			instance.StatList = new List<Commons.Stat>();
		while (true)
		{
			// Stopping exactly at the limit ends the message. Ending up past it means a nested
			// length ran over the boundary.
			if (stream.Position >= limit)
			{
				if (stream.Position == limit)
					break;
				else
					throw new pb::ProtocolBufferException("Read past max limit");
			}
			int keyByte = stream.ReadByte();
			// Unlike the unbounded Deserialize, reaching the end of the stream before the limit
			// means the data is truncated.
			if (keyByte == -1)
				throw new System.IO.EndOfStreamException();
			switch (keyByte)
			{
				default:
				{
					var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					pb::ProtocolParser.SkipKey(stream, key);
					continue;
				}
				case 10:
				{
					if(instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				}
				case 16:
				{
					instance.BaseId = (long)pb::ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 26:
				{
					if(instance.Building == null)
						instance.Building = Building.DeserializeLengthDelimited(stream);
					else
						Building.DeserializeLengthDelimited(stream, instance.Building);
					continue;
				}
				case 34:
				{
					instance.StatList.Add(Stat.DeserializeLengthDelimited(stream));
					continue;
				}
				case 40:
				{
					instance.Taskid = (long)pb::ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 48:
				{
					instance.IsCancelled = pb::ProtocolParser.ReadBool(stream);
					continue;
				}
			}
		}
		return instance;
	}

	public static ConstructionCancelResponse DeserializeLength(global::System.IO.Stream stream, int length, ConstructionCancelResponse instance)
	{
		//initialize, if not already
		if(instance.StatList == null)
			instance.StatList = new List<Commons.Stat>();
		// The caller gives the length, so no prefix is read. A length of 0 returns at once with
		// only the list initialised.
		long limit = stream.Position + length;
		while (true)
		{
			if (stream.Position >= limit)
			{
				if (stream.Position == limit)
					break;
				else
					throw new pb::ProtocolBufferException("Read past max limit");
			}
			int keyByte = stream.ReadByte();
			if (keyByte == -1)
				throw new System.IO.EndOfStreamException();
			switch (keyByte)
			{
				default:
				{
					var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					pb::ProtocolParser.SkipKey(stream, key);
					continue;
				}
				case 10:
				{
					if(instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				}
				case 16:
				{
					instance.BaseId = (long)pb::ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 26:
				{
					if(instance.Building == null)
						instance.Building = Building.DeserializeLengthDelimited(stream);
					else
						Building.DeserializeLengthDelimited(stream, instance.Building);
					continue;
				}
				case 34:
				{
					instance.StatList.Add(Stat.DeserializeLengthDelimited(stream));
					continue;
				}
				case 40:
				{
					instance.Taskid = (long)pb::ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 48:
				{
					instance.IsCancelled = pb::ProtocolParser.ReadBool(stream);
					continue;
				}
			}
		}
		return instance;
	}
	#endregion
	#region Serialize methods

	/// <summary>
	/// Serialize the instance into a byte array
	/// </summary>
	public byte[] ToBytes()
	{
		return SerializeToBytes(this);
	}

	public static void Serialize(global::System.IO.Stream stream, ConstructionCancelResponse instance)
	{
		// The scratch stream is shared through the stack and is pushed back at the end of this
		// method.
		var msField = pb::ProtocolParser.Stack.Pop();
		//Optional field
		if (instance.Error != null)
		{
			// 0x0a is field 1 with wire type 2. It is followed by the nested message's length as a
			// varint, then its bytes.
			stream.WriteByte(0x0a);
			// The scratch stream is cleared before each use so that bytes from a previous nested
			// message are not counted or copied.
			msField.SetLength(0);
			ErrorMessage.Serialize(msField, instance.Error);
			global::System.UInt32 bytesField = (global::System.UInt32)msField.Length;
			pb::ProtocolParser.WriteUInt32(stream, bytesField);
			msField.WriteTo(stream);
		}
		//Required field
		stream.WriteByte(0x10);
		// Required fields are written unconditionally, so a BaseId of 0 still produces the two
		// bytes 0x10 0x00.
		pb::ProtocolParser.WriteUInt64(stream, (global::System.UInt64)instance.BaseId);
		//Optional field
		if (instance.Building != null)
		{
			stream.WriteByte(0x1a);
			msField.SetLength(0);
			Building.Serialize(msField, instance.Building);
			global::System.UInt32 bytesField = (global::System.UInt32)msField.Length;
			pb::ProtocolParser.WriteUInt32(stream, bytesField);
			msField.WriteTo(stream);
		}
		//Repeated field
		if(instance.StatList != null)
			foreach(var i in instance.StatList)
			{
				// Each element gets its own key, length and body. A null list and an empty list
				// both write nothing.
				stream.WriteByte(0x22);
				msField.SetLength(0);
				Stat.Serialize(msField, i);
				global::System.UInt32 bytesField = (global::System.UInt32)msField.Length;
				pb::ProtocolParser.WriteUInt32(stream, bytesField);
				msField.WriteTo(stream);
			}
		//Required field
		stream.WriteByte(0x28);
		pb::ProtocolParser.WriteUInt64(stream, (global::System.UInt64)instance.Taskid);
		//Required field
		stream.WriteByte(0x30);
		pb::ProtocolParser.WriteBool(stream, (bool)instance.IsCancelled);
		// The scratch stream goes back onto the stack so a later Serialize call can reuse it.
		pb::ProtocolParser.Stack.Push(msField);
	}

	/// <summary>
	/// Helper to serialize a instance
	/// </summary>
	public static byte[] SerializeToBytes(ConstructionCancelResponse instance)
	{
		using (var ms = new global::System.IO.MemoryStream())
		{
			Serialize(ms, instance);
			return ms.ToArray();
		}
	}

	/// <summary>
	/// Helper to serialize a instance into a stream
	/// </summary>
	public static void SerializeLengthDelimited(global::System.IO.Stream stream, ConstructionCancelResponse instance)
	{
		// The whole message is serialised first so that its length is known before the prefix is
		// written. This pairs with DeserializeLengthDelimited.
		byte[] buffer = SerializeToBytes(instance);
		pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
		stream.Write(buffer, 0, buffer.Length);
	}

	#endregion
}

}

#endregion Designer generated code
