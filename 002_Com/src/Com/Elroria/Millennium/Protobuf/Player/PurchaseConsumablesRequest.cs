/*
 * Converts a request holding a single repeated list of quantities to and from the protobuf wire
 * format. Each quantity travels as its own field-1 length-delimited record. Decoding appends one
 * element per record, either until the stream ends or until a length limit is reached, and skips
 * any other field. Serialization writes each element into a shared scratch MemoryStream so that
 * its length can be written before its bytes.
 */
#pragma warning disable 1591, 0612

#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Player {
	[global::System.Serializable]
	public class PurchaseConsumablesRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {
		/// <summary>
		/// Field 1, repeated; record order on the wire becomes list order.
		/// </summary>
		public List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity> InventoryList;
		
		public PurchaseConsumablesRequest() {}
		
		#region IProtoBuf members
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			// Decodes into this object, so quantities already in the list stay and decoded ones
			// are appended.
			return PurchaseConsumablesRequest.Deserialize(buffer, this);
		}
		
		public static PurchaseConsumablesRequest Deserialize(Stream stream)
		{
			var instance = new PurchaseConsumablesRequest();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PurchaseConsumablesRequest DeserializeLengthDelimited(Stream stream)
		{
			var instance = new PurchaseConsumablesRequest();
			PurchaseConsumablesRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PurchaseConsumablesRequest DeserializeLength(Stream stream, int length)
		{
			var instance = new PurchaseConsumablesRequest();
			PurchaseConsumablesRequest.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PurchaseConsumablesRequest Deserialize(byte[] buffer)
		{
			var instance = new PurchaseConsumablesRequest();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PurchaseConsumablesRequest Deserialize(byte[] buffer, PurchaseConsumablesRequest instance)
		{
			using(MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PurchaseConsumablesRequest Deserialize(Stream stream, PurchaseConsumablesRequest instance)
		{
			// The list is created before the loop, so a decoded instance always has a non-null
			// list, possibly empty.
			if(instance.InventoryList == null)
				instance.InventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				// Only key 10 (field 1, length-delimited) is recognised; every other key is
				// skipped below.
				switch (keyByte)
				{
					
					case 10:
						// Each record becomes one new element; nothing is merged or deduplicated,
						// so two equal quantities stay as two entries.
						instance.InventoryList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
				}
				
				// Unknown keys are fully decoded, possibly over several bytes, and their payload
				// skipped; field 0 never occurs in valid data and stops decoding.
				pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
				if(key.Field == 0)
					throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				pb.ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;
		}
		
		public static PurchaseConsumablesRequest DeserializeLengthDelimited(Stream stream, PurchaseConsumablesRequest instance)
		{
			if(instance.InventoryList == null)
				instance.InventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// Reads the varint byte count of the body that follows.
			long length = (long)pb.ProtocolParser.ReadUInt32(stream);
			return PurchaseConsumablesRequest.DeserializeLength(stream, (int)length, instance);
		}
		
		public static PurchaseConsumablesRequest DeserializeLength(Stream stream, int length, PurchaseConsumablesRequest instance)
		{
			if(instance.InventoryList == null)
				instance.InventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// Example: at Position 0 with length 8 the loop ends cleanly at 8 and throws if a
			// record runs past it.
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
				// Running out of stream before the limit is an error, unlike in the unbounded
				// overload.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					
					case 10:
						instance.InventoryList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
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
			return PurchaseConsumablesRequest.SerializeToBytes(this);
		}
		
		public static void Serialize(Stream stream, PurchaseConsumablesRequest instance)
		{
			// Borrows a scratch buffer from the parser's shared stack, which is pushed back at the
			// end.
			var msField_ = pb.ProtocolParser.Stack.Pop();
			// A null or empty list writes no bytes at all, so the two cannot be told apart after a
			// round trip.
			if (instance.InventoryList != null)
			{
				foreach(var i in instance.InventoryList)
				{
					stream.WriteByte(10);
					// The buffer is cleared before each element so the length prefix counts only
					// that element's bytes.
					msField_.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField_, i);
					uint length = (uint)msField_.Length;
					pb.ProtocolParser.WriteUInt32(stream, length);
					msField_.WriteTo(stream);
				}
			}

			pb.ProtocolParser.Stack.Push(msField_);
		}
		
		public static byte[] SerializeToBytes(PurchaseConsumablesRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PurchaseConsumablesRequest instance)
		{
			// The body is serialized to an array first so its byte count can precede it as a
			// varint.
			byte[] protoBytes = PurchaseConsumablesRequest.SerializeToBytes(instance);
			pb.ProtocolParser.WriteUInt32(stream, (uint)protoBytes.Length);
			stream.Write(protoBytes, 0, protoBytes.Length);
		}
		#endregion
		
	}
	
}
#endregion
