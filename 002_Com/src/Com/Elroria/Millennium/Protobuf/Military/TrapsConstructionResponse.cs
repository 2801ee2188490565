/*
 * Encodes and decodes a five-field response: an optional error, a flag, a repeated list of Stat,
 * an optional TrapsTask and an optional Quantity. Every Deserialize overload ends in one of three
 * read loops, which stop at end of stream, at a varint length prefix, or at a length the caller
 * passes. Each loop first makes sure StatList exists, then dispatches on the single key byte. It
 * reads into nested messages that are already present and appends each Stat record. Serialize
 * writes the fields in field-number order, leaving out null nested messages and a null list but
 * always writing IsInstant, and frames each nested message through one pooled scratch stream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Military
{
    [Serializable]
    public class TrapsConstructionResponse: SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, a nested message; Serialize leaves it out when it is null, so a reader leaves
        /// it null.
        /// </summary>
        public ErrorMessage Error;
        /// <summary>
        /// Field 2, a varint bool, written unconditionally.
        /// </summary>
        public bool IsInstant;
        /// <summary>
        /// Field 3, repeated; each element is its own length-delimited record under key 26, and
        /// readers append the elements in wire order.
        /// </summary>
        public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
        /// <summary>
        /// Field 4, a nested message, left out when null.
        /// </summary>
        public TrapsTask TrapsTask;
        /// <summary>
        /// Field 5, a nested message, left out when null.
        /// </summary>
        public Com.Elroria.Millennium.Protobuf.Commons.Quantity Quantity;

        /// <summary>
        /// Deserializes into this instance, so Stat entries are appended to any StatList it already
        /// has instead of replacing it.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        public TrapsConstructionResponse()
        {
        }
		
		
        public static TrapsConstructionResponse Deserialize(System.IO.Stream stream)
        {
            TrapsConstructionResponse instance = new TrapsConstructionResponse();
            Deserialize(stream, instance);
            return instance;
        }

        public static TrapsConstructionResponse DeserializeLengthDelimited(System.IO.Stream stream)
        {
            TrapsConstructionResponse instance = new TrapsConstructionResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static TrapsConstructionResponse DeserializeLength(System.IO.Stream stream, int length)
        {
            TrapsConstructionResponse instance = new TrapsConstructionResponse();
            DeserializeLength(stream, length, instance);
            return instance;
        }
		
		public static TrapsConstructionResponse Deserialize(byte[] buffer)
		{
			TrapsConstructionResponse instance = new TrapsConstructionResponse();
			using(MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static TrapsConstructionResponse Deserialize(byte[] buffer, TrapsConstructionResponse instance)
		{
			using(MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
        /// <summary>
        /// Reads until end of stream, so the stream must end where this message ends.
        /// </summary>
        public static TrapsConstructionResponse Deserialize(Stream stream, TrapsConstructionResponse instance)
        {
			// The list is created before reading so that field 3 records can be appended; an
			// existing list is kept, so reusing an instance accumulates entries from earlier
			// reads.
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            while (true)
            {
                // Keys handled here: 10 is field 1 length-delimited (1 << 3 | 2), 16 is field 2
                // varint, and 26, 34 and 42 are fields 3 to 5, all length-delimited.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                    // Other keys, multi-byte ones included, are read in full and skipped; field
                    // number 0 is not valid protobuf and is rejected.
                    default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
						continue;
					case 10:
						// A repeated occurrence of a nested field is read into the object already
						// present rather than replacing it.
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
					case 16:
					instance.IsInstant = ProtocolParser.ReadBool(stream);
					continue;
					case 26:
					// Each key 26 record adds one Stat; if none arrive, the list stays empty but
					// non-null.
					instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
					continue;
					case 34:
						if(instance.TrapsTask == null)
							instance.TrapsTask = Com.Elroria.Millennium.Protobuf.Military.TrapsTask.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Military.TrapsTask.DeserializeLengthDelimited(stream, instance.TrapsTask);
					continue;
					case 42:
						if(instance.Quantity == null)
							instance.Quantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
					continue;
				}
			}

			
			return instance;
		}

        public static TrapsConstructionResponse DeserializeLengthDelimited(Stream stream, TrapsConstructionResponse instance)
		{
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			// Absolute end position: the value of the length prefix plus the position just after
			// the prefix.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // Running out of bytes before limit means the message is truncated.
                if (keyByte == -1)
                    throw new EndOfStreamException();
                switch (keyByte)
                {
                    default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
						continue;
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
					case 16:
					instance.IsInstant = ProtocolParser.ReadBool(stream);
					continue;
					case 26:
					instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
					continue;
					case 34:
						if(instance.TrapsTask == null)
							instance.TrapsTask = Com.Elroria.Millennium.Protobuf.Military.TrapsTask.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Military.TrapsTask.DeserializeLengthDelimited(stream, instance.TrapsTask);
					continue;
					case 42:
						if(instance.Quantity == null)
							instance.Quantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
					continue;
				}
			}
			
			// An exact match is required; a nested record that overruns limit leaves Position past
			// it, and the read fails here.
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
            return instance;
		}
		

        public static TrapsConstructionResponse DeserializeLength(Stream stream, int length, TrapsConstructionResponse instance)
		{
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			// The caller supplies the length; no prefix is consumed, and the count starts at the
			// current position.
			long limit = stream.Position + length;
			while(stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                switch (keyByte)
                {
                    default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
						continue;
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
					case 16:
					instance.IsInstant = ProtocolParser.ReadBool(stream);
					continue;
					case 26:
					instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
					continue;
					case 34:
						if(instance.TrapsTask == null)
							instance.TrapsTask = Com.Elroria.Millennium.Protobuf.Military.TrapsTask.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Military.TrapsTask.DeserializeLengthDelimited(stream, instance.TrapsTask);
					continue;
					case 42:
						if(instance.Quantity == null)
							instance.Quantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
					continue;
				}
			}
			
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
            return instance;
        }
		
		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		
		public static void Serialize(System.IO.Stream stream, TrapsConstructionResponse instance)
		{
			// Pooled scratch stream shared by every nested field below; it is pushed back to the
			// pool at the end.
			MemoryStream msField = ProtocolParser.Stack.Pop();
			uint length;
			if(instance.Error != null)
			{
				stream.WriteByte(10);
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
			// IsInstant has no presence check, so false is still written as key 16 followed by a
			// value.
			stream.WriteByte(16);
			ProtocolParser.WriteBool(stream, instance.IsInstant);
			// A null list and an empty list both produce no bytes, and both deserialize to an
			// empty list.
			if(instance.StatList != null)
			{
				foreach(var i in instance.StatList)
				{	
					stream.WriteByte(26);
					// Cleared for each element because msField is reused; without this, the
					// previous Stat's bytes would stay in the buffer and the length prefix would
					// grow.
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, i);
					length = (uint)msField.Length;
					// Writes the length prefix and then the buffered bytes; for example, a 5-byte
					// Stat writes 26, then 5, then the 5 bytes.
					ProtocolParser.WriteUInt32(stream, length);
					msField.WriteTo(stream);
				
				}
			}
			if(instance.TrapsTask != null)
			{
				stream.WriteByte(34);
				// Reset before TrapsTask so that bytes left over from Error or the last Stat are
				// not included.
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Military.TrapsTask.Serialize(msField, instance.TrapsTask);
				length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
			if(instance.Quantity != null)
			{
				stream.WriteByte(42);
				// Reset again before Quantity for the same reason.
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, instance.Quantity);
				length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
			ProtocolParser.Stack.Push(msField);
		 	
		}
		
		public static byte[] SerializeToBytes(TrapsConstructionResponse instance)
		{
			using(MemoryStream ms = new MemoryStream())
			{
				TrapsConstructionResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

        /// <summary>
        /// Prefixes the whole message with its varint length, which pairs with
        /// DeserializeLengthDelimited.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, TrapsConstructionResponse instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
