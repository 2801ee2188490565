/*
 * Encodes and decodes a reply that holds an optional ErrorMessage as field 1 and a repeated list
 * of ActiveBuff entries as field 2, both carried as length-delimited nested messages. Each
 * Deserialize variant first makes sure BuffList is non-null. It then dispatches on the raw key
 * byte, hands nested bodies to the ErrorMessage and ActiveBuff readers, and skips unknown fields;
 * the variants differ only in where reading stops. Serialize encodes each present nested message
 * into a scratch MemoryStream taken from ProtocolParser.Stack and pushed back at the end, so it
 * can write the body's length before its bytes.
 */
#region "Usings"

using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;

#endregion

namespace Com.Elroria.Millennium.Protobuf.Player
{
	[global::System.Serializable]
	public class PlayerActiveBuffQueryResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// This is optional: it stays null when field 1 is absent and is not written when null.
		/// </summary>
		public ErrorMessage Error;

		/// <summary>
		/// Holds repeated field 2 in wire order. After any Deserialize call it is non-null, so a
		/// reply with no buffs yields an empty list rather than null.
		/// </summary>
		public global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.ActiveBuff> BuffList;

		public PlayerActiveBuffQueryResponse()
		{
		}
				
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject (byte[] buffer)
		{
			return Deserialize (buffer, this);
		}
				
		public static PlayerActiveBuffQueryResponse Deserialize(Stream stream)
		{
			PlayerActiveBuffQueryResponse instance = new PlayerActiveBuffQueryResponse();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PlayerActiveBuffQueryResponse DeserializeLengthDelimited(Stream stream)
		{
			PlayerActiveBuffQueryResponse instance = new PlayerActiveBuffQueryResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PlayerActiveBuffQueryResponse DeserializeLength(Stream stream, int length)
		{
			PlayerActiveBuffQueryResponse instance = new PlayerActiveBuffQueryResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PlayerActiveBuffQueryResponse Deserialize(byte[] buffer)
		{
			PlayerActiveBuffQueryResponse instance = new PlayerActiveBuffQueryResponse();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PlayerActiveBuffQueryResponse Deserialize(byte[] buffer, PlayerActiveBuffQueryResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PlayerActiveBuffQueryResponse Deserialize(Stream stream, PlayerActiveBuffQueryResponse instance)
		{	
			// The list is created only when it is missing, so reading into a reused instance
			// appends to the buffs already there instead of replacing them.
			if(instance.BuffList == null)
				instance.BuffList = new global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.ActiveBuff>();
			while (true)
			{
				int key = stream.ReadByte();
				if (key == -1)
					break;
				
				// Key 10 is field 1 and key 18 is field 2, computed as (field << 3) | 2, where
				// wire type 2 means length-delimited. Matching a single byte works because field
				// numbers below 16 fit in one key byte.
				switch (key)
				{
					case 10:
						// If field 1 appears again, it is read into the existing ErrorMessage
						// object instead of a new one.
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						// Each occurrence of field 2 adds one element, so n encoded buffs become n
						// list entries in the same order.
						instance.BuffList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.ActiveBuff.DeserializeLengthDelimited(stream));
						continue;
					default:
						// Any other key, including the multi-byte keys of higher field numbers, is
						// decoded in full and its value skipped, so fields this class does not
						// declare are tolerated.
						Key k = ProtocolParser.ReadKey((byte)key, stream);
						uint field = k.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, k);
						continue;
				}
			}
			return instance;
		}
			
		public static PlayerActiveBuffQueryResponse DeserializeLengthDelimited(Stream stream, PlayerActiveBuffQueryResponse instance)
		{
			if(instance.BuffList == null)
				instance.BuffList = new global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.ActiveBuff>();
			// The prefix counts the bytes after itself, so it is added to the position reached
			// after reading it: a prefix of 20 ending at position 3 gives a limit of 23.
			long limit = (long)ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int key = stream.ReadByte();
				if (key == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (key)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.BuffList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.ActiveBuff.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key k = ProtocolParser.ReadKey((byte)key, stream);
						uint field = k.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, k);
						continue;
				}
			}
			// A nested message that ends beyond the limit leaves Position past it; this is
			// reported here instead of letting the read run into the following data.
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		
		public static PlayerActiveBuffQueryResponse DeserializeLength(Stream stream, int length, PlayerActiveBuffQueryResponse instance)
		{
			if(instance.BuffList == null)
				instance.BuffList = new global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.ActiveBuff>();
			// Here the caller supplies the byte count; no prefix is read from the stream.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int key = stream.ReadByte();
				if (key == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (key)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.BuffList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.ActiveBuff.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key k = ProtocolParser.ReadKey((byte)key, stream);
						uint field = k.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, k);
						continue;
				}
			}
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		
		public byte[] ToBytes()
		{
			return SerializeToBytes (this);
		}
				
		public static void Serialize(Stream stream, PlayerActiveBuffQueryResponse instance)
		{
			// This scratch buffer is reused for every nested message written below and is pushed
			// back onto the shared stack at the end.
			MemoryStream msTemp = ProtocolParser.Stack.Pop();
			if(instance.Error != null)
			{	
				stream.WriteByte(10);
				// Truncating to zero drops the previous nested body, so the length counts only
				// this message's bytes. The length has to precede the body, which is why the body
				// is encoded into the scratch buffer first. For example, a 7-byte error body is
				// written as 10, then 7, then the 7 bytes.
				msTemp.SetLength(0);
				ErrorMessage.Serialize(msTemp, instance.Error);
				uint Size = (uint)msTemp.Length;
				ProtocolParser.WriteUInt32(stream, Size);
				msTemp.WriteTo(stream);
			}
			if(instance.BuffList != null)
			{
				// Each element is written as its own field-2 record with key 18; a null or empty
				// list writes nothing for this field.
				foreach(global::Com.Elroria.Millennium.Protobuf.Commons.ActiveBuff instanceBuffList in instance.BuffList)
				{	
					stream.WriteByte(18);
					msTemp.SetLength(0);
					global::Com.Elroria.Millennium.Protobuf.Commons.ActiveBuff.Serialize(msTemp, instanceBuffList);
					uint Size = (uint)msTemp.Length;
					ProtocolParser.WriteUInt32(stream, Size);
					msTemp.WriteTo(stream);
				}
			}
			ProtocolParser.Stack.Push(msTemp);
		}

		public static byte[] SerializeToBytes(PlayerActiveBuffQueryResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PlayerActiveBuffQueryResponse instance)
		{
			// The reply is fully encoded first so its byte length can be written as the varint
			// prefix that DeserializeLengthDelimited reads.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
