/*
 * Encodes and decodes a request to send an intercepting march in protocol buffer wire format. It
 * has a required base position, a target march id, a repeated list of unit quantities and a hero
 * id. The Deserialize overloads create or fill an instance and share three read loops: one reads
 * to end of stream, one to a length prefix read from the stream, and one to a caller-given length.
 * Serialize enforces the one required field and writes all four fields in number order, borrowing
 * a buffer from ProtocolParser.Stack to size the nested messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using Com.Elroria.Millennium.Protobuf.Marches;

namespace Com.Elroria.Millennium.Protobuf.Marches
{
	[System.Serializable]
	public class SendInterceptingMarchRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{

		/// <summary>
		/// Field 1, required only when writing, where Serialize throws if it is null. Reading does
		/// not check it, so a decoded instance can still have it null.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition OwningBase;
		/// <summary>
		/// Field 2, a varint with key 16; always written, zero included.
		/// </summary>
		public long TargetMarchId;
		/// <summary>
		/// Field 3; the read loops make it non-null and append to any units already present.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitList;
		/// <summary>
		/// Field 4, a varint; always written, like the target id.
		/// </summary>
		public long HeroId;
		/// <summary>
		/// Decodes into this instance itself, so earlier values persist unless the buffer
		/// overwrites them or merges into them.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }

		public static SendInterceptingMarchRequest Deserialize(Stream stream)
		{var instance = new SendInterceptingMarchRequest(); Deserialize(stream, instance); return instance; }

		public static SendInterceptingMarchRequest DeserializeLengthDelimited(Stream stream)
		{
			var instance = new SendInterceptingMarchRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static SendInterceptingMarchRequest DeserializeLength(Stream stream, int length)
		{
			var instance = new SendInterceptingMarchRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static SendInterceptingMarchRequest Deserialize(byte[] buffer)
		{var instance = new SendInterceptingMarchRequest(); using(var ms = new MemoryStream(buffer)) Deserialize(ms, instance); return instance; }


		public static SendInterceptingMarchRequest Deserialize(byte[] buffer, SendInterceptingMarchRequest instance)
		{using(var ms = new MemoryStream(buffer)) Deserialize(ms, instance); return instance; }

		/// <summary>
		/// Ends only when ReadByte returns -1, so nothing may follow the message in the stream.
		/// </summary>
		public static SendInterceptingMarchRequest Deserialize(Stream stream, SendInterceptingMarchRequest instance)
		{
		    if(instance.UnitList == null) { instance.UnitList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>(); }
			while(true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				// Keys are (field << 3) | wire type: 10 is field 1 length-delimited, 16 is field 2
				// varint (2<<3|0), 26 is field 3 length-delimited, and 32 is field 4 varint.
				switch(keyByte)
				{
					case 10:
					// A repeated field-1 entry is merged into the position already read instead of
					// replacing it.
					if (instance.OwningBase == null) {
						instance.OwningBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream); } else {
						Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase); }
						continue;
					case 16:
						instance.TargetMarchId = (long) ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.HeroId = (long) ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Unrecognised bytes start a full, possibly multi-byte key; field 0 is
						// rejected, and every other unknown field is skipped by its wire type.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch(key.Field)
						{
							case 0:
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		/// <summary>
		/// Needs a stream whose Position can be read, because the end point is computed as an
		/// absolute position.
		/// </summary>
		public static SendInterceptingMarchRequest DeserializeLengthDelimited(Stream stream, SendInterceptingMarchRequest instance)
		{
		    if(instance.UnitList == null) { instance.UnitList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>(); }
			// The prefix is read first and then made absolute: a prefix of 20 read at position 4
			// moves Position to 5, giving an end at 25.
			long length = (long)ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while(stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				// End of stream before the declared end means the input is truncated.
				if(keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 10:
					if (instance.OwningBase == null) {
						instance.OwningBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream); } else {
						Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase); }
						continue;
					case 16:
						instance.TargetMarchId = (long) ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.HeroId = (long) ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch(key.Field)
						{
							case 0:
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			// Catches a nested field whose own length carried reading past this message's end.
			if(stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		/// <summary>
		/// Same loop, but the caller supplies the byte count and no prefix is read.
		/// </summary>
		public static SendInterceptingMarchRequest DeserializeLength(Stream stream, int length, SendInterceptingMarchRequest instance)
		{
  		    if(instance.UnitList == null) { instance.UnitList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>(); }
			long limit = stream.Position + length;
			while(stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 10:
					if (instance.OwningBase == null) {
						instance.OwningBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream); } else {
						Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase); }
						continue;
					case 16:
						instance.TargetMarchId = (long) ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.HeroId = (long) ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch(key.Field)
						{
							case 0:
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		public byte[] ToBytes() { return SerializeToBytes(this); }

		public static void Serialize(Stream stream, SendInterceptingMarchRequest instance)
		{
		    // The pooled buffer is reused for the base and for each unit, and is pushed back after
		    // the last field.
		    var msField = ProtocolParser.Stack.Pop();
			// The null check comes before any byte is written, so a rejected request adds nothing
			// to the stream.
			if(instance.OwningBase == null)
				throw new ProtocolBufferException("OwningBase is required by the proto specification.");
				stream.WriteByte(10);
				// The nested position is serialized into the cleared buffer first so its length
				// can precede it on the stream.
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.Serialize(msField, instance.OwningBase);
				uint length93 = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length93);
				msField.WriteTo(stream);
				// The target id is written without a presence check, so a default of 0 still costs
				// two bytes.
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.TargetMarchId);
			if(instance.UnitList != null)
			{
				// Each unit is written as a separate field-3 entry with its own length prefix, and
				// a null list writes nothing.
				foreach(var i in instance.UnitList)
				{
					stream.WriteByte(26);
					msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
					uint length95 = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length95);
					msField.WriteTo(stream);
				}
			}
				stream.WriteByte(32);
				// A negative hero id cast to ulong becomes a ten-byte varint; the read casts it
				// back to the same long.
				ProtocolParser.WriteUInt64(stream, (ulong)instance.HeroId);
		        ProtocolParser.Stack.Push(msField);
		}
		

		public static byte[] SerializeToBytes(SendInterceptingMarchRequest instance)
		{using(var ms = new MemoryStream()) { Serialize(ms, instance); return ms.ToArray(); } }

		/// <summary>
		/// Serializes to a byte array first to learn the length, then writes the prefix followed by
		/// the bytes, the form DeserializeLengthDelimited expects.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, SendInterceptingMarchRequest instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, ((uint)buffer.Length));
			stream.Write(buffer, 0, buffer.Length);
		}

	}
	
}
