/*
 * Holds a single 64-bit task identifier and converts it to and from the protocol buffer wire
 * format. The overloads that create an instance build a fresh object and hand it to the matching
 * overload that fills a given instance. The byte-array forms first wrap the buffer in a
 * MemoryStream. Serialize writes the one field, SerializeToBytes captures that output in an array,
 * and SerializeLengthDelimited puts the array's varint length in front of it.
 */
#pragma warning disable CS0162
#pragma warning disable CS0219
#pragma warning disable CS1591

using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Equipment
{
	[global::System.Serializable]
	public class ManufactureEquipmentCancelRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		#region Instance
		
		/// <summary>
		/// Encoded as field 1 with varint wire type, so its key byte is 8; Serialize writes it on
		/// every call, even when it is zero.
		/// </summary>
		public long TaskId;
		
		#endregion
		
		#region Implementation of SilentOrbit.ProtocolBuffers.IProtoBuf
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			// Fills this object in place from the whole buffer and returns the same reference,
			// typed as IProtoBuf.
			return Deserialize(buffer, this);
		}
		
		public static ManufactureEquipmentCancelRequest Deserialize(Stream stream)
		{
			var instance = new ManufactureEquipmentCancelRequest();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static ManufactureEquipmentCancelRequest DeserializeLengthDelimited(Stream stream)
		{
			var instance = new ManufactureEquipmentCancelRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static ManufactureEquipmentCancelRequest DeserializeLength(Stream stream, int length)
		{
			var instance = new ManufactureEquipmentCancelRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static ManufactureEquipmentCancelRequest Deserialize(byte[] buffer)
		{
			var instance = new ManufactureEquipmentCancelRequest();
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static ManufactureEquipmentCancelRequest Deserialize(byte[] buffer, ManufactureEquipmentCancelRequest instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static ManufactureEquipmentCancelRequest Deserialize(Stream stream, ManufactureEquipmentCancelRequest instance)
		{
			// Reads keys until the stream reports end of data. Reaching the end here is the normal
			// finish, not an error, so the stream must hold only this one message.
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				switch (keyByte)
				{
					// Key 8 is (1 << 3) | 0, meaning field 1 as a varint. Reading it as unsigned
					// and casting back to long restores negative values, which travel as ten-byte
					// varints.
					case 8:
						
						instance.TaskId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Any other key may span several bytes, so ReadKey continues from the byte
						// already consumed. Field 0 never appears in valid data and stops
						// decoding; any other unknown field is skipped by its wire type, so
						// messages with extra fields still parse.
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
		
		public static ManufactureEquipmentCancelRequest DeserializeLengthDelimited(Stream stream, ManufactureEquipmentCancelRequest instance)
		{
			// The varint prefix gives the body size, and limit marks where this message ends
			// inside a larger stream. This requires a stream that reports Position.
			long length = ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while(true)
			{
				// Stopping exactly at limit is success. Landing past it means the last field ran
				// beyond the declared size, for example a varint whose bytes continue past the
				// body.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				// Running out of data before limit means the body is truncated, so unlike
				// Deserialize(Stream) this throws.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					throw new EndOfStreamException();
				}
				switch (keyByte)
				{
					case 8:
						
						instance.TaskId = (long)ProtocolParser.ReadUInt64(stream);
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
		
		public static ManufactureEquipmentCancelRequest DeserializeLength(Stream stream, int length, ManufactureEquipmentCancelRequest instance)
		{
			// Same bounded loop as DeserializeLengthDelimited, but the caller supplies the length
			// instead of a prefix being read.
			long limit = stream.Position + length;
			while(true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					throw new EndOfStreamException();
				}
				switch (keyByte)
				{
					case 8:
						
						instance.TaskId = (long)ProtocolParser.ReadUInt64(stream);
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
		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		
		public static void Serialize(Stream stream, ManufactureEquipmentCancelRequest instance)
		{
			// A pooled writer is popped here and pushed back after writing, which keeps the pops
			// and pushes on the shared stack paired.
			var msInstanceWriter = ProtocolParser.Stack.Pop();
			
			
			// Worked example: TaskId 5 writes the bytes 08 05, and TaskId 0 still writes 08 00.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.TaskId);
			ProtocolParser.Stack.Push(msInstanceWriter);
		}
		
		public static byte[] SerializeToBytes(ManufactureEquipmentCancelRequest instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>Helper to prepend message with length</summary>
		public static void SerializeLengthDelimited(Stream stream, ManufactureEquipmentCancelRequest instance)
		{
			// Serializing into an array first gives the byte count the prefix needs. For TaskId 5
			// the output is 02 08 05.
			var data = SerializeToBytes(instance);
			
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		
		#endregion
		
	}
	
}
