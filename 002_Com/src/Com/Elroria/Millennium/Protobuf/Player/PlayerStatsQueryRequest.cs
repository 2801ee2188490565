/*
 * Handles a request message that carries no fields of its own: every reader accepts and discards
 * whatever fields arrive, and every writer produces an empty message. The Deserialize,
 * DeserializeLengthDelimited and DeserializeLength readers differ only in where they stop. The
 * remaining overloads create an instance or wrap a byte array before calling them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Player
{
	[global::System.Serializable]
	public class PlayerStatsQueryRequest : IProtoBuf
	{
        public PlayerStatsQueryRequest() 
        {
        }
		
		public IProtoBuf ToObject(byte[] buffer) 
		{
			return Deserialize(buffer, this);
		}
		
		public static PlayerStatsQueryRequest Deserialize(Stream stream)
		{
			PlayerStatsQueryRequest instance = new PlayerStatsQueryRequest();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PlayerStatsQueryRequest DeserializeLengthDelimited(Stream stream)
		{
			PlayerStatsQueryRequest instance = new PlayerStatsQueryRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PlayerStatsQueryRequest DeserializeLength(Stream stream, int length)
		{
			PlayerStatsQueryRequest instance = new PlayerStatsQueryRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PlayerStatsQueryRequest Deserialize(byte[] buffer)
		{
			PlayerStatsQueryRequest instance = new PlayerStatsQueryRequest();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PlayerStatsQueryRequest Deserialize(byte[] buffer, PlayerStatsQueryRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Consumes the stream to its end, checking and skipping every field, and returns the
		/// instance untouched.
		/// </summary>
		public static PlayerStatsQueryRequest Deserialize(Stream stream, PlayerStatsQueryRequest instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                    
                // Each key is decoded in full, since it may span several bytes, and SkipKey jumps
                // over its value according to its wire type. A key with field number 0 means the
                // data is corrupt or misaligned.
                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            
            return instance;
        }
				
		public static PlayerStatsQueryRequest DeserializeLengthDelimited(Stream stream, PlayerStatsQueryRequest instance)
		{
			// The limit is the position after the varint prefix plus the prefix's value. A prefix
			// of 0 ends the loop immediately.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                    
                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
			}

			return instance;
		}


		public static PlayerStatsQueryRequest DeserializeLength(Stream stream, int length, PlayerStatsQueryRequest instance)
		{
			// With no prefix to read, the limit is the current position plus the given length.
			// Overrunning it throws instead of returning.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                    
                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
			}

			return instance;
		}
	
		
		public byte[] ToBytes()
		{
			return PlayerStatsQueryRequest.SerializeToBytes(this);
		}
		
		/// <summary>
		/// There are no fields to write, so nothing reaches the stream. The pooled buffer is taken
		/// and returned straight away.
		/// </summary>
		public static void Serialize(Stream stream, PlayerStatsQueryRequest instance)
		{
			var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
		}
		
        public static byte[] SerializeToBytes(PlayerStatsQueryRequest instance)
		{
			// Yields an empty array, which is the valid encoding of a message with no fields.
			using (var ms = new MemoryStream())
			{
				PlayerStatsQueryRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
        public static void SerializeLengthDelimited(Stream stream, PlayerStatsQueryRequest instance)
		{
			// Writes a single zero byte, which is the varint length of the empty message.
			byte[] buffer = PlayerStatsQueryRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
