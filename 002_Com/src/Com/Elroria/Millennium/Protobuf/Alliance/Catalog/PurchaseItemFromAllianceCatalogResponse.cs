/*
 * Converts the reply to an alliance-catalog purchase to and from protocol buffer bytes. The reply
 * has four fields, none required: an optional error, two repeated lists (WishedItem and Quantity)
 * and an optional Stat. The three Deserialize variants share one key switch. Repeated fields are
 * appended to their lists, and a singular nested message is merged into any existing object.
 * Serialize writes each present field in field order, and each nested message goes through a
 * pooled scratch stream so its length prefix can be written before its bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Catalog
{
	[System.Serializable]
	public class PurchaseItemFromAllianceCatalogResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1. It is written only when non-null, so a reply without it decodes with Error left
		/// null.
		/// </summary>
		public ErrorMessage Error;
		/// <summary>
		/// Field 2, repeated. After any Deserialize call this list is non-null, and empty when the
		/// field was absent.
		/// </summary>
		public List<WishedItem> AllianceCatalogItems;
		/// <summary>
		/// Field 3, repeated, holding Quantity entries. It follows the same null-to-empty rule as
		/// field 2.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> AllianceStoreItems;
		/// <summary>
		/// Field 4. Written only when set; a second copy on the wire merges into the first.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Commons.Stat AllianceFundStat;

		public PurchaseItemFromAllianceCatalogResponse()
		{
		}

		#region IProtoBuf members

		/// <summary>
		/// Reads into this object. The lists are appended to, not cleared, so reading the same
		/// bytes twice doubles their entries.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }

		public static PurchaseItemFromAllianceCatalogResponse Deserialize(Stream stream)
		{
			PurchaseItemFromAllianceCatalogResponse instance = new PurchaseItemFromAllianceCatalogResponse();
			PurchaseItemFromAllianceCatalogResponse.Deserialize(stream, instance);
			return instance;
		}

		public static PurchaseItemFromAllianceCatalogResponse DeserializeLengthDelimited(Stream stream)
		{
			PurchaseItemFromAllianceCatalogResponse instance = new PurchaseItemFromAllianceCatalogResponse();
			PurchaseItemFromAllianceCatalogResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PurchaseItemFromAllianceCatalogResponse DeserializeLength(Stream stream, int length)
		{
			PurchaseItemFromAllianceCatalogResponse instance = new PurchaseItemFromAllianceCatalogResponse();
			PurchaseItemFromAllianceCatalogResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PurchaseItemFromAllianceCatalogResponse Deserialize(byte[] buffer)
		{
			PurchaseItemFromAllianceCatalogResponse instance = new PurchaseItemFromAllianceCatalogResponse();
			using (var ms = new MemoryStream(buffer))
				PurchaseItemFromAllianceCatalogResponse.Deserialize(ms, instance);
			return instance;
		}

		public static PurchaseItemFromAllianceCatalogResponse Deserialize(byte[] buffer, PurchaseItemFromAllianceCatalogResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				PurchaseItemFromAllianceCatalogResponse.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Creates any missing lists before the loop so the repeated cases can call Add without
		/// null checks. Reading ends only when the stream is exhausted.
		/// </summary>
		public static PurchaseItemFromAllianceCatalogResponse Deserialize(Stream stream, PurchaseItemFromAllianceCatalogResponse instance)
		{
			if(instance.AllianceCatalogItems == null)
				instance.AllianceCatalogItems = new List<WishedItem>();
			if(instance.AllianceStoreItems == null)
				instance.AllianceStoreItems = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					// Key 10 is field 1 length-delimited (1<<3|2). A second copy merges into the
					// existing ErrorMessage instead of replacing it.
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					// Key 18 is field 2. Each occurrence is one element and is appended, so the
					// list keeps wire order.
					case 18:
						instance.AllianceCatalogItems.Add(WishedItem.DeserializeLengthDelimited(stream));
						continue;
					// Key 26 is field 3 (3<<3|2); its entries are appended the same way.
					case 26:
						instance.AllianceStoreItems.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					// Key 34 is field 4 (4<<3|2). It is singular, so repeats merge.
					case 34:
						if (instance.AllianceFundStat == null)
							instance.AllianceFundStat = Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream, instance.AllianceFundStat);
						continue;
					default:
					{
						// Any other key, possibly several bytes long, is decoded and skipped by
						// wire type; unknown fields are not kept.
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
		/// Reads a varint byte count and parses fields until Position reaches that count past the
		/// prefix. End of stream before then throws.
		/// </summary>
		public static PurchaseItemFromAllianceCatalogResponse DeserializeLengthDelimited(Stream stream, PurchaseItemFromAllianceCatalogResponse instance)
		{
			if(instance.AllianceCatalogItems == null)
				instance.AllianceCatalogItems = new List<WishedItem>();
			if(instance.AllianceStoreItems == null)
				instance.AllianceStoreItems = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			long limit = ProtocolParser.ReadUInt32(stream);
			// For example, a prefix of 40 read leaving Position at 3 sets the limit to 43.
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
						instance.AllianceCatalogItems.Add(WishedItem.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.AllianceStoreItems.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						if (instance.AllianceFundStat == null)
							instance.AllianceFundStat = Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream, instance.AllianceFundStat);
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
			
			// If the last field ended beyond the limit, Position overshoots it and the message is
			// rejected.
			if(stream.Position != limit)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		/// <summary>
		/// Works like the length-delimited form, except the caller passes the byte count and no
		/// prefix is read.
		/// </summary>
		public static PurchaseItemFromAllianceCatalogResponse DeserializeLength(Stream stream, int length, PurchaseItemFromAllianceCatalogResponse instance)
		{
			if(instance.AllianceCatalogItems == null)
				instance.AllianceCatalogItems = new List<WishedItem>();
			if(instance.AllianceStoreItems == null)
				instance.AllianceStoreItems = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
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
						instance.AllianceCatalogItems.Add(WishedItem.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.AllianceStoreItems.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						if (instance.AllianceFundStat == null)
							instance.AllianceFundStat = Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream, instance.AllianceFundStat);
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

		public byte[] ToBytes() { return PurchaseItemFromAllianceCatalogResponse.SerializeToBytes(this); }

		/// <summary>
		/// Writes the fields in order 1, 2, 3, 4, skipping any that are null. A null list and an
		/// empty list produce the same bytes and both decode as empty.
		/// </summary>
		public static void Serialize(Stream stream, PurchaseItemFromAllianceCatalogResponse instance)
		{
			// One scratch stream from the shared stack serves every nested message here and is
			// returned at the end.
			var MemStrStack = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Emptied before each nested message so its length counts only that message.
				MemStrStack.SetLength(0);
				ErrorMessage.Serialize(MemStrStack, instance.Error);
				uint length = (uint)MemStrStack.Length;
				ProtocolParser.WriteUInt32(stream, length);
				MemStrStack.WriteTo(stream);
			}
			if(instance.AllianceCatalogItems != null)
			{
				// Each element gets its own key and length prefix, which is the standard unpacked
				// encoding for repeated messages.
				foreach(var allianceCatalogItemsItem in instance.AllianceCatalogItems)
				{
					stream.WriteByte(18);
					MemStrStack.SetLength(0);
					WishedItem.Serialize(MemStrStack, allianceCatalogItemsItem);
					uint length = (uint)MemStrStack.Length;
					ProtocolParser.WriteUInt32(stream, length);
					MemStrStack.WriteTo(stream);
				}
			}
			if(instance.AllianceStoreItems != null)
			{
				foreach(var allianceStoreItemsItem in instance.AllianceStoreItems)
				{
					stream.WriteByte(26);
					MemStrStack.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(MemStrStack, allianceStoreItemsItem);
					uint length = (uint)MemStrStack.Length;
					ProtocolParser.WriteUInt32(stream, length);
					MemStrStack.WriteTo(stream);
				}
			}
			if (instance.AllianceFundStat != null)
			{
				stream.WriteByte(34);
				MemStrStack.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(MemStrStack, instance.AllianceFundStat);
				uint length = (uint)MemStrStack.Length;
				ProtocolParser.WriteUInt32(stream, length);
				MemStrStack.WriteTo(stream);
			}
			// Returning the stream to the stack lets later Serialize calls reuse it instead of
			// allocating.
			ProtocolParser.Stack.Push(MemStrStack);
		}

		public static byte[] SerializeToBytes(PurchaseItemFromAllianceCatalogResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				PurchaseItemFromAllianceCatalogResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Serializes to an array first so the total length is known, then writes that length as a
		/// varint before the bytes.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PurchaseItemFromAllianceCatalogResponse instance)
		{
			byte[] buffer = PurchaseItemFromAllianceCatalogResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		#endregion

	}

}
