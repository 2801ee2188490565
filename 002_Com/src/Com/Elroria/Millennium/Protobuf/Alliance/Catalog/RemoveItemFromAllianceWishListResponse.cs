/*
 * Encodes and decodes a message that carries an optional embedded error (field 1) and a repeated
 * list of wished items (field 2), both length-delimited. Decoding uses the same three parse loops
 * as the plain request types and hands each nested record to the length-delimited reader of
 * ErrorMessage or WishedItem. Encoding borrows a scratch stream from the shared parser stack and
 * encodes each nested message into it to learn its size. It then writes the tag, the size and the
 * buffered bytes, and pushes the scratch stream back at the end.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Catalog
{
	[System.Serializable]
	public class RemoveItemFromAllianceWishListResponse : IProtoBuf
	{
		/// <summary>
		/// Null means no error was sent, and a null value is left out of the encoding.
		/// </summary>
		public ErrorMessage Error;

		/// <summary>
		/// Null and an empty list both encode to no bytes. Every decode path sets this to a list,
		/// so a decoded instance never has it null.
		/// </summary>
		public List<WishedItem> Items;


		public RemoveItemFromAllianceWishListResponse()
		{
		}

		/// <summary>
		/// Reusing this object appends the decoded items to whatever Items already holds and merges
		/// into an existing Error instead of replacing either one.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return RemoveItemFromAllianceWishListResponse.Deserialize(buffer, this);
		}

		public static RemoveItemFromAllianceWishListResponse Deserialize(Stream stream)
		{
			RemoveItemFromAllianceWishListResponse instance = new RemoveItemFromAllianceWishListResponse();
			Deserialize(stream, instance);
			return instance;
		}

		public static RemoveItemFromAllianceWishListResponse DeserializeLengthDelimited(Stream stream)
		{
			RemoveItemFromAllianceWishListResponse instance = new RemoveItemFromAllianceWishListResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static RemoveItemFromAllianceWishListResponse DeserializeLength(Stream stream, int length)
		{
			RemoveItemFromAllianceWishListResponse instance = new RemoveItemFromAllianceWishListResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static RemoveItemFromAllianceWishListResponse Deserialize(byte[] buffer)
		{
			RemoveItemFromAllianceWishListResponse instance = new RemoveItemFromAllianceWishListResponse();
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static RemoveItemFromAllianceWishListResponse Deserialize(byte[] buffer, RemoveItemFromAllianceWishListResponse instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static RemoveItemFromAllianceWishListResponse Deserialize(Stream stream, RemoveItemFromAllianceWishListResponse instance)
		{
			// Created before the loop so the field-2 case can call Add without a null check, and
			// so input with no items still gives an empty list.
			if (instance.Items == null)
				instance.Items = new List<WishedItem>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
				default:
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				// Key 10 is field 1 with wire type 2 (length-delimited). The nested reader
				// consumes its own length prefix and stops at its own end.
				case 10:
					// A second error record is merged into the first rather than replacing it, as
					// protocol buffers specify for embedded messages.
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				case 18:
					// Each key-18 record is one element, so the list keeps the order the items had
					// on the wire.
					instance.Items.Add(WishedItem.DeserializeLengthDelimited(stream));
					continue;
				}
				break;
			}
			return instance;
		}

		/// <summary>
		/// The stream must expose Position. The limit is the position after the varint prefix plus
		/// its value, and finishing beyond it throws.
		/// </summary>
		public static RemoveItemFromAllianceWishListResponse DeserializeLengthDelimited(Stream stream, RemoveItemFromAllianceWishListResponse instance)
		{
			if (instance.Items == null)
				instance.Items = new List<WishedItem>();
			long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Reaching end of stream before the limit means the prefix claimed more bytes than
				// exist.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
				default:
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				case 10:
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				case 18:
					instance.Items.Add(WishedItem.DeserializeLengthDelimited(stream));
					continue;
				}
				break;
			}
			return instance;
		}

		/// <summary>
		/// The caller gives the body size directly, so no prefix is read.
		/// </summary>
		public static RemoveItemFromAllianceWishListResponse DeserializeLength(Stream stream, int length, RemoveItemFromAllianceWishListResponse instance)
		{
			if (instance.Items == null)
				instance.Items = new List<WishedItem>();
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
				default:
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				case 10:
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				case 18:
					instance.Items.Add(WishedItem.DeserializeLengthDelimited(stream));
					continue;
				}
				break;
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return RemoveItemFromAllianceWishListResponse.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, RemoveItemFromAllianceWishListResponse instance)
		{
			// The scratch stream belongs to the parser stack and goes back on it at the end of
			// this method.
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Clears the previous nested message out of the scratch stream, so only the
				// current one is measured and copied.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				// A nested message's size is known only after it has been encoded, which is why
				// the body is buffered before the length prefix is written.
				uint length = (uint)msField.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
			if (instance.Items != null)
			{
				
				// Every element gets its own 18 tag and length prefix. Two items produce two
				// separate field-2 records, not one combined block.
				foreach (WishedItem entry1 in instance.Items)
				{
					stream.WriteByte(18);
					msField.SetLength(0);
					WishedItem.Serialize(msField, entry1);
					uint length = (uint)msField.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					msField.WriteTo(stream);
				}
			}
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(RemoveItemFromAllianceWishListResponse instance)
		{
			using(var ms = new MemoryStream())
			{
				RemoveItemFromAllianceWishListResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Wraps the full encoding in a varint byte-count prefix, the form
		/// DeserializeLengthDelimited expects.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, RemoveItemFromAllianceWishListResponse instance)
		{
			var data = RemoveItemFromAllianceWishListResponse.SerializeToBytes(instance);
			var count = (uint)data.Length;
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, count);
			stream.Write(data, 0, data.Length);
		}
	}
}
