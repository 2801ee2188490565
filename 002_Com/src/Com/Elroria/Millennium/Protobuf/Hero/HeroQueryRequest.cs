/*
 * Models a protobuf message with no fields of its own. Every deserializer reads keys only in order
 * to skip them, and Serialize writes no bytes. The byte-array and stream entry points all lead
 * into one of three loops: read to end of stream, read a varint length prefix and then that many
 * bytes, or read a caller-given number of bytes. Each loop rejects a key whose field number is 0.
 * Because the body is empty, SerializeLengthDelimited writes only a single 0x00 length byte.
 */
using SilentOrbit.ProtocolBuffers;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Hero
{
	[System.Serializable]
	public class HeroQueryRequest : IProtoBuf
	{
		
		public HeroQueryRequest()
		{
		}
		/// <summary>
		/// Fills this same instance from the buffer and returns it, so the IProtoBuf interface can
		/// decode without knowing the concrete type.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return HeroQueryRequest.Deserialize(buffer, this);
		}
		public static HeroQueryRequest Deserialize(Stream stream)
		{
			HeroQueryRequest instance = new HeroQueryRequest();
			HeroQueryRequest.Deserialize(stream, instance);
			return instance;
		}
		
		
		public static HeroQueryRequest DeserializeLengthDelimited(Stream stream)
		{
			HeroQueryRequest heroQueryRequest = new HeroQueryRequest();
			HeroQueryRequest.DeserializeLengthDelimited(stream, heroQueryRequest);
			return heroQueryRequest;
		}
		
		
		public static HeroQueryRequest DeserializeLength(Stream stream, int length)
		{
			HeroQueryRequest heroQueryRequest = new HeroQueryRequest();
			HeroQueryRequest.DeserializeLength(stream, length, heroQueryRequest);
			return heroQueryRequest;
		}
		
		public static HeroQueryRequest Deserialize(byte[] buffer)
		{
			HeroQueryRequest heroQueryRequest = new HeroQueryRequest();
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				HeroQueryRequest.Deserialize(memoryStream, heroQueryRequest);
			}
			return heroQueryRequest;
		}
		public static HeroQueryRequest Deserialize(byte[] buffer, HeroQueryRequest instance)
		{
			
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				
				HeroQueryRequest.Deserialize(memoryStream, instance);
			}
			return instance;
		}
		/// <summary>
		/// Loops until ReadByte returns -1. Every field with a non-zero number is skipped by
		/// SkipKey according to its wire type, so bytes from a sender that knows more fields still
		/// parse.
		/// </summary>
		public static HeroQueryRequest Deserialize(Stream stream, HeroQueryRequest instance)
		{
			for (;;)
			{
				
				int num = stream.ReadByte();
				if (num != -1)
				{
					// ReadKey starts from the byte already consumed, reads any further varint
					// bytes of the key, and splits it into field number and wire type.
					Key key = ProtocolParser.ReadKey((byte)num, stream);
					uint field = key.Field;
					if (field != 0U)
					{
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				break;
			}
			return instance;
		}
		
		public static HeroQueryRequest DeserializeLengthDelimited(Stream stream, HeroQueryRequest instance)
		{
			// The varint length prefix is added to the position just after it to give the end
			// offset. Example: a prefix byte 0x03 at offset 10 leaves Position at 11, so reading
			// must stop at 14.
			long num = (long)((ulong)ProtocolParser.ReadUInt32(stream));
			num += stream.Position;
			for (;;)
			{
				// Reaching the end offset exactly finishes the message. Being past it means a
				// skipped field ran over the declared length, which throws. If the stream ends
				// before the end offset, EndOfStreamException is thrown instead.
				if (stream.Position >= num)
				{
					if (stream.Position == num)
					{
						break;
					}
					throw new ProtocolBufferException("Read past max limit");
				}
				else
				{
					int num2 = stream.ReadByte();
					if (num2 == -1)
					{
						throw new EndOfStreamException();
					}
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field = key.Field;
					if (field != 0U)
					{
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
			}
			return instance;
		}
		
		public static HeroQueryRequest DeserializeLength(Stream stream, int length, HeroQueryRequest instance)
		{
			// Same loop as above, but the caller supplies the byte count. The stream's Position
			// must be readable here.
			long num = stream.Position + (long)length;
			for (;;)
			{
				if (stream.Position >= num)
				{
					if (stream.Position == num)
					{
						break;
					}
					throw new ProtocolBufferException("Read past max limit");
				}
				else
				{
					int num2 = stream.ReadByte();
					if (num2 == -1)
					{
						throw new EndOfStreamException();
					}
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field = key.Field;
					if (field != 0U)
					{
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
			}
			return instance;
		}
		public byte[] ToBytes()
		{
			return HeroQueryRequest.SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, HeroQueryRequest instance)
		{
			MemoryStream memoryStream = ProtocolParser.Stack.Pop();
			ProtocolParser.Stack.Push(memoryStream);
		}
		/// <summary>
		/// Serialize writes nothing, so this returns an empty array.
		/// </summary>
		public static byte[] SerializeToBytes(HeroQueryRequest instance)
		{
			byte[] result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				HeroQueryRequest.Serialize(memoryStream, instance);
				result = memoryStream.ToArray();
			}
			return result;
		}
		/// <summary>
		/// Writes the body's byte count as a varint prefix, then the body, which is the framing
		/// that DeserializeLengthDelimited expects.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, HeroQueryRequest instance)
		{
			byte[] array = HeroQueryRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)array.Length);
			stream.Write(array, 0, array.Length);
		}
	}
}
