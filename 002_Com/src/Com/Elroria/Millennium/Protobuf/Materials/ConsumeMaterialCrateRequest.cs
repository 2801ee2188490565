/*
 * Converts a request to open a crate between an object and protobuf bytes; its only content is one
 * nested quantity in field 1. The readers fill a caller-supplied instance and stop at end of
 * stream, at a varint length prefix, or at a caller-given length. Unknown fields are skipped, and
 * field 1 is merged into an existing object when it repeats. Serialize treats the field as
 * required and throws if it is null, while the readers accept input that lacks it.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Com.Elroria.Millennium.Protobuf.Materials
{
	[global::System.Serializable]
	public class ConsumeMaterialCrateRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, length-delimited. Serialize requires it to be set, but a decoded message that
		/// never contained field 1 leaves it null.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Commons.Quantity CrateConsumable;
		
		/// <summary>
		/// Decodes into this object; an existing CrateConsumable is merged into, not replaced.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return ConsumeMaterialCrateRequest.Deserialize(buffer, this);
		}
		public static ConsumeMaterialCrateRequest Deserialize(global::System.IO.Stream stream)
		{
			ConsumeMaterialCrateRequest instance = new ConsumeMaterialCrateRequest();
			ConsumeMaterialCrateRequest.Deserialize(stream, instance);
			return instance;
		}

		public static ConsumeMaterialCrateRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			ConsumeMaterialCrateRequest instance = new ConsumeMaterialCrateRequest();
			ConsumeMaterialCrateRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static ConsumeMaterialCrateRequest DeserializeLength(global::System.IO.Stream stream, int length)
		{
			ConsumeMaterialCrateRequest instance = new ConsumeMaterialCrateRequest();
			ConsumeMaterialCrateRequest.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static ConsumeMaterialCrateRequest Deserialize(byte[] buffer)
		{
			ConsumeMaterialCrateRequest instance = new ConsumeMaterialCrateRequest();
			using (var ms = new MemoryStream(buffer))
				ConsumeMaterialCrateRequest.Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Fills the given instance from a whole buffer; an empty array leaves it unchanged.
		/// </summary>
		public static ConsumeMaterialCrateRequest Deserialize(byte[] buffer, ConsumeMaterialCrateRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				ConsumeMaterialCrateRequest.Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads keys until end of stream, so the message must be the last data in the stream.
		/// </summary>
		public static ConsumeMaterialCrateRequest Deserialize(global::System.IO.Stream stream, ConsumeMaterialCrateRequest instance)
		{
			while (true)
			{
				int field = stream.ReadByte();
				switch (field)
				{
					case -1:
						return instance;
					// 10 is (1 << 3) | 2: field 1, length-delimited wire type.
					case 10:
						// A repeated field 1 merges into the object already decoded, as protobuf
						// does for embedded messages.
						if(instance.CrateConsumable == null)
							instance.CrateConsumable = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.CrateConsumable);
						continue;
					default:
						// Other bytes start a varint key; unknown fields are read and skipped,
						// e.g. byte 16 (field 2, varint).
						Key key = ProtocolParser.ReadKey((byte)field, stream);
						uint id = key.Field;
						// Field number 0 is never valid and means the reader is out of step with
						// the data.
						if(id == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}

		/// <summary>
		/// Reads a varint byte count, then fields only up to it, leaving the stream positioned
		/// after the message.
		/// </summary>
		public static ConsumeMaterialCrateRequest DeserializeLengthDelimited(global::System.IO.Stream stream, ConsumeMaterialCrateRequest instance)
		{
			long length = ProtocolParser.ReadUInt32(stream);
			// Example: position 4 and a prefix of 6 give limit 10.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					// Stopping exactly at the limit is success; going past it means the last field
					// overran the declared size.
					if(stream.Position == limit)
						return instance;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int field = stream.ReadByte();
				switch (field)
				{
					// End of stream before the limit is an error here, unlike in the whole-stream
					// reader.
					case -1: throw new EndOfStreamException();
					case 10:
						if(instance.CrateConsumable == null)
							instance.CrateConsumable = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.CrateConsumable);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)field, stream);
						uint id = key.Field;
						if(id == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}
		
		/// <summary>
		/// Same as the prefixed reader, but the caller supplies the byte count.
		/// </summary>
		public static ConsumeMaterialCrateRequest DeserializeLength(global::System.IO.Stream stream, int length, ConsumeMaterialCrateRequest instance)
		{
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						return instance;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int field = stream.ReadByte();
				switch (field)
				{
					case -1: throw new EndOfStreamException();
					case 10:
						if(instance.CrateConsumable == null)
							instance.CrateConsumable = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.CrateConsumable);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)field, stream);
						uint id = key.Field;
						if(id == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}
		public byte[] ToBytes() => ConsumeMaterialCrateRequest.SerializeToBytes(this);

		
		/// <summary>
		/// Writes the single required field through a pooled scratch stream so its length can
		/// precede its bytes.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, ConsumeMaterialCrateRequest instance)
		{
			var msField = ProtocolParser.Stack.Pop();

			// The check runs before anything is written to the output stream, so a missing field
			// writes nothing.
			if(instance.CrateConsumable == null)
				throw new ProtocolBufferException("CrateConsumable is required by the proto specification.");
			stream.WriteByte(10);
			msField.SetLength(0);
			Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, instance.CrateConsumable);
			// Example: a 3-byte quantity is written as 10, 3, then those 3 bytes.
			var bytes = (uint)msField.Length;
			ProtocolParser.WriteUInt32(stream, bytes);
			msField.WriteTo(stream);
			// Returns the scratch stream to the pool.
			ProtocolParser.Stack.Push(msField);
		}
		public static byte[] SerializeToBytes(ConsumeMaterialCrateRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				ConsumeMaterialCrateRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Serializes to an array first to learn its size, then writes a varint length prefix
		/// followed by the bytes.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, ConsumeMaterialCrateRequest instance)
		{
			var data = ConsumeMaterialCrateRequest.SerializeToBytes(instance);
			
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
	
}
