/*
 * Encodes and decodes a three-field protocol buffer message: an id, a required nested Quantity and
 * a flag. Each static Deserialize overload creates or takes an instance and ends in one of three
 * read loops. The loops differ only in where they stop: at end of stream, at a varint length
 * prefix read from the stream, or at a length the caller passes. Each loop dispatches on the
 * single key byte and skips unknown fields. Serialize writes the fields in field-number order,
 * buffering Quantity in a pooled MemoryStream so its length can be written before its bytes;
 * ToBytes and SerializeLengthDelimited wrap it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Military
{
    [Serializable]
    public class TrapsConstructionRequest: SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, a varint; Serialize writes it unconditionally, so 0 is still sent.
        /// </summary>
        public long BaseId;
        /// <summary>
        /// Field 2, a nested length-delimited message; Serialize throws if it is null.
        /// </summary>
        public Com.Elroria.Millennium.Protobuf.Commons.Quantity Quantity;
        public bool IsInstant;

        /// <summary>
        /// Reads the buffer into this existing instance, so a non-null Quantity is read into rather
        /// than replaced.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        public TrapsConstructionRequest()
        {
        }
		
		
        public static TrapsConstructionRequest Deserialize(System.IO.Stream stream)
        {
            TrapsConstructionRequest instance = new TrapsConstructionRequest();
            Deserialize(stream, instance);
            return instance;
        }

        public static TrapsConstructionRequest DeserializeLengthDelimited(System.IO.Stream stream)
        {
            TrapsConstructionRequest instance = new TrapsConstructionRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static TrapsConstructionRequest DeserializeLength(System.IO.Stream stream, int length)
        {
            TrapsConstructionRequest instance = new TrapsConstructionRequest();
            DeserializeLength(stream, length, instance);
            return instance;
        }
		
		/// <summary>
		/// The whole buffer is treated as one message with no length prefix.
		/// </summary>
		public static TrapsConstructionRequest Deserialize(byte[] buffer)
		{
			TrapsConstructionRequest instance = new TrapsConstructionRequest();
			using(MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static TrapsConstructionRequest Deserialize(byte[] buffer, TrapsConstructionRequest instance)
		{
			using(MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
        /// <summary>
        /// Reads keys until the stream ends, so the stream must hold nothing after this message.
        /// </summary>
        public static TrapsConstructionRequest Deserialize(Stream stream, TrapsConstructionRequest instance)
        {
            while (true)
            {
                // A key byte is (field << 3) | wire type: 8 is field 1 varint, 18 is field 2
                // length-delimited (2 << 3 | 2), and 24 is field 3 varint.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                    // Any other first byte, including the first byte of a multi-byte key, is
                    // parsed in full by ReadKey and its value skipped by wire type; field number 0
                    // is not valid protobuf, so it is rejected instead of skipped.
                    default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
					// The signed id travels as an unsigned varint and is cast back, so negative
					// ids round-trip; a repeated field 1 overwrites the earlier value.
					instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
					case 18:
						// The existing Quantity object is reused and read into rather than
						// replaced.
						if(instance.Quantity == null)
							instance.Quantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
					continue;
					case 24:
					instance.IsInstant = ProtocolParser.ReadBool(stream);
					continue;
				}
			}

			
			return instance;
		}

        public static TrapsConstructionRequest DeserializeLengthDelimited(Stream stream, TrapsConstructionRequest instance)
		{
			// Turns the varint prefix into an absolute end position; for example, a prefix of 7
			// whose read ends at position 10 gives a limit of 17.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // Inside a declared length, end of stream means the input is truncated, unlike the
                // top-level loop, where it ends the message.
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
					case 8:
					instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
					case 18:
						if(instance.Quantity == null)
							instance.Quantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
					continue;
					case 24:
					instance.IsInstant = ProtocolParser.ReadBool(stream);
					continue;
				}
			}
			
			// A nested read or a skipped field can step past limit; landing anywhere but exactly
			// on it means the prefix and the contents disagree.
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
            return instance;
		}
		

        /// <summary>
        /// The same loop as the length-delimited form, but the caller supplies the byte count and
        /// no prefix is read.
        /// </summary>
        public static TrapsConstructionRequest DeserializeLength(Stream stream, int length, TrapsConstructionRequest instance)
		{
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
					case 8:
					instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
					case 18:
						if(instance.Quantity == null)
							instance.Quantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
					continue;
					case 24:
					instance.IsInstant = ProtocolParser.ReadBool(stream);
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
		
		public static void Serialize(System.IO.Stream stream, TrapsConstructionRequest instance)
		{
			// Scratch buffer borrowed from the shared pool and pushed back at the end; it measures
			// Quantity before that message is written.
			MemoryStream msField = ProtocolParser.Stack.Pop();
			uint length;
			stream.WriteByte(8);
			// A negative id becomes a large ulong, for example -1 gives 0xFFFFFFFFFFFFFFFF, which
			// encodes as a ten-byte varint.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
			if(instance.Quantity == null) throw new ProtocolBufferException("Quantity is required by the proto specification.");
			stream.WriteByte(18);
			// Reset because the pooled buffer may still hold bytes from a previous use.
			msField.SetLength(0);
			Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, instance.Quantity);
			// The length has to be written before the bytes, which is why Quantity is serialized
			// into msField first.
			length = (uint)msField.Length;
			ProtocolParser.WriteUInt32(stream, length);
			msField.WriteTo(stream);
			stream.WriteByte(24);
			ProtocolParser.WriteBool(stream, instance.IsInstant);
			ProtocolParser.Stack.Push(msField);
		 	
		}
		
		public static byte[] SerializeToBytes(TrapsConstructionRequest instance)
		{
			using(MemoryStream ms = new MemoryStream())
			{
				TrapsConstructionRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

        /// <summary>
        /// Writes a varint byte count and then the message, the form that
        /// DeserializeLengthDelimited reads back.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, TrapsConstructionRequest instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
