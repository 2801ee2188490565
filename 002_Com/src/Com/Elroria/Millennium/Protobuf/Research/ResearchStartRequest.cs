/*
 * Encodes and decodes a research-start request with three varint fields: BaseId (field 1),
 * CharacteristicWodId (field 2) and IsInstant (field 3). Decoding enters through overloads that
 * create or reuse an instance and reach one of three loops. One reads to end of stream, one reads
 * a varint length prefix and then that many bytes, and one reads a byte count given by the caller.
 * Serialize always writes all three fields, and SerializeToBytes and SerializeLengthDelimited wrap
 * it. Fields missing from the input keep whatever value the instance already had.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace Com.Elroria.Millennium.Protobuf.Research
{
	[global::System.Serializable]
	public class ResearchStartRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		public long BaseId;
		/// <summary>
		/// Carried on the wire as a 64-bit varint, not a 32-bit one.
		/// </summary>
		public int CharacteristicWodId;
		public bool IsInstant;

		/// <summary>
		/// Fills this instance in place and returns it.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static ResearchStartRequest Deserialize(global::System.IO.Stream stream)
		{
			var instance = new ResearchStartRequest();
			Deserialize(stream, instance);
			return instance;
		}

		public static ResearchStartRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			ResearchStartRequest instance = new ResearchStartRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static ResearchStartRequest DeserializeLength(global::System.IO.Stream stream, int length)
		{
			ResearchStartRequest instance = new ResearchStartRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		
		
		
		public static ResearchStartRequest Deserialize(byte[] buffer)
		{
			ResearchStartRequest instance = new ResearchStartRequest();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize((global::System.IO.Stream) ms, instance);
			return instance;
		}

		public static ResearchStartRequest Deserialize(byte[] buffer, ResearchStartRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize((global::System.IO.Stream) ms, instance);
			return instance;
		}

		/// <summary>
		/// Consumes the whole remaining stream as one message, ending when ReadByte returns -1.
		/// </summary>
		public static ResearchStartRequest Deserialize(global::System.IO.Stream stream, ResearchStartRequest instance)
		{
			while(true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;

				switch(keyByte)
				{
					case 8:
						instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						// The varint is truncated to its low 32 bits. Serialize sign-extends a
						// negative int to ulong, so -1 is sent as ten bytes and still reads back
						// as -1.
						instance.CharacteristicWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						// Key 24 is field 3 as a varint, read as a boolean.
						instance.IsInstant = ProtocolParser.ReadBool(stream);
						continue;
					default:
						// Decodes a possibly multi-byte key so that unknown fields can be skipped.
						// Field number 0 is rejected as corrupt.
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
		
		
	
		public static ResearchStartRequest DeserializeLengthDelimited(global::System.IO.Stream stream, ResearchStartRequest instance)
		{
			// Reads the varint length and sets the end position. This needs a seekable stream
			// because it reads Position.
			long length = ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while(true)
			{
				// Stopping exactly at the limit ends the message. Passing it means the last field
				// overran the declared length, so the code throws.
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Running out of input inside the declared length throws rather than returning a
				// partly filled instance.
				if(keyByte == -1)
					throw new global::System.IO.EndOfStreamException();

				switch(keyByte)
				{
					case 8:
						instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.CharacteristicWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.IsInstant = ProtocolParser.ReadBool(stream);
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
		/// The caller supplies the byte count instead of a prefix. A length of 0 returns the
		/// instance untouched.
		/// </summary>
		public static ResearchStartRequest DeserializeLength(global::System.IO.Stream stream, int length, ResearchStartRequest instance)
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
						instance.CharacteristicWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.IsInstant = ProtocolParser.ReadBool(stream);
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
		/// Example: BaseId 1, CharacteristicWodId 2 and IsInstant true produce 08 01 10 02 18 01.
		/// Defaults such as 0 and false are still written. The buffer taken from
		/// ProtocolParser.Stack is pushed back before returning so the shared pool stays balanced.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, ResearchStartRequest instance)
		{
			var msField = ProtocolParser.Stack.Pop ();

			stream.WriteByte((byte) 8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
			stream.WriteByte((byte) 16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.CharacteristicWodId);
			stream.WriteByte((byte) 24);
			ProtocolParser.WriteBool(stream, instance.IsInstant);


			ProtocolParser.Stack.Push (msField);
		}

		public static byte[] SerializeToBytes(ResearchStartRequest instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Writes the body length as a varint prefix before the body, so the six-byte example above
		/// becomes 06 08 01 10 02 18 01.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, ResearchStartRequest instance)
		{
			var data = SerializeToBytes(instance);
			
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
}
