/*
 * Converts a message holding an optional nested error and a list of nested entries between objects
 * and the Protocol Buffers wire format. Each parser first makes sure the list exists. It then
 * reads field 1 as a length-delimited ErrorMessage, merged into any existing one, appends each
 * field 2 as a SpecialChest, and skips other fields. Serialize borrows a scratch stream from
 * ProtocolParser.Stack to measure each nested message before writing its length prefix and bytes.
 * It returns that stream afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[global::System.Serializable]
	public class SpecialChestQueryResponse : IProtoBuf
	{
		/// <summary>
		/// Field 1 has tag 10 (1 &lt;&lt; 3 with wire type 2, length-delimited). SpecialChest is
		/// repeated field 2 with tag 18, written once per element.
		/// </summary>
		public ErrorMessage Error;
		public List<SpecialChest> SpecialChest;
		public SpecialChestQueryResponse()
		{
		}

		/// <summary>
		/// Parsing into this instance keeps any list entries already present and appends the new
		/// ones; an existing Error is merged into.
		/// </summary>
		public IProtoBuf ToObject (byte[] buffer)
		{
			return SpecialChestQueryResponse.Deserialize(buffer, this);
		}

		public static SpecialChestQueryResponse Deserialize(Stream stream)
		{
			var instance = new SpecialChestQueryResponse();
			Deserialize(stream, instance);
			return instance;
		}

		public static SpecialChestQueryResponse DeserializeLengthDelimited(Stream stream)
		{
			var instance = new SpecialChestQueryResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static SpecialChestQueryResponse DeserializeLength(Stream stream, int length)
		{
			var instance = new SpecialChestQueryResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static SpecialChestQueryResponse Deserialize(byte[] buffer)
		{
			var instance = new SpecialChestQueryResponse();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static SpecialChestQueryResponse Deserialize(byte[] buffer, SpecialChestQueryResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static SpecialChestQueryResponse Deserialize(Stream stream, SpecialChestQueryResponse instance)
		{
			// Creating the list before reading makes Add valid. After any parse the list is
			// non-null, even when the message has no entries.
			if(instance.SpecialChest == null)
				instance.SpecialChest = new List<SpecialChest>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				switch (keyByte)
				{
					case 10:
						// A second Error field merges into the first rather than replacing it, as
						// protobuf does for embedded messages.
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						// Each element is its own length-prefixed record, and list order follows
						// stream order.
						instance.SpecialChest.Add(Com.Elroria.Millennium.Protobuf.Worldmap.SpecialChest.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static SpecialChestQueryResponse DeserializeLengthDelimited(Stream stream, SpecialChestQueryResponse instance)
		{
			if(instance.SpecialChest == null)
				instance.SpecialChest = new List<SpecialChest>();
			// Same absolute-limit rule as the other message: a prefix of 20 read at position 3
			// leaves Position at 4, so the limit is 24.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
					switch (keyByte)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.SpecialChest.Add(Com.Elroria.Millennium.Protobuf.Worldmap.SpecialChest.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			// A nested message that ran past the declared length leaves Position beyond the limit.
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;
		}

		public static SpecialChestQueryResponse DeserializeLength(Stream stream, int length, SpecialChestQueryResponse instance)
		{
			if(instance.SpecialChest == null)
				instance.SpecialChest = new List<SpecialChest>();
			// The caller gives the length, so no prefix is read before the loop.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
					switch (keyByte)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.SpecialChest.Add(Com.Elroria.Millennium.Protobuf.Worldmap.SpecialChest.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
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
			return SpecialChestQueryResponse.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, SpecialChestQueryResponse instance)
		{
			// msField is a scratch MemoryStream taken from ProtocolParser.Stack and pushed back at
			// the end, so later calls can reuse it.
			var msField = ProtocolParser.Stack.Pop();
			if(instance.Error != null)
			{
				stream.WriteByte(10);
				// Truncating to zero clears earlier nested content, so Length measures only this
				// message.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				uint sizeField = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, sizeField);
				// Example: a chest serializing to 5 bytes is written as 18, then 05, then those 5
				// bytes, 7 bytes in all.
				msField.WriteTo(stream);
			}
			// A null Error and a null or empty list write nothing. An empty response therefore
			// serializes to zero bytes and parses back with Error null and an empty list.
			if(instance.SpecialChest != null)
			{
				foreach(var element in instance.SpecialChest)
				{
					stream.WriteByte(18);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Worldmap.SpecialChest.Serialize(msField, element);
					uint sizeField = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, sizeField);
					msField.WriteTo(stream);
				}
			}
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(SpecialChestQueryResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// The body is serialized to a buffer first so its byte count can be written as the varint
		/// prefix DeserializeLengthDelimited expects.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, SpecialChestQueryResponse instance)
		{
			byte[] buffer = SpecialChestQueryResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

	}
	
}
