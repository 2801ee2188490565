/*
 * Holds a protocol buffer message with a nested position (field 1) and three varint numbers: an
 * int id (field 2) and two longs (fields 3 and 4). The readers and their byte-array and
 * new-instance wrappers decode fields by key byte. They hand the nested position to
 * WorldMapPosition's length-delimited reader and skip unknown fields. Serialize requires Position
 * and writes it through a MemoryStream taken from ProtocolParser.Stack, so its byte count can go
 * first. That stream is pushed back once the scalars are written, and SerializeToBytes and
 * SerializeLengthDelimited wrap Serialize.
 */
using System;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    [Serializable]
    public class RevealedVeinSpawnCheatRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Decodes into this instance; fields missing from the buffer keep their current values,
        /// and an existing Position is filled in place.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return RevealedVeinSpawnCheatRequest.Deserialize(buffer, this);
        }

        /// <summary>
        /// Field 1, a nested message; Serialize throws if it is null.
        /// </summary>
        public global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition Position;

        /// <summary>
        /// Field 2, an int sent as a varint.
        /// </summary>
        public int LevelAndQualityWodId;

        /// <summary>
        /// Field 3, a long sent as a varint; negative values encode as ten bytes.
        /// </summary>
        public long CurrentResourceAmount;

        /// <summary>
        /// Field 4, a long with the same encoding as field 3.
        /// </summary>
        public long SecondsToExpire;

        public RevealedVeinSpawnCheatRequest()
        {
        }

        public static RevealedVeinSpawnCheatRequest Deserialize(System.IO.Stream stream)
        {
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatRequest instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatRequest();
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatRequest.Deserialize(stream, instance);
            return instance;
        }

        public static RevealedVeinSpawnCheatRequest DeserializeLengthDelimited(System.IO.Stream stream)
        {
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatRequest instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatRequest();
            RevealedVeinSpawnCheatRequest.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static RevealedVeinSpawnCheatRequest DeserializeLength(System.IO.Stream stream, int length)
        {
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatRequest instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatRequest();
            RevealedVeinSpawnCheatRequest.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static RevealedVeinSpawnCheatRequest Deserialize(byte[] buffer)
        {
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatRequest instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatRequest();
            using (var ms = new System.IO.MemoryStream(buffer))
                global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatRequest.Deserialize(ms, instance);
            return instance;
        }

        public static RevealedVeinSpawnCheatRequest Deserialize(byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatRequest instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatRequest.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads to the end of the stream, dispatching on the first key byte. Every known key fits
        /// in one byte because its field number is below 16.
        /// </summary>
        public static RevealedVeinSpawnCheatRequest Deserialize(System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatRequest instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                    // Key 10 is field 1 with wire type 2. When Position is null a new
                    // WorldMapPosition is read; otherwise the existing object is passed in and
                    // updated, so a second occurrence of field 1 writes into the same object.
                    case 10:
                        if (instance.Position == null)
                            instance.Position = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.Position);
                        continue;
                    // Key 16 is field 2, a varint narrowed to int by cast.
                    case 16:
                        instance.LevelAndQualityWodId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // Key 24 is field 3 (3 << 3 | 0). The ulong is reinterpreted as long, so
                    // values above long.MaxValue come back negative.
                    case 24:
                        instance.CurrentResourceAmount = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // Key 32 is field 4 (4 << 3 | 0), decoded like field 3.
                    case 32:
                        instance.SecondsToExpire = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                }

                // Other keys are decoded in full, field 0 is rejected, and the value is skipped.
                var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
                uint field = key.Field;
                if (field == 0U)
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static RevealedVeinSpawnCheatRequest DeserializeLengthDelimited(System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatRequest instance)
        {
            // The prefix varint gives the message length, which is turned into an absolute stop
            // position. The nested Position is read with its own length prefix inside this bound.
            long limit = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte != -1)
                    {
                        switch (keyByte)
                        {
                            case 10:
                                if (instance.Position == null)
                                    instance.Position = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
                                else
                                    global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.Position);
                                continue;
                            case 16:
                                instance.LevelAndQualityWodId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 24:
                                instance.CurrentResourceAmount = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 32:
                                instance.SecondsToExpire = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                        }

                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    }

                    // The stream ended before the declared length, so the input is truncated.
                    throw new System.IO.EndOfStreamException();
                }
                // Finishing exactly on the limit is the only normal exit. A nested or scalar value
                // that crossed it raises the read-past-limit exception.
                if (stream.Position == limit)
                    break;
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            }
            return instance;
        }

        public static RevealedVeinSpawnCheatRequest DeserializeLength(System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatRequest instance)
        {
            // The caller gives the bound, and the stream holds no prefix for this message.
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
                            case 10:
                                if (instance.Position == null)
                                    instance.Position = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
                                else
                                    global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.Position);
                                continue;
                            case 16:
                                instance.LevelAndQualityWodId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 24:
                                instance.CurrentResourceAmount = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 32:
                                instance.SecondsToExpire = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
            return RevealedVeinSpawnCheatRequest.SerializeToBytes(this);
        }

        public static void Serialize(System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatRequest instance)
        {
            // Takes a reusable MemoryStream from the shared stack. It serves below as scratch
            // space for the nested Position and is pushed back at the end.
            var ms = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

            // Position is required, so this check runs before any byte is written to the output.
            if (instance.Position == null) throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Position is required by the proto specification.");

            stream.WriteByte(10);
            // Clears whatever an earlier user left in the pooled stream, so only this Position's
            // bytes are measured and copied.
            ms.SetLength(0L);
            global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.Serialize(ms, instance.Position);
            // The nested message must be measured before its length prefix can go out, so it is
            // written to the scratch stream first rather than straight to the output. A Position
            // that serializes to 7 bytes produces 10, then 7, then those 7 bytes.
            uint num1 = (uint)ms.Length;
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, num1);
            // WriteTo copies the scratch stream's whole contents into the output after the prefix.
            ms.WriteTo(stream);
            
            // The three scalars follow in field order and are always written, zeros included.
            stream.WriteByte(16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.LevelAndQualityWodId);
            
            stream.WriteByte(24);
            // Casting long to ulong keeps the bit pattern, so -1 is written as ten bytes and reads
            // back as -1.
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.CurrentResourceAmount);
            
            stream.WriteByte(32);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.SecondsToExpire);
            
            // Returns the scratch stream to the shared stack for the next Serialize call.
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatRequest instance)
        {
            // Uses a fresh stream per call; ToArray returns just the written bytes.
            using (var ms = new System.IO.MemoryStream())
            {
                global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatRequest.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatRequest instance)
        {
            // Builds the payload first so its byte count is known for the varint prefix.
            byte[] buffer = global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatRequest.SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
