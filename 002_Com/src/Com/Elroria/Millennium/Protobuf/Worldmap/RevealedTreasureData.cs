/*
 * Converts revealed treasure data, an integer id field and a repeated list of Quantity messages,
 * between objects and the protocol buffer wire format. The readers for whole-stream,
 * length-prefixed and caller-length input all merge into a given instance, appending rewards
 * rather than replacing them, while the convenience overloads create the instance or wrap a byte
 * array. Serialize always writes the integer field and then one record per reward, borrowing a
 * scratch buffer from ProtocolParser.Stack to learn each reward's length before writing it.
 */
namespace Com.Elroria.Millennium.Protobuf.Worldmap {
    [global::System.Serializable]
    public class RevealedTreasureData : global::SilentOrbit.ProtocolBuffers.IProtoBuf {
        
        /// <summary>
        /// Field 1, sent as a varint; unlike the list it has no absent state, so 0 is written like
        /// any other value.
        /// </summary>
        public int LevelAndQualityWodId;
        /// <summary>
        /// Field 2, repeated; every reader replaces a null list with an empty one, and Serialize
        /// writes nothing for null.
        /// </summary>
        public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> TreasureRewards;
        
        /// <summary>
        /// Leaves TreasureRewards null until a reader or caller assigns it.
        /// </summary>
        public RevealedTreasureData() {
        }
        
        /// <summary>
        /// Merges the buffer into this instance and returns this same object, as the IProtoBuf
        /// interface requires.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
            return global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData.Deserialize(buffer, this);
        }
        
        /// <summary>
        /// Reads until end of stream into a new instance.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData Deserialize(global::System.IO.Stream stream) {
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData();
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData.Deserialize(stream, instance);
            return instance;
        }
        
        /// <summary>
        /// Expects a varint length prefix before the message and needs a stream that supports
        /// Position.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData DeserializeLengthDelimited(global::System.IO.Stream stream) {
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData();
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        /// <summary>
        /// Reads exactly length bytes; no prefix is expected in the stream.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData DeserializeLength(global::System.IO.Stream stream, int length) {
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData();
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData.DeserializeLength(stream, length, instance);
            return instance;
        }
        
        public static global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData Deserialize(byte[] buffer) {
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer)) {
                global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData.Deserialize(ms, instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Merges the array's contents into the given instance and returns it.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData Deserialize(byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData instance) {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer)) {
                global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData.Deserialize(ms, instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Core unframed reader: each byte read at a field boundary is treated as a key until
        /// ReadByte returns -1.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData Deserialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData instance) {
            if (instance.TreasureRewards == null) {
                instance.TreasureRewards = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            }
            while (true) {
                int key = stream.ReadByte();
                if (key == -1) {
                    break;
                }
                switch (key) {
                    // Key 8 is (1 << 3) | 0, field 1 as a varint.
                    case 8:
                        // The varint is read as 64 bits and cast to int, keeping the low 32 bits;
                        // because Serialize sign-extends, -1 goes out as 0xFFFFFFFFFFFFFFFF and
                        // reads back as -1, and a later occurrence overwrites an earlier one.
                        instance.LevelAndQualityWodId = ((int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)));
                        continue;
                    // Key 18 is (2 << 3) | 2; each occurrence appends one reward in stream order.
                    case 18:
                        instance.TreasureRewards.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                }
                // Any other key, including field 1 with another wire type, is decoded in full and
                // then skipped, so its data is dropped.
                global::SilentOrbit.ProtocolBuffers.Key keyx = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey(((byte)(key)), stream);
                uint field = keyx.Field;
                // Field number 0 is never valid in protobuf, so it means the stream is corrupt or
                // misaligned.
                if (field == 0) {
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyx);
            }
            return instance;
        }

        /// <summary>
        /// Length-prefixed reader; stops at the prefix boundary and leaves later stream bytes
        /// unread.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData DeserializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData instance) {
            if (instance.TreasureRewards == null) {
                instance.TreasureRewards = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            }
            // For example, a prefix of 6 read with Position then at 10 sets limit to 16.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit) {
                int key = stream.ReadByte();
                // Reaching end of stream before the limit means the frame was cut short.
                if (key == -1) {
                    throw new global::System.IO.EndOfStreamException();
                }
                switch (key) {
                    case 8:
                        instance.LevelAndQualityWodId = ((int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)));
                        continue;
                    case 18:
                        instance.TreasureRewards.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key keyx = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey(((byte)(key)), stream);
                uint field = keyx.Field;
                if (field == 0) {
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyx);
            }
            // Throws when a field's body ran past the limit, since the loop checks the limit only
            // before each key.
            if (stream.Position != limit) {
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            }
            return instance;
        }

        /// <summary>
        /// Same as the length-prefixed reader except that the caller supplies the byte count.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData DeserializeLength(global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData instance) {
            if (instance.TreasureRewards == null) {
                instance.TreasureRewards = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            }
            long limit = stream.Position + length;
            while (stream.Position < limit) {
                int key = stream.ReadByte();
                if (key == -1) {
                    throw new global::System.IO.EndOfStreamException();
                }
                switch (key) {
                    case 8:
                        instance.LevelAndQualityWodId = ((int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)));
                        continue;
                    case 18:
                        instance.TreasureRewards.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key keyx = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey(((byte)(key)), stream);
                uint field = keyx.Field;
                if (field == 0) {
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyx);
            }
            if (stream.Position != limit) {
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            }
            return instance;
        }
        
        /// <summary>
        /// Returns the message bytes without a length prefix.
        /// </summary>
        public byte[] ToBytes() {
            return global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData.SerializeToBytes(this);
        }
        
        /// <summary>
        /// Writes field 1 and then each reward in list order.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData instance) {
            global::System.IO.MemoryStream ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // Field 1 is written every time, so an id of zero still costs two bytes, 8 and 0.
            stream.WriteByte(8);
            // Casting int to ulong sign-extends, so a negative id takes the full ten varint bytes
            // while a value such as 150 takes two.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong)(instance.LevelAndQualityWodId)));
            if (instance.TreasureRewards != null) {
                // Each reward is serialized into the scratch buffer first, because its length
                // prefix must come before its bytes in the stream.
                foreach (Com.Elroria.Millennium.Protobuf.Commons.Quantity i in instance.TreasureRewards) {
                    stream.WriteByte(18);
                    // Reset before each reward so the earlier rewards' bytes are not repeated.
                    ms.SetLength(0L);
                    Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(ms, i);
                    uint length = ((uint)(ms.Length));
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                    ms.WriteTo(stream);
                }
            }
            // Returns the borrowed scratch buffer to the shared pool.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }
        
        /// <summary>
        /// Serializes into a fresh MemoryStream and copies its contents out as an array.
        /// </summary>
        public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData instance) {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
                global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// Builds the whole message first to know its size, then writes the size and the bytes, the
        /// layout DeserializeLengthDelimited reads.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData instance) {
            byte[] buffer = global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ((uint)(buffer.Length)));
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
