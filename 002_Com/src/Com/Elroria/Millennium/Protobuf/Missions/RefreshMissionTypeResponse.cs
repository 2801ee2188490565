/*
 * Converts a mission-refresh reply between objects and protobuf wire bytes using the SilentOrbit
 * ProtocolBuffers runtime. The reply holds an optional nested error, a mission type enum, and
 * three repeated lists of nested messages. Each deserialize entry point runs one of three loops
 * that share the same field switch. The loops differ only in where the message ends: at the end of
 * the stream, after a varint length prefix's count, or after a length the caller gives. Serialize
 * writes fields in field-number order and sizes each nested message by first writing it into a
 * scratch MemoryStream borrowed from ProtocolParser.Stack and pushed back at the end.
 */
namespace Com.Elroria.Millennium.Protobuf.Missions
{
    [global::System.Serializable]
    public partial class RefreshMissionTypeResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1; stays null when it is absent on the wire, and Serialize then omits it entirely.
        /// </summary>
        public ErrorMessage Error;
        /// <summary>
        /// Field 2; Serialize writes it on every call, even when it holds the enum's zero value, so
        /// it is never absent from the output.
        /// </summary>
        public MissionType Type;
        /// <summary>
        /// Field 3, repeated; each element travels as its own key, length and body, so a null or
        /// empty list writes nothing.
        /// </summary>
        public global::System.Collections.Generic.List<MissionData> MissionList;
        public global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity> ConsumablesList;
        public global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
        public RefreshMissionTypeResponse()
        {
        }
        /// <summary>
        /// Decodes into this same object rather than a new one. The lists therefore keep their old
        /// entries and gain the decoded ones, and an existing Error is merged. Returns this.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return (SilentOrbit.ProtocolBuffers.IProtoBuf)Deserialize(buffer, this);
        }
        [global::System.Diagnostics.DebuggerStepThrough]
        public static RefreshMissionTypeResponse Deserialize(global::System.IO.Stream stream)
        {
            RefreshMissionTypeResponse instance = new RefreshMissionTypeResponse();
            Deserialize(stream, instance);
            return instance;
        }

        [global::System.Diagnostics.DebuggerStepThrough]
        public static RefreshMissionTypeResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            RefreshMissionTypeResponse instance = new RefreshMissionTypeResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        [global::System.Diagnostics.DebuggerStepThrough]
        public static RefreshMissionTypeResponse DeserializeLength(global::System.IO.Stream stream, int length)
        {
            RefreshMissionTypeResponse instance = new RefreshMissionTypeResponse();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// Wraps the array in a MemoryStream and reads to its end, so the whole array must be
        /// exactly one message with no length prefix.
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThrough]
        public static RefreshMissionTypeResponse Deserialize(byte[] buffer)
        {
            RefreshMissionTypeResponse instance = new RefreshMissionTypeResponse();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        [global::System.Diagnostics.DebuggerStepThrough]
        public static RefreshMissionTypeResponse Deserialize(byte[] buffer, RefreshMissionTypeResponse instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads keys until ReadByte returns -1, so the message is taken to fill the rest of the
        /// stream. An empty stream yields default values and empty, non-null lists.
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThrough]
        public static RefreshMissionTypeResponse Deserialize(global::System.IO.Stream stream, RefreshMissionTypeResponse instance)
        {
            // Lists are created only when null, so decoding into a reused instance appends to its
            // existing entries instead of replacing them.
            if (instance.MissionList == null)
                instance.MissionList = new System.Collections.Generic.List<MissionData>();
            if (instance.ConsumablesList == null)
                instance.ConsumablesList = new System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            if (instance.StatList == null)
                instance.StatList = new System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // Each case matches a whole one-byte key, (field << 3) | wire type. Key 10 is
                // field 1 length-delimited, 16 is field 2 varint, and 26, 34 and 42 are fields 3
                // to 5 length-delimited.
                switch (keyByte)
                {
                    case 10:
                        // A second field 1 on the wire is merged into the ErrorMessage already
                        // present, as protobuf does for embedded messages, instead of replacing
                        // it.
                        if (instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 16:
                        // The last occurrence wins. The cast does not check that the number is a
                        // defined MissionType member, so unknown values are kept as raw numbers.
                        instance.Type = (MissionType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 26:
                        instance.MissionList.Add(MissionData.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.ConsumablesList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 42:
                        instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    // Any other key, including one whose varint needs more than one byte, is
                    // completed by ReadKey from this byte plus continuation bytes. Its value is
                    // then skipped by wire type and discarded. Field 0 never occurs in valid
                    // protobuf, so it signals a corrupt or misaligned stream.
                    default:
                        {
                            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                }
            }

            return instance;
        }

        [global::System.Diagnostics.DebuggerStepThrough]
        public static RefreshMissionTypeResponse DeserializeLengthDelimited(global::System.IO.Stream stream, RefreshMissionTypeResponse instance)
        {
            if (instance.MissionList == null)
                instance.MissionList = new System.Collections.Generic.List<MissionData>();
            if (instance.ConsumablesList == null)
                instance.ConsumablesList = new System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            if (instance.StatList == null)
                instance.StatList = new System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            // The varint prefix counts the bytes after itself, so limit is that count plus
            // Position once the prefix has been read. For example, a prefix of 5 that ends at
            // Position 10 gives a limit of 15. The stream must support Position.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Landing exactly on limit ends the message. Going past it means a nested field
                // overran the declared length, and that throws instead of reading into whatever
                // follows.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // Running out of data before limit means a truncated message. This differs from
                // the plain Deserialize loop, where end of stream is the normal end.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 10:
                        if (instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 16:
                        instance.Type = (MissionType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 26:
                        instance.MissionList.Add(MissionData.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.ConsumablesList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 42:
                        instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    default:
                        {
                            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                }
            }

            return instance;
        }

        [global::System.Diagnostics.DebuggerStepThrough]
        public static RefreshMissionTypeResponse DeserializeLength(global::System.IO.Stream stream, int length, RefreshMissionTypeResponse instance)
        {
            if (instance.MissionList == null)
                instance.MissionList = new System.Collections.Generic.List<MissionData>();
            if (instance.ConsumablesList == null)
                instance.ConsumablesList = new System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            if (instance.StatList == null)
                instance.StatList = new System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            // This is the same bounded loop as the length-delimited reader, except that the caller
            // supplies the byte count instead of it being read from a prefix.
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
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 10:
                        if (instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 16:
                        instance.Type = (MissionType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 26:
                        instance.MissionList.Add(MissionData.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.ConsumablesList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 42:
                        instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    default:
                        {
                            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                }
            }

            return instance;
        }
        public byte[] ToBytes()
        {
            return SerializeToBytes(this);
        }

        public static void Serialize(global::System.IO.Stream stream, RefreshMissionTypeResponse instance)
        {
            // One scratch stream is borrowed for the whole call and reused for every nested
            // message, then returned to the stack at the end.
            var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            if (instance.Error != null)
            {
                stream.WriteByte(10);
                // The scratch stream must be cleared first because it is reused; otherwise an
                // earlier nested message's bytes would be counted and copied again.
                ms.SetLength(0);
                ErrorMessage.Serialize(ms, instance.Error);
                // A nested message's length is known only after it is fully written. That is why
                // it goes to the scratch stream first and only then is copied to stream after its
                // length varint.
                uint msLen = (uint)ms.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLen);
                ms.WriteTo(stream);
            }
            stream.WriteByte(16);
            // Written as a varint of the enum's numeric value, which matches the ReadUInt64 and
            // cast used by the readers.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Type);
            if (instance.MissionList != null)
            {
                // Element order is preserved: it is written in list order and read back with Add
                // in the same order.
                foreach (var element in instance.MissionList)
                {
                    stream.WriteByte(26);
                    ms.SetLength(0);
                    MissionData.Serialize(ms, element);
                    uint msLen = (uint)ms.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLen);
                    ms.WriteTo(stream);
                }
            }
            if (instance.ConsumablesList != null)
            {
                foreach (var element in instance.ConsumablesList)
                {
                    stream.WriteByte(34);
                    ms.SetLength(0);
                    global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(ms, element);
                    uint msLen = (uint)ms.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLen);
                    ms.WriteTo(stream);
                }
            }
            if (instance.StatList != null)
            {
                foreach (var element in instance.StatList)
                {
                    stream.WriteByte(42);
                    ms.SetLength(0);
                    global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(ms, element);
                    uint msLen = (uint)ms.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLen);
                    ms.WriteTo(stream);
                }
            }
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(RefreshMissionTypeResponse instance)
        {
            // Returns a new array holding only this message's bytes, without a length prefix, so
            // it pairs with Deserialize(byte[]).
            using (var ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(global::System.IO.Stream stream, RefreshMissionTypeResponse instance)
        {
            // The body is built first so that the varint prefix, written before it, holds its
            // exact byte count. That is the count DeserializeLengthDelimited adds to Position.
            byte[] buffer = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }

    }

}
