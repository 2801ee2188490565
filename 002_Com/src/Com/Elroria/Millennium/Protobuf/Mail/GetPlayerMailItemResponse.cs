/*
 * Reads and writes a protocol buffer message with two optional submessage fields: field 1 holds a
 * PlayerMailItem and field 2 holds an ErrorMessage. The static Deserialize variants differ only in
 * where they stop reading: at the end of the stream, at a varint length prefix read from the
 * stream, or at a length the caller gives. The byte-array and stream-only overloads wrap these,
 * either creating a new instance or filling the one passed in. Serialize writes each non-null
 * field as a tag, a length and a body, and SerializeToBytes and SerializeLengthDelimited build on
 * it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
	[Serializable]
	public class GetPlayerMailItemResponse: IProtoBuf
	{
		/// <summary>
		/// Field 1 stays null when it is absent from the input, and it is skipped on output while
		/// null.
		/// </summary>
		public PlayerMailItem PlayerMailItem = null;
		public ErrorMessage Error = null;
		
		public GetPlayerMailItemResponse()
		{
		}
		
		/// <summary>
		/// Merges the bytes into this object rather than a fresh one, so a field already set stays
		/// unless the input replaces it or merges into it.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return GetPlayerMailItemResponse.Deserialize(buffer, this);
		}
		
		public static GetPlayerMailItemResponse Deserialize(Stream stream)
		{
			GetPlayerMailItemResponse instance = new GetPlayerMailItemResponse();
			GetPlayerMailItemResponse.Deserialize(stream, instance);
			return instance;
		}

		public static GetPlayerMailItemResponse DeserializeLengthDelimited(Stream stream)
		{
			GetPlayerMailItemResponse instance = new GetPlayerMailItemResponse();
			GetPlayerMailItemResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static GetPlayerMailItemResponse DeserializeLength(Stream stream, int length)
		{
			GetPlayerMailItemResponse instance = new GetPlayerMailItemResponse();
			GetPlayerMailItemResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static GetPlayerMailItemResponse Deserialize(byte[] buffer)
		{
			GetPlayerMailItemResponse instance = new GetPlayerMailItemResponse();
			using (var ms = new MemoryStream(buffer))
				GetPlayerMailItemResponse.Deserialize(ms, instance);
			return instance;
		}

		public static GetPlayerMailItemResponse Deserialize(byte[] buffer, GetPlayerMailItemResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				GetPlayerMailItemResponse.Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads until ReadByte returns -1, so the whole remaining stream is taken as one message;
		/// an empty stream returns the instance unchanged.
		/// </summary>
		public static GetPlayerMailItemResponse Deserialize(Stream stream, GetPlayerMailItemResponse instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
                {
					break;
                }
				switch (keyByte)
				{
					// Key byte 10 is field 1 with wire type 2 (1 << 3 | 2), a length-delimited
					// submessage. A repeated occurrence merges into the existing PlayerMailItem
					// instead of replacing it.
					case 10:
						if(instance.PlayerMailItem == null)
                        {
							instance.PlayerMailItem = PlayerMailItem.DeserializeLengthDelimited(stream);
							continue;
						}
						PlayerMailItem.DeserializeLengthDelimited(stream, instance.PlayerMailItem);
						continue;
					// Key byte 18 is field 2 with wire type 2 (2 << 3 | 2), handled the same way
					// for ErrorMessage.
					case 18:
						if(instance.Error == null)
                        {
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
							continue;
						}
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					default:
                    {
						// Any other key, including a multi-byte one, is decoded fully so SkipKey
						// can step over the unknown field. Field number 0 is never valid and stops
						// the read.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field != 0u)
                        {
							ProtocolParser.SkipKey(stream, key);
							continue;
						}
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
			}
			return instance;
		}

		public static GetPlayerMailItemResponse DeserializeLengthDelimited(Stream stream, GetPlayerMailItemResponse instance)
		{
			// The varint prefix gives the body length, and adding the position just after it gives
			// the end offset. For example, a prefix byte 5 read at offset 0 leaves the position at
			// 1, so reading stops at 6. The stream must support Position.
			long num = (long)((ulong)ProtocolParser.ReadUInt32(stream));
			num += stream.Position;
			while (true)
			{
				if(stream.Position >= num)
				{
					// Landing exactly on the limit ends the message; going past it means a field
					// ran over the declared length.
					if(stream.Position == num)
                    {
						break;
					}
					throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Unlike the unbounded reader, reaching the end of the stream before the limit is
				// an error, because the prefix promised more bytes.
				if(keyByte == -1)
                {
					throw new EndOfStreamException();
				}
				switch (keyByte)
				{
					case 10:
						if(instance.PlayerMailItem == null)
                        {
							instance.PlayerMailItem = PlayerMailItem.DeserializeLengthDelimited(stream);
							continue;
						}
						PlayerMailItem.DeserializeLengthDelimited(stream, instance.PlayerMailItem);
						continue;
					case 18:
						if(instance.Error == null)
                        {
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
							continue;
						}
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					default:
                    {
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field != 0u)
						{
							ProtocolParser.SkipKey(stream, key);
							continue;
						}
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
			}
			return instance;
		}

		public static GetPlayerMailItemResponse DeserializeLength(Stream stream, int length, GetPlayerMailItemResponse instance)
		{
			// Uses the same bounded loop as DeserializeLengthDelimited, but the caller supplies
			// the length, so no prefix is read.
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
				switch (keyByte)
				{
					case 10:
						if(instance.PlayerMailItem == null)
                        {
							instance.PlayerMailItem = PlayerMailItem.DeserializeLengthDelimited(stream);
							continue;
						}
						PlayerMailItem.DeserializeLengthDelimited(stream, instance.PlayerMailItem);
						continue;
					case 18:
						if(instance.Error == null)
                        {
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
							continue;
						}
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					default:
                    {
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field != 0u)
						{
							ProtocolParser.SkipKey(stream, key);
							continue;
						}
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return GetPlayerMailItemResponse.SerializeToBytes(this);
		}
		
		public static void Serialize(Stream stream, GetPlayerMailItemResponse instance)
		{
			// A pooled buffer holds each submessage, because its length must be written before its
			// bytes. The buffer is cleared before each use and returned to the pool at the end.
			MemoryStream stack = ProtocolParser.Stack.Pop();
			if(instance.PlayerMailItem != null)
            {
				// Writes tag 10, then the varint length, then the PlayerMailItem body; a null
				// field writes nothing.
				stream.WriteByte(10);
				stack.SetLength(0L);
				PlayerMailItem.Serialize(stack, instance.PlayerMailItem);
				uint length = (uint)stack.Length;
				ProtocolParser.WriteUInt32(stream, length);
				stack.WriteTo(stream);
			}
			if(instance.Error != null)
            {
				stream.WriteByte(18);
				stack.SetLength(0L);
				ErrorMessage.Serialize(stack, instance.Error);
				uint length2 = (uint)stack.Length;
				ProtocolParser.WriteUInt32(stream, length2);
				stack.WriteTo(stream);
			}
			ProtocolParser.Stack.Push(stack);
		}

		/// <summary>
		/// Returns the bytes without a length prefix; an instance with both fields null gives an
		/// empty array.
		/// </summary>
		public static byte[] SerializeToBytes(GetPlayerMailItemResponse instance)
		{
			byte[] array;
			using(var ms = new MemoryStream())
            {
				GetPlayerMailItemResponse.Serialize(ms, instance);
				array = ms.ToArray();
			}
			return array;
		}

		/// <summary>
		/// Serializes fully first, so the exact byte count is known for the varint prefix that
		/// DeserializeLengthDelimited reads back.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, GetPlayerMailItemResponse instance)
		{
			byte[] bytes = GetPlayerMailItemResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
			stream.Write(bytes, 0, bytes.Length);
		}
	}
}
