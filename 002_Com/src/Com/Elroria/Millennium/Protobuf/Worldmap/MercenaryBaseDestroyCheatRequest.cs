/*
 * Wraps one WorldMapPosition, field 1, in a request message and converts it to and from the
 * protocol buffer wire format. The position is an embedded, length-prefixed message. Decoding
 * passes the stream to WorldMapPosition.DeserializeLengthDelimited, and encoding serializes the
 * position into a scratch buffer from the parser's shared Stack to measure it before writing. The
 * three Deserialize loops differ only in where the message ends, and the other overloads wrap or
 * construct an instance and delegate. The position is required only when encoding: Serialize
 * throws on null, while decoding input without field 1 leaves it null.
 */
namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    [global::System.Serializable]
    public class MercenaryBaseDestroyCheatRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, length-delimited. Must be non-null before Serialize, ToBytes, SerializeToBytes
        /// or SerializeLengthDelimited is called.
        /// </summary>
        public WorldMapPosition TargetMercBasePosition;

        public MercenaryBaseDestroyCheatRequest()
        {
        }
        /// <summary>
        /// Decodes into this instance, merging an incoming position into an existing
        /// TargetMercBasePosition.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }
        public static MercenaryBaseDestroyCheatRequest Deserialize(global::System.IO.Stream stream)
        {
            var instance = new MercenaryBaseDestroyCheatRequest();
            Deserialize(stream, instance);
            return instance;
        }

        public static MercenaryBaseDestroyCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            MercenaryBaseDestroyCheatRequest instance = new MercenaryBaseDestroyCheatRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static MercenaryBaseDestroyCheatRequest DeserializeLength(global::System.IO.Stream stream, int length)
        {
            MercenaryBaseDestroyCheatRequest instance = new MercenaryBaseDestroyCheatRequest();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static MercenaryBaseDestroyCheatRequest Deserialize(byte[] buffer)
        {
            MercenaryBaseDestroyCheatRequest instance = new MercenaryBaseDestroyCheatRequest();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static MercenaryBaseDestroyCheatRequest Deserialize(byte[] buffer, MercenaryBaseDestroyCheatRequest instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads to end of stream. An empty stream returns an instance whose TargetMercBasePosition
        /// is still null.
        /// </summary>
        public static MercenaryBaseDestroyCheatRequest Deserialize(global::System.IO.Stream stream, MercenaryBaseDestroyCheatRequest instance)
        {
            while (true)
            {
                int i = stream.ReadByte();
                switch (i)
                {
                    case -1:
                        return instance;
                    // Tag 10 is field 1 with wire type 2. A repeated field 1 is decoded into the
                    // existing position object, so later copies overwrite only the sub-fields they
                    // carry.
                    case 10:
                        if (instance.TargetMercBasePosition == null)
                            instance.TargetMercBasePosition = WorldMapPosition.DeserializeLengthDelimited(stream);
                        else
                            WorldMapPosition.DeserializeLengthDelimited(stream, instance.TargetMercBasePosition);
                        continue;
                }
                // ReadKey completes other keys and SkipKey skips their values. Field 0 never
                // appears in valid input and aborts decoding.
                var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
                if (key.Field == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
        }

        public static MercenaryBaseDestroyCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream, MercenaryBaseDestroyCheatRequest instance)
        {
            // Turns the varint length prefix into an absolute end offset. The nested position
            // carries its own prefix and must end within this one.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int i = stream.ReadByte();
                if (i == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (i)
                {
                    case 10:
                        if (instance.TargetMercBasePosition == null)
                            instance.TargetMercBasePosition = WorldMapPosition.DeserializeLengthDelimited(stream);
                        else
                            WorldMapPosition.DeserializeLengthDelimited(stream, instance.TargetMercBasePosition);
                        continue;
                }
                var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
                if (key.Field == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            // Throws if the last field ended past the declared end.
            if (stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        public static MercenaryBaseDestroyCheatRequest DeserializeLength(global::System.IO.Stream stream, int length, MercenaryBaseDestroyCheatRequest instance)
        {
            // Uses a caller-supplied length instead of a prefix; otherwise the same as
            // DeserializeLengthDelimited.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int i = stream.ReadByte();
                if (i == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (i)
                {
                    case 10:
                        if (instance.TargetMercBasePosition == null)
                            instance.TargetMercBasePosition = WorldMapPosition.DeserializeLengthDelimited(stream);
                        else
                            WorldMapPosition.DeserializeLengthDelimited(stream, instance.TargetMercBasePosition);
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

        public static void Serialize(global::System.IO.Stream stream, MercenaryBaseDestroyCheatRequest instance)
        {
            var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // Checked before any byte is written, so a null position leaves the output stream
            // untouched.
            if (instance.TargetMercBasePosition == null)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("TargetMercBasePosition is required by the proto specification.");
            stream.WriteByte(10);
            // Clears leftovers from earlier users of the shared buffer so that only this
            // position's bytes are measured.
            msField.SetLength(0);
            WorldMapPosition.Serialize(msField, instance.TargetMercBasePosition);
            // The nested length must precede its bytes, so the position is written to msField
            // first. A 3-byte position becomes 0A 03 followed by those 3 bytes.
            uint length = (uint)msField.Length;
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
            msField.WriteTo(stream);
            // Returns the scratch buffer to the shared stack for the next Serialize call.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }

        public static byte[] SerializeToBytes(MercenaryBaseDestroyCheatRequest instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Adds an outer length prefix around the already length-prefixed field. For example, a
        /// 3-byte position goes out as 05 0A 03 followed by the 3 position bytes.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, MercenaryBaseDestroyCheatRequest instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }

}
