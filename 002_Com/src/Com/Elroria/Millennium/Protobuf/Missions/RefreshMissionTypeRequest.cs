/*
 * Converts a mission-type refresh request to and from the protobuf wire format through the
 * SilentOrbit ProtocolParser helpers. It carries three scalar varint fields: the mission Type
 * enum, ConsumableWodId and PurchaseAndUse. The Deserialize overloads decode keys byte by byte and
 * overwrite whichever fields appear. Serialize writes all three fields on every call.
 */
namespace Com.Elroria.Millennium.Protobuf.Missions {
    [global::System.Serializable]
    public class RefreshMissionTypeRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {
        /// <summary>
        /// Field 1, stored on the wire as a varint of the enum's integer value.
        /// </summary>
        public Com.Elroria.Millennium.Protobuf.Missions.MissionType Type;
        /// <summary>
        /// Field 2, varint-encoded. Negative values round-trip through a sign-extended 64-bit
        /// varint.
        /// </summary>
        public int ConsumableWodId;
        /// <summary>
        /// Field 3, a varint that is 0 or 1 on write.
        /// </summary>
        public bool PurchaseAndUse;

        /// <summary>
        /// Overwrites fields of this instance with those present in the buffer. Fields absent from
        /// the buffer keep their current values.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
            return Deserialize(buffer, this);
        }

        public static RefreshMissionTypeRequest Deserialize(global::System.IO.Stream stream) {
            var instance = new RefreshMissionTypeRequest();
            Deserialize(stream, instance);
            return instance;
        }

        public static RefreshMissionTypeRequest DeserializeLengthDelimited(global::System.IO.Stream stream) {
            var instance = new RefreshMissionTypeRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static RefreshMissionTypeRequest DeserializeLength(global::System.IO.Stream stream, int length) {
            var instance = new RefreshMissionTypeRequest();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static RefreshMissionTypeRequest Deserialize(byte[] buffer) {
            var instance = new RefreshMissionTypeRequest();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static RefreshMissionTypeRequest Deserialize(byte[] buffer, RefreshMissionTypeRequest instance) {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads to end of stream. A field that never appears keeps the instance's value, which for
        /// a new instance is 0 or false. A field that repeats takes its last value.
        /// </summary>
        public static RefreshMissionTypeRequest Deserialize(global::System.IO.Stream stream, RefreshMissionTypeRequest instance) {
            while (true)
            {
                var key = stream.ReadByte();
                switch (key)
                {
                    case -1: return instance;
                    // 8 = (1 << 3) | 0, which is field 1 as a varint.
                    case 8:
                        // The 64-bit varint is narrowed to int before the enum cast, so only its
                        // low 32 bits are kept.
                        instance.Type = (Com.Elroria.Millennium.Protobuf.Missions.MissionType)(int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        // 16 = field 2 varint. Casting to int keeps the low 32 bits, so a value
                        // written as (ulong)(-1), i.e. ten 0xFF-style varint bytes, reads back as
                        // -1.
                        instance.ConsumableWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        // Key 24 = field 3 varint, decoded by ReadBool.
                        instance.PurchaseAndUse = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    default:
                        // Unknown keys are decoded in full by ReadKey and then skipped by wire
                        // type, so fields added later do not break reading.
                        var k = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                        switch (k.Field)
                        {
                            case 0: throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        }
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, k);
                        continue;
                }
            }
        }

        public static RefreshMissionTypeRequest DeserializeLengthDelimited(global::System.IO.Stream stream, RefreshMissionTypeRequest instance) {
            // The limit is the position after the length prefix plus the prefix value, so it
            // requires a stream with a usable Position.
            long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if(stream.Position < limit)
                {
                    var key = stream.ReadByte();
                    switch (key)
                    {
                        // End of stream inside the declared length means the message was cut
                        // short.
                        case -1: throw new global::System.IO.EndOfStreamException();
                        case 8:
                            instance.Type = (Com.Elroria.Millennium.Protobuf.Missions.MissionType)(int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            instance.ConsumableWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 24:
                            instance.PurchaseAndUse = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            continue;
                        default:
                            var k = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                            switch (k.Field)
                            {
                                case 0: throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            }
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, k);
                            continue;
                    }
                }
                
                // Only an exact stop on the limit counts as success. Overrunning it raises an
                // error.
                if(stream.Position == limit)
                    return instance;
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            }
        }

        public static RefreshMissionTypeRequest DeserializeLength(global::System.IO.Stream stream, int length, RefreshMissionTypeRequest instance) {
            // The length is supplied by the caller instead of being read as a prefix.
            long limit = stream.Position + length;
            while (true)
            {
                if(stream.Position < limit)
                {
                    var key = stream.ReadByte();
                    switch (key)
                    {
                        case -1: throw new global::System.IO.EndOfStreamException();
                        case 8:
                            instance.Type = (Com.Elroria.Millennium.Protobuf.Missions.MissionType)(int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            instance.ConsumableWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 24:
                            instance.PurchaseAndUse = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            continue;
                        default:
                            var k = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                            switch (k.Field)
                            {
                                case 0: throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            }
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, k);
                            continue;
                    }
                }
                
                if(stream.Position == limit)
                    return instance;
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            }
        }

        public byte[] ToBytes() {
            return SerializeToBytes(this);
        }
        /// <summary>
        /// Writes all three fields even when they are 0 or false. For example, Type 1,
        /// ConsumableWodId 5 and PurchaseAndUse false encode as 08 01 10 05 18 00.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, RefreshMissionTypeRequest instance) {
            var msField_i = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Type);
            stream.WriteByte(16);
            // Casting a negative int to ulong sign-extends it, so -1 becomes 0xFFFFFFFFFFFFFFFF
            // and needs ten varint bytes.
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ConsumableWodId);
            stream.WriteByte(24);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.PurchaseAndUse);
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField_i);
        }

        /// <summary>
        /// Produces the unprefixed form that Deserialize(byte[]) reads.
        /// </summary>
        public static byte[] SerializeToBytes(RefreshMissionTypeRequest instance) {
            using (var stream = new global::System.IO.MemoryStream()) {
                Serialize(stream, instance);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Builds the whole message first to learn its size. The six-byte example above would be
        /// written as 06 followed by those six bytes.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, RefreshMissionTypeRequest instance) {
            var data = SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }

}
