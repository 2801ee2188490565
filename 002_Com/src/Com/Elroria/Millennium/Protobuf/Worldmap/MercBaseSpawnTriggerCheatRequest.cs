/*
 * Holds a three-field request (RegionId, RegionChunkId and a flag) and converts it to and from the
 * protocol buffer wire format using the SilentOrbit parser. All decoding goes through three loops
 * that differ only in where the message ends. Deserialize reads tags until the stream ends,
 * DeserializeLengthDelimited first reads a varint byte count, and DeserializeLength takes the
 * count from the caller. The remaining overloads only create an instance or wrap a byte array in a
 * MemoryStream, then call one of these loops. Encoding runs ToBytes to SerializeToBytes to
 * Serialize, and SerializeLengthDelimited adds a length prefix. Decoding into an existing instance
 * overwrites only the fields present in the input.
 */
namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
  [global::System.Serializable]
    public class MercBaseSpawnTriggerCheatRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, varint. Negative values survive a round trip: Serialize widens -1 to ulong
        /// 0xFFFFFFFFFFFFFFFF, which takes ten varint bytes, and the (int) cast on read truncates
        /// it back to -1.
        /// </summary>
        public int RegionId;
        /// <summary>
        /// Field 2, encoded the same way as RegionId.
        /// </summary>
        public int RegionChunkId;
        /// <summary>
        /// Field 3, written by WriteBool as a varint 0 or 1.
        /// </summary>
        public bool TrySpawnMaximumAmountOfMercBases;

        public MercBaseSpawnTriggerCheatRequest()
        {
        }
        /// <summary>
        /// Merges buffer into this instance rather than a new one, so fields absent from buffer
        /// keep their current values.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }
        public static MercBaseSpawnTriggerCheatRequest Deserialize(global::System.IO.Stream stream)
        {
            var instance = new MercBaseSpawnTriggerCheatRequest();
            Deserialize(stream, instance);
            return instance;
        }

        public static MercBaseSpawnTriggerCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            MercBaseSpawnTriggerCheatRequest instance = new MercBaseSpawnTriggerCheatRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static MercBaseSpawnTriggerCheatRequest DeserializeLength(global::System.IO.Stream stream, int length)
        {
            MercBaseSpawnTriggerCheatRequest instance = new MercBaseSpawnTriggerCheatRequest();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static MercBaseSpawnTriggerCheatRequest Deserialize(byte[] buffer)
        {
            MercBaseSpawnTriggerCheatRequest instance = new MercBaseSpawnTriggerCheatRequest();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static MercBaseSpawnTriggerCheatRequest Deserialize(byte[] buffer, MercBaseSpawnTriggerCheatRequest instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads until ReadByte returns -1, so the message must occupy the rest of the stream. A
        /// message embedded among other data needs one of the length-bounded readers instead.
        /// </summary>
        public static MercBaseSpawnTriggerCheatRequest Deserialize(global::System.IO.Stream stream, MercBaseSpawnTriggerCheatRequest instance)
        {
            while (true)
            {
                int i = stream.ReadByte();
                switch (i)
                {
                    case -1:
                        return instance;
                    // Each tag byte is (field number << 3) | wire type, so 8, 16 and 24 are fields
                    // 1, 2 and 3 with wire type 0 (varint). A one-byte tag only covers field
                    // numbers below 16. If a field appears twice, the last value wins.
                    case 8:
                        instance.RegionId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.RegionChunkId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.TrySpawnMaximumAmountOfMercBases = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                }
                // Any other byte starts a key that may span more bytes. ReadKey completes it,
                // field 0 is rejected as corrupt input, and SkipKey discards the value, so input
                // carrying fields this class lacks still decodes.
                var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
                if (key.Field == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
        }

        public static MercBaseSpawnTriggerCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream, MercBaseSpawnTriggerCheatRequest instance)
        {
            // The prefix is a varint byte count. Adding the current Position turns it into an
            // absolute end offset, which needs a stream that reports Position.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int i = stream.ReadByte();
                // Inside the bounded region, end of stream means truncated input, not the end of
                // the message.
                if (i == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (i)
                {
                    case 8:
                        instance.RegionId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.RegionChunkId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.TrySpawnMaximumAmountOfMercBases = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                }
                var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
                if (key.Field == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            // A field whose value ran past the end offset leaves Position beyond limit. For
            // example, limit 6 with a final varint ending at 7 throws here instead of returning a
            // half-read message.
            if (stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        public static MercBaseSpawnTriggerCheatRequest DeserializeLength(global::System.IO.Stream stream, int length, MercBaseSpawnTriggerCheatRequest instance)
        {
            // Same loop as DeserializeLengthDelimited, but the byte count comes from the caller
            // instead of a prefix in the stream.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int i = stream.ReadByte();
                if (i == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (i)
                {
                    case 8:
                        instance.RegionId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.RegionChunkId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.TrySpawnMaximumAmountOfMercBases = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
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
        /// Writes all three fields every time, including zeros and false. RegionId 5, RegionChunkId
        /// 3 and flag true give 08 05 10 03 18 01, six bytes; all defaults give 08 00 10 00 18 00.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, MercBaseSpawnTriggerCheatRequest instance)
        {
            var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.RegionId);
            stream.WriteByte(16);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.RegionChunkId);
            stream.WriteByte(24);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.TrySpawnMaximumAmountOfMercBases);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }

        public static byte[] SerializeToBytes(MercBaseSpawnTriggerCheatRequest instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Serializes to a temporary array first so the length is known before anything is written.
        /// The six-byte example above goes out as 06 08 05 10 03 18 01.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, MercBaseSpawnTriggerCheatRequest instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }

}
