/*
 * Encodes and decodes a response in the protocol buffers wire format: an optional error, an
 * optional hero, and two repeated lists, all sent as nested length-delimited messages. Reading
 * first creates both lists if they are null, then loops over keys. Each nested body goes to its
 * type's DeserializeLengthDelimited, which reads its own length prefix. Writing borrows a scratch
 * MemoryStream from ProtocolParser.Stack and encodes each nested message into it to learn its
 * length. It then writes key, length and bytes to the output and pushes the scratch stream back at
 * the end.
 */
using System.Collections.Generic;


namespace Com.Elroria.Millennium.Protobuf.Hero
{
    [System.Serializable]
    public class HeroVisualCustomizationResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
    
        /// <summary>
        /// Field 1, key byte 10 (1 &lt;&lt; 3 | 2, length-delimited). Reading leaves it null when
        /// absent, and Serialize skips it when null.
        /// </summary>
        public ErrorMessage Error;
    
        /// <summary>
        /// Field 2, key byte 18, optional on the wire like Error.
        /// </summary>
        public Com.Elroria.Millennium.Protobuf.Hero.Hero Hero;
    
        /// <summary>
        /// Field 3, key byte 26, repeated: one key, length and body per element, in list order.
        /// </summary>
        public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> RemainingConsumable;
    
        /// <summary>
        /// Field 4, key byte 34, repeated the same way as RemainingConsumable.
        /// </summary>
        public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
    
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            // Decodes into this object. Error and Hero are merged into existing objects and the
            // lists are added to, so calling this on a response that already has items makes its
            // lists longer instead of replacing them.
            return Deserialize(buffer, this);
        }
    
        public static HeroVisualCustomizationResponse Deserialize(System.IO.Stream stream)
        {
            HeroVisualCustomizationResponse instance = new HeroVisualCustomizationResponse();
            Deserialize(stream, instance);
            return instance;
        }
    
        public static HeroVisualCustomizationResponse DeserializeLengthDelimited(System.IO.Stream stream)
        {
            HeroVisualCustomizationResponse instance = new HeroVisualCustomizationResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
    
        public static HeroVisualCustomizationResponse DeserializeLength(System.IO.Stream stream, int length)
        {
            HeroVisualCustomizationResponse instance = new HeroVisualCustomizationResponse();
            DeserializeLength(stream, length, instance);
            return instance;
        }
    
        public static HeroVisualCustomizationResponse Deserialize(byte[] buffer)
        {
            HeroVisualCustomizationResponse instance = new HeroVisualCustomizationResponse();
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
    
        public static HeroVisualCustomizationResponse Deserialize(byte[] buffer, HeroVisualCustomizationResponse instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
    
        public static HeroVisualCustomizationResponse Deserialize(System.IO.Stream stream, HeroVisualCustomizationResponse instance)
        {
            // The lists are created before reading, so after a decode they are not null even when
            // the message has no entries for them.
            if(instance.RemainingConsumable == null)
                instance.RemainingConsumable = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            if(instance.StatList == null)
                instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
    
            while (true)
            {
                int i = stream.ReadByte();
                if (i == -1)
                    break;
    
                switch(i)
                {
                    // A second field 1 is merged into the existing ErrorMessage through the
                    // overload that takes an instance, rather than replacing it. Hero below is
                    // handled the same way.
                    case 10:
                        if(instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        if(instance.Hero == null)
                            instance.Hero = Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream, instance.Hero);
                        continue;
                    case 26:
                        // Each key 26 adds one element, so three entries on the wire give three
                        // list items in the order they arrived.
                        instance.RemainingConsumable.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    default:
                        // Unknown keys, multi-byte keys and known fields with an unexpected wire
                        // type are decoded by ReadKey and skipped. Field 0 is treated as a corrupt
                        // stream.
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
    
        public static HeroVisualCustomizationResponse DeserializeLengthDelimited(System.IO.Stream stream, HeroVisualCustomizationResponse instance)
        {
            if(instance.RemainingConsumable == null)
                instance.RemainingConsumable = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            if(instance.StatList == null)
                instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            // The varint prefix becomes an absolute end position, so the stream must report
            // Position. A prefix of 40 that leaves Position at 5 sets the limit to 45.
            long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Ending past the limit means a nested body or a skipped field ran beyond this
                // message's stated length, so it is thrown rather than read on.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int i = stream.ReadByte();
                // End of stream before the limit means the data is cut short.
                if (i == -1)
                    throw new System.IO.EndOfStreamException();
    
                switch(i)
                {
                    case 10:
                        if(instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        if(instance.Hero == null)
                            instance.Hero = Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream, instance.Hero);
                        continue;
                    case 26:
                        instance.RemainingConsumable.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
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
    
        public static HeroVisualCustomizationResponse DeserializeLength(System.IO.Stream stream, int length, HeroVisualCustomizationResponse instance)
        {
            if(instance.RemainingConsumable == null)
                instance.RemainingConsumable = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            if(instance.StatList == null)
                instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            // Uses a length the caller gives. Otherwise it matches the length-prefixed loop,
            // including list creation and merging.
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
                    case 10:
                        if(instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        if(instance.Hero == null)
                            instance.Hero = Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream, instance.Hero);
                        continue;
                    case 26:
                        instance.RemainingConsumable.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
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
    
        public static void Serialize(System.IO.Stream stream, HeroVisualCustomizationResponse instance)
        {
            // The scratch stream comes from the shared ProtocolParser.Stack and is reused for
            // every nested field below. It is pushed back at the end.
            var ms = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
    
            if(instance.Error != null)
            {
                // Key 1
                stream.WriteByte(10);
                // SetLength(0) drops the previous nested body. Without it, the length written
                // below would also count leftover bytes from an earlier field.
                ms.SetLength(0);
                ErrorMessage.Serialize(ms, instance.Error);
                // The length is known only after the nested message is encoded, which is why the
                // body goes to the scratch stream first. A 12-byte ErrorMessage body yields 10,
                // 12, then the 12 bytes.
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)ms.Length);
                ms.WriteTo(stream);
            }
            if(instance.Hero != null)
            {
                // Key 2
                stream.WriteByte(18);
                ms.SetLength(0);
                Com.Elroria.Millennium.Protobuf.Hero.Hero.Serialize(ms, instance.Hero);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)ms.Length);
                ms.WriteTo(stream);
            }
            // A null list writes nothing and so does an empty one, so both read back as an empty
            // list.
            if (instance.RemainingConsumable != null)
            {
                foreach(var i in instance.RemainingConsumable)
                {
                    // Key 3
                    stream.WriteByte(26);
                    ms.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(ms, i);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)ms.Length);
                    ms.WriteTo(stream);
                }
            }
            if (instance.StatList != null)
            {
                foreach(var i in instance.StatList)
                {
                    // Key 4
                    stream.WriteByte(34);
                    ms.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(ms, i);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)ms.Length);
                    ms.WriteTo(stream);
                }
            }
            // Returns the borrowed scratch stream to the stack so later Serialize calls can pop it
            // again.
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }
    
        public static byte[] SerializeToBytes(HeroVisualCustomizationResponse instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
    
        /// <summary>
        /// Encodes into an array first so the total length can go in front of it, which gives the
        /// framing DeserializeLengthDelimited reads back.
        /// </summary>
        public static void SerializeLengthDelimited(System.IO.Stream stream, HeroVisualCustomizationResponse instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ((uint)buffer.Length));
            stream.Write(buffer, 0, buffer.Length);
        }
    
    }
    
}
