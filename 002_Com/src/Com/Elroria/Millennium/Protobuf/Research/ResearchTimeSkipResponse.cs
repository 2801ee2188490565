/*
 * Reads and writes a protocol-buffer message that holds an optional error, a list of item
 * quantities, a research record, a research task, a list of stats and a task id, using the
 * SilentOrbit ProtocolBuffers parser. Every Deserialize overload ends in one of three loops, which
 * differ only in where they stop: at end of stream, at a varint length prefix, or at a length the
 * caller gives. Each loop matches the one-byte key, hands nested fields to the nested types'
 * length-delimited readers, and skips unknown fields. Serialize writes the same fields back in
 * field-number order, building each nested message in a pooled scratch stream first so its length
 * prefix can be written before its bytes.
 */
namespace Com.Elroria.Millennium.Protobuf.Research
{
    [global::System.Serializable]
    public class ResearchTimeSkipResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        public ResearchTimeSkipResponse()
        {
        }
        
        /// <summary>
        /// Fills this same object from the buffer and returns it, so fields already set are merged
        /// into rather than replaced, as the stream loop below describes.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return ResearchTimeSkipResponse.Deserialize(buffer, this);
        }
        
        /// <summary>
        /// Treats the whole remaining stream as one message and reads until ReadByte reports the
        /// end, so any bytes after the message would be parsed as more fields.
        /// </summary>
        public static ResearchTimeSkipResponse Deserialize(global::System.IO.Stream stream)
        {
            ResearchTimeSkipResponse instance = new ResearchTimeSkipResponse();
            ResearchTimeSkipResponse.Deserialize(stream, instance);
            return instance;
        }
        
        /// <summary>
        /// Expects a varint byte count before the message, which is the form
        /// SerializeLengthDelimited writes.
        /// </summary>
        public static ResearchTimeSkipResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            ResearchTimeSkipResponse instance = new ResearchTimeSkipResponse();
            ResearchTimeSkipResponse.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        /// <summary>
        /// For callers that already know the message size, for example from an outer frame; no
        /// prefix is read.
        /// </summary>
        public static ResearchTimeSkipResponse DeserializeLength(global::System.IO.Stream stream, int length)
        {
            ResearchTimeSkipResponse instance = new ResearchTimeSkipResponse();
            ResearchTimeSkipResponse.DeserializeLength(stream, length, instance);
            return instance;
        }
        
        /// <summary>
        /// The entire buffer is one message, and the MemoryStream is disposed once parsing
        /// finishes.
        /// </summary>
        public static ResearchTimeSkipResponse Deserialize(byte[] buffer)
        {
            ResearchTimeSkipResponse instance = new ResearchTimeSkipResponse();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                ResearchTimeSkipResponse.Deserialize(ms, instance);
            return instance;
        }
        
        public static ResearchTimeSkipResponse Deserialize(byte[] buffer, ResearchTimeSkipResponse instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                ResearchTimeSkipResponse.Deserialize(ms, instance);
            return instance;
        }
        
        /// <summary>
        /// Merges into instance: nested messages that already exist are updated in place, list
        /// entries are appended to whatever the lists already hold, and TaskId is overwritten, so
        /// if field 6 appears twice the last value wins.
        /// </summary>
        public static ResearchTimeSkipResponse Deserialize(global::System.IO.Stream stream, ResearchTimeSkipResponse instance)
        {
            // The lists are created up front so the Add calls below never see null; an input with
            // no list entries therefore yields empty lists rather than null.
            if (instance.ItemList == null)
                instance.ItemList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            if (instance.StatList == null)
                instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            while (true)
            {
                // A key for fields 1 to 15 fits in one byte (the field number shifted left three
                // bits, plus the wire type), so the common keys are matched as raw bytes.
                int num = stream.ReadByte();
                // End of stream is the normal stop for this overload, because here the message
                // carries no length of its own.
                if ((int)num == -1)
                    break;
                switch (num)
                {
                    // 10 is field 1 with wire type 2 (length-delimited), which holds the error
                    // message.
                    case 10:
                        // If Error already exists, the incoming bytes are merged into it, so two
                        // field-1 entries combine instead of the second replacing the first.
                        if (instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    // 18 is field 2, length-delimited, and each occurrence adds one Quantity.
                    case 18:
                        instance.ItemList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    // 26 is field 3, the Research record, merged into the existing one if present.
                    case 26:
                        if (instance.Research == null)
                            instance.Research = Com.Elroria.Millennium.Protobuf.Research.Research.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Research.Research.DeserializeLengthDelimited(stream, instance.Research);
                        continue;
                    // 34 is field 4, the ResearchTask, merged the same way.
                    case 34:
                        if (instance.ResearchTask == null)
                            instance.ResearchTask = Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream, instance.ResearchTask);
                        continue;
                    // 42 is field 5, and each occurrence adds one Stat.
                    case 42:
                        instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    // 48 is field 6 with wire type 0, a varint; for example, bytes AC 02 decode to
                    // 300. The unsigned value is reinterpreted as a long, so a ten-byte varint
                    // with the top bit set comes back negative.
                    case 48:
                        instance.TaskId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // Any other byte is either the first byte of a multi-byte key or a known field
                    // number with an unexpected wire type; ReadKey finishes decoding it.
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
                        switch (key.Field)
                        {
                            case 0:
                                // Field number 0 is never valid in the protobuf encoding, so
                                // seeing it means the reader has lost its place in the stream.
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            default:
                                // Unknown fields are skipped according to their wire type and
                                // dropped; they are not kept for later serialization.
                                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                }
            }
            return instance;
        }
        
        public static ResearchTimeSkipResponse DeserializeLengthDelimited(global::System.IO.Stream stream, ResearchTimeSkipResponse instance)
        {
            if (instance.ItemList == null)
                instance.ItemList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            if (instance.StatList == null)
                instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            // The prefix counts the bytes after itself, so adding the position reached after
            // reading it gives the end offset. For example, a prefix of 12 that ends at position
            // 101 gives a limit of 113. The stream must support Position.
            long limit = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Stopping exactly at the limit is the only normal exit; going past it means a
                // nested field ran beyond the declared size, and that throws.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int num = stream.ReadByte();
                // Running out of data before the declared length is reached is an error here,
                // unlike in the unbounded overload.
                if (num == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (num)
                {
                    case 10:
                        if (instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        instance.ItemList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 26:
                        if (instance.Research == null)
                            instance.Research = Com.Elroria.Millennium.Protobuf.Research.Research.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Research.Research.DeserializeLengthDelimited(stream, instance.Research);
                        continue;
                    case 34:
                        if (instance.ResearchTask == null)
                            instance.ResearchTask = Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream, instance.ResearchTask);
                        continue;
                    case 42:
                        instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    case 48:
                        instance.TaskId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
                        switch (key.Field)
                        {
                            case 0:
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            default:
                                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                }
            }
            return instance;
        }
        
        public static ResearchTimeSkipResponse DeserializeLength(global::System.IO.Stream stream, int length, ResearchTimeSkipResponse instance)
        {
            if (instance.ItemList == null)
                instance.ItemList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            if (instance.StatList == null)
                instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            // This is the same bounded loop as DeserializeLengthDelimited, but the end comes from
            // the caller's length instead of a prefix.
            long limit = stream.Position + (long)length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int num = stream.ReadByte();
                if (num == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (num)
                {
                    case 10:
                        if (instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        instance.ItemList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 26:
                        if (instance.Research == null)
                            instance.Research = Com.Elroria.Millennium.Protobuf.Research.Research.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Research.Research.DeserializeLengthDelimited(stream, instance.Research);
                        continue;
                    case 34:
                        if (instance.ResearchTask == null)
                            instance.ResearchTask = Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream, instance.ResearchTask);
                        continue;
                    case 42:
                        instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    case 48:
                        instance.TaskId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
                        switch (key.Field)
                        {
                            case 0:
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            default:
                                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                }
            }
            return instance;
        }
        
        public byte[] ToBytes()
        {
            return ResearchTimeSkipResponse.SerializeToBytes(this);
        }
        
        public static void Serialize(global::System.IO.Stream stream, ResearchTimeSkipResponse instance)
        {
            // The scratch stream comes from a shared pool and is pushed back at the end. Each
            // nested message is written into it first because its length prefix must come before
            // its bytes.
            global::System.IO.MemoryStream ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            if (instance.Error != null)
            {
                stream.WriteByte(10);
                // The scratch stream is cleared before each nested message so the previous field's
                // bytes are not counted in the new length.
                ms.SetLength(0L);
                ErrorMessage.Serialize(ms, instance.Error);
                uint data_size = (uint)ms.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, data_size);
                // Writes the key, then the varint size, then the body copied from scratch; for
                // example, a 5-byte error body gives 0A 05 followed by those five bytes.
                ms.WriteTo(stream);
            }
            if (instance.ItemList != null)
                foreach (var instance_item in instance.ItemList)
                {
                    stream.WriteByte(18);
                    ms.SetLength(0L);
                    Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(ms, instance_item);
                    uint data_size = (uint)ms.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, data_size);
                    ms.WriteTo(stream);
                }
            if (instance.Research != null)
            {
                stream.WriteByte(26);
                ms.SetLength(0L);
                Com.Elroria.Millennium.Protobuf.Research.Research.Serialize(ms, instance.Research);
                uint data_size = (uint)ms.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, data_size);
                ms.WriteTo(stream);
            }
            if (instance.ResearchTask != null)
            {
                stream.WriteByte(34);
                ms.SetLength(0L);
                Com.Elroria.Millennium.Protobuf.Research.ResearchTask.Serialize(ms, instance.ResearchTask);
                uint data_size = (uint)ms.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, data_size);
                ms.WriteTo(stream);
            }
            if (instance.StatList != null)
                foreach (var instance_item in instance.StatList)
                {
                    stream.WriteByte(42);
                    ms.SetLength(0L);
                    Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(ms, instance_item);
                    uint data_size = (uint)ms.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, data_size);
                    ms.WriteTo(stream);
                }
            // TaskId is written even when it is zero, unlike the nested fields, which are left out
            // when null; so every output ends with at least the two bytes 30 00.
            stream.WriteByte(48);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.TaskId);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }

        /// <summary>
        /// Serializes into a fresh MemoryStream and returns a copy of its contents.
        /// </summary>
        public static byte[] SerializeToBytes(ResearchTimeSkipResponse instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
            {
                ResearchTimeSkipResponse.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// Serializes to an array first so the total length is known, then writes that length as a
        /// varint prefix; DeserializeLengthDelimited reads this form.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, ResearchTimeSkipResponse instance)
        {
            byte[] buffer = ResearchTimeSkipResponse.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        
        /// <summary>
        /// Field 1; null when the response carries no error, and then it is left out on write.
        /// </summary>
        public ErrorMessage Error;
        
        /// <summary>
        /// Field 2; it may hold any number of entries, and decoding appends to it.
        /// </summary>
        public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> ItemList;
        
        /// <summary>
        /// Field 3; if it is already set before decoding, incoming bytes are merged into this
        /// object.
        /// </summary>
        public global::Com.Elroria.Millennium.Protobuf.Research.Research Research;
        
        public global::Com.Elroria.Millennium.Protobuf.Research.ResearchTask ResearchTask;
        
        public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
        
        /// <summary>
        /// Field 6; written as a varint on every serialize.
        /// </summary>
        public long TaskId;
        
    }
    
}
