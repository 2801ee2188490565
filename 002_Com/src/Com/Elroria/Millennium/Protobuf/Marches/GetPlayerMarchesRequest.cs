/*
 * Reads and writes a protocol buffer message that has no fields of its own. Every deserializer
 * reads keys only to skip them, so any fields in the input are discarded and the instance comes
 * back unchanged, while a key with field number 0 throws. The three stopping rules match the other
 * message types: end of stream, a varint length prefix, or a length given by the caller.
 * Serialization writes no bytes, so the length-delimited form carries a length of 0 and no body.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Marches
{
	[global::System.Serializable]
	public class GetPlayerMarchesRequest: IProtoBuf
	{
		public GetPlayerMarchesRequest()
		{
		}
		
		public IProtoBuf ToObject(byte[] buffer)
		{
			// Passes this instance through the skip loop; with no fields there is nothing to
			// merge, but malformed input still throws.
			return GetPlayerMarchesRequest.Deserialize(buffer, this);
		}
		
		public static GetPlayerMarchesRequest Deserialize(Stream stream)
		{
			GetPlayerMarchesRequest instance = new GetPlayerMarchesRequest();
			GetPlayerMarchesRequest.Deserialize(stream, instance);
			return instance;
		}

		public static GetPlayerMarchesRequest DeserializeLengthDelimited(Stream stream)
		{
			GetPlayerMarchesRequest instance = new GetPlayerMarchesRequest();
			GetPlayerMarchesRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static GetPlayerMarchesRequest DeserializeLength(Stream stream, int length)
		{
			GetPlayerMarchesRequest instance = new GetPlayerMarchesRequest();
			GetPlayerMarchesRequest.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static GetPlayerMarchesRequest Deserialize(byte[] buffer)
		{
			GetPlayerMarchesRequest instance = new GetPlayerMarchesRequest();
			using (var ms = new MemoryStream(buffer))
				GetPlayerMarchesRequest.Deserialize(ms, instance);
			return instance;
		}

		public static GetPlayerMarchesRequest Deserialize(byte[] buffer, GetPlayerMarchesRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				GetPlayerMarchesRequest.Deserialize(ms, instance);
			return instance;
		}
		
		public static GetPlayerMarchesRequest Deserialize(Stream stream, GetPlayerMarchesRequest instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
                {
					break;
                }
				// With no known keys, every key goes straight to SkipKey, which consumes the field
				// body according to its wire type.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field != 0u)
				{
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
				throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
			}
			return instance;
		}

		public static GetPlayerMarchesRequest DeserializeLengthDelimited(Stream stream, GetPlayerMarchesRequest instance)
		{
			// The end offset is the prefix value plus the position after the prefix. A prefix of 0
			// makes the limit equal to the current position, so the loop ends at once.
			long num = (long)((ulong)ProtocolParser.ReadUInt32(stream));
			num += stream.Position;
			while (true)
			{
				if(stream.Position >= num)
				{
					if(stream.Position == num)
                    {
						break;
					}
					throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Reaching the end of the stream before the limit throws, since the prefix
				// promised more bytes.
				if(keyByte == -1)
                {
					throw new EndOfStreamException();
				}
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field != 0u)
				{
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
				throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
			}
			return instance;
		}

		public static GetPlayerMarchesRequest DeserializeLength(Stream stream, int length, GetPlayerMarchesRequest instance)
		{
			// The limit comes from the caller's length; a length of 0 reads nothing.
			long limit = stream.Position + (long)length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
                    {
						break;
					}
					throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
                {
					throw new EndOfStreamException();
				}
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field != 0u)
				{
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
				throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return GetPlayerMarchesRequest.SerializeToBytes(this);
		}
		
		public static void Serialize(Stream stream, GetPlayerMarchesRequest instance)
		{
			// Writes nothing to the stream; it only takes the pooled buffer and gives it back.
			MemoryStream stack = ProtocolParser.Stack.Pop();
			ProtocolParser.Stack.Push(stack);
		}

		/// <summary>
		/// Always returns an empty array, since Serialize writes nothing.
		/// </summary>
		public static byte[] SerializeToBytes(GetPlayerMarchesRequest instance)
		{
			byte[] array;
			using(var ms = new MemoryStream())
            {
				GetPlayerMarchesRequest.Serialize(ms, instance);
				array = ms.ToArray();
			}
			return array;
		}

		public static void SerializeLengthDelimited(Stream stream, GetPlayerMarchesRequest instance)
		{
			// bytes is empty here, so this writes a length of 0 followed by no body.
			byte[] bytes = GetPlayerMarchesRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
			stream.Write(bytes, 0, bytes.Length);
		}
	}
}
