/*
 * Carries one required text field, Password, as protobuf field 1, whose tag byte 10 is field 1
 * shifted left three bits plus wire type 2. Each Deserialize overload funnels into one of three
 * loops that differ only in where they stop: at end of stream, after a varint length prefix read
 * first, or after a length the caller gives. Fields other than Password are read with
 * ProtocolParser.ReadKey and passed over with SkipKey. Encoding runs the other way: Serialize
 * writes tag and string, SerializeToBytes buffers that in memory, and SerializeLengthDelimited
 * puts the buffer's size in front.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Text;

namespace Com.Elroria.Millennium.Protobuf.Account
{
	[Serializable]
	public class ChatRegistrationCheckRequest : IProtoBuf
	{
		public string Password;
		
		public ChatRegistrationCheckRequest()
		{
		}
		/// <summary>
		/// Decodes into this existing object rather than a new one, so a buffer without field 1
		/// leaves the current Password as it was.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return(ChatRegistrationCheckRequest.Deserialize(buffer,this));
		}
		
		public static ChatRegistrationCheckRequest Deserialize(Stream stream){
			ChatRegistrationCheckRequest instance = new ChatRegistrationCheckRequest();
			ChatRegistrationCheckRequest.Deserialize(stream, instance);
			return instance;
		}


		public static ChatRegistrationCheckRequest DeserializeLengthDelimited(Stream stream)
		{
			ChatRegistrationCheckRequest instance = new ChatRegistrationCheckRequest();
			ChatRegistrationCheckRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static ChatRegistrationCheckRequest DeserializeLength(Stream stream, int length)
		{
			ChatRegistrationCheckRequest instance = new ChatRegistrationCheckRequest();
			ChatRegistrationCheckRequest.DeserializeLength(stream, length, instance);
			return instance;
		}			
		
		public static ChatRegistrationCheckRequest Deserialize(byte[] buffer){
			ChatRegistrationCheckRequest instance = new ChatRegistrationCheckRequest();
			using (var ms = new MemoryStream(buffer))
				ChatRegistrationCheckRequest.Deserialize(ms, instance);
			return instance;
		}

		public static ChatRegistrationCheckRequest Deserialize(byte[] buffer, ChatRegistrationCheckRequest instance)
		{
			using(var ms = new MemoryStream(buffer))
				ChatRegistrationCheckRequest.Deserialize(ms, instance);
			return instance;
		}						

		/// <summary>
		/// Reads until ReadByte returns -1, so the stream must hold exactly this message; a second
		/// Password field overwrites the first.
		/// </summary>
		public static ChatRegistrationCheckRequest Deserialize(Stream stream, ChatRegistrationCheckRequest instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				if (keyByte == 10) {
					instance.Password = ProtocolParser.ReadString(stream);
					continue;
				}
				
				
				// Any other byte begins a key that may span several varint bytes; ReadKey
				// completes it so SkipKey can step over that field's value according to its wire
				// type.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}

			return instance;
		}	

		public static ChatRegistrationCheckRequest DeserializeLengthDelimited(Stream stream, ChatRegistrationCheckRequest instance)
		{
			// The prefix counts bytes after itself, so adding Position makes an absolute end mark:
			// prefix 5 read when Position is 1 gives 6.
			long length = ProtocolParser.ReadUInt32(stream);
			length += stream.Position;

			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				if (keyByte == 10) {
					instance.Password = ProtocolParser.ReadString(stream);
					continue;
				}
				
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}

			// A field whose value runs past the end mark leaves Position beyond it, and that is
			// rejected here.
			if(stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");

			return instance;
		}

		public static ChatRegistrationCheckRequest DeserializeLength(Stream stream, int length, ChatRegistrationCheckRequest instance)
		{
			long limit = stream.Position + length;
			
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				if (keyByte == 10) {
					instance.Password = ProtocolParser.ReadString(stream);
					continue;
				}
				
				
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
			return ChatRegistrationCheckRequest.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, ChatRegistrationCheckRequest instance)
		{
			var msField = ProtocolParser.Stack.Pop();

			// Null is refused because the field is required; an empty string still encodes, as the
			// tag and a zero length.
			if(instance.Password == null)
				throw new ProtocolBufferException("Password is required by the proto specification.");
			
			stream.WriteByte(10);
			ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Password));
			
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(ChatRegistrationCheckRequest instance)
		{
			using(var ms = new MemoryStream())
			{
				ChatRegistrationCheckRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

			public static void SerializeLengthDelimited(Stream stream, ChatRegistrationCheckRequest instance)
		{
			// Buffering first is what yields the length: for Password "ab" the body is 10, 2, 'a',
			// 'b', so 4 is written before those four bytes.
			byte[] buffer = ChatRegistrationCheckRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
}
