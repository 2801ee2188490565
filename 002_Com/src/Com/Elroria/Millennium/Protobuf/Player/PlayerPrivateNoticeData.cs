/*
 * Reads and writes a player notice record in the protocol buffers wire format: a repeated list of
 * Stat messages, an optional nested inventory message, a varint rank id and two strings. Three
 * deserialize loops share the same field switch and differ only in where they stop: at end of
 * stream, at a varint length prefix, or at a length the caller gives. Deserializing into an
 * existing instance merges: Stat entries are appended, the inventory is merged in place, and the
 * rank id and strings take the last value seen. Serialization borrows a scratch MemoryStream from
 * ProtocolParser.Stack to measure each nested message before writing its length.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Player
{
	[global::System.Serializable]
	public class PlayerPrivateNoticeData : IProtoBuf
	{
		/// <summary>
		/// Field 1. It is never null after any Deserialize call, and Serialize also accepts null,
		/// writing no entries.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList = null;
		public PlayerPrivateNoticeInventoryData Inventory = null;
		/// <summary>
		/// Field 3, sent as a varint of the value widened to ulong and narrowed back to int on
		/// read.
		/// </summary>
		public int PlayerAllianceRankWodId = (int)0;
		public string PlayerName = null;
		public string PlayerEmail = null;

		public PlayerPrivateNoticeData()
		{
		}

		/// <summary>
		/// Fills this same instance from the buffer and returns it, so existing Stat entries stay
		/// and new ones are appended.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
		    return Deserialize(buffer, this);
		}

		/// <summary>
		/// Reads fields until ReadByte returns -1, so the stream must hold exactly one message with
		/// nothing after it.
		/// </summary>
		public static PlayerPrivateNoticeData Deserialize(Stream stream)
		{
		    var instance = new PlayerPrivateNoticeData();
			Deserialize(stream, instance);
	        return instance;
		}

		public static PlayerPrivateNoticeData DeserializeLengthDelimited(Stream stream)
		{
		    var instance = new PlayerPrivateNoticeData();
			DeserializeLengthDelimited(stream, instance);
	        return instance;
		}

		/// <summary>
		/// Reads exactly length bytes of fields, for callers that already know the message size and
		/// have no prefix to read.
		/// </summary>
		public static PlayerPrivateNoticeData DeserializeLength(Stream stream, int length)
		{
			var instance = new PlayerPrivateNoticeData();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PlayerPrivateNoticeData Deserialize(byte[] buffer)
		{
		    var instance = new PlayerPrivateNoticeData();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
	        return instance;
		}

		public static PlayerPrivateNoticeData Deserialize(byte[] buffer, PlayerPrivateNoticeData instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PlayerPrivateNoticeData Deserialize(Stream stream, PlayerPrivateNoticeData instance)
		{
			// Created up front so the field 1 case can append without a null check; an empty
			// message still yields an empty list, not null.
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
	            	break;
	            
	            // Each case matches a whole single-byte key, (field << 3) | wire type: 10, 18, 34
	            // and 42 are fields 1, 2, 4 and 5 as length-delimited, and 24 is field 3 as a
	            // varint. A known field that arrives with another wire type gives a different byte
	            // and falls to default, where it is skipped.
	            switch (keyByte)
	            {
		            
		            case 10:
		                instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
		                continue;
		            case 18:
		                // A repeated field 2 is merged into the inventory already read, so its
		                // InventoryList keeps growing rather than being replaced.
		                if(instance.Inventory == null)
		                    instance.Inventory = PlayerPrivateNoticeInventoryData.DeserializeLengthDelimited(stream);
		                else
		                    PlayerPrivateNoticeInventoryData.DeserializeLengthDelimited(stream, instance.Inventory);
		                continue;
		            case 24:
		                // Under default unchecked arithmetic, a negative id written as a
		                // sign-extended 64-bit varint, for example -1 as 0xFFFFFFFFFFFFFFFF, comes
		                // back as -1 through the int cast.
		                instance.PlayerAllianceRankWodId = (int)ProtocolParser.ReadUInt64(stream);
		                continue;
		            case 34:
		                instance.PlayerName = ProtocolParser.ReadString(stream);
		                continue;
		            case 42:
		                instance.PlayerEmail = ProtocolParser.ReadString(stream);
		                continue;

		            default:
		                // ReadKey decodes the rest of a multi-byte varint key, as used for field
		                // numbers above 15.
		                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
		                uint field = key.Field;
		                if(field == 0)
		                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
		                
		                // Unknown fields are skipped and not kept, so a later Serialize drops
		                // them.
		                ProtocolParser.SkipKey(stream, key);
		                continue;
						
		        }
			}
			
			return instance;
				
		}
	
		public static PlayerPrivateNoticeData DeserializeLengthDelimited(Stream stream, PlayerPrivateNoticeData instance)
		{
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			// The varint prefix is the byte count of the body, and adding the position after it
			// gives the absolute end. For example, a prefix of 12 that leaves the stream at 6
			// gives a limit of 18.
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
		                instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
		                continue;
		            case 18:
		                if(instance.Inventory == null)
		                    instance.Inventory = PlayerPrivateNoticeInventoryData.DeserializeLengthDelimited(stream);
		                else
		                    PlayerPrivateNoticeInventoryData.DeserializeLengthDelimited(stream, instance.Inventory);
		                continue;
		            case 24:
		                instance.PlayerAllianceRankWodId = (int)ProtocolParser.ReadUInt64(stream);
		                continue;
		            case 34:
		                instance.PlayerName = ProtocolParser.ReadString(stream);
		                continue;
		            case 42:
		                instance.PlayerEmail = ProtocolParser.ReadString(stream);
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
			// The loop stops only once Position reaches or passes limit, so this catches a nested
			// read that ran past the end of this message.
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
				
			return instance;
				
		}
	
		public static PlayerPrivateNoticeData DeserializeLength(Stream stream, int length, PlayerPrivateNoticeData instance)
		{
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			// Unlike the delimited variant, no prefix is read; the body starts at the current
			// position.
			var limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
				   	throw new System.IO.EndOfStreamException();

	            switch (keyByte)
	            {
		            
		            case 10:
		                instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
		                continue;
		            case 18:
		                if(instance.Inventory == null)
		                    instance.Inventory = PlayerPrivateNoticeInventoryData.DeserializeLengthDelimited(stream);
		                else
		                    PlayerPrivateNoticeInventoryData.DeserializeLengthDelimited(stream, instance.Inventory);
		                continue;
		            case 24:
		                instance.PlayerAllianceRankWodId = (int)ProtocolParser.ReadUInt64(stream);
		                continue;
		            case 34:
		                instance.PlayerName = ProtocolParser.ReadString(stream);
		                continue;
		            case 42:
		                instance.PlayerEmail = ProtocolParser.ReadString(stream);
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
		
		
		public static void Serialize(Stream stream, PlayerPrivateNoticeData instance)
		{
			// One scratch buffer serves every nested field in this call and goes back on the stack
			// at the end. The nested PlayerPrivateNoticeInventoryData.Serialize pops its own
			// buffer, so it does not overwrite this one.
			var msField = ProtocolParser.Stack.Pop();
			if(instance.StatList != null)
			    foreach (var element in instance.StatList)
			    {
			        stream.WriteByte((byte)10);
			        // Reset before each element so the measured length covers only this Stat, not
			        // earlier ones.
			        msField.SetLength(0);
			        Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, element);
			        var bytesForField = (uint)msField.Length;
			        // The length must precede the body, which is why each element is written first
			        // to the scratch buffer rather than straight to the stream.
			        ProtocolParser.WriteUInt32(stream, bytesForField);
			        msField.WriteTo(stream);
			    }
	
			if(instance.Inventory != null)
			{
			    stream.WriteByte((byte)18);
			    msField.SetLength(0);
			    PlayerPrivateNoticeInventoryData.Serialize(msField, instance.Inventory);
			    var bytesForField = (uint)msField.Length;
			    ProtocolParser.WriteUInt32(stream, bytesForField);
			    msField.WriteTo(stream);
			}
	
			// Written unconditionally, so a zero id still costs two bytes, key 24 and varint 0,
			// while the other fields are omitted when null.
			stream.WriteByte((byte)24);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerAllianceRankWodId);
	
			if(instance.PlayerName != null)
			{
				stream.WriteByte((byte)34);
				// Key 34 declares wire type 2, so the UTF-8 bytes go out behind a length prefix.
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.PlayerName));
			}
	
			if(instance.PlayerEmail != null)
			{
				stream.WriteByte((byte)42);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.PlayerEmail));
			}
	
			// Returns the buffer so later Serialize calls can reuse it.
			ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(PlayerPrivateNoticeData instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Serializes to a whole array first to learn its length, then writes the varint length and
		/// the bytes; this is the form DeserializeLengthDelimited reads.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PlayerPrivateNoticeData instance)
		{
	        var bytes = SerializeToBytes(instance);
	        ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
	        stream.Write(bytes, 0, bytes.Length);
		}
		
	}


}
