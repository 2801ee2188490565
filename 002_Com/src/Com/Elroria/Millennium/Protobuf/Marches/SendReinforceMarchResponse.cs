/*
 * Encodes and decodes the response to a reinforcement request in protocol buffer wire format. It
 * holds an optional error (field 1), an optional march (field 2), a repeated list of quantities
 * (field 3) and a count of shield seconds (field 4). Decoding runs through three loops: until end
 * of stream, until a varint length prefix is used up, or until a length the caller gives. Each
 * loop dispatches on the key byte and merges values into an instance. Serialize writes only the
 * non-null nested messages, then every list item, then the scalar, measuring nested bodies in a
 * pooled scratch MemoryStream from ProtocolParser.Stack. Neither nested message is required, so a
 * response with both null and no units encodes as just the two bytes 32, 0.
 */
namespace Com.Elroria.Millennium.Protobuf.Marches
{
    [global::System.Serializable]
    public class SendReinforceMarchResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1. It is optional: decoding leaves it null when absent, and Serialize omits it
        /// when null.
        /// </summary>
        public ErrorMessage Error;
        /// <summary>
        /// Field 2. It has the same optional handling as Error. Its type shares the field's name,
        /// so the code refers to the type by its full name.
        /// </summary>
        public Com.Elroria.Millennium.Protobuf.Marches.March March;
        /// <summary>
        /// Field 3. Each decode path allocates the list if it is null and appends to it, so
        /// decoding the same bytes twice into one instance doubles the items.
        /// </summary>
        public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitList;
        /// <summary>
        /// Field 4, a varint. Serialize always writes it, so on decode a value of 0 cannot tell an
        /// absent field from an explicit zero.
        /// </summary>
        public long ShieldSecondsRemaining;
        public SendReinforceMarchResponse() { }

        /// <summary>
        /// Decodes into this existing instance, so values already present and not overwritten by
        /// the buffer survive.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse.Deserialize(buffer, this);
        }
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse Deserialize(global::System.IO.Stream stream)
        {
            global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse instance = new Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse();
            global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse.Deserialize(stream, instance);
            return instance;
        }
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse instance = new Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse();
            global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse DeserializeLength(global::System.IO.Stream stream, int length)
        {
            Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse instance = new Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse();
            global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse.DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// Reads one unprefixed message filling the whole array.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse Deserialize(byte[] buffer)
        {
            global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse instance = new global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse.Deserialize(ms, instance);
            return instance;
        }
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse.Deserialize(ms, instance);
            return instance;
        }
        /// <summary>
        /// Stops only when the stream returns -1, so the stream must contain nothing but this
        /// message.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse Deserialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse instance)
        {
            // The list is set up before the loop because case 26 appends to it directly.
            if(instance.UnitList == null)
                instance.UnitList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            while(true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                // Key bytes are (field << 3) | wire type. 10 and 18 are fields 1 and 2 with wire
                // type 2 (length-delimited), 26 is field 3 length-delimited, and 32 is field 4
                // varint.
                switch (keyByte)
                {
                    case 10:
                        // A later field 1 is merged into the error already read instead of
                        // replacing it.
                        if(instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        // A later field 2 is merged the same way, so fields it omits keep the
                        // earlier values.
                        if(instance.March == null)
                            instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
                        continue;
                    case 26:
                        instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 32:
                        // The value is read as ulong and cast. A negative number round-trips,
                        // because Serialize writes the same 64-bit pattern it came from.
                        instance.ShieldSecondsRemaining = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // Keys not listed, including multi-byte ones, are fully decoded by ReadKey and
                    // skipped according to their wire type.
                    default:
                        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        // A field number of 0 cannot occur in valid protobuf input, so decoding
                        // stops with an error.
                        if (field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            
            return instance;
        }
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse DeserializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse instance)
        {
            if(instance.UnitList == null)
                instance.UnitList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            // The limit is the prefix value plus the position just after the prefix. For example,
            // a prefix of 200 takes two varint bytes (0xC8 0x01), so starting at position 0 the
            // limit becomes 202.
            long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            
            while(stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // Hitting end of stream inside the declared body means the input was cut short.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                
                switch (keyByte)
                {
                    case 10:
                        if(instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        if(instance.March == null)
                            instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
                        continue;
                    case 26:
                        instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 32:
                        instance.ShieldSecondsRemaining = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            
            // The loop exits at or past limit. Landing past it means the last field ran beyond the
            // declared length.
            if(stream.Position != limit)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse DeserializeLength(global::System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse instance)
        {
            if(instance.UnitList == null)
                instance.UnitList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            // The caller gives the body length directly, so no prefix is consumed.
            long limit = stream.Position + length;
            while(stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                
                switch (keyByte)
                {
                    case 10:
                        if(instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        if(instance.March == null)
                            instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
                        continue;
                    case 26:
                        instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 32:
                        instance.ShieldSecondsRemaining = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            
            if(stream.Position != limit)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        public byte[] ToBytes()
        {
            return global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse.SerializeToBytes(this);
        }
        public static void Serialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse instance)
        {
            // Takes a scratch stream from the shared pool. It is returned at the end once all
            // fields are written.
            var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            
            // This field is written only when set. The message has no required-field check, so any
            // combination of nulls serializes.
            if(instance.Error != null)
            {
                stream.WriteByte(10);
                // The scratch stream is cleared before each nested value, since one stream is
                // reused for all of them.
                msField.SetLength(0);
                // The error body is encoded into the scratch stream first so that its byte length
                // is known before the length prefix is written.
                ErrorMessage.Serialize(msField, instance.Error);
                uint ErrorSize = (uint)msField.Length;
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ErrorSize);
                msField.WriteTo(stream);
            }
            
            // Written only when set, following the same measure-then-copy steps as Error.
            if(instance.March != null)
            {
                stream.WriteByte(18);
                msField.SetLength(0);
                Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(msField, instance.March);
                uint MarchSize = (uint)msField.Length;
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, MarchSize);
                msField.WriteTo(stream);
            }
            // Items are written in list order, each as a separate field 3 record with its own
            // length prefix. A null list and an empty list both write nothing.
            if (instance.UnitList != null)
            {
                foreach(var i in instance.UnitList)
                {
                    stream.WriteByte(26);
                    msField.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
                    uint UnitListSize = (uint)msField.Length;
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, UnitListSize);
                    msField.WriteTo(stream);
                }
            }
            
            // Always written, even when the value is zero.
            stream.WriteByte(32);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ShieldSecondsRemaining);
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }
        /// <summary>
        /// Returns a copy of a fresh MemoryStream's contents.
        /// </summary>
        public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Writes the body's length as a varint and then the body, matching what
        /// DeserializeLengthDelimited expects.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse instance)
        {
            byte[] protoBytes = global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchResponse.SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)protoBytes.Length);
            stream.Write(protoBytes, 0, protoBytes.Length);
        }
    }
}
