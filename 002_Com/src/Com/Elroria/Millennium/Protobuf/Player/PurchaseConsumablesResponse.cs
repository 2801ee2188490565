/*
 * Converts a consumables purchase reply to and from protocol buffer bytes. The reply holds an
 * optional ErrorMessage, a repeated Stat list and a repeated Quantity list. The three Deserialize
 * variants differ only in where they stop: at end of stream, at a varint length prefix, or at a
 * caller-given length. All share one key switch in which repeated fields append and the error
 * merges. Serialize emits each present field in field order, routing every nested message through
 * a pooled scratch stream so its length can be written first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Player
{
	[System.Serializable]
	public class PurchaseConsumablesResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1. It is omitted on write when null and stays null after reading if absent.
		/// </summary>
		public ErrorMessage Error;
		/// <summary>
		/// Field 2, repeated. Deserialize always leaves it non-null, and empty when absent.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
		/// <summary>
		/// Field 3, repeated. It follows the same empty-when-absent rule as the Stat list.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> InventoryList;

		public PurchaseConsumablesResponse()
		{
		}

		#region IProtoBuf members

		/// <summary>
		/// Reads into this object. Existing list contents are kept and new entries are added after
		/// them.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }

		public static PurchaseConsumablesResponse Deserialize(Stream stream)
		{
			PurchaseConsumablesResponse instance = new PurchaseConsumablesResponse();
			PurchaseConsumablesResponse.Deserialize(stream, instance);
			return instance;
		}

		public static PurchaseConsumablesResponse DeserializeLengthDelimited(Stream stream)
		{
			PurchaseConsumablesResponse instance = new PurchaseConsumablesResponse();
			PurchaseConsumablesResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PurchaseConsumablesResponse DeserializeLength(Stream stream, int length)
		{
			PurchaseConsumablesResponse instance = new PurchaseConsumablesResponse();
			PurchaseConsumablesResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PurchaseConsumablesResponse Deserialize(byte[] buffer)
		{
			PurchaseConsumablesResponse instance = new PurchaseConsumablesResponse();
			using (var ms = new MemoryStream(buffer))
				PurchaseConsumablesResponse.Deserialize(ms, instance);
			return instance;
		}

		public static PurchaseConsumablesResponse Deserialize(byte[] buffer, PurchaseConsumablesResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				PurchaseConsumablesResponse.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Creates both lists first so the repeated cases can Add directly. The loop runs until
		/// ReadByte returns -1, which marks the end of the message.
		/// </summary>
		public static PurchaseConsumablesResponse Deserialize(Stream stream, PurchaseConsumablesResponse instance)
		{
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if(instance.InventoryList == null)
				instance.InventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					// Key 10 is field 1 length-delimited (1<<3|2). A repeated error merges into
					// the existing one.
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					// Key 18 is field 2. Each occurrence adds one Stat in wire order.
					case 18:
						instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					// Key 26 is field 3 (3<<3|2). Each occurrence adds one Quantity.
					case 26:
						instance.InventoryList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					default:
					{
						// Other keys are decoded in full, rejected if their field number is 0, and
						// otherwise skipped by wire type without being stored.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
				}
			}
			
			return instance;
		}

		/// <summary>
		/// The varint prefix bounds the read. For example, a prefix of 12 read leaving Position at
		/// 0 gives a limit of 12, and reaching end of stream earlier throws.
		/// </summary>
		public static PurchaseConsumablesResponse DeserializeLengthDelimited(Stream stream, PurchaseConsumablesResponse instance)
		{
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if(instance.InventoryList == null)
				instance.InventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.InventoryList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					default:
					{
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
				}
			}
			
			// A nested read that overran the limit leaves Position past it, and the message is
			// rejected.
			if(stream.Position != limit)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		/// <summary>
		/// The caller supplies the byte count, so no prefix is read; otherwise this behaves like
		/// the length-delimited form.
		/// </summary>
		public static PurchaseConsumablesResponse DeserializeLength(Stream stream, int length, PurchaseConsumablesResponse instance)
		{
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if(instance.InventoryList == null)
				instance.InventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			long limit = stream.Position + length;
			while(stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.InventoryList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					default:
					{
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
				}
			}
			
			if(stream.Position != limit)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		public byte[] ToBytes() { return PurchaseConsumablesResponse.SerializeToBytes(this); }

		/// <summary>
		/// Writes the error first if present, then every Stat, then every Quantity. Null or empty
		/// lists write nothing.
		/// </summary>
		public static void Serialize(Stream stream, PurchaseConsumablesResponse instance)
		{
			// Takes one pooled scratch stream shared by all nested writes here.
			var MemStrStack = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Emptied before each use so the measured length covers only the current message.
				MemStrStack.SetLength(0);
				ErrorMessage.Serialize(MemStrStack, instance.Error);
				uint length = (uint)MemStrStack.Length;
				ProtocolParser.WriteUInt32(stream, length);
				MemStrStack.WriteTo(stream);
			}
			if(instance.StatList != null)
			{
				foreach(var statListItem in instance.StatList)
				{
					// Each Stat is written as its own key 18, length and bytes; the elements are
					// not packed together.
					stream.WriteByte(18);
					MemStrStack.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(MemStrStack, statListItem);
					uint length = (uint)MemStrStack.Length;
					ProtocolParser.WriteUInt32(stream, length);
					MemStrStack.WriteTo(stream);
				}
			}
			if(instance.InventoryList != null)
			{
				foreach(var inventoryListItem in instance.InventoryList)
				{
					stream.WriteByte(26);
					MemStrStack.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(MemStrStack, inventoryListItem);
					uint length = (uint)MemStrStack.Length;
					ProtocolParser.WriteUInt32(stream, length);
					MemStrStack.WriteTo(stream);
				}
			}
			// The scratch stream goes back on the shared stack for reuse by later calls.
			ProtocolParser.Stack.Push(MemStrStack);
		}

		/// <summary>
		/// Writes into a fresh MemoryStream and returns a copy of its contents.
		/// </summary>
		public static byte[] SerializeToBytes(PurchaseConsumablesResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				PurchaseConsumablesResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// The message is built as an array first because the length prefix has to come before the
		/// bytes.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PurchaseConsumablesResponse instance)
		{
			byte[] buffer = PurchaseConsumablesResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		#endregion

	}

}
