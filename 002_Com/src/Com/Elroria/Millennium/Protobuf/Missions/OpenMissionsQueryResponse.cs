/*
 * Encodes and decodes, in protobuf wire format via SilentOrbit's ProtocolParser, a reply made of
 * an optional nested ErrorMessage and five int fields. Three readers share one key switch and
 * differ only in where they stop: at end of stream, at a varint length prefix read first, or at a
 * caller-given byte count. The remaining Deserialize overloads and ToObject only create or wrap
 * their inputs and call one of those readers. Writing flows from ToBytes or
 * SerializeLengthDelimited through SerializeToBytes into Serialize, which borrows a scratch
 * MemoryStream from the shared ProtocolParser.Stack to measure the nested error before writing it.
 */
namespace Com.Elroria.Millennium.Protobuf.Missions {
    /// <summary>
    /// The public fields carry protobuf field numbers 1 to 6 in declaration order, as the key bytes
    /// in the readers and in Serialize show.
    /// </summary>
    [global::System.Serializable]
    public class OpenMissionsQueryResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Contains error data about this response.
        /// </summary>
        public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    
        /// <summary>
        /// Seconds until the planned refresh of the missions by the game.
        /// </summary>
        public int SecondsUntilRefresh;
    
        /// <summary>
        /// Amount of daily missions waiting to be done.
        /// </summary>
        public int OpenDailyMissions;
    
        /// <summary>
        /// Amount of alliance missions waiting to be done.
        /// </summary>
        public int OpenAllianceMissions;
    
        /// <summary>
        /// Amount of finished daily missions.
        /// </summary>
        public int FinishedDailyMissions;
    
        /// <summary>
        /// Amount of finished alliance missions.
        /// </summary>
        public int FinishedAllianceMissions;

        /// <summary>
        /// Fills this object rather than a new one, so a field whose key is absent from buffer
        /// keeps its previous value.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }

        /// <summary>
        /// Reads until the stream ends, so any bytes after this message would be parsed as more of
        /// its fields.
        /// </summary>
        public static OpenMissionsQueryResponse Deserialize(global::System.IO.Stream stream) {
            var instance = new OpenMissionsQueryResponse();
            Deserialize(stream, instance);
            return instance;
        }

        public static OpenMissionsQueryResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
            var instance = new OpenMissionsQueryResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static OpenMissionsQueryResponse DeserializeLength(global::System.IO.Stream stream, int length) {
            var instance = new OpenMissionsQueryResponse();
            DeserializeLength(stream, length, instance);
            return instance;
        }


        public static OpenMissionsQueryResponse Deserialize(byte[] buffer) {
            var instance = new OpenMissionsQueryResponse();
            using(var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static OpenMissionsQueryResponse Deserialize(byte[] buffer, OpenMissionsQueryResponse instance) {
            using(var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Dispatches single-byte keys of known fields directly and hands every other key to
        /// ReadKey and SkipKey. A repeated scalar key overwrites the earlier value, so the last
        /// occurrence wins.
        /// </summary>
        public static OpenMissionsQueryResponse Deserialize(global::System.IO.Stream stream, OpenMissionsQueryResponse instance) {
            while (true) {
                var val = stream.ReadByte();
                // End of stream is the only normal exit; an empty stream returns the instance
                // untouched, which for a new one means Error null and every int zero.
                if(val == -1)
                    break;
                switch (val)
                {
                    // Key 10 is (1 << 3) | 2, which is field 1 in length-delimited form.
                    case 10:
                        // A second occurrence of field 1 passes the existing ErrorMessage to the
                        // overload that takes an instance instead of allocating another.
                        if(instance.Error == null)
                            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 16:
                        // Key 16 is field 2 as a varint. The cast keeps the low 32 bits, so a
                        // negative value survives the round trip: -1 is written as
                        // 0xFFFFFFFFFFFFFFFF and read back as -1.
                        instance.SecondsUntilRefresh = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.OpenDailyMissions = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.OpenAllianceMissions = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 40:
                        instance.FinishedDailyMissions = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 48:
                        instance.FinishedAllianceMissions = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        // Any other first byte, such as a field number above 15 whose key needs
                        // several bytes or a known field in another wire type, is decoded into a
                        // full key here.
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)val, stream);
                        switch (key.Field) {
                            // Field number 0 never occurs in valid protobuf, so it means the
                            // reader is out of step with the data.
                            case 0: throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                            // SkipKey consumes the value by its wire type, so unknown fields are
                            // dropped without disturbing the fields after them.
                            default: global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key); break;
                        }
                        continue;
                }
            }
            return instance;
        }

        public static OpenMissionsQueryResponse DeserializeLengthDelimited(global::System.IO.Stream stream, OpenMissionsQueryResponse instance) {
            // Turns the prefix into an absolute stop position: a prefix of 12 read from position 0
            // leaves Position at 1, so parsing ends at 13. The stream must support Position.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;

            while (true) {
                // Arriving exactly at the limit ends the message; being past it means the last
                // value ran over the declared length, which is rejected.
                if(stream.Position >= limit)
                    if(stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                var val = stream.ReadByte();
                if (val == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (val)
                {
                    case 10:
                        if(instance.Error == null)
                            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 16:
                        instance.SecondsUntilRefresh = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.OpenDailyMissions = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.OpenAllianceMissions = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 40:
                        instance.FinishedDailyMissions = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 48:
                        instance.FinishedAllianceMissions = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)val, stream);
                        switch (key.Field) {
                            case 0: throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                            default: global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key); break;
                        }
                        continue;
                }
            }
            return instance;
        }

        public static OpenMissionsQueryResponse DeserializeLength(global::System.IO.Stream stream, int length, OpenMissionsQueryResponse instance) {
            // The caller gives the length, counted from the current position, and no prefix is
            // read; the loop is otherwise the same as DeserializeLengthDelimited.
            long limit = stream.Position + length;

            while (true) {
                if(stream.Position >= limit)
                    if(stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                var val = stream.ReadByte();
                if (val == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (val)
                {
                    case 10:
                        if(instance.Error == null)
                            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 16:
                        instance.SecondsUntilRefresh = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.OpenDailyMissions = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.OpenAllianceMissions = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 40:
                        instance.FinishedDailyMissions = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 48:
                        instance.FinishedAllianceMissions = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)val, stream);
                        switch (key.Field) {
                            case 0: throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                            default: global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key); break;
                        }
                        continue;
                }
            }
            return instance;
        }

        public byte[] ToBytes() { return SerializeToBytes(this); }

        public static void Serialize(global::System.IO.Stream stream, OpenMissionsQueryResponse instance) {
            // Borrows a scratch MemoryStream from the shared ProtocolParser.Stack; it is pushed
            // back after the last field.
            var msTemp = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // A null Error leaves field 1 out of the output entirely.
            if (instance.Error != null)
            {
                stream.WriteByte(10);
                // Truncates whatever an earlier user left in the scratch stream, so the measured
                // length covers only this ErrorMessage.
                msTemp.SetLength(0);
                Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msTemp, instance.Error);
                // The nested bytes are measured before being copied so the varint length can
                // precede them: a 4-byte error is written as 0A 04 and then those 4 bytes.
                var bytesError = (uint)msTemp.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, bytesError);
                msTemp.WriteTo(stream);
            }
            // The int fields are written even when zero: with no error and all of them 0 the
            // output is the ten bytes 10 00 18 00 20 00 28 00 30 00.
            stream.WriteByte(16);
            // Casting a negative int to ulong sign-extends it, so such a value takes ten varint
            // bytes.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsUntilRefresh);
            stream.WriteByte(24);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.OpenDailyMissions);
            stream.WriteByte(32);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.OpenAllianceMissions);
            stream.WriteByte(40);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.FinishedDailyMissions);
            stream.WriteByte(48);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.FinishedAllianceMissions);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msTemp);
        }

        /// <summary>
        /// Serializes into a fresh MemoryStream and copies its contents out with ToArray before the
        /// stream is disposed.
        /// </summary>
        public static byte[] SerializeToBytes(OpenMissionsQueryResponse instance) {
            using (var ms = new global::System.IO.MemoryStream())
            {
                Com.Elroria.Millennium.Protobuf.Missions.OpenMissionsQueryResponse.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The body is built first because its byte count must precede it; the ten-byte all-zero
        /// body above goes out as 0A followed by those bytes.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, OpenMissionsQueryResponse instance) {
            var data = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }
}
