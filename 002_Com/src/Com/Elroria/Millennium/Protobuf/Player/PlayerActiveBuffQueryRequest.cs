/*
 * Encodes and decodes a protobuf message that has no fields. Every reader walks the stream key by
 * key and skips whatever it finds, so the input never changes the returned instance, and the
 * writer emits nothing. The static Deserialize overloads differ only in where reading stops: at
 * the end of the stream, at a varint length prefix, or after a byte count the caller supplies. The
 * byte-array forms wrap the buffer in a MemoryStream and call the stream form. ToBytes and
 * SerializeLengthDelimited both go through SerializeToBytes, which calls Serialize.
 */
#region "Usings"

using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;

#endregion

namespace Com.Elroria.Millennium.Protobuf.Player
{
	[global::System.Serializable]
	public class PlayerActiveBuffQueryRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		

		public PlayerActiveBuffQueryRequest()
		{
		}
				
		/// <summary>
		/// Fills this object from the buffer and returns it typed as the interface; with no fields
		/// to set, the result is this same object unchanged.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject (byte[] buffer)
		{
			return Deserialize (buffer, this);
		}
				
		public static PlayerActiveBuffQueryRequest Deserialize(Stream stream)
		{
			PlayerActiveBuffQueryRequest instance = new PlayerActiveBuffQueryRequest();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PlayerActiveBuffQueryRequest DeserializeLengthDelimited(Stream stream)
		{
			PlayerActiveBuffQueryRequest instance = new PlayerActiveBuffQueryRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PlayerActiveBuffQueryRequest DeserializeLength(Stream stream, int length)
		{
			PlayerActiveBuffQueryRequest instance = new PlayerActiveBuffQueryRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PlayerActiveBuffQueryRequest Deserialize(byte[] buffer)
		{
			PlayerActiveBuffQueryRequest instance = new PlayerActiveBuffQueryRequest();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PlayerActiveBuffQueryRequest Deserialize(byte[] buffer, PlayerActiveBuffQueryRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PlayerActiveBuffQueryRequest Deserialize(Stream stream, PlayerActiveBuffQueryRequest instance)
		{	
			// Reading stops only when ReadByte reports end of stream, so the whole remaining
			// stream is taken as one message; use a length-bounded overload when more data
			// follows.
			while (true)
			{
				int key = stream.ReadByte();
				if (key == -1)
					break;
				
				// ReadKey takes the first key byte and reads any further key bytes itself. Field 0
				// is never valid in protobuf, so it means the stream is misaligned. SkipKey then
				// consumes the value according to the key's wire type.
				Key k = ProtocolParser.ReadKey((byte)key, stream);
				uint field = k.Field;
				if(field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, k);
			}
			return instance;
		}
			
		public static PlayerActiveBuffQueryRequest DeserializeLengthDelimited(Stream stream, PlayerActiveBuffQueryRequest instance)
		{
			// The varint prefix counts only the bytes after itself, so it is added to the position
			// reached after reading it: a prefix of 3 that ends at position 5 gives a limit of 8.
			// The stream must report Position.
			long limit = (long)ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int key = stream.ReadByte();
				if (key == -1)
					throw new System.IO.EndOfStreamException();
				
				Key k = ProtocolParser.ReadKey((byte)key, stream);
				uint field = k.Field;
				if(field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, k);
			}
			// A skipped value that ends beyond the limit leaves Position past it; this is reported
			// here instead of silently eating bytes of the next message.
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		
		public static PlayerActiveBuffQueryRequest DeserializeLength(Stream stream, int length, PlayerActiveBuffQueryRequest instance)
		{
			// This is the same bounded loop, but the caller supplies the byte count instead of it
			// being read from a prefix.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int key = stream.ReadByte();
				if (key == -1)
					throw new System.IO.EndOfStreamException();
				
				Key k = ProtocolParser.ReadKey((byte)key, stream);
				uint field = k.Field;
				if(field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, k);
			}
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		
		public byte[] ToBytes()
		{
			return SerializeToBytes (this);
		}
				
		public static void Serialize(Stream stream, PlayerActiveBuffQueryRequest instance)
		{
			// The pooled MemoryStream is taken and returned without being written to. The encoding
			// is zero bytes, so SerializeToBytes yields an empty array and
			// SerializeLengthDelimited writes only a single length byte of 0.
			MemoryStream msTemp = ProtocolParser.Stack.Pop();
			
			ProtocolParser.Stack.Push(msTemp);
		}

		public static byte[] SerializeToBytes(PlayerActiveBuffQueryRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PlayerActiveBuffQueryRequest instance)
		{
			// The body is encoded first so that its length is known for the varint prefix that
			// DeserializeLengthDelimited reads back.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
