/*
 * Converts a scan-reveal response between in-memory objects and the protocol buffer wire format,
 * using helpers from SilentOrbit.ProtocolBuffers.ProtocolParser. Reading comes in three framings:
 * until end of stream, behind a varint length prefix, or for a length the caller gives. The
 * overloads that create a fresh instance or wrap a byte array all pass to one of three
 * instance-taking readers, which merge into the instance they are handed, updating nested messages
 * in place and appending to repeated fields. Writing goes the other way: Serialize emits fields 1
 * to 5 in order, and the byte-array and length-prefixed writers wrap it.
 */
namespace Com.Elroria.Millennium.Protobuf.Worldmap {
    [global::System.Serializable]
    public class RevealScannedObjectResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf {
        
        /// <summary>
        /// Fields 1, 2 and 5 are single nested messages; null means absent, and Serialize writes
        /// nothing for them in that case.
        /// </summary>
        public ErrorMessage Error;
        public WorldMapObject WorldMapObject;
        /// <summary>
        /// Fields 3 and 4 are repeated; every reader sets them to empty lists when null, so after
        /// any deserialize call they are non-null even if the input held no entries.
        /// </summary>
        public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
        public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> InventoryList;
        public RevealedVeinRichnessUpgrade RevealedVeinRichnessUpgrade;
        
        /// <summary>
        /// Leaves every field null; the lists are created by the readers, not here, so serializing
        /// a freshly constructed instance writes zero bytes.
        /// </summary>
        public RevealScannedObjectResponse() {
        }
        
        /// <summary>
        /// Satisfies IProtoBuf by merging the bytes into this instance and returning the same
        /// object, not a new one.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
            return global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse.Deserialize(buffer, this);
        }
        
        /// <summary>
        /// Reads a top-level message whose end is the end of the stream; anything that follows it
        /// in the stream would be parsed as more fields.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse Deserialize(global::System.IO.Stream stream) {
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse();
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse.Deserialize(stream, instance);
            return instance;
        }
        
        /// <summary>
        /// Reads a message preceded by a varint byte count, the framing SerializeLengthDelimited
        /// writes; the stream must support Position.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse();
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        /// <summary>
        /// For when the byte count is known from elsewhere and no prefix is present in the stream.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse DeserializeLength(global::System.IO.Stream stream, int length) {
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse();
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse.DeserializeLength(stream, length, instance);
            return instance;
        }
        
        /// <summary>
        /// Wraps the array in a MemoryStream so that the array's end marks the message's end.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse Deserialize(byte[] buffer) {
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer)) {
                global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse.Deserialize(ms, instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Like the overload above, but merges into a caller-supplied instance, which is then
        /// returned.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse Deserialize(byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse instance) {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer)) {
                global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse.Deserialize(ms, instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Core reader for unframed input: it reads one key byte at a time until ReadByte reports
        /// end of stream, handles known keys directly and skips the rest.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse Deserialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse instance) {
            // Lists are created only if null, so a reused instance keeps its earlier entries and
            // new ones are appended after them.
            if (instance.StatList == null) {
                instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            }
            if (instance.InventoryList == null) {
                instance.InventoryList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            }
            while (true) {
                int key = stream.ReadByte();
                // End of stream is checked only here, between fields, and is the normal way out of
                // this loop.
                if (key == -1) {
                    break;
                }
                switch (key) {
                    // Each case byte is a complete single-byte key, (field << 3) | wire type: 10
                    // is (1 << 3) | 2, field 1 as a length-delimited message, and 18, 26, 34 and
                    // 42 are fields 2 to 5 in the same way.
                    case 10:
                        // A second occurrence of field 1 is merged into the existing message
                        // instead of replacing it, which is the protobuf rule for singular message
                        // fields.
                        if (instance.Error == null) {
                            instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        } else {
                            global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        }
                        continue;
                    case 18:
                        if (instance.WorldMapObject == null) {
                            instance.WorldMapObject = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream);
                        } else {
                            global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream, instance.WorldMapObject);
                        }
                        continue;
                    case 26:
                        // Each key-26 record adds one Stat, in stream order; records of the same
                        // field need not be adjacent.
                        instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.InventoryList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 42:
                        if (instance.RevealedVeinRichnessUpgrade == null) {
                            instance.RevealedVeinRichnessUpgrade = global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade.DeserializeLengthDelimited(stream);
                        } else {
                            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade.DeserializeLengthDelimited(stream, instance.RevealedVeinRichnessUpgrade);
                        }
                        continue;
                }
                // Reached for any key byte not matched above, such as a known field with an
                // unexpected wire type or a key whose varint spans several bytes; ReadKey finishes
                // decoding it starting from the byte already read.
                global::SilentOrbit.ProtocolBuffers.Key keyx = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey(((byte)(key)), stream);
                uint field = keyx.Field;
                // Field number 0 is never valid in protobuf, so it signals a misaligned or corrupt
                // stream rather than an unknown field.
                if (field == 0) {
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }
                // Unknown fields are skipped according to their wire type and dropped, so they do
                // not survive a round trip through this class.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyx);
            }
            return instance;
        }

        /// <summary>
        /// Reads a message framed by a varint length prefix and stops at that boundary, leaving any
        /// later data in the stream unread.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse DeserializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse instance) {
            if (instance.StatList == null) {
                instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            }
            if (instance.InventoryList == null) {
                instance.InventoryList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            }
            // Worked example: if the prefix decodes to 12 and leaves Position at 5, limit becomes
            // 17 and fields are read while Position is below 17.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit) {
                int key = stream.ReadByte();
                // Inside a framed message, running out of bytes before the limit is an error, not
                // a normal end.
                if (key == -1) {
                    throw new global::System.IO.EndOfStreamException();
                }
                switch (key) {
                    case 10:
                        if (instance.Error == null) {
                            instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        } else {
                            global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        }
                        continue;
                    case 18:
                        if (instance.WorldMapObject == null) {
                            instance.WorldMapObject = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream);
                        } else {
                            global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream, instance.WorldMapObject);
                        }
                        continue;
                    case 26:
                        instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.InventoryList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 42:
                        if (instance.RevealedVeinRichnessUpgrade == null) {
                            instance.RevealedVeinRichnessUpgrade = global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade.DeserializeLengthDelimited(stream);
                        } else {
                            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade.DeserializeLengthDelimited(stream, instance.RevealedVeinRichnessUpgrade);
                        }
                        continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key keyx = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey(((byte)(key)), stream);
                uint field = keyx.Field;
                if (field == 0) {
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyx);
            }
            // The limit is checked only before each key, so a field whose body runs past the limit
            // ends the loop with Position beyond it; that case throws here.
            if (stream.Position != limit) {
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            }
            return instance;
        }

        /// <summary>
        /// Same framing rules as the length-prefixed reader, with the byte count passed in instead
        /// of read from the stream.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse DeserializeLength(global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse instance) {
            if (instance.StatList == null) {
                instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            }
            if (instance.InventoryList == null) {
                instance.InventoryList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            }
            // Reading Position requires a stream that supports it, so this reader cannot be used
            // on streams that do not.
            long limit = stream.Position + length;
            while (stream.Position < limit) {
                int key = stream.ReadByte();
                if (key == -1) {
                    throw new global::System.IO.EndOfStreamException();
                }
                switch (key) {
                    case 10:
                        if (instance.Error == null) {
                            instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        } else {
                            global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        }
                        continue;
                    case 18:
                        if (instance.WorldMapObject == null) {
                            instance.WorldMapObject = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream);
                        } else {
                            global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream, instance.WorldMapObject);
                        }
                        continue;
                    case 26:
                        instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.InventoryList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 42:
                        if (instance.RevealedVeinRichnessUpgrade == null) {
                            instance.RevealedVeinRichnessUpgrade = global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade.DeserializeLengthDelimited(stream);
                        } else {
                            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade.DeserializeLengthDelimited(stream, instance.RevealedVeinRichnessUpgrade);
                        }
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
        /// Instance shortcut for SerializeToBytes; the result holds the message without any length
        /// prefix.
        /// </summary>
        public byte[] ToBytes() {
            return global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse.SerializeToBytes(this);
        }
        
        /// <summary>
        /// Writes each present field as its key byte, a varint length and the nested message bytes,
        /// in field order 1 to 5.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse instance) {
            // A scratch MemoryStream is borrowed from ProtocolParser.Stack because a nested
            // message's length must be written before its bytes, so each one is serialized into
            // the scratch buffer first.
            global::System.IO.MemoryStream ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            if (instance.Error != null) {
                stream.WriteByte(10);
                // Truncating to zero lets the buffer be reused; without it the previous field's
                // bytes would be counted and copied again.
                ms.SetLength(0L);
                global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(ms, instance.Error);
                // Worked example: a nested message of 300 bytes gets the two-byte varint prefix
                // 0xAC 0x02 before its 300 body bytes.
                uint length = ((uint)(ms.Length));
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                ms.WriteTo(stream);
            }
            if (instance.WorldMapObject != null) {
                stream.WriteByte(18);
                ms.SetLength(0L);
                Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.Serialize(ms, instance.WorldMapObject);
                uint length = ((uint)(ms.Length));
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                ms.WriteTo(stream);
            }
            // Each list element is written as a separate record with its own key 26, the standard
            // encoding for repeated messages; an empty or null list writes nothing.
            if (instance.StatList != null) {
                foreach (Com.Elroria.Millennium.Protobuf.Commons.Stat i in instance.StatList) {
                    stream.WriteByte(26);
                    ms.SetLength(0L);
                    Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(ms, i);
                    uint length = ((uint)(ms.Length));
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                    ms.WriteTo(stream);
                }
            }
            // Same per-element layout as the stats, under key 34.
            if (instance.InventoryList != null) {
                foreach (Com.Elroria.Millennium.Protobuf.Commons.Quantity i in instance.InventoryList) {
                    stream.WriteByte(34);
                    ms.SetLength(0L);
                    Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(ms, i);
                    uint length = ((uint)(ms.Length));
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                    ms.WriteTo(stream);
                }
            }
            if (instance.RevealedVeinRichnessUpgrade != null) {
                stream.WriteByte(42);
                ms.SetLength(0L);
                Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinRichnessUpgrade.Serialize(ms, instance.RevealedVeinRichnessUpgrade);
                uint length = ((uint)(ms.Length));
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                ms.WriteTo(stream);
            }
            // The scratch buffer goes back to the shared pool only after the last field is
            // written.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }
        
        /// <summary>
        /// Serializes into a new MemoryStream of its own, so the returned array holds exactly the
        /// message bytes.
        /// </summary>
        public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse instance) {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
                global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// Serializes fully first to learn the byte count, then writes that count as a varint
        /// followed by the bytes, the framing DeserializeLengthDelimited expects.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse instance) {
            byte[] buffer = global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectResponse.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ((uint)(buffer.Length)));
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
