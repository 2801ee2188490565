/*
 * Encodes and decodes a request message in protocol buffer wire format. It holds a required nested
 * position (field 1), a numeric march id (field 2), a repeated list of quantities (field 3), a
 * flag (field 4) and a second numeric id (field 5). Every Deserialize overload ends in one of
 * three read loops that differ only in where they stop: at end of stream, at a length taken from a
 * varint prefix, or at a length the caller gives. Serialize writes the fields in field-number
 * order. To measure nested messages it borrows a scratch MemoryStream from ProtocolParser.Stack
 * and pushes it back when done. ToBytes, SerializeToBytes and SerializeLengthDelimited wrap
 * Serialize to produce byte arrays or prefixed output.
 */
namespace Com.Elroria.Millennium.Protobuf.Marches
{
    [global::System.Serializable]
    public class SendReinforceMarchRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1. Serialize throws if it is null. Decoding leaves it null when the field is
        /// absent from the input.
        /// </summary>
        public Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition OwningBase;
        /// <summary>
        /// Field 2. It is written as a varint of its ulong bit pattern, so -1 becomes
        /// 0xFFFFFFFFFFFFFFFF (ten bytes on the wire), and the (long) cast on read turns it back
        /// into -1.
        /// </summary>
        public long TargetMarchId;
        /// <summary>
        /// Field 3, repeated. Each Deserialize path creates the list if it is null and then appends
        /// to it, so decoding into a reused instance adds to the items already there.
        /// </summary>
        public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitList;
        /// <summary>
        /// Field 4. It is always written, so false still costs two bytes on the wire: the key and a
        /// zero.
        /// </summary>
        public bool ShouldBeAggressive;
        /// <summary>
        /// Field 5. It uses the same ulong round trip as TargetMarchId.
        /// </summary>
        public long HeroId;
        public SendReinforceMarchRequest() { }

        /// <summary>
        /// Merges the buffer into this instance instead of making a new one, so fields absent from
        /// the buffer keep their current values.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest.Deserialize(buffer, this);
        }
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest Deserialize(global::System.IO.Stream stream)
        {
            global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest instance = new Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest();
            global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest.Deserialize(stream, instance);
            return instance;
        }
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest instance = new Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest();
            global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest DeserializeLength(global::System.IO.Stream stream, int length)
        {
            Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest instance = new Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest();
            global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest.DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// Wraps the array in a MemoryStream and reads to its end. The array must hold one bare
        /// message with no length prefix.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest Deserialize(byte[] buffer)
        {
            global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest instance = new global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest.Deserialize(ms, instance);
            return instance;
        }
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest Deserialize(byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest.Deserialize(ms, instance);
            return instance;
        }
        /// <summary>
        /// Reads keys until ReadByte returns -1, so the stream must end exactly where this message
        /// ends; any bytes after it would be parsed as more fields. An empty stream yields an
        /// instance with only an empty UnitList set.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest Deserialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest instance)
        {
            // The list is created before the loop so that case 26 can append without a null check.
            if(instance.UnitList == null)
                instance.UnitList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            while(true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                // Each case label is a whole key byte, (field << 3) | wire type. 10 is field 1
                // length-delimited, 16 is field 2 varint, 26 is field 3 length-delimited, 32 is
                // field 4 varint, and 40 is field 5 varint.
                switch (keyByte)
                {
                    case 10:
                        // When field 1 appears again, its contents are merged into the existing
                        // object rather than replacing it, as protobuf specifies for embedded
                        // messages.
                        if(instance.OwningBase == null)
                            instance.OwningBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
                        continue;
                    case 16:
                        instance.TargetMarchId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 26:
                        instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 32:
                        instance.ShouldBeAggressive = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    case 40:
                        instance.HeroId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // Any other key, whether multi-byte or for an unknown field, is decoded by
                    // ReadKey starting from the byte already read. It is then skipped according to
                    // its wire type, so input that carries extra fields still parses.
                    default:
                        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        // Field number 0 is never valid in protobuf, so it means the reader is
                        // misaligned or the input is corrupt.
                        if (field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            
            return instance;
        }
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest DeserializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest instance)
        {
            if(instance.UnitList == null)
                instance.UnitList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            // The varint prefix gives the body length. Adding the position after the prefix turns
            // it into an absolute end offset, which requires a stream whose Position is supported.
            // For example, a prefix of 5 read starting at position 10 leaves Position at 11, so
            // limit is 16.
            long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            
            while(stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // Running out of data before limit is an error here, unlike the unbounded loop,
                // where end of stream simply ends the message.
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
                    case 26:
                        instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 32:
                        instance.ShouldBeAggressive = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    case 40:
                        instance.HeroId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
            
            // The loop exits once Position reaches or passes limit. Ending beyond it means a
            // field's own length ran over the declared body size.
            if(stream.Position != limit)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }
        public static global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest DeserializeLength(global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest instance)
        {
            if(instance.UnitList == null)
                instance.UnitList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            // Same bounded loop as DeserializeLengthDelimited, except that the caller supplies the
            // length, so no prefix is read.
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
                    case 26:
                        instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 32:
                        instance.ShouldBeAggressive = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    case 40:
                        instance.HeroId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
            return global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest.SerializeToBytes(this);
        }
        public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest instance)
        {
            // Borrows a shared scratch stream from the parser's pool. It is pushed back on the
            // last line once every field has been written.
            var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            
            // The check runs before any byte of this message is written, so a missing position
            // leaves the target stream untouched.
            if(instance.OwningBase == null)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("OwningBase is required by the proto specification.");
            stream.WriteByte(10);
            // The scratch stream is cleared before each use, since the same stream is reused for
            // every nested value in this call.
            msField.SetLength(0);
            // The nested body is encoded into the scratch stream first, because its length prefix
            // has to precede it on the wire and is only known after encoding.
            global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.Serialize(msField, instance.OwningBase);
            uint OwningBaseSize = (uint)msField.Length;
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, OwningBaseSize);
            msField.WriteTo(stream);
            stream.WriteByte(16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.TargetMarchId);
            // A null list writes nothing, the same as an empty one. Each item becomes its own
            // field 3 record with its own length prefix, which is how repeated embedded messages
            // are laid out.
            if (instance.UnitList != null)
            {
                foreach(var i in instance.UnitList)
                {
                    stream.WriteByte(26);
                    msField.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
                    uint UnitListSize = (uint)msField.Length;
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, UnitListSize);
                    msField.WriteTo(stream);
                }
            }
            
            // Scalars are written unconditionally, including zero values and false.
            stream.WriteByte(32);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.ShouldBeAggressive);
            stream.WriteByte(40);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.HeroId);
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }
        /// <summary>
        /// Uses a fresh MemoryStream per call and returns a copy of its contents as an array.
        /// </summary>
        public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Encodes to an array first so that the varint length can be written ahead of the body.
        /// DeserializeLengthDelimited reads this layout back.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest instance)
        {
            byte[] protoBytes = global::Com.Elroria.Millennium.Protobuf.Marches.SendReinforceMarchRequest.SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)protoBytes.Length);
            stream.Write(protoBytes, 0, protoBytes.Length);
        }
    }
}
