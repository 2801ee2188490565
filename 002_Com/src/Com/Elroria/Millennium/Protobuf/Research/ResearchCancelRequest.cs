/*
 * Encodes and decodes a protocol buffers message with two varint fields, BaseId as field 1 and
 * TaskId as field 2. The Deserialize overloads wrap a byte array or stream and hand it to one of
 * three loops. One reads to the end of the stream, one reads a varint length prefix and then that
 * many bytes, and one reads a byte count given by the caller. Serialize writes both fields
 * directly, and SerializeToBytes and SerializeLengthDelimited build on it. Decoding into an
 * existing instance overwrites only the fields found in the input, so absent fields keep their
 * earlier values.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace Com.Elroria.Millennium.Protobuf.Research
{
	[global::System.Serializable]
	public class ResearchCancelRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		public long BaseId;
		public long TaskId;

		/// <summary>
		/// Fills this instance in place rather than creating a new one, then returns it as
		/// IProtoBuf.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static ResearchCancelRequest Deserialize(global::System.IO.Stream stream)
		{
			var instance = new ResearchCancelRequest();
			Deserialize(stream, instance);
			return instance;
		}

		public static ResearchCancelRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			ResearchCancelRequest instance = new ResearchCancelRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static ResearchCancelRequest DeserializeLength(global::System.IO.Stream stream, int length)
		{
			ResearchCancelRequest instance = new ResearchCancelRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		
		
		
		public static ResearchCancelRequest Deserialize(byte[] buffer)
		{
			ResearchCancelRequest instance = new ResearchCancelRequest();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize((global::System.IO.Stream) ms, instance);
			return instance;
		}

		public static ResearchCancelRequest Deserialize(byte[] buffer, ResearchCancelRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize((global::System.IO.Stream) ms, instance);
			return instance;
		}

		/// <summary>
		/// Treats everything left in the stream as one message, stopping only when ReadByte reports
		/// end of stream. A message embedded among other data needs the length-bounded overloads
		/// below.
		/// </summary>
		public static ResearchCancelRequest Deserialize(global::System.IO.Stream stream, ResearchCancelRequest instance)
		{
			while(true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;

				switch(keyByte)
				{
					// Key byte 8 is field 1 with varint wire type (1 << 3 | 0), and 16 below is
					// field 2. The ulong is reinterpreted as a long, so a ten-byte all-ones varint
					// reads back as -1.
					case 8:
						instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.TaskId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Any other byte starts a key that may span several bytes. ReadKey decodes
						// it so that fields this class does not know are skipped rather than
						// rejected, while field number 0 is treated as corrupt input.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch(key.Field)
						{
							case 0:
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							default:
								ProtocolParser.SkipKey(stream, key);
								continue;
						}
				}
			}
			
		
			return instance;
		}
		
		
	
		public static ResearchCancelRequest DeserializeLengthDelimited(global::System.IO.Stream stream, ResearchCancelRequest instance)
		{
			// Reading Position requires a seekable stream. Example: a prefix byte 05 at position
			// 10 leaves Position at 11, so limit is 16.
			long length = ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while(true)
			{
				// Landing exactly on the limit ends the message. Overshooting means a field
				// straddled the boundary, and the code throws instead of consuming bytes that
				// belong to whatever follows.
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Unlike the unbounded loop, running out of input before the limit is an error.
				if(keyByte == -1)
					throw new global::System.IO.EndOfStreamException();

				switch(keyByte)
				{
					case 8:
						instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.TaskId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch(key.Field)
						{
							case 0:
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							default:
								ProtocolParser.SkipKey(stream, key);
								continue;
						}
				}
			}
			
		
			return instance;
		}

		/// <summary>
		/// Runs the same loop as the delimited form, but the caller supplies the length instead of
		/// a prefix. A length of 0 returns the instance unchanged.
		/// </summary>
		public static ResearchCancelRequest DeserializeLength(global::System.IO.Stream stream, int length, ResearchCancelRequest instance)
		{
			long limit = stream.Position + length;
			while(true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new global::System.IO.EndOfStreamException();

				switch(keyByte)
				{
					case 8:
						instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.TaskId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch(key.Field)
						{
							case 0:
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							default:
								ProtocolParser.SkipKey(stream, key);
								continue;
						}
				}
			}
			
		
			return instance;
		}


		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		/// <summary>
		/// Writes both fields every time, even when they are zero. Example: BaseId 5 and TaskId 300
		/// give bytes 08 05 10 AC 02. The buffer taken from ProtocolParser.Stack is pushed back
		/// before returning so the shared pool stays balanced.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, ResearchCancelRequest instance)
		{
			var msField = ProtocolParser.Stack.Pop ();

			stream.WriteByte((byte) 8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
			stream.WriteByte((byte) 16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.TaskId);


			ProtocolParser.Stack.Push (msField);
		}

		public static byte[] SerializeToBytes(ResearchCancelRequest instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Serializes the body fully first so its byte count is known. The five-byte example above
		/// goes out as 05 followed by those bytes.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, ResearchCancelRequest instance)
		{
			var data = SerializeToBytes(instance);
			
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
}
