/*
 * Models a message with no fields: decoding only walks and skips whatever fields arrive, and
 * encoding writes nothing. The Deserialize overloads differ only in where reading stops, whether
 * at end of stream, after a varint length prefix or after a caller-given length, and all feed the
 * static loops below. SerializeToBytes therefore returns an empty array, and
 * SerializeLengthDelimited writes only a zero length prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Account
{
	[Serializable]
	public class ChatRegistrationCheckResponse : IProtoBuf
	{
		
		public ChatRegistrationCheckResponse()
		{
		}
		/// <summary>
		/// Returns this same object after consuming the buffer; nothing on it changes because no
		/// field is stored.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return(ChatRegistrationCheckResponse.Deserialize(buffer,this));
		}
		
		public static ChatRegistrationCheckResponse Deserialize(Stream stream){
			ChatRegistrationCheckResponse instance = new ChatRegistrationCheckResponse();
			ChatRegistrationCheckResponse.Deserialize(stream, instance);
			return instance;
		}


		public static ChatRegistrationCheckResponse DeserializeLengthDelimited(Stream stream)
		{
			ChatRegistrationCheckResponse instance = new ChatRegistrationCheckResponse();
			ChatRegistrationCheckResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static ChatRegistrationCheckResponse DeserializeLength(Stream stream, int length)
		{
			ChatRegistrationCheckResponse instance = new ChatRegistrationCheckResponse();
			ChatRegistrationCheckResponse.DeserializeLength(stream, length, instance);
			return instance;
		}			
		
		public static ChatRegistrationCheckResponse Deserialize(byte[] buffer){
			ChatRegistrationCheckResponse instance = new ChatRegistrationCheckResponse();
			using (var ms = new MemoryStream(buffer))
				ChatRegistrationCheckResponse.Deserialize(ms, instance);
			return instance;
		}

		public static ChatRegistrationCheckResponse Deserialize(byte[] buffer, ChatRegistrationCheckResponse instance)
		{
			using(var ms = new MemoryStream(buffer))
				ChatRegistrationCheckResponse.Deserialize(ms, instance);
			return instance;
		}						

		public static ChatRegistrationCheckResponse Deserialize(Stream stream, ChatRegistrationCheckResponse instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				
				// With no known fields every byte starts a key; ReadKey completes multi-byte keys
				// and SkipKey then passes over the value by its wire type, so input carrying
				// fields still parses.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}

			return instance;
		}	

		public static ChatRegistrationCheckResponse DeserializeLengthDelimited(Stream stream, ChatRegistrationCheckResponse instance)
		{
			// The varint length plus the current Position gives an absolute end mark, so the
			// stream has to support Position.
			long length = ProtocolParser.ReadUInt32(stream);
			length += stream.Position;

			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}

			// A skipped field that runs past the end mark leaves Position beyond it and is
			// rejected.
			if(stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");

			return instance;
		}

		public static ChatRegistrationCheckResponse DeserializeLength(Stream stream, int length, ChatRegistrationCheckResponse instance)
		{
			// Same loop as the length-delimited form, but the byte count comes from the caller and
			// no prefix is read.
			long limit = stream.Position + length;
			
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}

			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");

			return instance;
		}

		public byte[] ToBytes()
		{
			return ChatRegistrationCheckResponse.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, ChatRegistrationCheckResponse instance)
		{
			var msField = ProtocolParser.Stack.Pop();

			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(ChatRegistrationCheckResponse instance)
		{
			using(var ms = new MemoryStream())
			{
				ChatRegistrationCheckResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

			public static void SerializeLengthDelimited(Stream stream, ChatRegistrationCheckResponse instance)
		{
			// Nothing is serialized, so the buffer is empty and the output is the single length
			// byte 0.
			byte[] buffer = ChatRegistrationCheckResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
}
