/*
 * Reads and writes one protocol buffer message of six fields: an error, a list of item quantities,
 * a units task, a units quantity, a list of stats and a numeric task id. The static Deserialize
 * overloads all end in one of three loops that differ only in where they stop: at the end of the
 * stream, at a length prefix read from the stream, or at a length given by the caller. Each loop
 * reads a key byte, fills the matching field and skips unknown fields. Serialize writes the fields
 * in field-number order through a scratch MemoryStream borrowed from ProtocolParser.Stack, so each
 * nested message can be measured before its length prefix is written.
 */
using pb = global::SilentOrbit.ProtocolBuffers;
using pbc = global::System.Collections.Generic;
using pbr = global::System.IO;
using pbd = global::System.Diagnostics;

namespace Com.Elroria.Millennium.Protobuf.Military {
    /// <summary>Task with updated ends_at and status as response</summary>
    [global::System.Serializable]
    public class UnitsRecruitmentTimeSkipResponse : pb::IProtoBuf {

        /// <summary>
        /// Field 1, written and read with tag byte 10 (field 1 shifted left by three, wire type 2
        /// for length-delimited); stays null when the field is absent.
        /// </summary>
        public ErrorMessage Error;
        /// <summary>
        /// Repeated field 2 (tag 18); each element on the wire becomes one entry, so reading into a
        /// reused instance appends to what is already here.
        /// </summary>
        public pbc::List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> ItemList;
        /// <summary>
        /// Field 3 (tag 26); a second occurrence in the input is merged into the existing object
        /// instead of replacing it.
        /// </summary>
        public UnitsTask UnitsTask;
        /// <summary>Number of recruited Units (can be different than units.quantity)</summary>
        public Com.Elroria.Millennium.Protobuf.Commons.Quantity UnitsQuantity;
        /// <summary>List of changed stats.</summary>
        public pbc::List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
        /// <summary>
        /// Field 6 (tag 48, wire type 0 varint); keeps 0 when the input does not contain it, yet
        /// Serialize always writes it.
        /// </summary>
        public long TaskId;
        /// <summary>
        /// The lists stay null here; every Deserialize overload creates them on demand and
        /// Serialize skips them while null.
        /// </summary>
        public UnitsRecruitmentTimeSkipResponse() {
        }
        /// <summary>
        /// Required by the Lite framework.
        /// </summary>
        public pb::IProtoBuf ToObject(byte[] buffer) {
            // Merges the buffer into this instance rather than building a new one, so lists
            // already filled get the new elements appended.
            return Deserialize(buffer, this);
        }
        #region Stream based functions

        /// <summary>
        /// Reads until the stream reports end of data, so the stream must hold exactly one message
        /// and nothing after it.
        /// </summary>
        public static UnitsRecruitmentTimeSkipResponse Deserialize(pbr::Stream stream) {
            UnitsRecruitmentTimeSkipResponse instance = new UnitsRecruitmentTimeSkipResponse();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint length prefix before the message body, as written by
        /// SerializeLengthDelimited.
        /// </summary>
        public static UnitsRecruitmentTimeSkipResponse DeserializeLengthDelimited(pbr::Stream stream) {
            UnitsRecruitmentTimeSkipResponse instance = new UnitsRecruitmentTimeSkipResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// The caller supplies the body length, so no prefix is read from the stream.
        /// </summary>
        public static UnitsRecruitmentTimeSkipResponse DeserializeLength(pbr::Stream stream, int length) {
            UnitsRecruitmentTimeSkipResponse instance = new UnitsRecruitmentTimeSkipResponse();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static UnitsRecruitmentTimeSkipResponse Deserialize(byte[] buffer) {
            UnitsRecruitmentTimeSkipResponse instance = new UnitsRecruitmentTimeSkipResponse();
            // The MemoryStream is disposed once parsing ends; the returned object holds no
            // reference to it.
            using (var ms = new pbr::MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static UnitsRecruitmentTimeSkipResponse Deserialize(byte[] buffer, UnitsRecruitmentTimeSkipResponse instance) {
            using (var ms = new pbr::MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Each case value is a complete single-byte key, so known fields are matched without
        /// decoding a varint key first. An empty stream is valid input and yields an instance with
        /// empty lists, null messages and TaskId 0.
        /// </summary>
        public static UnitsRecruitmentTimeSkipResponse Deserialize(pbr::Stream stream, UnitsRecruitmentTimeSkipResponse instance) {
            // Lists are created before the loop so the repeated-field cases can Add without a null
            // check.
            if(instance.ItemList == null)
                instance.ItemList = new pbc::List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            if(instance.StatList == null)
                instance.StatList = new pbc::List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            while(true) {
                int keyByte = stream.ReadByte();
                // End of stream is the normal exit here, unlike the length-bounded loops where it
                // throws.
                if(keyByte == -1)
                    break;
                switch(keyByte) {
                    default:
                        // Any byte not matched below may start a multi-byte key or an unknown
                        // field; ReadKey decodes the full key so SkipKey can skip the right number
                        // of bytes for its wire type.
                        pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
                        // Field number 0 never appears in valid protobuf data, so a zero here
                        // means the reader has lost its place in the stream.
                        if(key.Field == 0)
                            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        pb::ProtocolParser.SkipKey(stream, key);
                    continue;
                    case 10:
                        if(instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                    continue;
                    case 18:
                        instance.ItemList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                    continue;
                    case 26:
                        if(instance.UnitsTask == null)
                            instance.UnitsTask = Com.Elroria.Millennium.Protobuf.Military.UnitsTask.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Military.UnitsTask.DeserializeLengthDelimited(stream, instance.UnitsTask);
                    continue;
                    case 34:
                        if(instance.UnitsQuantity == null)
                            instance.UnitsQuantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.UnitsQuantity);
                    continue;
                    case 42:
                        instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                    continue;
                    case 48:
                        // Varints are read as unsigned and cast back, so a negative id written as
                        // a ten-byte ulong comes back with its original value.
                        instance.TaskId = (long)pb::ProtocolParser.ReadUInt64(stream);
                    continue;
                }
            }
        return instance;
        }

        /// <summary>
        /// Needs a stream that reports Position, because the loop end is computed from it.
        /// </summary>
        public static UnitsRecruitmentTimeSkipResponse DeserializeLengthDelimited(pbr::Stream stream, UnitsRecruitmentTimeSkipResponse instance) {
            if(instance.ItemList == null)
                instance.ItemList = new pbc::List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            if(instance.StatList == null)
                instance.StatList = new pbc::List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            // The prefix itself is read before Position is taken, so the limit counts only body
            // bytes. Example: starting at position 5 with a one-byte prefix of 20, Position is 6
            // and the limit is 26.
            long length = (long)pb::ProtocolParser.ReadUInt32(stream);
            long limit = stream.Position + length;
            while(true) {
                // Stopping exactly at the limit leaves the stream ready for whatever follows this
                // message.
                if(stream.Position == limit)
                    break;
                // A nested read that ran past the limit means the length prefix and the body
                // disagree, so parsing stops with an error instead of consuming the next message's
                // bytes.
                if(stream.Position > limit)
                    throw new pb::ProtocolBufferException("Read past max limit");
                int keyByte = stream.ReadByte();
                // Running out of data before the limit is reached means the stream was cut short,
                // and this is reported as an error rather than a normal end.
                if(keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch(keyByte) {
                    default:
                        pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
                        if(key.Field == 0)
                            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        pb::ProtocolParser.SkipKey(stream, key);
                    continue;
                    case 10:
                        if(instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                    continue;
                    case 18:
                        instance.ItemList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                    continue;
                    case 26:
                        if(instance.UnitsTask == null)
                            instance.UnitsTask = Com.Elroria.Millennium.Protobuf.Military.UnitsTask.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Military.UnitsTask.DeserializeLengthDelimited(stream, instance.UnitsTask);
                    continue;
                    case 34:
                        if(instance.UnitsQuantity == null)
                            instance.UnitsQuantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.UnitsQuantity);
                    continue;
                    case 42:
                        instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                    continue;
                    case 48:
                        instance.TaskId = (long)pb::ProtocolParser.ReadUInt64(stream);
                    continue;
                }
            }
        return instance;
        }

        /// <summary>
        /// Shares the bounded loop above but starts counting from the current Position, with no
        /// prefix to read.
        /// </summary>
        public static UnitsRecruitmentTimeSkipResponse DeserializeLength(pbr::Stream stream, int length, UnitsRecruitmentTimeSkipResponse instance) {
            if(instance.ItemList == null)
                instance.ItemList = new pbc::List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            if(instance.StatList == null)
                instance.StatList = new pbc::List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            long limit = stream.Position + length;
            while(true) {
                if(stream.Position == limit)
                    break;
                if(stream.Position > limit)
                    throw new pb::ProtocolBufferException("Read past max limit");
                int keyByte = stream.ReadByte();
                if(keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch(keyByte) {
                    default:
                        pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
                        if(key.Field == 0)
                            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        pb::ProtocolParser.SkipKey(stream, key);
                    continue;
                    case 10:
                        if(instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                    continue;
                    case 18:
                        instance.ItemList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                    continue;
                    case 26:
                        if(instance.UnitsTask == null)
                            instance.UnitsTask = Com.Elroria.Millennium.Protobuf.Military.UnitsTask.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Military.UnitsTask.DeserializeLengthDelimited(stream, instance.UnitsTask);
                    continue;
                    case 34:
                        if(instance.UnitsQuantity == null)
                            instance.UnitsQuantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.UnitsQuantity);
                    continue;
                    case 42:
                        instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                    continue;
                    case 48:
                        instance.TaskId = (long)pb::ProtocolParser.ReadUInt64(stream);
                    continue;
                }
            }
        return instance;
        }
        #endregion
        #region Binary buffer based functions

        /// <summary>
        /// Builds a fresh byte array on every call; nothing is cached on the instance.
        /// </summary>
        public byte[] ToBytes() {
            return SerializeToBytes(this);
        }

        public static void Serialize(pbr::Stream stream, UnitsRecruitmentTimeSkipResponse instance) {
            // The borrowed scratch stream holds one nested message at a time and goes back to the
            // shared stack at the end of the method.
            pbr::MemoryStream ms = pb::ProtocolParser.Stack.Pop();
            if(instance.Error != null) {
                stream.WriteByte(10);
                // Clearing the scratch stream first matters because the same stream is reused for
                // every nested message; without it, bytes from an earlier field would leak into
                // this field's length and body.
                ms.SetLength(0);
                ErrorMessage.Serialize(ms, instance.Error);
                // A nested message must be fully written before its length is known, which is why
                // it goes to the scratch stream first instead of straight to the output.
                uint msLength = (uint)ms.Length;
                pb::ProtocolParser.WriteUInt32(stream, msLength);
                ms.WriteTo(stream);
            }
            // A null list writes nothing, and so does an empty one; each element gets its own tag
            // and length prefix, the unpacked form the readers expect.
            if(instance.ItemList != null) {
                foreach(Com.Elroria.Millennium.Protobuf.Commons.Quantity element in instance.ItemList) {
                    stream.WriteByte(18);
                    ms.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(ms, element);
                    uint msLength = (uint)ms.Length;
                    pb::ProtocolParser.WriteUInt32(stream, msLength);
                    ms.WriteTo(stream);
                }
            }
            if(instance.UnitsTask != null) {
                stream.WriteByte(26);
                ms.SetLength(0);
                Com.Elroria.Millennium.Protobuf.Military.UnitsTask.Serialize(ms, instance.UnitsTask);
                uint msLength = (uint)ms.Length;
                pb::ProtocolParser.WriteUInt32(stream, msLength);
                ms.WriteTo(stream);
            }
            if(instance.UnitsQuantity != null) {
                stream.WriteByte(34);
                ms.SetLength(0);
                Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(ms, instance.UnitsQuantity);
                uint msLength = (uint)ms.Length;
                pb::ProtocolParser.WriteUInt32(stream, msLength);
                ms.WriteTo(stream);
            }
            if(instance.StatList != null) {
                foreach(Com.Elroria.Millennium.Protobuf.Commons.Stat element in instance.StatList) {
                    stream.WriteByte(42);
                    ms.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(ms, element);
                    uint msLength = (uint)ms.Length;
                    pb::ProtocolParser.WriteUInt32(stream, msLength);
                    ms.WriteTo(stream);
                }
            }
            // TaskId has no presence check, so even a value of 0 is written, costing two bytes:
            // the tag 48 and a single zero byte.
            stream.WriteByte(48);
            pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.TaskId);
            pb::ProtocolParser.Stack.Push(ms);
        }

        /// <summary>
        /// Produces the bare message body with no length prefix, the form that ToObject and
        /// Deserialize(byte[]) read back.
        /// </summary>
        public static byte[] SerializeToBytes(UnitsRecruitmentTimeSkipResponse instance) {
            using (var ms = new pbr::MemoryStream()) {

                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(pbr::Stream stream, UnitsRecruitmentTimeSkipResponse instance) {
            // The whole body is built first so its length is known before the prefix is written.
            // Example: a 300-byte body gets the two-byte varint prefix 0xAC 0x02, then the 300
            // bytes.
            byte[] buffer = SerializeToBytes(instance);
            pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        #endregion
    }

}
