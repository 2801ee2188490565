/*
 * Holds the reply to a unit-destroy request as a protocol buffer message and converts it to and
 * from the wire format. Field 1 is an error message, field 2 a quantity and field 3 a repeated
 * list of stats, and all three are encoded as length-delimited nested messages. Every static
 * Deserialize overload ends in one of three parsing loops, which differ only in where the message
 * stops: at end of stream, after a varint length prefix, or after a length the caller passes in.
 * Parsing into an existing instance merges into it rather than replacing it. Serialize writes each
 * present field through a scratch MemoryStream taken from the parser's shared stack, so the
 * field's length can be written before its bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Military
{
	[global::System.Serializable]
	public class UnitsDestroyResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		public ErrorMessage Error;
		public Com.Elroria.Millennium.Protobuf.Commons.Quantity Quantity;
		/// <summary>
		/// Repeated field 3. Each occurrence on the wire becomes one entry, in stream order, and
		/// every deserializer first replaces a null list with an empty one.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
		public UnitsDestroyResponse()
		{
		}
		/// <summary>
		/// Parses into this object rather than a new one, so an existing Error or Quantity is
		/// merged into and decoded stats are appended to those already in StatList.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return (SilentOrbit.ProtocolBuffers.IProtoBuf)UnitsDestroyResponse.Deserialize(buffer, this);
		}
		public static UnitsDestroyResponse Deserialize(Stream stream)
		{
			UnitsDestroyResponse instance = new UnitsDestroyResponse();
			UnitsDestroyResponse.Deserialize(stream, instance);
			return instance;
		}
		/// <summary>
		/// Reads a varint length prefix first and stops exactly at that many bytes, so the stream
		/// can go on with other data after this message.
		/// </summary>
		public static UnitsDestroyResponse DeserializeLengthDelimited(Stream stream)
		{
			UnitsDestroyResponse instance = new UnitsDestroyResponse();
			UnitsDestroyResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		/// <summary>
		/// Like DeserializeLengthDelimited, but the byte count comes from the caller and no prefix
		/// is read from the stream.
		/// </summary>
		public static UnitsDestroyResponse DeserializeLength(Stream stream, int length)
		{
			UnitsDestroyResponse instance = new UnitsDestroyResponse();
			UnitsDestroyResponse.DeserializeLength(stream, length, instance);
			return instance;
		}
		public static UnitsDestroyResponse Deserialize(byte[] buffer)
		{
			UnitsDestroyResponse instance = new UnitsDestroyResponse();
			using(MemoryStream ms = new MemoryStream(buffer))
				UnitsDestroyResponse.Deserialize(ms, instance);
			return instance;
		}
		public static UnitsDestroyResponse Deserialize(byte[] buffer, UnitsDestroyResponse instance)
		{
			using(MemoryStream ms = new MemoryStream(buffer))
				UnitsDestroyResponse.Deserialize(ms, instance);
			return instance;
		}
		public static UnitsDestroyResponse Deserialize(Stream stream, UnitsDestroyResponse instance)
		{
			// After any deserialize call StatList is non-null, even when the input held no stats,
			// so case 26 can add to it without a check.
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			while(true)
			{
				// In this unframed form, end of stream is the only end of the message; an empty
				// stream gives an instance with null Error and Quantity and an empty StatList.
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				switch (keyByte)
				{
					// Single-byte keys are (field << 3) | wire type: 10 is field 1 with wire type
					// 2 (length-delimited), 18 is field 2 and 26 is field 3, both with the same
					// wire type.
					case 10:
						// A repeated field 1 is merged into the Error already read instead of
						// replacing it.
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if(instance.Quantity == null)
							instance.Quantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
						continue;
					case 26:
						instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
				}
				// Bytes not matched above land here: keys that need more than one varint byte,
				// unknown fields, and known fields sent with an unexpected wire type. ReadKey
				// finishes decoding the key, and the field's value is then skipped rather than
				// stored.
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				// Field number 0 is never valid in protocol buffers, so it means the stream is
				// misaligned or corrupt.
				if(field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				continue;
			}
			return instance;
		}
		public static UnitsDestroyResponse DeserializeLengthDelimited(Stream stream, UnitsDestroyResponse instance)
		{
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			// The limit is absolute: if the prefix holds 7 and ends at position 1, the message
			// must end at position 8. Using Position means the stream has to be seekable.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(true)
			{
				// The loop must stop exactly at the limit; a position past it means a nested read
				// crossed the message boundary, which throws.
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Running out of data before the limit means the input is truncated, unlike the
				// unframed form, where end of stream ends the message normally.
				if(keyByte == -1)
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
						if(instance.Quantity == null)
							instance.Quantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
						continue;
					case 26:
						instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
				}
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if(field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				continue;
			}
			return instance;
		}
		public static UnitsDestroyResponse DeserializeLength(Stream stream, int length, UnitsDestroyResponse instance)
		{
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			// Here the limit is counted from the current position, with no prefix read: length 5
			// at position 20 gives a limit of 25.
			long limit = stream.Position + length;
			while(true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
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
						if(instance.Quantity == null)
							instance.Quantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
						continue;
					case 26:
						instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
				}
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if(field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				continue;
			}
			return instance;
		}
		public byte[] ToBytes()
		{
			return UnitsDestroyResponse.SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, UnitsDestroyResponse instance)
		{
			// One scratch stream is borrowed from the shared stack for this call and reused for
			// every nested field, then pushed back once the last field is written.
			var msField1 = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte((byte)10);
				// Emptying the scratch stream before each nested field keeps an earlier field's
				// bytes out of this one's length and payload.
				msField1.SetLength(0);
				ErrorMessage.Serialize(msField1, instance.Error);
				// The length is known only after the nested message is written. An Error of 3
				// bytes is written as key 10, length 3, then those 3 bytes.
				uint lengthField1 = (uint)msField1.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthField1);
				msField1.WriteTo(stream);
			}
			if (instance.Quantity != null)
			{
				stream.WriteByte((byte)18);
				msField1.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField1, instance.Quantity);
				uint lengthField2 = (uint)msField1.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthField2);
				msField1.WriteTo(stream);
			}
			// A null or empty list writes nothing. Each stat gets its own key 26 and length
			// prefix, which case 26 then reads back one entry at a time.
			if(instance.StatList != null)
			{
				foreach(var elem in instance.StatList)
				{
					stream.WriteByte((byte)26);
					msField1.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField1, elem);
					uint lengthField3 = (uint)msField1.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthField3);
					msField1.WriteTo(stream);
				}
			}
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField1);
		}
		public static byte[] SerializeToBytes(UnitsDestroyResponse instance)
		{
			using(var ms = new MemoryStream())
			{
				UnitsDestroyResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		public static void SerializeLengthDelimited(Stream stream, UnitsDestroyResponse instance)
		{
			// The whole message is serialized first so that its byte count can be written as a
			// varint prefix ahead of it, the framing DeserializeLengthDelimited expects.
			byte[] buffer = UnitsDestroyResponse.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
}
