/*
 * Two message classes are turned into protocol buffer wire bytes and back through the SilentOrbit
 * ProtocolParser helpers: one holds an optional nested error, two integer counters and a repeated
 * list of quantities, the other a single 64-bit id. Each class's static Deserialize overloads lead
 * into three reading loops that differ only in where they stop: at end of stream, at a varint
 * length prefix read first, or at a length the caller passes. Serialize writes the fields in tag
 * order, borrowing a scratch MemoryStream from the shared ProtocolParser.Stack to measure nested
 * messages before their length prefix, and hands it back at the end. ToBytes and ToObject wrap the
 * static calls, and ToObject fills the current object instead of a new one.
 */
#pragma warning disable 1591, 0612, 3021
namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    /// <summary>
    /// Message with four fields: tag 1 is a nested error, tag 2 and tag 4 are varint integers, and
    /// tag 3 is a repeated nested quantity.
    /// </summary>
    [global::System.Serializable]
    public class ScanInfoQueryResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Tag 1, length-delimited. Null means the field is absent, and Serialize then writes
        /// nothing for it.
        /// </summary>
        public ErrorMessage Error;
        /// <summary>
        /// Tag 2, varint. Serialize always writes it, even when it is zero.
        /// </summary>
        public int SecondsUntilNextRenewal;
        /// <summary>
        /// Tag 3, repeated. Every reader creates the list when it is null, and each record found is
        /// appended, so entries already present are kept.
        /// </summary>
        public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> NextScanCost;
        /// <summary>
        /// Tag 4, varint, stored as 64 bits. Serialize always writes it.
        /// </summary>
        public long SecondsUntilNextFreeScan;

        public ScanInfoQueryResponse()
        {
        }

        /// <summary>
        /// Reads into this object, not a fresh one: scalars are overwritten, an existing Error is
        /// merged into, and quantities are appended after any already in the list.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return ScanInfoQueryResponse.Deserialize(buffer, this);
        }

        public static ScanInfoQueryResponse Deserialize(System.IO.Stream stream)
        {
            var instance = new ScanInfoQueryResponse();
            ScanInfoQueryResponse.Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint byte count before the message body and reads exactly that many bytes.
        /// </summary>
        public static ScanInfoQueryResponse DeserializeLengthDelimited(System.IO.Stream stream)
        {
            var instance = new ScanInfoQueryResponse();
            ScanInfoQueryResponse.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// The caller supplies the body length, so no prefix is read from the stream.
        /// </summary>
        public static ScanInfoQueryResponse DeserializeLength(System.IO.Stream stream, int length)
        {
            var instance = new ScanInfoQueryResponse();
            ScanInfoQueryResponse.DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// The whole buffer is treated as one message and read until it runs out.
        /// </summary>
        public static ScanInfoQueryResponse Deserialize(byte[] buffer)
        {
            var instance = new ScanInfoQueryResponse();
            using(var ms = new System.IO.MemoryStream(buffer))
                ScanInfoQueryResponse.Deserialize(ms, instance);
            return instance;
        }

        public static ScanInfoQueryResponse Deserialize(byte[] buffer, ScanInfoQueryResponse instance)
        {
            using(var ms = new System.IO.MemoryStream(buffer))
                ScanInfoQueryResponse.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads until the stream ends. Each key byte is the field number shifted left three bits,
        /// OR'd with the wire type. That makes 10 field 1 length-delimited, 16 field 2 varint, 26
        /// field 3 length-delimited and 32 field 4 varint. Each of these fits in one byte, so the
        /// switch can match them directly.
        /// </summary>
        public static ScanInfoQueryResponse Deserialize(System.IO.Stream stream, ScanInfoQueryResponse instance)
        {
            // The list has to exist before the tag 3 case calls Add on it.
            if(instance.NextScanCost == null)
                instance.NextScanCost = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            while(true)
            {
                int key = stream.ReadByte();
                switch(key)
                {
                    // For an unbounded message, running out of stream is the normal end. Fields
                    // that never appeared keep whatever value the instance already had.
                    case -1:
                        return instance;
                    case 10:

                        // A second tag 1 record merges into the error already read, instead of
                        // replacing it.
                        if(instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 16:

                        // The varint is cut to its low 32 bits. A negative value written by
                        // Serialize therefore survives the round trip: -1 goes out as ten
                        // 0xFF-style varint bytes and comes back as -1.
                        instance.SecondsUntilNextRenewal = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 26:

                        // Every tag 3 record becomes one list entry, so three records on the wire
                        // give three appended quantities.
                        instance.NextScanCost.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 32:

                        instance.SecondsUntilNextFreeScan = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        // Any other byte is the first byte of a key that ReadKey decodes, reading
                        // more bytes if the varint continues. Field number 0 is never valid.
                        // Anything else is skipped according to its wire type, so unknown fields
                        // are passed over instead of failing.
                        var field = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                        if(field.Field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, field);
                        continue;
                }
            }
        }

        public static ScanInfoQueryResponse DeserializeLengthDelimited(System.IO.Stream stream, ScanInfoQueryResponse instance)
        {
            if(instance.NextScanCost == null)
                instance.NextScanCost = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            // The varint prefix counts body bytes from the current position. For example, a prefix
            // of 03 read at position 0 leaves the stream at 1, so limit becomes 4.
            long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(stream.Position < limit)
            {
                int key = stream.ReadByte();
                switch(key)
                {
                    // Reaching end of stream inside the declared length means the input is
                    // truncated, so this throws instead of returning a partial message.
                    case -1:
                        throw new System.IO.EndOfStreamException();
                    case 10:

                        if(instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 16:

                        instance.SecondsUntilNextRenewal = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 26:

                        instance.NextScanCost.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 32:

                        instance.SecondsUntilNextFreeScan = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var field = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                        if(field.Field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, field);
                        continue;
                }
            }
            // The loop stops once the position reaches or passes the limit. Passing it means a
            // field's value ran across the declared boundary, so the message is rejected.
            if(stream.Position != limit)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        public static ScanInfoQueryResponse DeserializeLength(System.IO.Stream stream, int length, ScanInfoQueryResponse instance)
        {
            if(instance.NextScanCost == null)
                instance.NextScanCost = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            // Same bounded loop as the length-delimited reader, but the byte count comes from the
            // argument.
            long limit = stream.Position + length;
            while(stream.Position < limit)
            {
                int key = stream.ReadByte();
                switch(key)
                {
                    case -1:
                        throw new System.IO.EndOfStreamException();
                    case 10:

                        if(instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 16:

                        instance.SecondsUntilNextRenewal = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 26:

                        instance.NextScanCost.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 32:

                        instance.SecondsUntilNextFreeScan = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var field = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                        if(field.Field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, field);
                        continue;
                }
            }
            if(stream.Position != limit)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        public byte[] ToBytes()
        {
            return ScanInfoQueryResponse.SerializeToBytes(this);
        }

        /// <summary>
        /// Writes the fields in tag order with no length prefix. Nested messages go through a
        /// scratch stream because their varint length has to be written before their bytes.
        /// </summary>
        public static void Serialize(System.IO.Stream stream, ScanInfoQueryResponse instance)
        {
            // Borrows a pooled MemoryStream shared by all Serialize calls. It is pushed back at
            // the end so nested or later calls can reuse it.
            var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            if(instance.Error != null)
            {
                stream.WriteByte(10);
                // Clears whatever an earlier field or message left in the scratch stream before
                // the error is written into it.
                msField.SetLength(0);
                Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
                // The length is only known once the nested message has been written to the scratch
                // stream. It is then written as a varint, and the buffered bytes are copied after
                // it.
                uint length = (uint)msField.Length;
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                msField.WriteTo(stream);
            }
            // Zero is written too, so the output always contains tags 2 and 4.
            stream.WriteByte(16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsUntilNextRenewal);
            // Each element becomes its own tag 3 record with its own length prefix. A null or
            // empty list writes nothing.
            if(instance.NextScanCost != null)
            {
                foreach(var element in instance.NextScanCost)
                {
                    stream.WriteByte(26);
                    msField.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, element);
                    uint length = (uint)msField.Length;
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                    msField.WriteTo(stream);
                }
            }
            stream.WriteByte(32);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsUntilNextFreeScan);
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }

        /// <summary>
        /// Collects the unprefixed encoding into a new array.
        /// </summary>
        public static byte[] SerializeToBytes(ScanInfoQueryResponse instance)
        {
            using(var ms = new System.IO.MemoryStream())
            {
                ScanInfoQueryResponse.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The message is encoded into a buffer first, because its byte count has to be known
        /// before the varint prefix that the length-delimited reader expects.
        /// </summary>
        public static void SerializeLengthDelimited(System.IO.Stream stream, ScanInfoQueryResponse instance)
        {
            byte[] buffer = ScanInfoQueryResponse.SerializeToBytes(instance);
            uint length = (uint)buffer.Length;
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }

    /// <summary>
    /// Message with one field: tag 1, a 64-bit varint.
    /// </summary>
    [global::System.Serializable]
    public class ScanVeinsRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Tag 1, varint. It is always written, and negative values round-trip through the unsigned
        /// 64-bit encoding.
        /// </summary>
        public long BaseId;

        public ScanVeinsRequest()
        {
        }

        /// <summary>
        /// Fills this object. Because there is only the scalar field, the result is the last tag 1
        /// value read.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return ScanVeinsRequest.Deserialize(buffer, this);
        }

        public static ScanVeinsRequest Deserialize(System.IO.Stream stream)
        {
            var instance = new ScanVeinsRequest();
            ScanVeinsRequest.Deserialize(stream, instance);
            return instance;
        }

        public static ScanVeinsRequest DeserializeLengthDelimited(System.IO.Stream stream)
        {
            var instance = new ScanVeinsRequest();
            ScanVeinsRequest.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static ScanVeinsRequest DeserializeLength(System.IO.Stream stream, int length)
        {
            var instance = new ScanVeinsRequest();
            ScanVeinsRequest.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static ScanVeinsRequest Deserialize(byte[] buffer)
        {
            var instance = new ScanVeinsRequest();
            using(var ms = new System.IO.MemoryStream(buffer))
                ScanVeinsRequest.Deserialize(ms, instance);
            return instance;
        }

        public static ScanVeinsRequest Deserialize(byte[] buffer, ScanVeinsRequest instance)
        {
            using(var ms = new System.IO.MemoryStream(buffer))
                ScanVeinsRequest.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Only key 8, tag 1 as a varint, is recognised. Every other key goes through the skip
        /// path.
        /// </summary>
        public static ScanVeinsRequest Deserialize(System.IO.Stream stream, ScanVeinsRequest instance)
        {
            while(true)
            {
                int key = stream.ReadByte();
                switch(key)
                {
                    case -1:
                        return instance;
                    case 8:
                        // Reading the full 64 bits and casting back to long restores negative
                        // values written by Serialize.
                        instance.BaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var field = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                        if(field.Field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, field);
                        continue;
                }
            }
        }

        public static ScanVeinsRequest DeserializeLengthDelimited(System.IO.Stream stream, ScanVeinsRequest instance)
        {
            // For the bytes 03 08 AC 02 starting at position 0, limit becomes 1 + 3 = 4, and the
            // loop reads BaseId 300.
            long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(stream.Position < limit)
            {
                int key = stream.ReadByte();
                switch(key)
                {
                    case -1:
                        throw new System.IO.EndOfStreamException();
                    case 8:
                        instance.BaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var field = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                        if(field.Field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, field);
                        continue;
                }
            }
            if(stream.Position != limit)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Reads exactly length bytes starting at the current position, with no prefix.
        /// </summary>
        public static ScanVeinsRequest DeserializeLength(System.IO.Stream stream, int length, ScanVeinsRequest instance)
        {
            long limit = stream.Position + length;
            while(stream.Position < limit)
            {
                int key = stream.ReadByte();
                switch(key)
                {
                    case -1:
                        throw new System.IO.EndOfStreamException();
                    case 8:
                        instance.BaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var field = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                        if(field.Field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, field);
                        continue;
                }
            }
            if(stream.Position != limit)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        public byte[] ToBytes()
        {
            return ScanVeinsRequest.SerializeToBytes(this);
        }

        /// <summary>
        /// Writes key 8, then the value as a varint. BaseId 300 is encoded as 08 AC 02: the low
        /// seven bits give 0x2C plus the continuation bit, which makes 0xAC, and the remaining
        /// value 2 makes 0x02.
        /// </summary>
        public static void Serialize(System.IO.Stream stream, ScanVeinsRequest instance)
        {
            var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }

        public static byte[] SerializeToBytes(ScanVeinsRequest instance)
        {
            using(var ms = new System.IO.MemoryStream())
            {
                ScanVeinsRequest.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// For BaseId 300, the three encoded bytes are preceded by the count 03, so the output is
        /// 03 08 AC 02.
        /// </summary>
        public static void SerializeLengthDelimited(System.IO.Stream stream, ScanVeinsRequest instance)
        {
            byte[] buffer = ScanVeinsRequest.SerializeToBytes(instance);
            uint length = (uint)buffer.Length;
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }

}
#pragma warning restore 1591, 0612, 3021
