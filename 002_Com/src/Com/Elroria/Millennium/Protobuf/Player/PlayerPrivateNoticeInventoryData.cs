/*
 * Reads and writes an inventory message with one repeated field: a list of Quantity messages, each
 * carried under key 10 as a length-delimited entry. PlayerPrivateNoticeData reads and writes it as
 * that type's field 2. Three deserialize loops differ only in where they stop, and deserializing
 * into an existing instance appends to its list instead of replacing it. Serialize measures each
 * Quantity in a scratch MemoryStream popped from ProtocolParser.Stack so it can write the length
 * before the body.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Player
{
	[global::System.Serializable]
	public class PlayerPrivateNoticeInventoryData : IProtoBuf
	{
		/// <summary>
		/// Stays null until a Deserialize call creates it. Serialize treats null and empty alike
		/// and writes nothing, giving a zero-length message.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> InventoryList = null;

		public PlayerPrivateNoticeInventoryData()
		{
		}

		/// <summary>
		/// Deserializes into this instance, appending to any entries already in InventoryList.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
		    return Deserialize(buffer, this);
		}

		/// <summary>
		/// Reads until end of stream, so any bytes after the message would be taken as more fields.
		/// </summary>
		public static PlayerPrivateNoticeInventoryData Deserialize(Stream stream)
		{
		    var instance = new PlayerPrivateNoticeInventoryData();
			Deserialize(stream, instance);
	        return instance;
		}

		/// <summary>
		/// Expects a varint byte count before the body; PlayerPrivateNoticeData uses this call for
		/// its field 2 when no inventory exists yet.
		/// </summary>
		public static PlayerPrivateNoticeInventoryData DeserializeLengthDelimited(Stream stream)
		{
		    var instance = new PlayerPrivateNoticeInventoryData();
			DeserializeLengthDelimited(stream, instance);
	        return instance;
		}

		public static PlayerPrivateNoticeInventoryData DeserializeLength(Stream stream, int length)
		{
			var instance = new PlayerPrivateNoticeInventoryData();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PlayerPrivateNoticeInventoryData Deserialize(byte[] buffer)
		{
		    var instance = new PlayerPrivateNoticeInventoryData();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
	        return instance;
		}

		public static PlayerPrivateNoticeInventoryData Deserialize(byte[] buffer, PlayerPrivateNoticeInventoryData instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PlayerPrivateNoticeInventoryData Deserialize(Stream stream, PlayerPrivateNoticeInventoryData instance)
		{
			// Ensures the list exists even when no entry is read.
			if(instance.InventoryList == null)
				instance.InventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			while (true)
			{
				// -1 marks the end of the stream and is the only way this loop ends.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
	            	break;
	            
	            switch (keyByte)
	            {
		            
		            // Key 10 is field 1 with wire type 2. Each occurrence adds one Quantity, so
		            // the order on the wire is kept.
		            case 10:
		                instance.InventoryList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
		                continue;

		            default:
		                // Any other key, including field 1 with a wire type other than
		                // length-delimited, is decoded here and then skipped.
		                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
		                uint field = key.Field;
		                // Field 0 is not a valid protobuf field number, so a key that decodes to
		                // it means the read is out of step with the stream.
		                if(field == 0)
		                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
		                
		                ProtocolParser.SkipKey(stream, key);
		                continue;
						
		        }
			}
			
			return instance;
				
		}
	
		public static PlayerPrivateNoticeInventoryData DeserializeLengthDelimited(Stream stream, PlayerPrivateNoticeInventoryData instance)
		{
			if(instance.InventoryList == null)
				instance.InventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// For example, a prefix of 0 sets limit to the current position, the loop body never
			// runs, and the instance keeps only its existing list.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
				   	throw new System.IO.EndOfStreamException();

	            switch (keyByte)
	            {
		            
		            case 10:
		                instance.InventoryList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
		                continue;

		            default:
		                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
		                uint field = key.Field;
		                if(field == 0)
		                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
		                
		                ProtocolParser.SkipKey(stream, key);
		                continue;
						
		        }
			}
			// Catches a Quantity read that consumed bytes past this message's end.
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
				
			return instance;
				
		}
	
		public static PlayerPrivateNoticeInventoryData DeserializeLength(Stream stream, int length, PlayerPrivateNoticeInventoryData instance)
		{
			if(instance.InventoryList == null)
				instance.InventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// The caller supplies the length, and a length of 0 reads nothing.
			var limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
				   	throw new System.IO.EndOfStreamException();

	            switch (keyByte)
	            {
		            
		            case 10:
		                instance.InventoryList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
		                continue;

		            default:
		                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
		                uint field = key.Field;
		                if(field == 0)
		                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
		                
		                ProtocolParser.SkipKey(stream, key);
		                continue;
						
		        }
			}
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
				
			return instance;
				
		}
	
		public byte[] ToBytes()
		{
			 return SerializeToBytes(this);		
		}
		
		
		public static void Serialize(Stream stream, PlayerPrivateNoticeInventoryData instance)
		{
			// Borrowed scratch buffer, returned on the last line so later Serialize calls can
			// reuse it.
			var msField = ProtocolParser.Stack.Pop();
			if(instance.InventoryList != null)
			    foreach (var element in instance.InventoryList)
			    {
			        stream.WriteByte((byte)10);
			        // Cleared for each element so its Length is the size of this Quantity alone.
			        // For example, a 5-byte Quantity is written as key 10, varint 5, then the 5
			        // bytes.
			        msField.SetLength(0);
			        Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, element);
			        var bytesForField = (uint)msField.Length;
			        ProtocolParser.WriteUInt32(stream, bytesForField);
			        msField.WriteTo(stream);
			    }
	
			ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(PlayerPrivateNoticeInventoryData instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Builds the whole body first to know its length, then writes the varint length and the
		/// body in the form DeserializeLengthDelimited reads.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PlayerPrivateNoticeInventoryData instance)
		{
	        var bytes = SerializeToBytes(instance);
	        ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
	        stream.Write(bytes, 0, bytes.Length);
		}
		
	}


}
