/*
 * Converts a message made of two integer counters and a repeated list of 64-bit values, stored as
 * protocol buffer varint fields 1, 2 and 3. The readers follow the same layout as the other
 * message classes in this namespace: three loops that stop at the end of the stream, at a varint
 * length prefix, or at a caller-given length, plus overloads that create an instance or wrap a
 * byte array. Serialize is the only writer; ToBytes, SerializeToBytes and SerializeLengthDelimited
 * wrap it. Unlike the nested fields elsewhere, every value here is a varint written straight to
 * the output stream.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.Help
{
    #region HelpBar

    [global::System.Serializable]
    public class HelpBar : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        #region Fields

        /// <summary>
        /// Field 1. It is written on every Serialize, even when zero, and read back through a cast
        /// from the 64-bit varint to int.
        /// </summary>
        public int ReceivedHelp;

        /// <summary>
        /// Field 2, encoded and decoded exactly like field 1.
        /// </summary>
        public int MaximumNumberOfHelp;

        /// <summary>
        /// Field 3, repeated. Each value goes on the wire with its own key 24 rather than in one
        /// packed, length-delimited block.
        /// </summary>
        public global::System.Collections.Generic.List<long> AllianceHelpers;

        #endregion

        #region Construct

        /// <summary>
        /// Leaves both counters at zero and the list null until a read creates it.
        /// </summary>
        public HelpBar()
        {
        }

        #endregion

        #region Serialize/Deserialize

        /// <summary>
        /// Parses the bytes into this instance
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            // Merges into this instance. Counters are overwritten only when their field is
            // present, and list values are appended after existing ones.
            return Deserialize(buffer, this);
        }

        /// <summary>
        /// Read from stream into new instance
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar Deserialize(global::System.IO.Stream stream)
        {
            global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar instance = new global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar();
            // Reads to the end of the stream, so nothing but this message may follow in it.
            global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar.Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Read length prefixed data from stream into a new instance
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar instance = new Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar();
            // A new instance guarantees an empty list and zero counters before the bounded read.
            Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// Read fixed length bytes from stream into a new instance
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar DeserializeLength(global::System.IO.Stream stream, int length)
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar instance = new Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar();
            Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar.DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// Read from buffer into new instance
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar Deserialize(byte[] buffer)
        {
            global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar instance = new HelpBar();
            // The array holds exactly one message with no length prefix.
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Read from buffer into an existing instance
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar instance)
        {
            using(var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Read data from stream into instance (does not read a lenght prefix)
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar Deserialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar instance)
        {
            // Created only when null, so reading into a used instance appends to the values it
            // already holds.
            if(instance.AllianceHelpers == null)
                instance.AllianceHelpers = new global::System.Collections.Generic.List<long>();
            // Stopping at end of stream is the normal exit for this unbounded reader.
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                // Key bytes 8, 16 and 24 are fields 1, 2 and 3 with wire type 0 (varint).
                switch (keyByte)
                {
                    case 8:
                        // The varint is read as 64 bits and cast to int, which keeps only the low
                        // 32 bits. A negative int written by Serialize as a ten-byte varint, such
                        // as -1, therefore comes back unchanged.
                        instance.ReceivedHelp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.MaximumNumberOfHelp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        // Each key 24 adds one value, in wire order. Values must arrive as
                        // separate key-24 varints; a packed block would use key 26, which has no
                        // case and is skipped by the default branch.
                        instance.AllianceHelpers.Add((long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    // Unmatched keys, such as multi-byte keys for field numbers 16 and up, are
                    // decoded and their values skipped. Field number 0 marks a misaligned stream
                    // and throws.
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
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar DeserializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar instance)
        {
            if(instance.AllianceHelpers == null)
                instance.AllianceHelpers = new global::System.Collections.Generic.List<long>();
            // The limit is the prefix value plus the Position after reading it. A prefix of 4 that
            // ends at position 10 lets the loop run until position 14.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // End of stream before the limit means the message is truncated, so this throws.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                        instance.ReceivedHelp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.MaximumNumberOfHelp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.AllianceHelpers.Add((long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    default:
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            // A varint that runs over the limit leaves Position beyond it, and this check reports
            // that as an error.
            if (stream.Position > limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Read fixed length bytes from stream into an existing instance
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar DeserializeLength(global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar instance)
        {
            if(instance.AllianceHelpers == null)
                instance.AllianceHelpers = new global::System.Collections.Generic.List<long>();
            // The caller's length replaces the prefix. Otherwise this reader is identical to the
            // one above.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                        instance.ReceivedHelp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.MaximumNumberOfHelp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.AllianceHelpers.Add((long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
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
            return Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar.SerializeToBytes(this);
        }

        /// <summary>
        /// Serialize to stream (does not write a length prefix)
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar instance)
        {
            var new_stream = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

            // Key 8 followed by the varint. Fields 1 and 2 are always written, so a zero value
            // still costs two bytes.
            stream.WriteByte(8);
            // Casting a negative int to ulong sign-extends it, so -1 becomes ten varint bytes,
            // while 300 becomes the two bytes 0xAC 0x02.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ReceivedHelp);
            stream.WriteByte(16);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MaximumNumberOfHelp);
            // Null and empty lists both produce no bytes.
            if(instance.AllianceHelpers != null)
                foreach (var elem in instance.AllianceHelpers)
                {
                    stream.WriteByte(24);
                    // Each value is a full 64-bit varint, so a negative long also takes ten bytes.
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)elem);
                }
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(new_stream);
        }

        /// <summary>
        /// Helper: Serialize into a MemoryStream and return its byte array
        /// </summary>
        public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar instance)
        {
            using(var ms = new global::System.IO.MemoryStream())
            {
                global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar.Serialize(ms, instance);
                // Returns only the bytes written.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Helper: Serialize to a MemoryStream then does a WriteUInt32 of the length, and finaly the buffer itself
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar instance)
        {
            // Writes the body's length as a varint before the body, the framing
            // DeserializeLengthDelimited expects.
            var bytes = global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpBar.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
        #endregion
    }

    #endregion
}
