/*
 * Encodes and decodes a march-sending response in protocol buffer wire format with four fields: an
 * optional error message, an optional march, a repeated list of unit quantities and a
 * shield-seconds count. Each Deserialize overload either creates an instance or fills one passed
 * in, and all of them end in one of three read loops. The loops differ only in where they stop: at
 * end of stream, at a length prefix read from the stream, or at a length the caller gives.
 * Serialize writes the fields in field-number order, and the byte-array and length-delimited
 * helpers wrap it.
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
	public class SendGatheringMarchResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{

		/// <summary>
		/// Field 1, written only when not null; if a second field-1 entry arrives on read, it is
		/// merged into the existing object rather than replacing it.
		/// </summary>
		public ErrorMessage Error;
		public March March;
		/// <summary>
		/// Field 3; every read loop first makes it non-null, and reading into an instance that
		/// already holds units appends to them rather than clearing them.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitList;
		/// <summary>
		/// Field 4, a varint; Serialize writes it even when it is zero.
		/// </summary>
		public long ShieldSecondsRemaining;
		/// <summary>
		/// Reads into this instance, so values already set stay unless the buffer overwrites them
		/// or merges into them.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }

		public static SendGatheringMarchResponse Deserialize(Stream stream)
		{var instance = new SendGatheringMarchResponse(); Deserialize(stream, instance); return instance; }

		public static SendGatheringMarchResponse DeserializeLengthDelimited(Stream stream)
		{
			var instance = new SendGatheringMarchResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static SendGatheringMarchResponse DeserializeLength(Stream stream, int length)
		{
			var instance = new SendGatheringMarchResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static SendGatheringMarchResponse Deserialize(byte[] buffer)
		{var instance = new SendGatheringMarchResponse(); using(var ms = new MemoryStream(buffer)) Deserialize(ms, instance); return instance; }


		public static SendGatheringMarchResponse Deserialize(byte[] buffer, SendGatheringMarchResponse instance)
		{using(var ms = new MemoryStream(buffer)) Deserialize(ms, instance); return instance; }

		/// <summary>
		/// Reads keys until ReadByte returns -1, so the message must fill the rest of the stream;
		/// an empty stream yields an instance whose only set member is an empty UnitList.
		/// </summary>
		public static SendGatheringMarchResponse Deserialize(Stream stream, SendGatheringMarchResponse instance)
		{
		    if(instance.UnitList == null) { instance.UnitList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>(); }
			while(true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				// Each case is a one-byte protobuf key, (field number << 3) | wire type: 10 is
				// field 1 length-delimited, 18 is field 2, 26 is field 3, and 32 is field 4 as a
				// varint (4<<3|0).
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
						// Any other first byte is decoded as a full key, which may span several
						// bytes, and skipped by its wire type. This includes a known field number
						// sent with an unexpected wire type, so unknown data is passed over.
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
		/// Needs a stream whose Position can be read, since the stop point is an absolute position.
		/// </summary>
		public static SendGatheringMarchResponse DeserializeLengthDelimited(Stream stream, SendGatheringMarchResponse instance)
		{
		    if(instance.UnitList == null) { instance.UnitList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>(); }
			// The prefix counts bytes after itself: a prefix of 12 read at position 0 leaves
			// Position at 1, so reading stops at 13.
			long length = (long)ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while(stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				// Inside a declared length, running out of bytes means truncated input, unlike the
				// unbounded loop, where it is the normal end.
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
			
			// A nested field whose own length runs past the limit leaves Position beyond it, and
			// this check turns that into an error.
			if(stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		/// <summary>
		/// The same loop, bounded by a byte count the caller supplies; no prefix is read from the
		/// stream.
		/// </summary>
		public static SendGatheringMarchResponse DeserializeLength(Stream stream, int length, SendGatheringMarchResponse instance)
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

		public static void Serialize(Stream stream, SendGatheringMarchResponse instance)
		{
		    // The borrowed buffer is pushed back at the end. Each nested field is serialized into
		    // it first, so its byte count can be written before its bytes.
		    var msField = ProtocolParser.Stack.Pop();
			if(instance.Error != null) {
				stream.WriteByte(10);
				// The buffer is cleared before each nested field because the same one is reused
				// for every field and every list item.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				uint length77 = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length77);
				msField.WriteTo(stream); }
			if(instance.March != null) {
				stream.WriteByte(18);
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(msField, instance.March);
				uint length78 = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length78);
				msField.WriteTo(stream); }
			if(instance.UnitList != null)
			{
				// Each unit becomes its own field-3 entry with its own prefix; a Quantity encoding
				// to 5 bytes is written as 26, 5, then those 5 bytes.
				foreach(var i in instance.UnitList)
				{
					stream.WriteByte(26);
					msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
					uint length80 = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length80);
					msField.WriteTo(stream);
				}
			}
				stream.WriteByte(32);
				// A negative value is cast to ulong, so -1 becomes a ten-byte varint and casts
				// back to -1 on read.
				ProtocolParser.WriteUInt64(stream, (ulong)instance.ShieldSecondsRemaining);
		        ProtocolParser.Stack.Push(msField);
		}
		

		public static byte[] SerializeToBytes(SendGatheringMarchResponse instance)
		{using(var ms = new MemoryStream()) { Serialize(ms, instance); return ms.ToArray(); } }

		/// <summary>
		/// Builds the whole message in memory first so its length is known before the prefix is
		/// written; DeserializeLengthDelimited reads this form back.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, SendGatheringMarchResponse instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, ((uint)buffer.Length));
			stream.Write(buffer, 0, buffer.Length);
		}

	}
	
}
