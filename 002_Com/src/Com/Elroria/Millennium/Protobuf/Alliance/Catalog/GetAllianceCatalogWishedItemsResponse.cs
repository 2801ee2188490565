/*
 * Converts a response to and from protocol buffer bytes. It holds an optional ErrorMessage as
 * field 1 and a repeated list of WishedItem as field 2. Both are stored as length-delimited
 * submessages, so the readers pass the stream to ErrorMessage and WishedItem, which consume their
 * own length prefix and body. Entry points lead into a reader that runs to end of stream, one that
 * reads a length prefix, or one given a length. The writer builds each submessage in a scratch
 * MemoryStream taken from ProtocolParser.Stack to learn its size before copying it out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Catalog
{
	[global::System.Serializable]
	public class GetAllianceCatalogWishedItemsResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Stays null when the bytes carry no field 1, and the writer then leaves it out.
		/// </summary>
		public ErrorMessage Error;
		/// <summary>
		/// Non-null after any deserialization, though possibly empty. A null list and an empty list
		/// both serialize to nothing, so a reader cannot tell them apart.
		/// </summary>
		public List<WishedItem> Items;

		public GetAllianceCatalogWishedItemsResponse()
		{
		}

		#region Implementation of IProtoBuf

		/// <summary>
		/// Decodes into this object, so items already in Items remain and the decoded ones are
		/// appended after them.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		
		public static GetAllianceCatalogWishedItemsResponse Deserialize(global::System.IO.Stream stream)
		{
			var instance= new GetAllianceCatalogWishedItemsResponse();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static GetAllianceCatalogWishedItemsResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			GetAllianceCatalogWishedItemsResponse instance = new GetAllianceCatalogWishedItemsResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static GetAllianceCatalogWishedItemsResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			GetAllianceCatalogWishedItemsResponse instance = new GetAllianceCatalogWishedItemsResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		
		
		public static GetAllianceCatalogWishedItemsResponse Deserialize(byte[] buffer)
		{
			var instance= new GetAllianceCatalogWishedItemsResponse();
			using(var stream=new MemoryStream(buffer))
				Deserialize(stream, instance);
			return instance;
		}
		
		public static GetAllianceCatalogWishedItemsResponse Deserialize(byte[] buffer, GetAllianceCatalogWishedItemsResponse instance)
		{
			using(var stream=new MemoryStream(buffer))
				Deserialize(stream, instance);
			return instance;
		}
		
		public static GetAllianceCatalogWishedItemsResponse Deserialize(Stream stream, GetAllianceCatalogWishedItemsResponse instance)
		{
			// The list is created before reading so the key-18 branch can append without a null
			// check. An existing list is reused, not cleared.
			if(instance.Items == null)
				instance.Items = new List<WishedItem>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				
				switch(keyByte)
				{
					// Key 10 is field 1 with wire type 2 (length-delimited). A second occurrence
					// is read into the existing ErrorMessage, so fields the second copy lacks keep
					// the first copy's values.
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					// Key 18 is field 2 with wire type 2. Each occurrence is one WishedItem,
					// appended in stream order.
					case 18:
						instance.Items.Add(WishedItem.DeserializeLengthDelimited(stream));
						continue;

					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static GetAllianceCatalogWishedItemsResponse DeserializeLengthDelimited(Stream stream, GetAllianceCatalogWishedItemsResponse instance)
		{
			if(instance.Items == null)
				instance.Items = new List<WishedItem>();
			// The absolute end equals the prefix value plus the position after the prefix. For
			// example, a prefix of 40 that leaves Position at 3 gives an end of 43.
			long length = ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch(keyByte)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.Items.Add(WishedItem.DeserializeLengthDelimited(stream));
						continue;

					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			// Rejects a message whose last submessage or skipped field ended past the declared
			// end.
			if (stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;
		}


		public static GetAllianceCatalogWishedItemsResponse DeserializeLength(Stream stream, int length, GetAllianceCatalogWishedItemsResponse instance)
		{
			if(instance.Items == null)
				instance.Items = new List<WishedItem>();
			// The caller supplies the body length, so no prefix is read here.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch(keyByte)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.Items.Add(WishedItem.DeserializeLengthDelimited(stream));
						continue;

					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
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
		
		public static void Serialize(global::System.IO.Stream stream, GetAllianceCatalogWishedItemsResponse instance)
		{
			// The scratch buffer is borrowed from the stack, cleared with SetLength(0) before each
			// submessage, and pushed back once all fields are written.
			MemoryStream data = ProtocolParser.Stack.Pop ();
			
			if(instance.Error != null)
			{
				stream.WriteByte(10);
				data.SetLength(0);
				ErrorMessage.Serialize(data, instance.Error);
				// The length is taken only after the submessage is fully written into the scratch
				// buffer, so the prefix matches its bytes. For example, a 7-byte ErrorMessage goes
				// out as 0A 07 followed by the 7 bytes.
				uint length = (uint)data.Length;
				ProtocolParser.WriteUInt32(stream, length);
				data.WriteTo(stream);
			}
			
			if(instance.Items != null)
			{
			// Writes one key, length and body record per element in list order, which is the order
			// the reader appends them back.
			foreach(var r in instance.Items)
			{
					stream.WriteByte(18);
					data.SetLength(0);
					WishedItem.Serialize(data, r);
					uint length = (uint)data.Length;
					ProtocolParser.WriteUInt32(stream, length);
					data.WriteTo(stream);
				}
			}
			
			ProtocolParser.Stack.Push (data);
		}
		
		
		public static byte[] SerializeToBytes(GetAllianceCatalogWishedItemsResponse instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				
				return ms.ToArray ();
			}
		}
		
		
		/// <summary>
		/// The whole message is built as an array first so its size can be written as a varint
		/// prefix ahead of it.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, GetAllianceCatalogWishedItemsResponse instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

		#endregion
	}
	
}
