/*
 * Encodes and decodes a five-field protocol buffer message with the SilentOrbit runtime. The
 * fields are a slot id, a base id, a repeated list of Quantity entries and two flags. The
 * Deserialize family reads fields in any order until the message ends, which is the end of the
 * stream, the end of a varint length prefix, or a caller-given length. Unknown fields are skipped.
 * Serialize always writes the scalar fields, and writes one length-prefixed entry per list item
 * using a scratch stream from ProtocolParser.Stack.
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
public class ConstructionTimeSkipRequest : pb::IProtoBuf
{
	#region Fields
	/// <summary>
	/// Field 1. It is written via a UInt64 cast and read back with an int cast that keeps the low
	/// 32 bits, so -1 goes out as ten varint bytes and returns as -1.
	/// </summary>
	public int SlotId;
	public long BaseId;
	/// <summary>
	/// Field 3, repeated. Each occurrence on the wire appends one Quantity, and a reused instance
	/// keeps its earlier entries.
	/// </summary>
	public List<Commons.Quantity> ConsumablesToUse;
	/// <summary>
	/// Fields 4 and 5 are varint bools that are always written, even when false.
	/// </summary>
	public bool UseHardCurrency;
	public bool PurchaseAndUse;
	#endregion
	#region Implementation of IProtoBuf
	/// <summary>
	/// This parses into the current object rather than a new one, so list entries accumulate across
	/// calls.
	/// </summary>
	public pb::IProtoBuf ToObject(byte[] buffer)
	{
		return Deserialize(buffer, this);
	}
	#endregion
	#region Static Deserialize methods
	public static ConstructionTimeSkipRequest Deserialize(global::System.IO.Stream stream) { var instance = new ConstructionTimeSkipRequest(); Deserialize(stream, instance); return instance; }
	public static ConstructionTimeSkipRequest DeserializeLengthDelimited(global::System.IO.Stream stream) { var instance = new ConstructionTimeSkipRequest(); DeserializeLengthDelimited(stream, instance); return instance; }
	public static ConstructionTimeSkipRequest DeserializeLength(global::System.IO.Stream stream, int length) { var instance = new ConstructionTimeSkipRequest(); DeserializeLength(stream, length, instance); return instance; }
	public static ConstructionTimeSkipRequest Deserialize(byte[] buffer) { var instance = new ConstructionTimeSkipRequest(); using (var ms = new global::System.IO.MemoryStream(buffer)) Deserialize(ms, instance); return instance; }

	public static ConstructionTimeSkipRequest Deserialize(byte[] buffer, ConstructionTimeSkipRequest instance) { using (var ms = new global::System.IO.MemoryStream(buffer)) Deserialize(ms, instance); return instance; }
	/// <summary>
	/// Required, otherwise deserialize on new instance!
	/// </summary>
	public static ConstructionTimeSkipRequest Deserialize(global::System.IO.Stream stream, ConstructionTimeSkipRequest instance)
	{
		// The list is created first so the case 26 branch can Add directly. It ends up empty, not
		// null, when no entries arrive.
		if(instance.ConsumablesToUse == null)
			instance.ConsumablesToUse = new List<Commons.Quantity>();
		while (true)
		{
			// The end of the stream is the normal stop, so the stream must contain only this
			// message.
			int keyByte = stream.ReadByte();
			if (keyByte == -1)
				break;
			// The keys are single bytes of the form field << 3 | wire type. For example, 8 is
			// field 1 as a varint and 26 is 3 << 3 | 2, field 3 length-delimited.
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
				case 8:
				{
					instance.SlotId = (int)pb::ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 16:
				{
					instance.BaseId = (long)pb::ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 26:
				{
					instance.ConsumablesToUse.Add(Quantity.DeserializeLengthDelimited(stream));
					continue;
				}
				case 32:
				{
					instance.UseHardCurrency = pb::ProtocolParser.ReadBool(stream);
					continue;
				}
				case 40:
				{
					instance.PurchaseAndUse = pb::ProtocolParser.ReadBool(stream);
					continue;
				}
			}
		}
		return instance;
	}

	public static ConstructionTimeSkipRequest DeserializeLengthDelimited(global::System.IO.Stream stream, ConstructionTimeSkipRequest instance)
	{
		// The limit is the current position plus the prefixed byte count, which ties the loop to
		// this message's bytes inside a larger stream.
		long limit = pb::ProtocolParser.ReadUInt32(stream);
		limit += stream.Position;
		//initialize, if not already
		if(instance.ConsumablesToUse == null)
			instance.ConsumablesToUse = new List<Commons.Quantity>();
		while (true)
		{
			// Landing exactly on the limit ends the message, while going past it throws.
			if (stream.Position >= limit)
			{
				if (stream.Position == limit)
					break;
				else
					throw new pb::ProtocolBufferException("Read past max limit");
			}
			int keyByte = stream.ReadByte();
			// Hitting the end of the stream before the limit means the input was cut short.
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
				case 8:
				{
					instance.SlotId = (int)pb::ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 16:
				{
					instance.BaseId = (long)pb::ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 26:
				{
					instance.ConsumablesToUse.Add(Quantity.DeserializeLengthDelimited(stream));
					continue;
				}
				case 32:
				{
					instance.UseHardCurrency = pb::ProtocolParser.ReadBool(stream);
					continue;
				}
				case 40:
				{
					instance.PurchaseAndUse = pb::ProtocolParser.ReadBool(stream);
					continue;
				}
			}
		}
		return instance;
	}

	public static ConstructionTimeSkipRequest DeserializeLength(global::System.IO.Stream stream, int length, ConstructionTimeSkipRequest instance)
	{
		//initialize, if not already
		if(instance.ConsumablesToUse == null)
			instance.ConsumablesToUse = new List<Commons.Quantity>();
		// The length comes from the caller instead of a prefix. A length of 0 reads nothing.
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
				case 8:
				{
					instance.SlotId = (int)pb::ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 16:
				{
					instance.BaseId = (long)pb::ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 26:
				{
					instance.ConsumablesToUse.Add(Quantity.DeserializeLengthDelimited(stream));
					continue;
				}
				case 32:
				{
					instance.UseHardCurrency = pb::ProtocolParser.ReadBool(stream);
					continue;
				}
				case 40:
				{
					instance.PurchaseAndUse = pb::ProtocolParser.ReadBool(stream);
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

	public static void Serialize(global::System.IO.Stream stream, ConstructionTimeSkipRequest instance)
	{
		// A scratch stream is borrowed from the shared stack and returned at the end of this
		// method.
		var msField = pb::ProtocolParser.Stack.Pop();
		//Required field
		stream.WriteByte(0x08);
		// A SlotId of 0 is still sent, as 0x08 0x00.
		pb::ProtocolParser.WriteUInt64(stream, (global::System.UInt64)instance.SlotId);
		//Required field
		stream.WriteByte(0x10);
		pb::ProtocolParser.WriteUInt64(stream, (global::System.UInt64)instance.BaseId);
		//Repeated field
		if(instance.ConsumablesToUse != null)
			foreach(var i in instance.ConsumablesToUse)
			{
				// For each item, the scratch stream is cleared, the item is written into it, and
				// then its exact length and bytes are copied out after the 0x1a key.
				stream.WriteByte(0x1a);
				msField.SetLength(0);
				Quantity.Serialize(msField, i);
				global::System.UInt32 bytesField = (global::System.UInt32)msField.Length;
				pb::ProtocolParser.WriteUInt32(stream, bytesField);
				msField.WriteTo(stream);
			}
		//Required field
		stream.WriteByte(0x20);
		pb::ProtocolParser.WriteBool(stream, (bool)instance.UseHardCurrency);
		//Required field
		stream.WriteByte(0x28);
		pb::ProtocolParser.WriteBool(stream, (bool)instance.PurchaseAndUse);
		// The scratch stream is returned to the stack for later calls.
		pb::ProtocolParser.Stack.Push(msField);
	}

	/// <summary>
	/// Helper to serialize a instance
	/// </summary>
	public static byte[] SerializeToBytes(ConstructionTimeSkipRequest instance)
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
	public static void SerializeLengthDelimited(global::System.IO.Stream stream, ConstructionTimeSkipRequest instance)
	{
		// Building the full array first gives the length needed for the varint prefix that
		// DeserializeLengthDelimited expects.
		byte[] buffer = SerializeToBytes(instance);
		pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
		stream.Write(buffer, 0, buffer.Length);
	}

	#endregion
}

}

#endregion Designer generated code
