/*
 * Holds one units task record (an id, a WodId, an amount, a nested TaskDuration and a help flag)
 * and converts it to and from the protocol buffer wire format. Reading runs through two loops.
 * Deserialize(stream, instance) reads until the stream ends, and DeserializeLength stops at a byte
 * limit so the record can sit inside a larger stream. The other Deserialize overloads wrap a
 * buffer or create an instance and then call one of these two loops. Writing goes through
 * Serialize, which ToBytes, SerializeToBytes and SerializeLengthDelimited build on, and it refuses
 * a record whose TaskDuration is null.
 */
using System;

namespace Com.Elroria.Millennium.Protobuf.Military
{
    [global::System.Serializable]
    public class UnitsTask : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, a varint. Negative values survive the round trip because Serialize casts to
        /// ulong and the readers cast back to long.
        /// </summary>
        public long Id;
        /// <summary>
        /// Field 2, a varint. A negative value is sign-extended to 64 bits when written, so -1
        /// becomes 0xFFFFFFFFFFFFFFFF, a ten-byte varint, and the (int) cast on read turns it back
        /// into -1.
        /// </summary>
        public int WodId;
        public long Amount;
        /// <summary>
        /// Field 4, a length-delimited nested message. It must be non-null before Serialize is
        /// called, and repeated occurrences on read are merged into the same object.
        /// </summary>
        public TaskDuration TaskDuration;
        public bool CanRequestHelp;

        public UnitsTask() {}

        /// <summary>
        /// Fills this object in place instead of creating a new one, so fields absent from buffer
        /// keep their current values.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return UnitsTask.Deserialize(
                buffer,
                this);
        }

        public static UnitsTask Deserialize(global::System.IO.Stream stream)
        {
            var instance = new UnitsTask();
            UnitsTask.Deserialize(
                stream,
                instance);
            return instance;
        }

        public static UnitsTask DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            var instance = new UnitsTask();
            UnitsTask.DeserializeLengthDelimited(stream, instance);

            return instance;
        }

        public static UnitsTask DeserializeLength(global::System.IO.Stream stream, int length)
        {
            var instance = new UnitsTask();
            UnitsTask.DeserializeLength(stream, length, instance);

            return instance;
        }

        public static UnitsTask Deserialize(byte[] buffer)
        {
            var instance = new UnitsTask();
            using(var ms = new global::System.IO.MemoryStream(buffer))
                UnitsTask.Deserialize(
                    ms,
                    instance);
            return instance;
        }

        public static UnitsTask Deserialize(byte[] buffer, UnitsTask instance)
        {
            using(var ms = new global::System.IO.MemoryStream(buffer))
                UnitsTask.Deserialize(
                    ms,
                    instance);
            return instance;
        }

        /// <summary>
        /// Reads keys until ReadByte returns -1, so it consumes the whole stream and cannot parse a
        /// record that is followed by other data; DeserializeLength and DeserializeLengthDelimited
        /// handle that case. A scalar field seen twice keeps its last value.
        /// </summary>
        public static UnitsTask Deserialize(global::System.IO.Stream stream, UnitsTask instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                // Each case matches the whole first key byte, which is (field number << 3) | wire
                // type: 8 is field 1 varint, 16 is field 2, 24 is field 3, 34 is field 4
                // length-delimited and 40 is field 5 varint. A known field sent with another wire
                // type does not match here and falls to default.
                switch (keyByte)
                {
                    case 8:
                        instance.Id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.WodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.Amount = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 34:
                        
                        // A TaskDuration already on the instance is filled in place, so a second
                        // field 4 merges into the first instead of replacing it.
                        if (instance.TaskDuration == null)
                            instance.TaskDuration = Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream, instance.TaskDuration);
                        continue;
                    case 40:
                        instance.CanRequestHelp = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    default:
                        // Any other key, including one that spans several bytes, is decoded in
                        // full starting from the byte already read, and its value is then skipped
                        // by wire type. Field number 0 never appears in valid data, so it aborts
                        // the read.
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            
            return instance;
        }

        public static UnitsTask DeserializeLengthDelimited(global::System.IO.Stream stream, UnitsTask instance)
        {
            // The length prefix is a varint. The record itself is then parsed by DeserializeLength
            // from the current position.
            long length = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            return UnitsTask.DeserializeLength(stream, (int)length, instance);
        }

        public static UnitsTask DeserializeLength(global::System.IO.Stream stream, int length, UnitsTask instance)
        {
            // Requires a stream that reports Position. For example, at Position 10 with length 5
            // the limit is 15 and the loop stops exactly at 15; a value running to 16 makes the
            // next check throw.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                // Reaching the end of the stream before the limit means the length promised more
                // bytes than exist.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                        instance.Id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.WodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.Amount = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 34:
                        
                        if (instance.TaskDuration == null)
                            instance.TaskDuration = Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream, instance.TaskDuration);
                        continue;
                    case 40:
                        instance.CanRequestHelp = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    default:
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            
            return instance;
        }
        public byte[] ToBytes()
        {
            return UnitsTask.SerializeToBytes(this);
        }

        public static void Serialize(global::System.IO.Stream stream, UnitsTask instance)
        {
            // A scratch MemoryStream is borrowed from the parser's shared stack and goes back onto
            // it through Push, which is why the null check pushes it before throwing.
            var msTaskDuration = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // All five fields are written in field order, even when they are zero or false, so the
            // output never relies on defaults.
            stream.WriteByte(8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
            stream.WriteByte(16);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.WodId);
            stream.WriteByte(24);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Amount);
            if (instance.TaskDuration == null)
            {
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msTaskDuration);
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("TaskDuration is required by the proto specification.");
            }
            stream.WriteByte(34);
            // The nested message is first written to the scratch stream because its byte length
            // must come before it. A 6-byte TaskDuration yields byte 34, varint 6, then those 6
            // bytes. SetLength(0) clears anything the previous borrower left behind.
            msTaskDuration.SetLength(0);
            Com.Elroria.Millennium.Protobuf.TaskDuration.Serialize(msTaskDuration, instance.TaskDuration);
            uint lengthTaskDuration = (uint)msTaskDuration.Length;
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthTaskDuration);
            msTaskDuration.WriteTo(stream);
            stream.WriteByte(40);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.CanRequestHelp);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msTaskDuration);
        }

        public static byte[] SerializeToBytes(UnitsTask instance)
        {
            using(var ms = new System.IO.MemoryStream())
            {
                UnitsTask.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// The record is serialized to an array first so its length is known. The length goes out
        /// as a varint followed by the bytes, which is the framing DeserializeLengthDelimited reads
        /// back.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, UnitsTask instance)
        {
            byte[] buffer = UnitsTask.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
    
}
