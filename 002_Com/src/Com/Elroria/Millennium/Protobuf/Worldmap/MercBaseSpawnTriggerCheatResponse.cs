/*
 * Holds a response whose only content is an optional nested ErrorMessage in field 1, and moves it
 * to and from the protocol buffer wire format. The nested message is stored length-prefixed.
 * Decoding hands the stream to ErrorMessage.DeserializeLengthDelimited, and encoding builds the
 * nested bytes in a scratch buffer from the parser's shared Stack so their length is known first.
 * The three Deserialize loops differ only in where the message ends: end of stream, a varint
 * length prefix, or a caller-given length. The other overloads wrap or construct an instance and
 * delegate. With Error null, the encoded message is empty.
 */
namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    [global::System.Serializable]
    public class MercBaseSpawnTriggerCheatResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, length-delimited. Left null when the input has no field 1, and omitted by
        /// Serialize when null.
        /// </summary>
        public ErrorMessage Error;

        public MercBaseSpawnTriggerCheatResponse()
        {
        }
        /// <summary>
        /// Decodes into this instance, so an Error that is already set is merged with the incoming
        /// one rather than replaced.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }
        public static MercBaseSpawnTriggerCheatResponse Deserialize(global::System.IO.Stream stream)
        {
            var instance = new MercBaseSpawnTriggerCheatResponse();
            Deserialize(stream, instance);
            return instance;
        }

        public static MercBaseSpawnTriggerCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            MercBaseSpawnTriggerCheatResponse instance = new MercBaseSpawnTriggerCheatResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static MercBaseSpawnTriggerCheatResponse DeserializeLength(global::System.IO.Stream stream, int length)
        {
            MercBaseSpawnTriggerCheatResponse instance = new MercBaseSpawnTriggerCheatResponse();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static MercBaseSpawnTriggerCheatResponse Deserialize(byte[] buffer)
        {
            MercBaseSpawnTriggerCheatResponse instance = new MercBaseSpawnTriggerCheatResponse();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static MercBaseSpawnTriggerCheatResponse Deserialize(byte[] buffer, MercBaseSpawnTriggerCheatResponse instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Stops at end of stream, so an empty buffer yields an instance with Error null.
        /// </summary>
        public static MercBaseSpawnTriggerCheatResponse Deserialize(global::System.IO.Stream stream, MercBaseSpawnTriggerCheatResponse instance)
        {
            while (true)
            {
                int i = stream.ReadByte();
                switch (i)
                {
                    case -1:
                        return instance;
                    // Tag 10 is field 1 with wire type 2 (length-delimited). When field 1 appears
                    // again, the second copy is decoded into the existing Error object instead of
                    // a new one, merging the two.
                    case 10:
                        if (instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                }
                // ReadKey completes unknown keys and SkipKey skips their values. A field number of
                // 0 cannot occur in valid input and aborts decoding.
                var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
                if (key.Field == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
        }

        public static MercBaseSpawnTriggerCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream, MercBaseSpawnTriggerCheatResponse instance)
        {
            // The prefix plus the current Position gives the absolute offset where this message
            // ends. The nested ErrorMessage has its own prefix and must finish inside this one.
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
                        if (instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                }
                var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
                if (key.Field == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            // Throws when the last field overran the declared end.
            if (stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        public static MercBaseSpawnTriggerCheatResponse DeserializeLength(global::System.IO.Stream stream, int length, MercBaseSpawnTriggerCheatResponse instance)
        {
            // The caller supplies the byte count; otherwise this is identical to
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
                        if (instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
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
        /// Borrows the scratch buffer from the shared stack and pushes it back at the end so later
        /// calls can reuse it.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, MercBaseSpawnTriggerCheatResponse instance)
        {
            var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            if (instance.Error != null)
            {
                stream.WriteByte(10);
                // The borrowed buffer may still hold bytes from an earlier use, so it is truncated
                // before the nested message is written.
                msField.SetLength(0);
                ErrorMessage.Serialize(msField, instance.Error);
                // The length is only known once the nested message is fully written, which is why
                // it is staged in msField rather than written straight to stream. For example, a
                // 4-byte ErrorMessage becomes 0A 04 followed by those 4 bytes.
                uint length = (uint)msField.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                msField.WriteTo(stream);
            }
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }

        public static byte[] SerializeToBytes(MercBaseSpawnTriggerCheatResponse instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Adds an outer varint length. An instance with Error null encodes to zero bytes, so it is
        /// written as the single byte 00.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, MercBaseSpawnTriggerCheatResponse instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }

}
