/*
 * Maps a speed-up-march response between a .NET object and protocol buffer wire bytes, carrying an
 * optional error, an optional march and two repeated sub-message lists. Every reading entry point
 * ends in one of three loops that differ only in where they stop: end of stream, a length prefix
 * read from the stream, or a caller-given length. Writing goes through Serialize, which frames
 * each sub-message with its byte length using a scratch stream borrowed from ProtocolParser.Stack
 * and returned at the end. Reading merges into the instance passed in, so reusing an instance
 * appends to its lists rather than replacing them.
 */
namespace Com.Elroria.Millennium.Protobuf.Marches
{
    /// <summary>
    /// Fields 1 to 4 on the wire are Error, March, StatList and CurrentInventory, each encoded as a
    /// length-delimited sub-message.
    /// </summary>
    [global::System.Serializable]
    public class SpeedUpMarchResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1; left null when absent from the input, and Serialize omits it when null.
        /// </summary>
        public ErrorMessage Error;
        public March March;
        /// <summary>
        /// Field 2 and field 3 are single messages, but this repeated field gets one list entry per
        /// occurrence of key 26 in the input.
        /// </summary>
        public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
        /// <summary>
        /// Field 4, repeated; Serialize writes one keyed entry per element, so an empty list
        /// produces no bytes.
        /// </summary>
        public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> CurrentInventory;
    	
        /// <summary>
        /// Reads buffer into this same object and returns it, merging with whatever it already
        /// holds.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
    	}
    	
        /// <summary>
        /// Reads until the stream reports end of data, so the stream must contain this message and
        /// nothing after it.
        /// </summary>
        public static SpeedUpMarchResponse Deserialize(global::System.IO.Stream stream)
        {
            var instance = new SpeedUpMarchResponse();
            Deserialize(stream, instance);
            return instance;
        }
    	
        /// <summary>
        /// Expects a varint length prefix first and stops exactly at the end of that many bytes,
        /// leaving later data in the stream unread.
        /// </summary>
        public static SpeedUpMarchResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            SpeedUpMarchResponse instance = new SpeedUpMarchResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
    	
        public static SpeedUpMarchResponse DeserializeLength(global::System.IO.Stream stream, int length)
        {
            SpeedUpMarchResponse instance = new SpeedUpMarchResponse();
            DeserializeLength(stream, length, instance);
            return instance;
        }
    	
        public static SpeedUpMarchResponse Deserialize(byte[] buffer)
        {
            var instance = new SpeedUpMarchResponse();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
    	
        /// <summary>
        /// Merges into an existing instance: a second Error or March is merged into the one already
        /// held, and list items are appended.
        /// </summary>
        public static SpeedUpMarchResponse Deserialize(byte[] buffer, SpeedUpMarchResponse instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
    	
        public static SpeedUpMarchResponse Deserialize(global::System.IO.Stream stream, SpeedUpMarchResponse instance)
        {
            // Lists are created before reading so the repeated-field cases can call Add; lists
            // already present are kept, not cleared.
            if(instance.StatList == null)
                instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
    		if(instance.CurrentInventory == null)
                instance.CurrentInventory = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
    		while (true)
            {
                int i = stream.ReadByte();
                // Each case value is a one-byte key, computed as field number times 8 plus wire
                // type 2, for example 34 = 4 * 8 + 2 for CurrentInventory; keys that need more
                // bytes or use other wire types fall through to default.
                switch (i)
                {
                        // ReadByte returns -1 at end of stream, which is the normal end of a
                        // message read this way.
                        case -1:
                            return instance;
                        case 10:
        					// A repeated occurrence of a single message field is merged into the
        					// existing object instead of replacing it, as protobuf merge rules
        					// require.
        					if (instance.Error == null) {
        						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
        					}
        					else
        					{
        						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
        					}
        					continue;
                        case 18:
        					if (instance.March == null) {
        						instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
        					}
        					else
        					{
        						Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
        					}
        					continue;
                        case 26:
        					instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
        					continue;
                        case 34:
        					instance.CurrentInventory.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
        					continue;
                    default:
                    {
        				// Passes the already-read first byte to ReadKey so a multi-byte key can be
        				// finished, then the unknown field is skipped according to its wire type.
        				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
        				// A field number of 0 is not valid in protobuf, so reaching it means the
        				// reader has lost its place in the bytes.
        				if (key.Field == 0)
        					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        				
        				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    }
                }
          	}
        }

        public static SpeedUpMarchResponse DeserializeLengthDelimited(global::System.IO.Stream stream, SpeedUpMarchResponse instance)
        {
            if(instance.StatList == null)
                instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
    		if(instance.CurrentInventory == null)
                instance.CurrentInventory = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
    		// Limit is an absolute stream position: if the prefix decodes to 5 and the position
    		// after it is 1, reading stops at position 6; this needs a stream whose Position can
    		// be read.
    		long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(stream.Position < limit)
                {
                    int i = stream.ReadByte();
                    switch (i)
                    {
                            // Unlike the unbounded reader, running out of data before the limit is
                            // an error because the prefix promised more bytes.
                            case -1:
                                throw new global::System.IO.EndOfStreamException();
                            case 10:
            					if (instance.Error == null) {
            						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            					}
            					else
            					{
            						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            					}
            					continue;
                            case 18:
            					if (instance.March == null) {
            						instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
            					}
            					else
            					{
            						Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
            					}
            					continue;
                            case 26:
            					instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            					continue;
                            case 34:
            					instance.CurrentInventory.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            					continue;
                        default:
                        {
            				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
            				if (key.Field == 0)
            					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            				
            				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                    }
              	}
            
            // A sub-message or skipped field that consumed bytes beyond the limit leaves Position
            // greater than limit, which is rejected here.
            if(stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Same bounded loop as DeserializeLengthDelimited, but the caller supplies the length and
        /// no prefix is read.
        /// </summary>
        public static SpeedUpMarchResponse DeserializeLength(global::System.IO.Stream stream, int length, SpeedUpMarchResponse instance)
        {
            if(instance.StatList == null)
                instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
    		if(instance.CurrentInventory == null)
                instance.CurrentInventory = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
    		// With Position at 10 and length 20, fields are read until position 30.
    		long limit = stream.Position + length;
            while(stream.Position < limit)
                {
                    int i = stream.ReadByte();
                    switch (i)
                    {
                            case -1:
                                throw new global::System.IO.EndOfStreamException();
                            case 10:
            					if (instance.Error == null) {
            						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            					}
            					else
            					{
            						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            					}
            					continue;
                            case 18:
            					if (instance.March == null) {
            						instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
            					}
            					else
            					{
            						Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
            					}
            					continue;
                            case 26:
            					instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            					continue;
                            case 34:
            					instance.CurrentInventory.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            					continue;
                        default:
                        {
            				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
            				if (key.Field == 0)
            					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            				
            				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                    }
              	}
            
            // Ends the read with the same check as the prefixed reader: stopping short of the
            // limit or going past it both throw.
            if(stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }
    	
        /// <summary>
        /// Produces the unprefixed message bytes that Deserialize(byte[]) reads back.
        /// </summary>
        public byte[] ToBytes() {
	        return SerializeToBytes(this);
        }
    	
        /// <summary>
        /// Fields are written in field-number order, and each sub-message is first serialized into
        /// msField because its length must be written before its bytes.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, SpeedUpMarchResponse instance)
        {
            // The scratch stream taken from the shared stack must be pushed back at the end so
            // later calls can reuse it.
            var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
    		if (instance.Error != null)
            {
                stream.WriteByte((byte)10);
                // Clearing the scratch before each field keeps bytes from the previous field out
                // of this one's length and content.
                msField.SetLength(0);
                ErrorMessage.Serialize(msField, instance.Error);
                // The length sent is the size of this field's bytes alone, written as a varint
                // between the key byte and the content.
                uint sizer = (uint)msField.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, sizer);
                msField.WriteTo(stream);
            }
    		if (instance.March != null)
            {
                stream.WriteByte((byte)18);
                msField.SetLength(0);
                Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(msField, instance.March);
                uint sizer = (uint)msField.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, sizer);
                msField.WriteTo(stream);
            }
            // A null list is skipped just like an empty one, so after a round trip the reader
            // still gets an empty, non-null list.
            if (instance.StatList != null)
            {
                foreach(var element in instance.StatList)
                {
                    stream.WriteByte((byte)26);
                    msField.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, element);
                    uint sizer = (uint)msField.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, sizer);
                    msField.WriteTo(stream);
                }
            }
            if (instance.CurrentInventory != null)
            {
                foreach(var element in instance.CurrentInventory)
                {
                    // Key 34 is repeated before every element, matching how the reader appends one
                    // item per key.
                    stream.WriteByte((byte)34);
                    msField.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, element);
                    uint sizer = (uint)msField.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, sizer);
                    msField.WriteTo(stream);
                }
            }
    		// Returning the scratch here makes it available to the next Serialize call that pops
    		// from the stack.
    		global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }
    	
    	/// <summary>
    	/// Serializes into a fresh in-memory stream and copies its contents out; the result has no
    	/// length prefix.
    	/// </summary>
    	public static byte[] SerializeToBytes(SpeedUpMarchResponse instance)
    	{
    		using (var ms = new global::System.IO.MemoryStream())
            {
    			Serialize(ms, instance);
    			return ms.ToArray();
            }
        }
    	
        /// <summary>
        /// Writes the byte count as a varint before the message so DeserializeLengthDelimited can
        /// find where this message ends inside a larger stream.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, SpeedUpMarchResponse instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
