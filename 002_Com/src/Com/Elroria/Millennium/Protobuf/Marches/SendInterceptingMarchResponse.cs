/*
 * Encodes and decodes the response to an intercepting march request in protocol buffer wire
 * format. It carries an optional error, an optional march, the unit quantities and a
 * shield-seconds count, with the same field numbers and key bytes as SendGatheringMarchResponse.
 * Deserialize overloads create or fill an instance and feed one of three loops, which stop at end
 * of stream, at a prefixed length, or at a caller-given length. Serialize writes fields in number
 * order and sizes each nested message in a buffer borrowed from ProtocolParser.Stack.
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
	public class SendInterceptingMarchResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{

		/// <summary>
		/// Field 1, written only when not null; a second field-1 entry on read is merged into it.
		/// </summary>
		public ErrorMessage Error;
		/// <summary>
		/// Field 2, handled like Error: optional on write, merged on a repeated read.
		/// </summary>
		public March March;
		/// <summary>
		/// Field 3; each read loop creates it when null and then appends, so decoding twice into
		/// one instance doubles the entries.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitList;
		/// <summary>
		/// Field 4, a varint; it has no presence check and is written even when it is 0.
		/// </summary>
		public long ShieldSecondsRemaining;
		/// <summary>
		/// Fills this instance, keeping any values the buffer does not replace.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }

		public static SendInterceptingMarchResponse Deserialize(Stream stream)
		{var instance = new SendInterceptingMarchResponse(); Deserialize(stream, instance); return instance; }

		public static SendInterceptingMarchResponse DeserializeLengthDelimited(Stream stream)
		{
			var instance = new SendInterceptingMarchResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static SendInterceptingMarchResponse DeserializeLength(Stream stream, int length)
		{
			var instance = new SendInterceptingMarchResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static SendInterceptingMarchResponse Deserialize(byte[] buffer)
		{var instance = new SendInterceptingMarchResponse(); using(var ms = new MemoryStream(buffer)) Deserialize(ms, instance); return instance; }


		public static SendInterceptingMarchResponse Deserialize(byte[] buffer, SendInterceptingMarchResponse instance)
		{using(var ms = new MemoryStream(buffer)) Deserialize(ms, instance); return instance; }

		/// <summary>
		/// Stops cleanly only at end of stream (ReadByte returns -1), so the message must be the
		/// last thing in it.
		/// </summary>
		public static SendInterceptingMarchResponse Deserialize(Stream stream, SendInterceptingMarchResponse instance)
		{
		    if(instance.UnitList == null) { instance.UnitList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>(); }
			while(true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				// 10, 18 and 26 are fields 1 to 3 with wire type 2 (length-delimited), and 32 is
				// field 4 with wire type 0 (varint), since a key is (field << 3) | wire type.
				switch(keyByte)
				{
					case 10:
					if (instance.Error == null) {
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream); } else {
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error); }
						continue;
					case 18:
					if (instance.March == null) {
						instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream); } else {
						Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March); }
						continue;
					case 26:
						instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.ShieldSecondsRemaining = (long) ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Any other byte begins a full key that may span several bytes; field 0 is
						// rejected, and any other unknown field is skipped by its wire type.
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
		/// The stream must report Position, which the loop compares against an absolute end.
		/// </summary>
		public static SendInterceptingMarchResponse DeserializeLengthDelimited(Stream stream, SendInterceptingMarchResponse instance)
		{
		    if(instance.UnitList == null) { instance.UnitList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>(); }
			// The prefix is turned into an absolute end: a prefix of 8 read at position 10 leaves
			// Position at 11, so reading stops at 19.
			long length = (long)ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while(stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				// Hitting end of stream before the declared end means the data was cut short.
				if(keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 10:
					if (instance.Error == null) {
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream); } else {
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error); }
						continue;
					case 18:
					if (instance.March == null) {
						instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream); } else {
						Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March); }
						continue;
					case 26:
						instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.ShieldSecondsRemaining = (long) ProtocolParser.ReadUInt64(stream);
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
			
			// Reports a nested field whose length ran past this message's end.
			if(stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		/// <summary>
		/// Bounded by a length the caller already knows, so no prefix is consumed.
		/// </summary>
		public static SendInterceptingMarchResponse DeserializeLength(Stream stream, int length, SendInterceptingMarchResponse instance)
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
					if (instance.Error == null) {
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream); } else {
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error); }
						continue;
					case 18:
					if (instance.March == null) {
						instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream); } else {
						Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March); }
						continue;
					case 26:
						instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.ShieldSecondsRemaining = (long) ProtocolParser.ReadUInt64(stream);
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

		public static void Serialize(Stream stream, SendInterceptingMarchResponse instance)
		{
		    // One pooled buffer is shared by all nested fields and returned to the stack after the
		    // last write.
		    var msField = ProtocolParser.Stack.Pop();
			if(instance.Error != null) {
				stream.WriteByte(10);
				// The buffer is emptied before each use, so no bytes from a previous field or unit
				// leak into the next one.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				uint length108 = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length108);
				msField.WriteTo(stream); }
			if(instance.March != null) {
				stream.WriteByte(18);
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(msField, instance.March);
				uint length109 = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length109);
				msField.WriteTo(stream); }
			if(instance.UnitList != null)
			{
				// Each unit is its own field-3 record; a null list writes nothing, and an empty
				// list writes nothing too.
				foreach(var i in instance.UnitList)
				{
					stream.WriteByte(26);
					msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
					uint length111 = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length111);
					msField.WriteTo(stream);
				}
			}
				stream.WriteByte(32);
				// The ulong cast keeps negative counts round-trippable: -1 is written as ten
				// varint bytes and read back as -1.
				ProtocolParser.WriteUInt64(stream, (ulong)instance.ShieldSecondsRemaining);
		        ProtocolParser.Stack.Push(msField);
		}
		

		public static byte[] SerializeToBytes(SendInterceptingMarchResponse instance)
		{using(var ms = new MemoryStream()) { Serialize(ms, instance); return ms.ToArray(); } }

		/// <summary>
		/// Produces the prefixed form by building the full byte array first, then writing its
		/// length and its bytes.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, SendInterceptingMarchResponse instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, ((uint)buffer.Length));
			stream.Write(buffer, 0, buffer.Length);
		}

	}
	
}
