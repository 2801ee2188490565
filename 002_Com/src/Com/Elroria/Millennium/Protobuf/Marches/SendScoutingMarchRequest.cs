/*
 * Encodes and decodes a scouting request in protocol buffer wire format. It holds a required
 * nested position (field 1) and two numeric ids (fields 2 and 3). There is no repeated field, so
 * the decode loops need no list setup and start reading keys at once. Decoding stops at end of
 * stream, at the end of a varint-prefixed body, or after a length the caller gives, and merges
 * values into the instance passed in. Serialize rejects a null position before writing anything,
 * then writes all three fields in order, using a pooled scratch stream from ProtocolParser.Stack
 * to measure the nested body.
 */
namespace Com.Elroria.Millennium.Protobuf.Marches
{
    [global::System.Serializable]
    public class SendScoutingMarchRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1. It is required when serializing; decoding leaves it null if the input lacks it.
        /// </summary>
        public Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition OwningBase;
        /// <summary>
        /// Field 2, a varint. A value of 0 is written and read like any other, so zero cannot be
        /// told apart from a missing field.
        /// </summary>
        public long TargetMarchId;
        /// <summary>
        /// Field 3, a varint. It is stored as a ulong bit pattern, so negative values survive the
        /// round trip.
        /// </summary>
        public long TargetBaseId;
        public SendScoutingMarchRequest() { }

        /// <summary>
        /// Fills this instance from the buffer, keeping any current values the buffer does not set.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest.Deserialize(buffer, this);
        }
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest Deserialize(global::System.IO.Stream stream)
        {
            global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest instance = new Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest();
            global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest.Deserialize(stream, instance);
            return instance;
        }
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest instance = new Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest();
            global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest DeserializeLength(global::System.IO.Stream stream, int length)
        {
            Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest instance = new Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest();
            global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest.DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// Treats the whole array as one message with no length prefix.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest Deserialize(byte[] buffer)
        {
            global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest instance = new global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest.Deserialize(ms, instance);
            return instance;
        }
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest.Deserialize(ms, instance);
            return instance;
        }
        /// <summary>
        /// Keys are read until ReadByte returns -1. An empty stream therefore yields an instance
        /// whose fields are all default.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest Deserialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest instance)
        {
            while(true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                // Key bytes are (field << 3) | wire type. 10 is field 1 length-delimited, 16 is
                // field 2 varint, and 24 is field 3 varint.
                switch (keyByte)
                {
                    case 10:
                        // A second occurrence of field 1 is merged into the position already
                        // decoded.
                        if(instance.OwningBase == null)
                            instance.OwningBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
                        continue;
                    case 16:
                        instance.TargetMarchId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.TargetBaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // Other keys are decoded in full by ReadKey and skipped, so extra fields do
                    // not stop parsing.
                    default:
                        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        // Field number 0 never occurs in valid input, so the reader must be
                        // misaligned or the data corrupt.
                        if (field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            
            return instance;
        }
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest DeserializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest instance)
        {
            // The prefixed body length is read first, and the position after the prefix is added
            // to give the end offset. This needs a stream that reports Position.
            long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            
            while(stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // The stream ended before the declared body did, so the message is incomplete.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                
                switch (keyByte)
                {
                    case 10:
                        if(instance.OwningBase == null)
                            instance.OwningBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
                        continue;
                    case 16:
                        instance.TargetMarchId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.TargetBaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            
            // The loop ends at or past limit. Being past it means a field overran the declared
            // length.
            if(stream.Position != limit)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest DeserializeLength(global::System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest instance)
        {
            // The same bounded loop, but with the length passed in instead of read from the
            // stream.
            long limit = stream.Position + length;
            while(stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                
                switch (keyByte)
                {
                    case 10:
                        if(instance.OwningBase == null)
                            instance.OwningBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
                        continue;
                    case 16:
                        instance.TargetMarchId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.TargetBaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            
            if(stream.Position != limit)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        public byte[] ToBytes()
        {
            return global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest.SerializeToBytes(this);
        }
        public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest instance)
        {
            // Borrows a scratch stream from the shared pool. It is pushed back on the final line
            // after all fields are written.
            var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            
            // Checked before any byte is written, so a missing position throws with nothing
            // emitted for this message.
            if(instance.OwningBase == null)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("OwningBase is required by the proto specification.");
            stream.WriteByte(10);
            // The scratch stream is cleared so that its length afterwards is exactly the nested
            // body's size.
            msField.SetLength(0);
            // The position is encoded into the scratch stream first, because its length prefix
            // must come before its bytes on the wire.
            global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.Serialize(msField, instance.OwningBase);
            uint OwningBaseSize = (uint)msField.Length;
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, OwningBaseSize);
            msField.WriteTo(stream);
            // Both ids are written unconditionally. A TargetBaseId of 300, for example, becomes
            // key 24 followed by the varint bytes 0xAC 0x02.
            stream.WriteByte(16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.TargetMarchId);
            stream.WriteByte(24);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.TargetBaseId);
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }
        /// <summary>
        /// Uses a new MemoryStream per call and returns a copy of its bytes.
        /// </summary>
        public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Encodes to an array first so the varint length can be written before the body, in the
        /// layout DeserializeLengthDelimited reads.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest instance)
        {
            byte[] protoBytes = global::Com.Elroria.Millennium.Protobuf.Marches.SendScoutingMarchRequest.SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)protoBytes.Length);
            stream.Write(protoBytes, 0, protoBytes.Length);
        }
    }
}
