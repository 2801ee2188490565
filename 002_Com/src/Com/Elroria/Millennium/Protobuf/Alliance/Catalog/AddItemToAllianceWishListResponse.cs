/*
 * Reads and writes a protocol buffers message with three length-delimited fields. Field 1 holds
 * one optional nested ErrorMessage, field 2 is repeated WishedItem entries, and field 3 is
 * repeated Quantity entries. Deserializing delegates each nested record to that type's
 * DeserializeLengthDelimited. Serialize writes each nested message into a scratch stream borrowed
 * from ProtocolParser.Stack to learn its length, then copies it out behind its tag and a varint
 * length.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Catalog
{
	[global::System.Serializable]
	public class AddItemToAllianceWishListResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, tag byte 10. It stays null when the message carries no error record, and
		/// Serialize then writes nothing for it.
		/// </summary>
		public global::Com.Elroria.Millennium.Protobuf.ErrorMessage Error;

		/// <summary>
		/// Field 2, tag byte 18. Each element is its own length-delimited record, so N items
		/// produce N tag-18 records.
		/// </summary>
		public List<global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.WishedItem> Items;

		/// <summary>
		/// Field 3, tag byte 26, encoded the same way as Items.
		/// </summary>
		public List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity> AllianceStoreItems;
		/// <summary>
		/// Deserializes into this object, so new Items and AllianceStoreItems records are appended
		/// to the lists already present rather than replacing them.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		public static AddItemToAllianceWishListResponse Deserialize(Stream stream)
		{
			var instance = new AddItemToAllianceWishListResponse();
			Deserialize(stream, instance);
			return instance;
		}
		public static AddItemToAllianceWishListResponse DeserializeLengthDelimited(Stream stream)
		{
			AddItemToAllianceWishListResponse instance = new AddItemToAllianceWishListResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static AddItemToAllianceWishListResponse DeserializeLength(Stream stream, int length)
		{
			AddItemToAllianceWishListResponse instance = new AddItemToAllianceWishListResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		public static AddItemToAllianceWishListResponse Deserialize(byte[] buffer)
		{
			var instance = new AddItemToAllianceWishListResponse();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static AddItemToAllianceWishListResponse Deserialize(byte[] buffer, AddItemToAllianceWishListResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static AddItemToAllianceWishListResponse Deserialize(Stream stream, AddItemToAllianceWishListResponse instance)
		{
			// The lists are created before reading, so after any deserialize call both are
			// non-null. If the stream is empty they come back as empty lists.
			if(instance.Items == null)
				instance.Items = new List<global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.WishedItem>();
			if(instance.AllianceStoreItems == null)
				instance.AllianceStoreItems = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			while (true)
			{
				int t = stream.ReadByte();
				switch (t)
				{
					// End of stream is the only way this loop finishes, so the stream must contain
					// just this message.
					case -1:
						return instance;

					case 10:
						// A second Error record merges into the existing object instead of
						// replacing it.
						if(instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						// Each tag-18 record reads one length-prefixed WishedItem and appends it
						// in stream order.
						instance.Items.Add(Com.Elroria.Millennium.Protobuf.Alliance.Catalog.WishedItem.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.AllianceStoreItems.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					default:
						// Multi-byte tags and unknown fields come here. A key with field number 0
						// cannot be valid, so the stream is treated as corrupt. Any other key's
						// value is skipped.
						Key key = ProtocolParser.ReadKey((byte)t, stream);
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}
		public static AddItemToAllianceWishListResponse DeserializeLengthDelimited(Stream stream, AddItemToAllianceWishListResponse instance)
		{
			if(instance.Items == null)
				instance.Items = new List<global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.WishedItem>();
			if(instance.AllianceStoreItems == null)
				instance.AllianceStoreItems = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// The limit becomes absolute: prefix value plus current Position. A prefix of 0 means
			// the loop body never runs and the lists stay empty.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int t = stream.ReadByte();
				if (t == -1)
					throw new EndOfStreamException();
				switch (t)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.Items.Add(Com.Elroria.Millennium.Protobuf.Alliance.Catalog.WishedItem.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.AllianceStoreItems.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)t, stream);
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			// A nested record that overran the prefixed length leaves Position past the limit and
			// is reported here.
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		public static AddItemToAllianceWishListResponse DeserializeLength(Stream stream, int length, AddItemToAllianceWishListResponse instance)
		{
			if(instance.Items == null)
				instance.Items = new List<global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.WishedItem>();
			if(instance.AllianceStoreItems == null)
				instance.AllianceStoreItems = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// The same loop as above, bounded by a caller-given length instead of a prefix.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int t = stream.ReadByte();
				if (t == -1)
					throw new EndOfStreamException();
				switch (t)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.Items.Add(Com.Elroria.Millennium.Protobuf.Alliance.Catalog.WishedItem.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.AllianceStoreItems.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)t, stream);
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, AddItemToAllianceWishListResponse instance)
		{
			// Every Serialize method in this document pops its own scratch stream, so nested calls
			// that also use the stack do not write into this one's buffer.
			var msField = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Clearing the scratch stream before each nested write matters. Without it the
				// previous element's bytes would remain, and the length would count them too. A
				// 7-byte error is written as 0A 07 followed by those 7 bytes.
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
				uint length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
			// A null list and an empty list both write nothing, so after a round trip the reader
			// sees an empty list either way.
			if(instance.Items != null)
			{
				foreach (var element in instance.Items)
				{
					stream.WriteByte(18);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Alliance.Catalog.WishedItem.Serialize(msField, element);
					uint length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length);
					msField.WriteTo(stream);
				}
			}
			if(instance.AllianceStoreItems != null)
			{
				foreach (var element in instance.AllianceStoreItems)
				{
					stream.WriteByte(26);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, element);
					uint length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length);
					msField.WriteTo(stream);
				}
			}
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(AddItemToAllianceWishListResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, AddItemToAllianceWishListResponse instance)
		{
			// The whole message is built in memory first because its varint length prefix must
			// come before the body.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}

}
