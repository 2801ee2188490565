/*
 * Encodes and decodes a four-field request: an id, a repeated list of Quantity entries and two
 * flags. Every Deserialize overload ends in one of three loops, which stop at end of stream, at a
 * varint length prefix, or at a length the caller passes. Each loop makes sure ConsumablesToUse
 * exists, dispatches on the single key byte, appends one Quantity for each key 18 record and skips
 * unknown fields. Serialize writes the id, then each list element framed through a pooled scratch
 * stream, then both flags; only the list is left out, and only when it is null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Military
{
    [Serializable]
    public class TrapsConstructionTimeSkipRequest: SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, a varint, written unconditionally.
        /// </summary>
        public long BaseId;
        /// <summary>
        /// Field 2, repeated; each entry is its own length-delimited record under key 18, and the
        /// wire order becomes the list order.
        /// </summary>
        public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> ConsumablesToUse;
        /// <summary>
        /// Fields 3 and 4 are varint bools, and both are written even when false.
        /// </summary>
        public bool UseHardCurrency;
        public bool PurchaseAndUse;

        /// <summary>
        /// Deserializes into this instance, so entries are appended to any ConsumablesToUse it
        /// already has.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        public TrapsConstructionTimeSkipRequest()
        {
        }
		
		
        public static TrapsConstructionTimeSkipRequest Deserialize(System.IO.Stream stream)
        {
            TrapsConstructionTimeSkipRequest instance = new TrapsConstructionTimeSkipRequest();
            Deserialize(stream, instance);
            return instance;
        }

        public static TrapsConstructionTimeSkipRequest DeserializeLengthDelimited(System.IO.Stream stream)
        {
            TrapsConstructionTimeSkipRequest instance = new TrapsConstructionTimeSkipRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static TrapsConstructionTimeSkipRequest DeserializeLength(System.IO.Stream stream, int length)
        {
            TrapsConstructionTimeSkipRequest instance = new TrapsConstructionTimeSkipRequest();
            DeserializeLength(stream, length, instance);
            return instance;
        }
		
		public static TrapsConstructionTimeSkipRequest Deserialize(byte[] buffer)
		{
			TrapsConstructionTimeSkipRequest instance = new TrapsConstructionTimeSkipRequest();
			using(MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static TrapsConstructionTimeSkipRequest Deserialize(byte[] buffer, TrapsConstructionTimeSkipRequest instance)
		{
			using(MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
        /// <summary>
        /// Reads until end of stream, so the stream must end where this message ends.
        /// </summary>
        public static TrapsConstructionTimeSkipRequest Deserialize(Stream stream, TrapsConstructionTimeSkipRequest instance)
        {
			// The list is created up front so the loop can append to it; a list already present is
			// kept and extended.
			if(instance.ConsumablesToUse == null)
				instance.ConsumablesToUse = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            while (true)
            {
                // Keys handled here: 8 is field 1 varint, 18 is field 2 length-delimited, 24 is
                // field 3 varint and 32 is field 4 varint (4 << 3 | 0).
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                    // Other keys are read in full and their values skipped by wire type; field
                    // number 0 is not valid protobuf and is rejected.
                    default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
					// The signed id is read as an unsigned varint and cast back; a later field 1
					// record overwrites an earlier one.
					instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
					case 18:
					// Each key 18 record produces a new Quantity, so duplicates stay as separate
					// entries.
					instance.ConsumablesToUse.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
					continue;
					case 24:
					instance.UseHardCurrency = ProtocolParser.ReadBool(stream);
					continue;
					case 32:
					instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
					continue;
				}
			}

			
			return instance;
		}

        public static TrapsConstructionTimeSkipRequest DeserializeLengthDelimited(Stream stream, TrapsConstructionTimeSkipRequest instance)
		{
			if(instance.ConsumablesToUse == null)
				instance.ConsumablesToUse = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// Turns the length prefix into an absolute end; for example, a prefix of 12 whose read
			// ends at position 3 gives a limit of 15.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // Reaching end of stream before limit means the input is truncated, so this throws
                // instead of ending the message.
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
					instance.ConsumablesToUse.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
					continue;
					case 24:
					instance.UseHardCurrency = ProtocolParser.ReadBool(stream);
					continue;
					case 32:
					instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
					continue;
				}
			}
			
			// Fails when a field read crossed limit, which means the prefix and the content
			// disagree.
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
            return instance;
		}
		

        public static TrapsConstructionTimeSkipRequest DeserializeLength(Stream stream, int length, TrapsConstructionTimeSkipRequest instance)
		{
			if(instance.ConsumablesToUse == null)
				instance.ConsumablesToUse = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// No prefix is read; the caller's length counts from the current position.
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
					instance.ConsumablesToUse.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
					continue;
					case 24:
					instance.UseHardCurrency = ProtocolParser.ReadBool(stream);
					continue;
					case 32:
					instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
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
		
		public static void Serialize(System.IO.Stream stream, TrapsConstructionTimeSkipRequest instance)
		{
			// Scratch stream borrowed to measure each Quantity; it is pushed back after the last
			// field.
			MemoryStream msField = ProtocolParser.Stack.Pop();
			uint length;
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
			// A null list writes nothing for field 2, and a reader then produces an empty list.
			if(instance.ConsumablesToUse != null)
			{
				foreach(var i in instance.ConsumablesToUse)
				{	
					stream.WriteByte(18);
					// Cleared for each element because msField is reused across the loop; without
					// this, earlier entries' bytes would be written again.
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
					length = (uint)msField.Length;
					// The length goes first so a reader can bound the nested Quantity.
					ProtocolParser.WriteUInt32(stream, length);
					msField.WriteTo(stream);
				
				}
			}
			// The flags have no presence check and are written as keys 24 and 32 even when false.
			stream.WriteByte(24);
			ProtocolParser.WriteBool(stream, instance.UseHardCurrency);
			stream.WriteByte(32);
			ProtocolParser.WriteBool(stream, instance.PurchaseAndUse);
			ProtocolParser.Stack.Push(msField);
		 	
		}
		
		public static byte[] SerializeToBytes(TrapsConstructionTimeSkipRequest instance)
		{
			using(MemoryStream ms = new MemoryStream())
			{
				TrapsConstructionTimeSkipRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

        /// <summary>
        /// Buffers the whole message to learn its size, then writes the varint length and the
        /// bytes, matching DeserializeLengthDelimited.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, TrapsConstructionTimeSkipRequest instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
