/*
 * Encodes and decodes a research-cancel response made of four fields. They are an optional nested
 * ErrorMessage (field 1), a varint IsCanceled flag (field 2), a repeated Stat message (field 3)
 * and a varint TaskId (field 4). Every decoding overload reaches one of three loops: read to end
 * of stream, read up to a varint length prefix, or read a caller-given length. Each loop first
 * resets IsCanceled and makes sure StatList exists. Nested messages are read and written
 * length-delimited, and Serialize borrows a scratch MemoryStream from ProtocolParser.Stack to
 * measure each one before writing its prefix.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace Com.Elroria.Millennium.Protobuf.Research
{
	[global::System.Serializable]
	public class ResearchCancelResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Null when the input carries no field 1, and Serialize then omits field 1.
		/// </summary>
		public ErrorMessage Error;
		public bool IsCanceled;
		/// <summary>
		/// After any decode this is non-null, and it is empty when no field 3 appeared.
		/// </summary>
		public List<Stat> StatList;
		public long TaskId;

		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static ResearchCancelResponse Deserialize(global::System.IO.Stream stream)
		{
			var instance = new ResearchCancelResponse();
			Deserialize(stream, instance);
			return instance;
		}

		public static ResearchCancelResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			ResearchCancelResponse instance = new ResearchCancelResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static ResearchCancelResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			ResearchCancelResponse instance = new ResearchCancelResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		
		
		
		public static ResearchCancelResponse Deserialize(byte[] buffer)
		{
			ResearchCancelResponse instance = new ResearchCancelResponse();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize((global::System.IO.Stream) ms, instance);
			return instance;
		}

		public static ResearchCancelResponse Deserialize(byte[] buffer, ResearchCancelResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize((global::System.IO.Stream) ms, instance);
			return instance;
		}

		public static ResearchCancelResponse Deserialize(global::System.IO.Stream stream, ResearchCancelResponse instance)
		{
			// Only IsCanceled is reset here, so TaskId and Error keep earlier values when their
			// fields are absent. StatList is not cleared, so decoding twice into one instance
			// appends the second set of stats after the first.
			instance.IsCanceled = global::System.Boolean.Parse("false");
			if(instance.StatList == null)
				instance.StatList = new List<Stat>();
			while(true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;

				switch(keyByte)
				{
					// Key 10 is field 1 with length-delimited wire type (1 << 3 | 2). An existing
					// Error object is filled in place, so values it already held survive unless
					// the input overwrites them.
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 16:
						instance.IsCanceled = ProtocolParser.ReadBool(stream);
						continue;
					// Key 26 is field 3, length-delimited. Each occurrence adds one Stat, so the
					// list keeps the order seen on the wire.
					case 26:
						instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					// Key 32 is field 4 as a varint. A negative TaskId arrives as a ten-byte
					// varint and is reinterpreted back to a long.
					case 32:
						instance.TaskId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Other bytes begin a possibly multi-byte key. Field 0 throws, and any
						// other unknown field is skipped.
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
		
		
	
		public static ResearchCancelResponse DeserializeLengthDelimited(global::System.IO.Stream stream, ResearchCancelResponse instance)
		{
			instance.IsCanceled = global::System.Boolean.Parse("false");
			if(instance.StatList == null)
				instance.StatList = new List<Stat>();
			long length = ProtocolParser.ReadUInt32(stream);
			// The limit bounds only this outer message. Each nested ErrorMessage and Stat reads
			// its own prefix, and if one of them runs past the outer end the check below throws.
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
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 16:
						instance.IsCanceled = ProtocolParser.ReadBool(stream);
						continue;
					case 26:
						instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 32:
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
		/// Same loop as the delimited form with the length passed in, and the same resets happen
		/// first. A length of 0 still leaves IsCanceled false and StatList non-null.
		/// </summary>
		public static ResearchCancelResponse DeserializeLength(global::System.IO.Stream stream, int length, ResearchCancelResponse instance)
		{
			instance.IsCanceled = global::System.Boolean.Parse("false");
			if(instance.StatList == null)
				instance.StatList = new List<Stat>();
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
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 16:
						instance.IsCanceled = ProtocolParser.ReadBool(stream);
						continue;
					case 26:
						instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 32:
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
		/// Writes fields in numeric order: Error only when non-null, then IsCanceled, then one
		/// entry per Stat, then TaskId. Decoders here accept any order, so this order only fixes
		/// the byte layout.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, ResearchCancelResponse instance)
		{
			var msField = ProtocolParser.Stack.Pop ();

			if(instance.Error != null)
			{
				stream.WriteByte((byte) 10);
				// Clears what an earlier nested message left in the shared scratch buffer. Without
				// this, the length written next would include stale bytes.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				// The reader needs the length before the body, hence the scratch buffer. Example:
				// a 7-byte error body becomes 0A 07 followed by those 7 bytes.
				ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
				msField.WriteTo(stream);
			}
			// IsCanceled is always written, so false appears as 10 00.
			stream.WriteByte((byte) 16);
			ProtocolParser.WriteBool(stream, instance.IsCanceled);
			// A null or empty list writes nothing for field 3, and a reader decodes that as an
			// empty list.
			if(instance.StatList != null)
			{
				foreach(var i in instance.StatList)
				{
					stream.WriteByte((byte) 26);
					msField.SetLength(0);
					global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, i);
					ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
					msField.WriteTo(stream);
				}
			}
			stream.WriteByte((byte) 32);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.TaskId);


			ProtocolParser.Stack.Push (msField);
		}

		public static byte[] SerializeToBytes(ResearchCancelResponse instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Serializes to a byte array first so the varint prefix can carry the exact body length.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, ResearchCancelResponse instance)
		{
			var data = SerializeToBytes(instance);
			
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}

}
