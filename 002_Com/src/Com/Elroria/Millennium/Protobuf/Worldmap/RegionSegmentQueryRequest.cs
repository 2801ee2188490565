/*
 * Encodes and decodes a bounding-box region query, made of an integer region id and two nested
 * TilePosition corners, with SilentOrbit ProtocolBuffers. The three Deserialize families share one
 * field switch and differ only in how they find the end of the message: end of stream, a varint
 * length prefix, or a length the caller gives. Serialize requires both corners and writes fields 1
 * to 3 in order, sizing each corner through a scratch MemoryStream from ProtocolParser.Stack.
 * Decoding does not enforce the required corners, so a decoded instance can still hold null
 * corners.
 */
namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    /// <summary>
    /// for query of tiles inside a bounding box
    /// </summary>
    [global::System.Serializable]
    public partial class RegionSegmentQueryRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, a varint. A negative id is sign-extended to 64 bits on write, so -1 becomes ten
        /// varint bytes. On read, the (int) cast keeps the low 32 bits and restores -1.
        /// </summary>
        public int RegionId;
        /// <summary>
        /// Field 2; Serialize requires it, but it may still be null after decoding input that lacks
        /// it.
        /// </summary>
        public TilePosition TilePositionTopLeft;
        public TilePosition TilePositionBottomRight;
        public RegionSegmentQueryRequest()
        {
        }
        /// <summary>
        /// Decodes into this object. Corners already present are merged with the decoded values
        /// instead of being replaced. Returns this.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return (SilentOrbit.ProtocolBuffers.IProtoBuf)Deserialize(buffer, this);
        }
        [global::System.Diagnostics.DebuggerStepThrough]
        public static RegionSegmentQueryRequest Deserialize(global::System.IO.Stream stream)
        {
            RegionSegmentQueryRequest instance = new RegionSegmentQueryRequest();
            Deserialize(stream, instance);
            return instance;
        }

        [global::System.Diagnostics.DebuggerStepThrough]
        public static RegionSegmentQueryRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            RegionSegmentQueryRequest instance = new RegionSegmentQueryRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        [global::System.Diagnostics.DebuggerStepThrough]
        public static RegionSegmentQueryRequest DeserializeLength(global::System.IO.Stream stream, int length)
        {
            RegionSegmentQueryRequest instance = new RegionSegmentQueryRequest();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// Treats the whole buffer as one message without a prefix and reads until the MemoryStream
        /// ends.
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThrough]
        public static RegionSegmentQueryRequest Deserialize(byte[] buffer)
        {
            RegionSegmentQueryRequest instance = new RegionSegmentQueryRequest();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        [global::System.Diagnostics.DebuggerStepThrough]
        public static RegionSegmentQueryRequest Deserialize(byte[] buffer, RegionSegmentQueryRequest instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads until ReadByte returns -1. On an empty stream a new instance comes back with
        /// RegionId 0 and both corners null.
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThrough]
        public static RegionSegmentQueryRequest Deserialize(global::System.IO.Stream stream, RegionSegmentQueryRequest instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // Keys are matched as single bytes: 8 is field 1 as a varint, and 18 and 26 are
                // fields 2 and 3 length-delimited. A known field arriving with another wire type
                // falls to default and is skipped.
                switch (keyByte)
                {
                    case 8:
                        // Only the last RegionId on the wire is kept.
                        instance.RegionId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        // A repeated corner field is merged into the TilePosition decoded earlier,
                        // as protobuf does for embedded messages.
                        if (instance.TilePositionTopLeft == null)
                            instance.TilePositionTopLeft = TilePosition.DeserializeLengthDelimited(stream);
                        else
                            TilePosition.DeserializeLengthDelimited(stream, instance.TilePositionTopLeft);
                        continue;
                    case 26:
                        if (instance.TilePositionBottomRight == null)
                            instance.TilePositionBottomRight = TilePosition.DeserializeLengthDelimited(stream);
                        else
                            TilePosition.DeserializeLengthDelimited(stream, instance.TilePositionBottomRight);
                        continue;
                    default:
                        {
                            // ReadKey completes keys longer than one byte. Unknown fields are
                            // skipped and not stored, so serializing the instance again drops
                            // them. Field 0 is invalid and means the stream is misaligned.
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
        public static RegionSegmentQueryRequest DeserializeLengthDelimited(global::System.IO.Stream stream, RegionSegmentQueryRequest instance)
        {
            // The limit is the prefix value plus Position after the prefix. Reading stops exactly
            // there and throws if a nested corner ran past it.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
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
                // Reaching end of stream before limit means the message was truncated, so this
                // throws instead of returning a partial instance.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 8:
                        instance.RegionId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        if (instance.TilePositionTopLeft == null)
                            instance.TilePositionTopLeft = TilePosition.DeserializeLengthDelimited(stream);
                        else
                            TilePosition.DeserializeLengthDelimited(stream, instance.TilePositionTopLeft);
                        continue;
                    case 26:
                        if (instance.TilePositionBottomRight == null)
                            instance.TilePositionBottomRight = TilePosition.DeserializeLengthDelimited(stream);
                        else
                            TilePosition.DeserializeLengthDelimited(stream, instance.TilePositionBottomRight);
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
        public static RegionSegmentQueryRequest DeserializeLength(global::System.IO.Stream stream, int length, RegionSegmentQueryRequest instance)
        {
            // The caller's byte count takes the place of a prefix. A length of 0 returns at once
            // without reading anything.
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
                    case 8:
                        instance.RegionId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        if (instance.TilePositionTopLeft == null)
                            instance.TilePositionTopLeft = TilePosition.DeserializeLengthDelimited(stream);
                        else
                            TilePosition.DeserializeLengthDelimited(stream, instance.TilePositionTopLeft);
                        continue;
                    case 26:
                        if (instance.TilePositionBottomRight == null)
                            instance.TilePositionBottomRight = TilePosition.DeserializeLengthDelimited(stream);
                        else
                            TilePosition.DeserializeLengthDelimited(stream, instance.TilePositionBottomRight);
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

        public static void Serialize(global::System.IO.Stream stream, RegionSegmentQueryRequest instance)
        {
            // One pooled scratch stream is taken and reused for both corners, then pushed back at
            // the end.
            var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            // RegionId is always written, even when it is 0.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.RegionId);
            // This check runs after field 1 is already on stream. If it throws, stream holds a
            // partial message.
            if (instance.TilePositionTopLeft == null)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("TilePositionTopLeft is required by the proto specification.");
            stream.WriteByte(18);
            // The reset is required because the scratch stream may still hold earlier bytes. Each
            // corner is written there first to learn its length for the prefix.
            ms.SetLength(0);
            TilePosition.Serialize(ms, instance.TilePositionTopLeft);
            uint msLen = (uint)ms.Length;
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLen);
            ms.WriteTo(stream);
            if (instance.TilePositionBottomRight == null)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("TilePositionBottomRight is required by the proto specification.");
            stream.WriteByte(26);
            ms.SetLength(0);
            TilePosition.Serialize(ms, instance.TilePositionBottomRight);
            // A second variable is used because msLen is already declared in this scope.
            uint msLen1 = (uint)ms.Length;
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLen1);
            ms.WriteTo(stream);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(RegionSegmentQueryRequest instance)
        {
            // Uses a fresh MemoryStream and returns only this message's bytes, without a prefix,
            // matching Deserialize(byte[]).
            using (var ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(global::System.IO.Stream stream, RegionSegmentQueryRequest instance)
        {
            // The whole body is built first so its byte count can go out as the varint prefix that
            // DeserializeLengthDelimited reads.
            byte[] buffer = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }

    }

}
