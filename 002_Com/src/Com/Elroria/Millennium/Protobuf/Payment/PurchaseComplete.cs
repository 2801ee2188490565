/*
 * Converts a purchase result to and from the protobuf wire format. The result holds an optional
 * error, two repeated lists, an optional offers response and one integer. Deserialization runs one
 * of two loops: one reads until the stream ends, the other stops at a byte limit. Both dispatch on
 * the one-byte key, append list records in wire order and merge repeated nested messages into
 * existing ones. Both lists are created before decoding, so a decoded instance never has null
 * lists even when none were sent. Serialization writes each nested message through one pooled
 * scratch MemoryStream so it can emit a length prefix before the bytes.
 */
#pragma warning disable 1591, 0612

#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Payment {
	[global::System.Serializable]
	public class PurchaseComplete : SilentOrbit.ProtocolBuffers.IProtoBuf {
		/// <summary>
		/// Field 1; written only when not null.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
		
		/// <summary>
		/// Field 2, repeated; each element travels as its own length-delimited record.
		/// </summary>
		public List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
		
		public List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity> InventoryList;
		
		public Com.Elroria.Millennium.Protobuf.Payment.OffersAvailableQueryResponse OffersAvailable;
		
		public int PurchasedOfferWodId;
		
		public PurchaseComplete() {}
		
		#region IProtoBuf members
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			// Decodes into this object, so list entries already present stay and decoded ones are
			// appended after them.
			return PurchaseComplete.Deserialize(buffer, this);
		}
		
		public static PurchaseComplete Deserialize(Stream stream)
		{
			var instance = new PurchaseComplete();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PurchaseComplete DeserializeLengthDelimited(Stream stream)
		{
			var instance = new PurchaseComplete();
			PurchaseComplete.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PurchaseComplete DeserializeLength(Stream stream, int length)
		{
			var instance = new PurchaseComplete();
			PurchaseComplete.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PurchaseComplete Deserialize(byte[] buffer)
		{
			var instance = new PurchaseComplete();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PurchaseComplete Deserialize(byte[] buffer, PurchaseComplete instance)
		{
			using(MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PurchaseComplete Deserialize(Stream stream, PurchaseComplete instance)
		{
			// The lists are created before the loop so the repeated-field cases can call Add
			// directly.
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if(instance.InventoryList == null)
				instance.InventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			while (true)
			{
				// Without a length limit, reaching the end of the stream is the normal way this
				// message ends.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				// Keys are (field << 3) | wire type: 10, 18, 26 and 34 are fields 1 to 4, all
				// length-delimited, and 40 is field 5 as a varint.
				switch (keyByte)
				{
					
					case 10:
						if (instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						
						continue;
					case 18:
						// One element is added per record, so a list of three stats arrives as
						// three separate field-2 records.
						instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.InventoryList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						// A repeated field-4 record is merged into the existing offers response
						// rather than replacing it.
						if (instance.OffersAvailable == null)
							instance.OffersAvailable = Com.Elroria.Millennium.Protobuf.Payment.OffersAvailableQueryResponse.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Payment.OffersAvailableQueryResponse.DeserializeLengthDelimited(stream, instance.OffersAvailable);
						
						continue;
					case 40:
						// The 64-bit varint is truncated to int, matching the ulong cast used when
						// writing negative values.
						instance.PurchasedOfferWodId = (int)pb.ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				// Any other key, including multi-byte ones, is decoded and its payload skipped by
				// wire type; field 0 never occurs in valid data.
				pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
				if(key.Field == 0)
					throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				pb.ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;
		}
		
		public static PurchaseComplete DeserializeLengthDelimited(Stream stream, PurchaseComplete instance)
		{
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if(instance.InventoryList == null)
				instance.InventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// Reads the varint byte count of the body that follows.
			long length = (long)pb.ProtocolParser.ReadUInt32(stream);
			return PurchaseComplete.DeserializeLength(stream, (int)length, instance);
		}
		
		public static PurchaseComplete DeserializeLength(Stream stream, int length, PurchaseComplete instance)
		{
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if(instance.InventoryList == null)
				instance.InventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// Example: at Position 100 with length 12 the limit is 112, and a nested record ending
			// at 113 makes the loop throw on its next check.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new pb.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Running out of stream inside the declared length is an error here.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					
					case 10:
						if (instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						
						continue;
					case 18:
						instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.InventoryList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						if (instance.OffersAvailable == null)
							instance.OffersAvailable = Com.Elroria.Millennium.Protobuf.Payment.OffersAvailableQueryResponse.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Payment.OffersAvailableQueryResponse.DeserializeLengthDelimited(stream, instance.OffersAvailable);
						
						continue;
					case 40:
						instance.PurchasedOfferWodId = (int)pb.ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
				if(key.Field == 0)
					throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				pb.ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;
		}
		
		public byte[] ToBytes()
		{
			return PurchaseComplete.SerializeToBytes(this);
		}
		
		public static void Serialize(Stream stream, PurchaseComplete instance)
		{
			// Borrows one scratch buffer, which every nested message in this method reuses in
			// turn.
			var msField_ = pb.ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				msField_.SetLength(0);
				Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField_, instance.Error);
				uint length = (uint)msField_.Length;
				pb.ProtocolParser.WriteUInt32(stream, length);
				msField_.WriteTo(stream);
			}
			
			// A null list and an empty list both produce no bytes, so on decoding either comes
			// back as an empty list.
			if (instance.StatList != null)
			{
				foreach(var i in instance.StatList)
				{
					stream.WriteByte(18);
					// The buffer is cleared for each element; otherwise the previous element's
					// bytes would stay in it and be counted into this element's length prefix.
					msField_.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField_, i);
					uint length = (uint)msField_.Length;
					pb.ProtocolParser.WriteUInt32(stream, length);
					msField_.WriteTo(stream);
				}
			}
			if (instance.InventoryList != null)
			{
				foreach(var i in instance.InventoryList)
				{
					stream.WriteByte(26);
					msField_.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField_, i);
					uint length = (uint)msField_.Length;
					pb.ProtocolParser.WriteUInt32(stream, length);
					msField_.WriteTo(stream);
				}
			}
			// Field 4 is written only when not null, using the same scratch-buffer prefixing as
			// the error field.
			if (instance.OffersAvailable != null)
			{
				stream.WriteByte(34);
				msField_.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Payment.OffersAvailableQueryResponse.Serialize(msField_, instance.OffersAvailable);
				uint length = (uint)msField_.Length;
				pb.ProtocolParser.WriteUInt32(stream, length);
				msField_.WriteTo(stream);
			}
			
			// Always written, even when zero. Example: 300 encodes as 40, 0xAC, 0x02, since the
			// low seven bits 0x2C get the continuation bit and the remaining 2 follows.
			stream.WriteByte(40);
			pb.ProtocolParser.WriteUInt64(stream, (ulong)instance.PurchasedOfferWodId);

			// Hands the scratch buffer back to the shared stack for later calls.
			pb.ProtocolParser.Stack.Push(msField_);
		}
		
		public static byte[] SerializeToBytes(PurchaseComplete instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PurchaseComplete instance)
		{
			// The body is built in full first so its byte count can go in front as a varint.
			byte[] protoBytes = PurchaseComplete.SerializeToBytes(instance);
			pb.ProtocolParser.WriteUInt32(stream, (uint)protoBytes.Length);
			stream.Write(protoBytes, 0, protoBytes.Length);
		}
		#endregion
		
	}
	
}
#endregion
