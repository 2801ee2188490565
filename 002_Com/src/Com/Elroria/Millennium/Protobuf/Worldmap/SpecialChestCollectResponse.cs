/*
 * Carries an optional error message plus two repeated lists, stats and inventory quantities, and
 * converts them to and from protocol buffer bytes. Key byte 10 is the error (field 1), 18 a stat
 * (field 2) and 26 an inventory quantity (field 3). All three are length-delimited, so each
 * element is read by its own type's DeserializeLengthDelimited, which consumes the element's
 * length prefix. Before reading, both lists are created if null but not cleared, so a reused
 * instance accumulates elements, while a repeated error merges into the existing one. Serialize
 * writes the fields in number order and sizes each nested message in one pooled scratch stream.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[global::System.Serializable]
	public class SpecialChestCollectResponse : IProtoBuf
	{
		/// <summary>
		/// Optional: left null when absent from the input, and then not written by Serialize.
		/// </summary>
		public ErrorMessage Error;

		/// <summary>
		/// Holds the entries in the order they appear on the wire.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;

		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> CurrentInventory;

		public IProtoBuf ToObject(byte[] buffer)
		{
			// Reads into this instance, so list entries from buffer are appended to those already
			// present.
			return SpecialChestCollectResponse.Deserialize(buffer, this);
		}

		public static SpecialChestCollectResponse Deserialize(Stream stream)
		{
			SpecialChestCollectResponse instance = new SpecialChestCollectResponse();
			SpecialChestCollectResponse.Deserialize(stream, instance);
			return instance;
		}

		public static SpecialChestCollectResponse DeserializeLengthDelimited(Stream stream)
		{
			SpecialChestCollectResponse instance = new SpecialChestCollectResponse();
			SpecialChestCollectResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static SpecialChestCollectResponse DeserializeLength(Stream stream, int length)
		{
			SpecialChestCollectResponse instance = new SpecialChestCollectResponse();
			SpecialChestCollectResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static SpecialChestCollectResponse Deserialize(byte[] buffer)
		{
			SpecialChestCollectResponse instance = new SpecialChestCollectResponse();
			using (MemoryStream stream = new MemoryStream(buffer))
			{
				SpecialChestCollectResponse.Deserialize(stream, instance);
			}
			return instance;
		}

		public static SpecialChestCollectResponse Deserialize(byte[] buffer, SpecialChestCollectResponse instance)
		{
			using (MemoryStream stream = new MemoryStream(buffer))
			{
				SpecialChestCollectResponse.Deserialize(stream, instance);
			}
			return instance;
		}

		public static SpecialChestCollectResponse Deserialize(Stream stream, SpecialChestCollectResponse instance)
		{
			// Both lists exist after any read, even when the input held none of their entries, so
			// readers of the result need no null check.
			if (instance.StatList == null)
			{
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			}
			if (instance.CurrentInventory == null)
			{
				instance.CurrentInventory = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			}
			for (;;)
			{
				int num = stream.ReadByte();
				if (num == -1)
				{
					break;
				}
				switch (num)
				{
				// Error is a single field; a second occurrence merges into the first rather than
				// replacing it.
				case 10:
					if (instance.Error == null)
					{
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					}
					else
					{
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					}
					continue;
				case 18:
					// Each occurrence becomes a new list element; no de-duplication is done.
					instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
					continue;
				case 26:
					instance.CurrentInventory.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
					continue;
				}
				// Unknown keys, including multi-byte ones, are decoded and skipped by wire type; a
				// field number of 0 means the stream is out of step and aborts the read.
				Key key = ProtocolParser.ReadKey((byte)num, stream);
				uint field = key.Field;
				if (field == 0)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static SpecialChestCollectResponse DeserializeLengthDelimited(Stream stream, SpecialChestCollectResponse instance)
		{
			if (instance.StatList == null)
			{
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			}
			if (instance.CurrentInventory == null)
			{
				instance.CurrentInventory = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			}
			// Example: a prefix of 20 that leaves Position at 2 sets the limit to 22, and the loop
			// must land exactly there.
			long num = (long)ProtocolParser.ReadUInt32(stream);
			num += stream.Position;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				switch (num2)
				{
				case 10:
					if (instance.Error == null)
					{
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					}
					else
					{
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					}
					continue;
				case 18:
					instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
					continue;
				case 26:
					instance.CurrentInventory.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
					continue;
				}
				Key key = ProtocolParser.ReadKey((byte)num2, stream);
				uint field = key.Field;
				if (field == 0)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			// Any nested element or skipped value that ran past the limit leaves Position beyond
			// num and fails here.
			if (stream.Position == num)
			{
				return instance;
			}
			throw new ProtocolBufferException("Read past max limit");
		}

		public static SpecialChestCollectResponse DeserializeLength(Stream stream, int length, SpecialChestCollectResponse instance)
		{
			if (instance.StatList == null)
			{
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			}
			if (instance.CurrentInventory == null)
			{
				instance.CurrentInventory = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			}
			// length counts bytes from the current position; any prefix must already be consumed.
			long num = stream.Position + length;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				switch (num2)
				{
				case 10:
					if (instance.Error == null)
					{
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					}
					else
					{
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					}
					continue;
				case 18:
					instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
					continue;
				case 26:
					instance.CurrentInventory.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
					continue;
				}
				Key key = ProtocolParser.ReadKey((byte)num2, stream);
				uint field = key.Field;
				if (field == 0)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position == num)
			{
				return instance;
			}
			throw new ProtocolBufferException("Read past max limit");
		}

		public byte[] ToBytes()
		{
			return SpecialChestCollectResponse.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, SpecialChestCollectResponse instance)
		{
			// One scratch stream serves every nested message in this call and is pushed back to
			// the pool at the end.
			MemoryStream stack = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Reset before each nested message so its measured length leaves out earlier
				// content.
				stack.SetLength(0L);
				ErrorMessage.Serialize(stack, instance.Error);
				// The length is taken only after the nested message is fully written, then written
				// as a varint ahead of the copied bytes.
				uint len = (uint)stack.Length;
				ProtocolParser.WriteUInt32(stream, len);
				stack.WriteTo(stream);
			}
			if (instance.StatList != null)
			{
				foreach (Com.Elroria.Millennium.Protobuf.Commons.Stat current in instance.StatList)
				{
					// Each stat is written as its own key 18 record, the unpacked repeated layout
					// that the reader's case 18 expects.
					stream.WriteByte(18);
					stack.SetLength(0L);
					Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(stack, current);
					uint len2 = (uint)stack.Length;
					ProtocolParser.WriteUInt32(stream, len2);
					stack.WriteTo(stream);
				}
			}
			if (instance.CurrentInventory != null)
			{
				foreach (Com.Elroria.Millennium.Protobuf.Commons.Quantity current2 in instance.CurrentInventory)
				{
					// Same per-element layout as the stats, under key byte 26.
					stream.WriteByte(26);
					stack.SetLength(0L);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(stack, current2);
					uint len3 = (uint)stack.Length;
					ProtocolParser.WriteUInt32(stream, len3);
					stack.WriteTo(stream);
				}
			}
			ProtocolParser.Stack.Push(stack);
		}

		/// <summary>
		/// Output is empty for an instance with no error and null or empty lists.
		/// </summary>
		public static byte[] SerializeToBytes(SpecialChestCollectResponse instance)
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				SpecialChestCollectResponse.Serialize(memoryStream, instance);
				return memoryStream.ToArray();
			}
		}

		/// <summary>
		/// Builds the full array first so its size can be written as the varint prefix.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, SpecialChestCollectResponse instance)
		{
			byte[] array = SpecialChestCollectResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)array.Length);
			stream.Write(array, 0, array.Length);
		}
	}
}
