/*
 * Carries two integer ids, a previous and an actual richness id, as protocol buffer fields 1 and
 * 2, both plain varints. The readers for byte arrays, open streams, length-prefixed streams and
 * caller-bounded lengths all lead into loops that set the two fields by key byte and skip unknown
 * ones. Serialize always writes both fields, and SerializeToBytes and SerializeLengthDelimited
 * build on it. The length-delimited writer and reader form a matching pair, one writing a varint
 * byte count and the other bounding the read by it.
 */
using System;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    [Serializable]
    public class RevealedVeinRichnessUpgrade : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Reuses this object as the target, so values absent from the buffer are left as they
        /// were.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return RevealedVeinRichnessUpgrade.Deserialize(buffer, this);
        }

        /// <summary>
        /// Field 1; written as a sign-extended 64-bit varint, so negative values take ten bytes on
        /// the wire.
        /// </summary>
        public int PreviousRichnessWodId;

        /// <summary>
        /// Field 2; encoded the same way as field 1.
        /// </summary>
        public int ActualRichnessWodId;

        public RevealedVeinRichnessUpgrade()
        {
        }

        public static RevealedVeinRichnessUpgrade Deserialize(System.IO.Stream stream)
        {
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade();
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade.Deserialize(stream, instance);
            return instance;
        }

        public static RevealedVeinRichnessUpgrade DeserializeLengthDelimited(System.IO.Stream stream)
        {
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade();
            RevealedVeinRichnessUpgrade.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static RevealedVeinRichnessUpgrade DeserializeLength(System.IO.Stream stream, int length)
        {
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade();
            RevealedVeinRichnessUpgrade.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static RevealedVeinRichnessUpgrade Deserialize(byte[] buffer)
        {
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade();
            using (var ms = new System.IO.MemoryStream(buffer))
                global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade.Deserialize(ms, instance);
            return instance;
        }

        public static RevealedVeinRichnessUpgrade Deserialize(byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Consumes the stream to its end because no length bounds the message, so the stream must
        /// hold this message alone. Repeated tags overwrite, so the last occurrence of a field
        /// wins.
        /// </summary>
        public static RevealedVeinRichnessUpgrade Deserialize(System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                    // Key 8 is field 1 with wire type 0. The ulong is narrowed to int by cast, and
                    // since the writer sign-extends, a stored -1 arrives as 0xFFFFFFFFFFFFFFFF and
                    // the cast gives -1 back.
                    case 8:
                        instance.PreviousRichnessWodId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // Key 16 is field 2 with wire type 0 (2 << 3 | 0).
                    case 16:
                        instance.ActualRichnessWodId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                }

                // Unknown tags are decoded and their values skipped, while a zero field number is
                // rejected as corrupt input.
                var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
                uint field = key.Field;
                if (field == 0U)
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static RevealedVeinRichnessUpgrade DeserializeLengthDelimited(System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade instance)
        {
            // Reads the varint byte count first, then turns it into an absolute end position. If
            // the count is 3 and the prefix ended at position 10, reading stops at 13.
            long limit = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Reads only while inside the limit; running out of stream before reaching it
                // throws EndOfStreamException below.
                if (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte != -1)
                    {
                        switch (keyByte)
                        {
                            case 8:
                                instance.PreviousRichnessWodId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 16:
                                instance.ActualRichnessWodId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                        }

                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    }

                    throw new System.IO.EndOfStreamException();
                }
                // Leaving the loop requires the position to land exactly on the limit.
                // Overshooting means a value straddled the boundary, and it is reported as an
                // error.
                if (stream.Position == limit)
                    break;
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            }
            return instance;
        }

        public static RevealedVeinRichnessUpgrade DeserializeLength(System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade instance)
        {
            // The bound comes from the caller's length instead of a prefix in the stream; with a
            // length of 0 nothing is read.
            long limit = (long) (stream.Position + length);
            while (true)
            {
                if (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte != -1)
                    {
                        switch (keyByte)
                        {
                            case 8:
                                instance.PreviousRichnessWodId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 16:
                                instance.ActualRichnessWodId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                        }

                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    }

                    throw new System.IO.EndOfStreamException();
                }
                if (stream.Position == limit)
                    break;
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            }
            return instance;
        }

        public byte[] ToBytes()
        {
            return RevealedVeinRichnessUpgrade.SerializeToBytes(this);
        }

        public static void Serialize(System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade instance)
        {
            var ms = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            
            // Both fields are written unconditionally, so a message with two zero ids is four
            // bytes: 8, 0, 16, 0.
            stream.WriteByte(8);
            // Casting int to ulong sign-extends, so 5 becomes the one-byte varint 5 while -1
            // becomes a ten-byte varint.
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.PreviousRichnessWodId);
            
            stream.WriteByte(16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.ActualRichnessWodId);
            
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade instance)
        {
            // Serializes into its own MemoryStream and returns a copy of its contents.
            using (var ms = new System.IO.MemoryStream())
            {
                global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade instance)
        {
            // The byte array is built first so its length can be written as a varint prefix ahead
            // of the payload.
            byte[] buffer = global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade.SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
