/*
 * Carries the five scalar fields of a mercenary base record (Id, Level, SecondsToExpire, State,
 * ConfigWodId) and converts it to and from the protocol buffer wire format. Every field is a
 * varint, with tags 8 to 40 for field numbers 1 to 5. Each decoder is therefore a single switch on
 * the first tag byte, with unknown keys skipped. The Deserialize, DeserializeLengthDelimited and
 * DeserializeLength loops differ only in how they find the end of the message. The remaining
 * overloads construct or wrap an instance and delegate, and ToBytes, SerializeToBytes and
 * SerializeLengthDelimited all go through Serialize.
 */
namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
  [global::System.Serializable]
    public class MercenaryBaseData : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1. Written as the raw 64-bit two's complement value, so a negative Id takes ten
        /// varint bytes and comes back unchanged through the (long) cast.
        /// </summary>
        public long Id;
        /// <summary>
        /// Field 2. A negative value is sign-extended to 64 bits by the ulong cast on write and
        /// truncated back by the (int) cast on read, so it round-trips.
        /// </summary>
        public int Level;
        /// <summary>
        /// Field 3, a 64-bit value encoded like Id.
        /// </summary>
        public long SecondsToExpire;
        /// <summary>
        /// Field 4, stored as the enum's numeric value. The cast on read accepts any number,
        /// including ones BaseState does not name, and Serialize writes it back unchanged.
        /// </summary>
        public BaseState State;
        /// <summary>
        /// Field 5, an int varint encoded like Level.
        /// </summary>
        public int ConfigWodId;

        public MercenaryBaseData()
        {
        }
        /// <summary>
        /// Merges buffer into this instance; fields missing from buffer keep their previous values.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }
        public static MercenaryBaseData Deserialize(global::System.IO.Stream stream)
        {
            var instance = new MercenaryBaseData();
            Deserialize(stream, instance);
            return instance;
        }

        public static MercenaryBaseData DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            MercenaryBaseData instance = new MercenaryBaseData();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static MercenaryBaseData DeserializeLength(global::System.IO.Stream stream, int length)
        {
            MercenaryBaseData instance = new MercenaryBaseData();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static MercenaryBaseData Deserialize(byte[] buffer)
        {
            MercenaryBaseData instance = new MercenaryBaseData();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static MercenaryBaseData Deserialize(byte[] buffer, MercenaryBaseData instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Ends only at end of stream. When a stream holds several records, each one has to be read
        /// with a length-bounded reader instead.
        /// </summary>
        public static MercenaryBaseData Deserialize(global::System.IO.Stream stream, MercenaryBaseData instance)
        {
            while (true)
            {
                int i = stream.ReadByte();
                switch (i)
                {
                    case -1:
                        return instance;
                    // Tag bytes are the field number times 8 plus wire type 0, so 8, 16, 24, 32
                    // and 40 map to fields 1 through 5. A field that occurs twice keeps its last
                    // value.
                    case 8:
                        instance.Id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.Level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.SecondsToExpire = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.State = (global::Com.Elroria.Millennium.Protobuf.Worldmap.BaseState) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 40:
                        instance.ConfigWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                }
                // Bytes outside those five tags start a full key. ReadKey reads the rest of it,
                // field 0 is treated as stream corruption, and SkipKey consumes the value of an
                // unknown field.
                var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
                if (key.Field == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
        }

        public static MercenaryBaseData DeserializeLengthDelimited(global::System.IO.Stream stream, MercenaryBaseData instance)
        {
            // The varint byte count is turned into an absolute end offset by adding Position. For
            // example, prefix 10 read when Position is then 2 leaves limit 12.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int i = stream.ReadByte();
                // Reaching end of stream before the offset means the input is truncated, so this
                // throws instead of returning partial data.
                if (i == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (i)
                {
                    case 8:
                        instance.Id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.Level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.SecondsToExpire = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.State = (global::Com.Elroria.Millennium.Protobuf.Worldmap.BaseState) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 40:
                        instance.ConfigWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                }
                var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
                if (key.Field == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            // Position past limit means a field read ran over the declared end.
            if (stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        public static MercenaryBaseData DeserializeLength(global::System.IO.Stream stream, int length, MercenaryBaseData instance)
        {
            // Same bounded loop, with the length passed in by the caller. A length of 0 skips the
            // loop and returns the instance untouched.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int i = stream.ReadByte();
                if (i == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (i)
                {
                    case 8:
                        instance.Id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.Level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.SecondsToExpire = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.State = (global::Com.Elroria.Millennium.Protobuf.Worldmap.BaseState) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 40:
                        instance.ConfigWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                }
                var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
                if (key.Field == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            if (stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }
        public byte[] ToBytes()
        {
            return SerializeToBytes(this);
        }

        /// <summary>
        /// Writes all five fields in field order, even when they are zero. Id 7, Level 2,
        /// SecondsToExpire 300, State 1 and ConfigWodId 9 give 08 07 10 02 18 AC 02 20 01 28 09,
        /// eleven bytes; 300 takes two varint bytes.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, MercenaryBaseData instance)
        {
            var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
            stream.WriteByte(16);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Level);
            stream.WriteByte(24);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsToExpire);
            stream.WriteByte(32);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.State);
            stream.WriteByte(40);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ConfigWodId);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }

        public static byte[] SerializeToBytes(MercenaryBaseData instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Prefixes the serialized bytes with their count as a varint, the form
        /// DeserializeLengthDelimited reads. The eleven-byte example above becomes 0B followed by
        /// those bytes.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, MercenaryBaseData instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }

}
