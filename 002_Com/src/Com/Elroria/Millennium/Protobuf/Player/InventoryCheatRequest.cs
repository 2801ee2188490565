/*
 * Converts an inventory cheat request between its object form and protocol buffer bytes, using the
 * SilentOrbit ProtocolParser helpers. The Deserialize overloads each create or wrap an instance
 * and pass it to one of three readers. One reads to the end of the stream, one reads a varint
 * length prefix first, and one stops at a length the caller gives. All three readers share the
 * same field switch and the same setup: missing lists are created and Type is reset to CONSUMABLE.
 * Serialize writes fields 1 to 4 in order, borrowing a scratch stream from ProtocolParser.Stack to
 * measure each nested message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Player
{
	[global::System.Serializable]
	public class InventoryCheatRequest : IProtoBuf
	{
		public bool InventoryAddOption = false;
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> InventoryList = null;
		public List<Com.Elroria.Millennium.Protobuf.Equipment.EquipmentSpec> EquipmentList = null;
		/// <summary>
		/// No initializer sets this, but every reader sets it to CONSUMABLE before parsing, so a
		/// message without field 4 decodes as CONSUMABLE.
		/// </summary>
		public InventoryType Type;
		public InventoryCheatRequest()
		{
		}
		
		/// <summary>
		/// Parses buffer into this same object and returns it, so lists that already hold items are
		/// appended to rather than replaced.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		

		public static InventoryCheatRequest Deserialize(Stream stream)
		{
			InventoryCheatRequest instance = new InventoryCheatRequest();
			Deserialize(stream, instance);
			return instance;
		}
		

		public static InventoryCheatRequest DeserializeLengthDelimited(Stream stream)
		{
			InventoryCheatRequest instance = new InventoryCheatRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		

		public static InventoryCheatRequest DeserializeLength(Stream stream, int length)
		{
			InventoryCheatRequest instance = new InventoryCheatRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static InventoryCheatRequest Deserialize(byte[] buffer)
		{
			InventoryCheatRequest instance = new InventoryCheatRequest();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static InventoryCheatRequest Deserialize(byte[] buffer, InventoryCheatRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads keys until ReadByte returns -1, so the stream must hold exactly this one message
		/// and nothing after it; existing list items are kept and new ones appended.
		/// </summary>
		public static InventoryCheatRequest Deserialize(Stream stream, InventoryCheatRequest instance)
		{
			if (instance.InventoryList == null)
				instance.InventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if (instance.EquipmentList == null)
				instance.EquipmentList = new List<Com.Elroria.Millennium.Protobuf.Equipment.EquipmentSpec>();
			instance.Type = InventoryType.CONSUMABLE;
			while (true)
			{
				int key = stream.ReadByte();
				switch (key)
				{
					case -1:
						return instance;
					// A key byte is (field number << 3) | wire type: 8 is field 1 varint, 18 and
					// 26 are fields 2 and 3 length-delimited, and 32 is field 4 varint.
					case 8:
						instance.InventoryAddOption = ProtocolParser.ReadBool(stream);
						continue;
					case 18:
						instance.InventoryList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.EquipmentList.Add(Com.Elroria.Millennium.Protobuf.Equipment.EquipmentSpec.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						// The varint is cast straight to the enum, mirroring the (ulong) cast that
						// Serialize writes.
						instance.Type = (InventoryType)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Any other key, including a multi-byte key for a field number above 15,
						// is decoded in full starting from the byte already read, and its payload
						// is skipped by wire type so that parsing can go on.
						Key keyobj = ProtocolParser.ReadKey((byte)key, stream);
						uint field = keyobj.Field;
						// Field number 0 is never valid in protocol buffers and means the reader
						// is out of step with the data.
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, keyobj);
						continue;
				}
			}
		}
		
		public static InventoryCheatRequest DeserializeLengthDelimited(Stream stream, InventoryCheatRequest instance)
		{
			if (instance.InventoryList == null)
				instance.InventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if (instance.EquipmentList == null)
				instance.EquipmentList = new List<Com.Elroria.Millennium.Protobuf.Equipment.EquipmentSpec>();
			instance.Type = InventoryType.CONSUMABLE;
			// The prefix counts the bytes after itself; e.g. a prefix of 7 read when Position
			// becomes 3 gives a limit of 10. This needs a stream whose Position can be read.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int key = stream.ReadByte();
				// Reaching the end of the stream inside the declared length means the data was cut
				// short.
				if (key == -1)
					throw new EndOfStreamException();
				switch (key)
				{
					case 8:
						instance.InventoryAddOption = ProtocolParser.ReadBool(stream);
						continue;
					case 18:
						instance.InventoryList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.EquipmentList.Add(Com.Elroria.Millennium.Protobuf.Equipment.EquipmentSpec.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.Type = (InventoryType)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key keyobj = ProtocolParser.ReadKey((byte)key, stream);
						uint field = keyobj.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, keyobj);
						continue;
				}
			}
			
			// A nested read can step past limit; ending anywhere but exactly on it means the
			// length and the content disagree.
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");

			return instance;
		}
		
		public static InventoryCheatRequest DeserializeLength(Stream stream, int length, InventoryCheatRequest instance)
		{
			if (instance.InventoryList == null)
				instance.InventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if (instance.EquipmentList == null)
				instance.EquipmentList = new List<Com.Elroria.Millennium.Protobuf.Equipment.EquipmentSpec>();
			instance.Type = InventoryType.CONSUMABLE;
			// The byte count comes from the caller, so no prefix is read here.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int key = stream.ReadByte();
				if (key == -1)
					throw new EndOfStreamException();
				switch (key)
				{
					case 8:
						instance.InventoryAddOption = ProtocolParser.ReadBool(stream);
						continue;
					case 18:
						instance.InventoryList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.EquipmentList.Add(Com.Elroria.Millennium.Protobuf.Equipment.EquipmentSpec.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.Type = (InventoryType)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key keyobj = ProtocolParser.ReadKey((byte)key, stream);
						uint field = keyobj.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, keyobj);
						continue;
				}
			}
			
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");

			return instance;
		}
		
public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		
		public static void Serialize(Stream stream, InventoryCheatRequest instance)
		{
			// The scratch stream comes from the shared ProtocolParser.Stack and is pushed back at
			// the end so that later calls can reuse it.
			var msField = ProtocolParser.Stack.Pop();
			// Fields 1 and 4 are written even when they hold default values, while null or empty
			// lists write nothing.
			stream.WriteByte(8);
			ProtocolParser.WriteBool(stream, instance.InventoryAddOption);
			if (instance.InventoryList != null)
				foreach (var i in instance.InventoryList)
				{
					stream.WriteByte(18);
					// Each nested message goes into the cleared scratch stream first, because its
					// length prefix must come before its bytes; e.g. a 5-byte Quantity is written
					// as 18, 5, then the 5 bytes.
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
					uint lengthField = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, lengthField);
					msField.WriteTo(stream);
				}
			if (instance.EquipmentList != null)
				foreach (var i in instance.EquipmentList)
				{
					stream.WriteByte(26);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Equipment.EquipmentSpec.Serialize(msField, i);
					uint lengthField = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, lengthField);
					msField.WriteTo(stream);
				}
			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.Type);
			ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(InventoryCheatRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Serializes to a temporary array so the length is known, then writes the varint length
		/// followed by the bytes, which is the form DeserializeLengthDelimited reads back.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, InventoryCheatRequest instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
	}
	
}
