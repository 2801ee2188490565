    /*
     * Two protocol-buffer message types are converted to and from the protobuf wire format through
     * the SilentOrbit ProtocolParser helpers. Each public Deserialize overload creates or accepts
     * an instance and ends in one of three read loops: read until the stream ends, read a varint
     * length prefix and stop there, or stop at a length the caller gives. The loops match known
     * single-byte keys directly and skip any other field by its wire type. Serialize writes the
     * fields in field-number order and builds each nested Stat or Quantity message in a pooled
     * MemoryStream first, so its length can be written ahead of its bytes.
     */
    using System.Collections.Generic;
using System.IO;
using System;
using SilentOrbit.ProtocolBuffers;
using System.Text;   
namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    /// <summary>
    /// Holds six fields. Field numbers 1 to 6 map to keys 8, 16, 24, 34, 40 and 48, and each key is
    /// (field &lt;&lt; 3) | wire type.
    /// </summary>
    [global::System.Serializable]
    public class RevealedVeinData: global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, a varint. Serialize casts it to ulong, so a negative value sign-extends and
        /// takes ten bytes on the wire; reading it back truncates to int and restores the same
        /// negative number.
        /// </summary>
        public int LevelAndQualityWodId;
        public long MaxResourceAmount;
        public long CurrentResourceAmount;
        /// <summary>
        /// Field 4, an embedded Stat message. It is optional on write: when it is null, Serialize
        /// leaves the field out entirely.
        /// </summary>
        public global::Com.Elroria.Millennium.Protobuf.Commons.Stat VeinStats;
        public long SecondsSinceStart;
        /// <summary>
        /// Field 6. It is an int here but a long in RevealedVeinPrivateMessage, so the same wire
        /// value is truncated differently by the two types.
        /// </summary>
        public int SecondsDuration;

        /// <summary>
        /// Every field keeps its default: zero for the numbers and null for VeinStats.
        /// </summary>
        public RevealedVeinData()
        {
        }

        /// <summary>
        /// Fills this instance rather than a new one. Fields missing from buffer keep their current
        /// values, and a present VeinStats is merged into any existing one.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject( byte[] buffer )
        {
            return Deserialize( buffer, this );
        }

        /// <summary>
        /// Treats everything up to the end of stream as one message, so the stream must hold
        /// nothing after it.
        /// </summary>
        public static RevealedVeinData Deserialize(System.IO.Stream stream)
        {
            var instance = new RevealedVeinData();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Use this when the message is preceded by a varint byte count, as
        /// SerializeLengthDelimited writes it.
        /// </summary>
        public static RevealedVeinData DeserializeLengthDelimited(System.IO.Stream stream)
        {
            var instance = new RevealedVeinData();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// The caller supplies the byte count instead of reading it from the stream.
        /// </summary>
        public static RevealedVeinData DeserializeLength(System.IO.Stream stream, int length)
        {
            var instance = new RevealedVeinData();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// The MemoryStream is disposed as soon as the parse returns; the populated instance is
        /// kept.
        /// </summary>
        public static RevealedVeinData Deserialize(byte[] buffer)
        {
            var instance = new RevealedVeinData();
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Allows reuse of an existing object. Only fields present in buffer are overwritten.
        /// </summary>
        public static RevealedVeinData Deserialize(byte[] buffer, RevealedVeinData instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// The only exit without an exception is reaching end of stream. An empty stream therefore
        /// returns instance unchanged, and a message cut off inside a field fails inside the
        /// ProtocolParser read rather than here.
        /// </summary>
        public static RevealedVeinData Deserialize(System.IO.Stream stream, RevealedVeinData instance)
        {
            while(true)
            {
                // Every key used by this message fits in one varint byte, so a single byte is
                // compared first and the full key is only decoded for other fields.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    return instance;
                }

                switch (keyByte)
                {
                    // 8 is field 1 with wire type 0 (varint): (1 << 3) | 0.
                    case 8:
                        instance.LevelAndQualityWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.MaxResourceAmount = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.CurrentResourceAmount = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // 34 is field 4 with wire type 2 (length-delimited): (4 << 3) | 2 = 34.
                    case 34:
                        // If Stat appears more than once, the later occurrences merge into the
                        // object already read instead of replacing it, as protobuf does for
                        // embedded messages.
                        if(instance.VeinStats == null)
                        {
                            instance.VeinStats = global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream);
                            continue;
                        }
                        else
                        {
                            global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream, instance.VeinStats);
                            continue;
                        }
                    case 40:
                        instance.SecondsSinceStart = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 48:
                        instance.SecondsDuration = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                }

                // Reached for any unknown field, or for a known field number sent with a different
                // wire type. ReadKey continues decoding when keyByte has its high bit set, for
                // example field 16 or above.
                var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                // Field number 0 is not valid in protobuf, so it means the reader is out of step
                // with the data and the loop cannot safely continue.
                if (key.Field == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                // Skips the value according to its wire type so that later known fields are still
                // read.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
            }
        }

        /// <summary>
        /// Reads a varint length prefix and then parses fields only up to that boundary. This lets
        /// several messages, or a message and other data, share one stream. It needs a stream that
        /// reports Position.
        /// </summary>
        public static RevealedVeinData DeserializeLengthDelimited(System.IO.Stream stream, RevealedVeinData instance)
        {
            long length = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            // Example: Position 10 and a prefix of 25 give limit 35, so parsing stops once 25
            // bytes of fields have been read.
            long limit = stream.Position + length;

            while(true)
            {
                // A field whose value runs past the boundary leaves Position beyond limit. Only an
                // exact landing on limit counts as a clean end.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        return instance;

                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }

                int keyByte = stream.ReadByte();
                // Inside a declared length, running out of bytes means the data is truncated,
                // unlike the unbounded loop above, where end of stream ends the message normally.
                if (keyByte == -1)
                {
                    throw new global::System.IO.EndOfStreamException();
                }

                switch (keyByte)
                {
                    case 8:
                        instance.LevelAndQualityWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.MaxResourceAmount = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.CurrentResourceAmount = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 34:
                        if(instance.VeinStats == null)
                        {
                            instance.VeinStats = global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream);
                            continue;
                        }
                        else
                        {
                            global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream, instance.VeinStats);
                            continue;
                        }
                    case 40:
                        instance.SecondsSinceStart = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 48:
                        instance.SecondsDuration = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                }

                var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;

            }
        }
    
        /// <summary>
        /// Same bounded loop as the length-delimited reader, but without reading a prefix. A length
        /// of 0 returns at once without reading any byte.
        /// </summary>
        public static RevealedVeinData DeserializeLength(System.IO.Stream stream, int length, RevealedVeinData instance)
        {
            // The int length is added to a long Position, so the sum cannot overflow for any int.
            long limit = stream.Position + length;

            while(true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        return instance;

                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }

                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    throw new global::System.IO.EndOfStreamException();
                }

                switch (keyByte)
                {
                    case 8:
                        instance.LevelAndQualityWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.MaxResourceAmount = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.CurrentResourceAmount = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 34:
                        if(instance.VeinStats == null)
                        {
                            instance.VeinStats = global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream);
                            continue;
                        }
                        else
                        {
                            global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream, instance.VeinStats);
                            continue;
                        }
                    case 40:
                        instance.SecondsSinceStart = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 48:
                        instance.SecondsDuration = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                }

                var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;

            }
        }
        /// <summary>
        /// Same bytes as SerializeToBytes(this), with no length prefix.
        /// </summary>
        public byte[] ToBytes()
        {
            return RevealedVeinData.SerializeToBytes(this);
        }

        /// <summary>
        /// Writes all five scalar fields even when they are zero, so the output always contains
        /// them. Only VeinStats can be omitted.
        /// </summary>
        public static void Serialize(System.IO.Stream stream, RevealedVeinData instance)
        {
            // Borrows a reusable MemoryStream from the parser's shared stack. It is pushed back at
            // the end, so it must not be kept or used after this method returns.
            var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // The key byte is written before each value, using the same single-byte keys the
            // readers switch on.
            stream.WriteByte(8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.LevelAndQualityWodId);
            stream.WriteByte(16);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MaxResourceAmount);
            stream.WriteByte(24);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.CurrentResourceAmount);
            // Skipping the field when the value is null makes a later read leave VeinStats null,
            // or unchanged when merging into an existing instance.
            if (instance.VeinStats != null)
            {
                stream.WriteByte(34);
                // The pooled buffer may still hold bytes from earlier use. Without truncating it,
                // those bytes would be counted in the length and written out.
                msField.SetLength(0);
                Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, instance.VeinStats);
                // The nested size is only known after Stat has been written into msField. That is
                // why it is buffered instead of written straight to stream, since protobuf puts
                // the length before the payload.
                uint length = (uint)msField.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                msField.WriteTo(stream);
            }

            // Fields 5 and 6 follow the nested message, which keeps the output in field-number
            // order.
            stream.WriteByte(40);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsSinceStart);
            stream.WriteByte(48);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsDuration);
            // Returns the buffer to the pool so that later Serialize calls, including nested ones,
            // can reuse it.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }

        /// <summary>
        /// Collects the output in memory and copies it to a new array. The temporary stream is
        /// disposed afterwards.
        /// </summary>
        public static byte[] SerializeToBytes(RevealedVeinData instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Prefixes the message with its byte count so that DeserializeLengthDelimited can find
        /// where it ends.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, RevealedVeinData instance)
        {
            // The message is serialized to a full array first because the varint length has to be
            // written before the message bytes. Example: a 300-byte message gets the two-byte
            // prefix 0xAC 0x02.
            byte[] buffer = RevealedVeinData.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }

    /// <summary>
    /// Keys used here: 10 for field 1 (length-delimited string), 16 to 48 for varint fields 2 to 6,
    /// 58 for repeated field 7 and 66 for field 8, both embedded messages.
    /// </summary>
    [global::System.Serializable]
    public class RevealedVeinPrivateMessage: global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Required on write: Serialize throws if it is null. It is written as UTF-8 bytes with a
        /// length prefix.
        /// </summary>
        public string OwnerName;
        public long Millennium;
        public long CurrentLoadCapacity;
        public long TotalLoadCapacity;
        public long SecondsSinceStart;
        public long SecondsDuration;
        /// <summary>
        /// Repeated field 7. Each element is written as its own field with key 58, and on read each
        /// occurrence is appended.
        /// </summary>
        public List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity> ConsumablesLooted;
        /// <summary>
        /// Required on write, unlike the optional Stat in RevealedVeinData.
        /// </summary>
        public global::Com.Elroria.Millennium.Protobuf.Commons.Stat VeinStats;

        /// <summary>
        /// Leaves ConsumablesLooted null. The deserializers create the list when they start, so
        /// after any read it is non-null even if no item was present.
        /// </summary>
        public RevealedVeinPrivateMessage()
        {
        }
        /// <summary>
        /// Parses into this object. Items read are added after any existing ConsumablesLooted
        /// entries, so reusing an instance accumulates items instead of replacing them.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject( byte[] buffer )
        {
            return Deserialize( buffer, this );
        }

        public static RevealedVeinPrivateMessage Deserialize(System.IO.Stream stream)
        {
            var instance = new RevealedVeinPrivateMessage();
            Deserialize(stream, instance);
            return instance;
        }

        public static RevealedVeinPrivateMessage DeserializeLengthDelimited(System.IO.Stream stream)
        {
            var instance = new RevealedVeinPrivateMessage();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static RevealedVeinPrivateMessage DeserializeLength(System.IO.Stream stream, int length)
        {
            var instance = new RevealedVeinPrivateMessage();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static RevealedVeinPrivateMessage Deserialize(byte[] buffer)
        {
            var instance = new RevealedVeinPrivateMessage();
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static RevealedVeinPrivateMessage Deserialize(byte[] buffer, RevealedVeinPrivateMessage instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static RevealedVeinPrivateMessage Deserialize(System.IO.Stream stream, RevealedVeinPrivateMessage instance)
        {
            // Creates the list before the loop so that key 58 can always call Add. An existing
            // list is kept and appended to, not cleared.
            if(instance.ConsumablesLooted == null)
                instance.ConsumablesLooted = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            while(true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    return instance;
                }

                switch (keyByte)
                {
                    // 10 is field 1 with wire type 2: (1 << 3) | 2. ReadString reads a varint byte
                    // count and then decodes that many bytes as UTF-8.
                    case 10:
                        instance.OwnerName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 16:
                        instance.Millennium = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.CurrentLoadCapacity = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.TotalLoadCapacity = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 40:
                        instance.SecondsSinceStart = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 48:
                        // This SecondsDuration is a long, so the full 64-bit varint is kept,
                        // unlike the int field of the same name in RevealedVeinData.
                        instance.SecondsDuration = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // 58 is field 7 with wire type 2. Each Quantity carries its own length prefix,
                    // so one item is read and appended per occurrence of the key.
                    case 58:
                        instance.ConsumablesLooted.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    // 66 is field 8 with wire type 2: (8 << 3) | 2. A repeated occurrence merges
                    // into the existing Stat.
                    case 66:
                        if(instance.VeinStats == null)
                        {
                            instance.VeinStats = global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream);
                            continue;
                        }
                        else
                        {
                            global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream, instance.VeinStats);
                            continue;
                        }
                }

                // Unknown fields, and known numbers sent with an unexpected wire type, are skipped
                // rather than rejected.
                var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
            }
        }

        public static RevealedVeinPrivateMessage DeserializeLengthDelimited(System.IO.Stream stream, RevealedVeinPrivateMessage instance)
        {
            // The list is set up before the length prefix is read, so it exists even when the
            // prefix is 0.
            if(instance.ConsumablesLooted == null)
                instance.ConsumablesLooted = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            // Fields are read only up to Position plus this prefix; landing past that point throws
            // and running out of input throws EndOfStreamException.
            long length = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            long limit = stream.Position + length;

            while(true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        return instance;

                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }

                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    throw new global::System.IO.EndOfStreamException();
                }

                switch (keyByte)
                {
                    case 10:
                        instance.OwnerName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 16:
                        instance.Millennium = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.CurrentLoadCapacity = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.TotalLoadCapacity = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 40:
                        instance.SecondsSinceStart = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 48:
                        instance.SecondsDuration = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 58:
                        instance.ConsumablesLooted.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 66:
                        if(instance.VeinStats == null)
                        {
                            instance.VeinStats = global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream);
                            continue;
                        }
                        else
                        {
                            global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream, instance.VeinStats);
                            continue;
                        }
                }

                var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
            }
        }
    
        public static RevealedVeinPrivateMessage DeserializeLength(System.IO.Stream stream, int length, RevealedVeinPrivateMessage instance)
        {
            // Same preparation as the other readers. With length 0 the instance comes back with an
            // empty or unchanged list and no other changes.
            if(instance.ConsumablesLooted == null)
                instance.ConsumablesLooted = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            long limit = stream.Position + length;

            while(true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        return instance;

                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }

                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    throw new global::System.IO.EndOfStreamException();
                }

                switch (keyByte)
                {
                    case 10:
                        instance.OwnerName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 16:
                        instance.Millennium = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.CurrentLoadCapacity = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.TotalLoadCapacity = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 40:
                        instance.SecondsSinceStart = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 48:
                        instance.SecondsDuration = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 58:
                        instance.ConsumablesLooted.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 66:
                        if(instance.VeinStats == null)
                        {
                            instance.VeinStats = global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream);
                            continue;
                        }
                        else
                        {
                            global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream, instance.VeinStats);
                            continue;
                        }
                }

                var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;

            }
        }
        public byte[] ToBytes()
        {
            return RevealedVeinPrivateMessage.SerializeToBytes(this);
        }

        /// <summary>
        /// Writes fields 1 to 8 in order, but checks the two required references itself. OwnerName
        /// is checked before anything is written; VeinStats is checked only after fields 1 to 7 are
        /// already in stream.
        /// </summary>
        public static void Serialize(System.IO.Stream stream, RevealedVeinPrivateMessage instance)
        {
            var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // A null OwnerName throws before any byte is written. An empty string is allowed and
            // is written as a zero length.
            if(instance.OwnerName == null)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("OwnerName is required by the proto specification.");
            stream.WriteByte(10);
            // Encodes the string as UTF-8, and WriteBytes writes the byte count before the bytes,
            // matching what ReadString expects.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.OwnerName));
            stream.WriteByte(16);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Millennium);
            stream.WriteByte(24);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.CurrentLoadCapacity);
            stream.WriteByte(32);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalLoadCapacity);
            stream.WriteByte(40);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsSinceStart);
            stream.WriteByte(48);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsDuration);
            // A null list writes nothing for field 7, which a reader cannot tell apart from an
            // empty list.
            if (instance.ConsumablesLooted != null)
            {
                foreach (var element in instance.ConsumablesLooted)
                {
                    // Each item gets its own key and length prefix, which is the non-packed form
                    // of a repeated message field.
                    stream.WriteByte(58);
                    // The same pooled buffer is reused for every item and then for VeinStats, so
                    // it is cleared before each nested message.
                    msField.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, element);
                    uint length = (uint)msField.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                    msField.WriteTo(stream);
                }
            }

            // If this throws, stream already holds fields 1 to 7 and msField is not pushed back
            // onto the shared stack.
            if (instance.VeinStats == null)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("VeinStats is required by the proto specification.");
            stream.WriteByte(66);
            msField.SetLength(0);
            Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, instance.VeinStats);
            // Holds the nested Stat size, written as a varint before the buffered bytes so that
            // the reader's DeserializeLengthDelimited call stops at the end of the Stat.
            uint lengthVeinStats = (uint)msField.Length;
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthVeinStats);
            msField.WriteTo(stream);
            // Returning the buffer happens only after the last nested message has been copied out
            // of it.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }

        /// <summary>
        /// Serializes into a new in-memory stream and returns a copy of its bytes. The exceptions
        /// for a null OwnerName or VeinStats reach the caller from here.
        /// </summary>
        public static byte[] SerializeToBytes(RevealedVeinPrivateMessage instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// The message is serialized to an array first so its length can be written as the varint
        /// prefix that DeserializeLengthDelimited reads.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, RevealedVeinPrivateMessage instance)
        {
            byte[] buffer = RevealedVeinPrivateMessage.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
