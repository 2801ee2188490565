/*
 * Encodes and decodes a request with two 32-bit ids and a flag in the protocol buffers wire
 * format. The Deserialize, DeserializeLengthDelimited and DeserializeLength loops differ only in
 * where reading stops: at end of stream, after a varint length prefix, or after a length the
 * caller gives. The other overloads make an instance or wrap a byte array in a MemoryStream, then
 * call one of those loops. Serialize writes all three fields in field order, and SerializeToBytes
 * and SerializeLengthDelimited build on it.
 */
namespace Com.Elroria.Millennium.Protobuf.Hero
{
    [System.Serializable]
    public class HeroVisualCustomizationRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
    
        /// <summary>
        /// Written as key byte 8 and then the int widened to UInt64, so negative values sign-extend
        /// to ten varint bytes. For example, 300 becomes 8, 172, 2.
        /// </summary>
        public int VisualWodId;
    
        /// <summary>
        /// Field 2, key byte 16, encoded the same way as VisualWodId.
        /// </summary>
        public int ConsumableWodId;
    
        /// <summary>
        /// Field 3, key byte 24, read and written through the parser's bool helpers.
        /// </summary>
        public bool PurchaseAndUse;
    
        /// <summary>
        /// Decodes into this object, so fields absent from the buffer keep their current values
        /// instead of going back to defaults.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }
    
        public static HeroVisualCustomizationRequest Deserialize(System.IO.Stream stream)
        {
            HeroVisualCustomizationRequest instance = new HeroVisualCustomizationRequest();
            Deserialize(stream, instance);
            return instance;
        }
    
        public static HeroVisualCustomizationRequest DeserializeLengthDelimited(System.IO.Stream stream)
        {
            HeroVisualCustomizationRequest instance = new HeroVisualCustomizationRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
    
        public static HeroVisualCustomizationRequest DeserializeLength(System.IO.Stream stream, int length)
        {
            HeroVisualCustomizationRequest instance = new HeroVisualCustomizationRequest();
            DeserializeLength(stream, length, instance);
            return instance;
        }
    
        public static HeroVisualCustomizationRequest Deserialize(byte[] buffer)
        {
            HeroVisualCustomizationRequest instance = new HeroVisualCustomizationRequest();
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
    
        public static HeroVisualCustomizationRequest Deserialize(byte[] buffer, HeroVisualCustomizationRequest instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
    
        /// <summary>
        /// Fields may arrive in any order, and a repeated key overwrites the earlier value. The
        /// loop stops only when ReadByte returns -1, so every byte up to the end of the stream is
        /// taken as part of this message.
        /// </summary>
        public static HeroVisualCustomizationRequest Deserialize(System.IO.Stream stream, HeroVisualCustomizationRequest instance)
        {
    
            while (true)
            {
                int i = stream.ReadByte();
                if (i == -1)
                    break;
    
                switch(i)
                {
                    case 8:
                        // The varint is read as 64 bits and cast down to Int32. A negative id,
                        // written as ten sign-extended bytes, comes back as its original value.
                        instance.VisualWodId = (System.Int32)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.ConsumableWodId = (System.Int32)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // Key 24 is field 3 with varint wire type (3 << 3 | 0).
                    case 24:
                        instance.PurchaseAndUse = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    default:
                        // Keys other than 8, 16 and 24 are decoded by ReadKey from the byte
                        // already read. That includes multi-byte keys for high field numbers and a
                        // known field sent with a different wire type. Field 0 throws because no
                        // valid key has it, and anything else is skipped so extra fields do not
                        // stop decoding.
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
                        var field = key.Field;
                        if (field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }
    
        public static HeroVisualCustomizationRequest DeserializeLengthDelimited(System.IO.Stream stream, HeroVisualCustomizationRequest instance)
        {
            // The length prefix is added to the current Position to get an absolute end. With a
            // prefix of 6 read at position 10, Position becomes 11 and reading must stop at 17.
            long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Stopping exactly at the limit is a normal end. Going beyond it means a value
                // crossed the boundary, and the message is rejected.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int i = stream.ReadByte();
                // Running out of stream before the limit means the prefix claimed more data than
                // there was. So it is an error here, not a normal end.
                if (i == -1)
                    throw new System.IO.EndOfStreamException();
    
                switch(i)
                {
                    case 8:
                        instance.VisualWodId = (System.Int32)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.ConsumableWodId = (System.Int32)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.PurchaseAndUse = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
                        var field = key.Field;
                        if (field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }
    
        /// <summary>
        /// Takes the body length from the caller instead of the stream, then applies the same limit
        /// checks as the length-prefixed loop.
        /// </summary>
        public static HeroVisualCustomizationRequest DeserializeLength(System.IO.Stream stream, int length, HeroVisualCustomizationRequest instance)
        {
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int i = stream.ReadByte();
                if (i == -1)
                    throw new System.IO.EndOfStreamException();
    
                switch(i)
                {
                    case 8:
                        instance.VisualWodId = (System.Int32)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.ConsumableWodId = (System.Int32)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.PurchaseAndUse = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
                        var field = key.Field;
                        if (field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }
    
        public byte[] ToBytes()
        {
            return SerializeToBytes(this);
        }
    
        /// <summary>
        /// All three fields are written even at their defaults. For example, VisualWodId 3 and
        /// ConsumableWodId 7 give 8, 3, 16, 7, then key 24 and the flag.
        /// </summary>
        public static void Serialize(System.IO.Stream stream, HeroVisualCustomizationRequest instance)
        {
            var ms = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
    
            // Key 1
            stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((System.UInt64)instance.VisualWodId));
    
            // Key 2
            stream.WriteByte(16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((System.UInt64)instance.ConsumableWodId));
    
            // Key 3
            stream.WriteByte(24);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.PurchaseAndUse);
    
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }
    
        public static byte[] SerializeToBytes(HeroVisualCustomizationRequest instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
    
        /// <summary>
        /// The body is encoded to an array first so its length can be written ahead of it as a
        /// varint. That is the framing DeserializeLengthDelimited expects.
        /// </summary>
        public static void SerializeLengthDelimited(System.IO.Stream stream, HeroVisualCustomizationRequest instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ((uint)buffer.Length));
            stream.Write(buffer, 0, buffer.Length);
        }
    
    }
    
}
