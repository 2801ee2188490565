/*
 * Converts a message made of a 64-bit identifier and a FailReason enumeration value, stored as
 * protocol buffer varint fields 1 and 2. Readers come in the same three forms as the other message
 * classes in this namespace: to the end of the stream, to a varint length prefix, or to a
 * caller-given length. Each reader resets the reason to UNKNOWN before parsing, so a message
 * without field 2 always yields UNKNOWN. Serialize writes both fields every time, and the
 * byte-array and length-prefixed helpers wrap it.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.Help
{
    #region HelpFailed

    [global::System.Serializable]
    public class HelpFailed : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        #region Fields

        /// <summary>
        /// Field 1. The readers never reset it, so reading into a used instance keeps the old value
        /// when field 1 is absent.
        /// </summary>
        public long TaskId;

        /// <summary>
        /// Field 2. The wire value is cast straight to the enumeration, so numbers with no named
        /// member are kept as they are.
        /// </summary>
        public global::Com.Elroria.Millennium.Protobuf.Alliance.Help.FailReason FailReason;

        #endregion

        #region Construct

        /// <summary>
        /// Leaves TaskId at 0 and FailReason at the enumeration's default until a read sets them.
        /// </summary>
        public HelpFailed()
        {
        }

        #endregion

        #region Serialize/Deserialize

        /// <summary>
        /// Parses the bytes into this instance
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            // Merges into this instance. FailReason is first reset to UNKNOWN, while TaskId
            // changes only if field 1 is present.
            return Deserialize(buffer, this);
        }

        /// <summary>
        /// Read from stream into new instance
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed Deserialize(global::System.IO.Stream stream)
        {
            global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed instance = new global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed();
            // Reads to the end of the stream, so the stream must contain only this message.
            global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed.Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Read length prefixed data from stream into a new instance
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed instance = new Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed();
            // A new instance means TaskId starts at 0 rather than inheriting an earlier value.
            Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// Read fixed length bytes from stream into a new instance
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed DeserializeLength(global::System.IO.Stream stream, int length)
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed instance = new Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed();
            Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed.DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// Read from buffer into new instance
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed Deserialize(byte[] buffer)
        {
            global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed instance = new HelpFailed();
            // The array holds one message with no length prefix.
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Read from buffer into an existing instance
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed instance)
        {
            using(var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Read data from stream into instance (does not read a lenght prefix)
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed Deserialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed instance)
        {
            // Resetting before the loop makes an absent field 2 read as UNKNOWN instead of
            // whatever the instance held before.
            instance.FailReason = Com.Elroria.Millennium.Protobuf.Alliance.Help.FailReason.UNKNOWN;
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                // Key bytes 8 and 16 are fields 1 and 2 with wire type 0 (varint). A repeated key
                // simply overwrites the earlier value, so the last one wins.
                switch (keyByte)
                {
                    case 8:
                        // The 64-bit varint is reinterpreted as long, so a negative TaskId
                        // survives the round trip through its ten-byte encoding.
                        instance.TaskId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        // There is no range check, so any varint becomes an enumeration value,
                        // named or not.
                        instance.FailReason = (global::Com.Elroria.Millennium.Protobuf.Alliance.Help.FailReason)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // Other keys are decoded and skipped. Field number 0 means the stream is
                    // misaligned and throws.
                    default:
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            return instance;
        }

        /// <summary>
        /// Read length prefixed data from stream into an existing instance
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed DeserializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed instance)
        {
            instance.FailReason = Com.Elroria.Millennium.Protobuf.Alliance.Help.FailReason.UNKNOWN;
            // The body length comes from the varint prefix plus the current Position. If the
            // prefix is 4 and Position is 1 after it, reading stops at 5.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // Data that ends before the limit throws rather than returning a partial message.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                        instance.TaskId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.FailReason = (global::Com.Elroria.Millennium.Protobuf.Alliance.Help.FailReason)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            // Catches a varint or skipped field that crosses the limit.
            if (stream.Position > limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Read fixed length bytes from stream into an existing instance
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed DeserializeLength(global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed instance)
        {
            instance.FailReason = Com.Elroria.Millennium.Protobuf.Alliance.Help.FailReason.UNKNOWN;
            // The length comes from the caller instead of a prefix. The loop matches the prefixed
            // reader.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                        instance.TaskId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.FailReason = (global::Com.Elroria.Millennium.Protobuf.Alliance.Help.FailReason)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            if (stream.Position > limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Helper: Get bytes of Serialize(), use in your own stream code for performance
        /// </summary>
        public byte[] ToBytes()
        {
            return Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed.SerializeToBytes(this);
        }

        /// <summary>
        /// Serialize to stream (does not write a length prefix)
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed instance)
        {
            var new_stream = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

            // Both fields are always written, so even a zero TaskId costs a key byte and a value
            // byte, giving at least four bytes per message.
            stream.WriteByte(8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.TaskId);
            stream.WriteByte(16);
            // The enumeration is cast to ulong and written as a varint, the inverse of the cast in
            // the readers.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.FailReason);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(new_stream);
        }

        /// <summary>
        /// Helper: Serialize into a MemoryStream and return its byte array
        /// </summary>
        public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed instance)
        {
            using(var ms = new global::System.IO.MemoryStream())
            {
                global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed.Serialize(ms, instance);
                // Returns only the bytes written, without spare buffer capacity.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Helper: Serialize to a MemoryStream then does a WriteUInt32 of the length, and finaly the buffer itself
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed instance)
        {
            // Writes the length varint, then the body, the framing DeserializeLengthDelimited
            // reads back.
            var bytes = global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
        #endregion
    }

    #endregion
}
