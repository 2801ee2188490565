/*
 * Holds a protocol buffer message pairing an optional error (field 1, a nested ErrorMessage) with
 * a long vein id (field 2). Incoming bytes pass through one of three key-byte loops. These hand
 * the nested error to ErrorMessage's length-delimited reader and skip fields they do not handle.
 * Serialize writes the error only when it is set, measuring it in a MemoryStream borrowed from
 * ProtocolParser.Stack and returned afterwards, and then always writes the id. SerializeToBytes
 * and SerializeLengthDelimited wrap Serialize, the latter adding a varint length prefix.
 */
using System;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    [Serializable]
    public class RevealedVeinSpawnCheatResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Targets this object, so a buffer without an error field leaves any Error already present
        /// in place.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return RevealedVeinSpawnCheatResponse.Deserialize(buffer, this);
        }

        /// <summary>
        /// Field 1, optional; when it is null no error field is written.
        /// </summary>
        public global::Com.Elroria.Millennium.Protobuf.ErrorMessage Error;

        /// <summary>
        /// Field 2, always written as a varint.
        /// </summary>
        public long RevealedVeinId;

        public RevealedVeinSpawnCheatResponse()
        {
        }

        public static RevealedVeinSpawnCheatResponse Deserialize(System.IO.Stream stream)
        {
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatResponse instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatResponse();
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatResponse.Deserialize(stream, instance);
            return instance;
        }

        public static RevealedVeinSpawnCheatResponse DeserializeLengthDelimited(System.IO.Stream stream)
        {
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatResponse instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatResponse();
            RevealedVeinSpawnCheatResponse.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static RevealedVeinSpawnCheatResponse DeserializeLength(System.IO.Stream stream, int length)
        {
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatResponse instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatResponse();
            RevealedVeinSpawnCheatResponse.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static RevealedVeinSpawnCheatResponse Deserialize(byte[] buffer)
        {
            global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatResponse instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatResponse();
            using (var ms = new System.IO.MemoryStream(buffer))
                global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatResponse.Deserialize(ms, instance);
            return instance;
        }

        public static RevealedVeinSpawnCheatResponse Deserialize(byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatResponse instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatResponse.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// No length bounds the message, so every byte to the end of the stream belongs to it. An
        /// empty stream leaves a new instance with Error null and id 0.
        /// </summary>
        public static RevealedVeinSpawnCheatResponse Deserialize(System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatResponse instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                    // Key 10 is field 1, length-delimited. A missing Error is created, and a
                    // present one is handed to the reader to be filled again in place.
                    case 10:
                        if (instance.Error == null)
                            instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    // Key 16 is field 2, a varint reinterpreted as long.
                    case 16:
                        instance.RevealedVeinId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                }

                // Unknown keys are skipped, while a key with field 0 marks broken input and
                // throws.
                var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
                uint field = key.Field;
                if (field == 0U)
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static RevealedVeinSpawnCheatResponse DeserializeLengthDelimited(System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatResponse instance)
        {
            // The length prefix is turned into an absolute end. For example, a prefix of 12 ending
            // at position 4 bounds the message at 16.
            long limit = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Each field is read only while the position is before the limit.
                if (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte != -1)
                    {
                        switch (keyByte)
                        {
                            case 10:
                                if (instance.Error == null)
                                    instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                                else
                                    global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                                continue;
                            case 16:
                                instance.RevealedVeinId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                        }

                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    }

                    // ReadByte hit the end of the stream before the limit, so the prefix promised
                    // more bytes than exist.
                    throw new System.IO.EndOfStreamException();
                }
                // A normal exit requires landing exactly on the limit, and going past it throws.
                if (stream.Position == limit)
                    break;
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            }
            return instance;
        }

        public static RevealedVeinSpawnCheatResponse DeserializeLength(System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatResponse instance)
        {
            // The caller passes the length, so no prefix is consumed here.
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
                                if (instance.Error == null)
                                    instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                                else
                                    global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                                continue;
                            case 16:
                                instance.RevealedVeinId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
            return RevealedVeinSpawnCheatResponse.SerializeToBytes(this);
        }

        public static void Serialize(System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatResponse instance)
        {
            // Borrows a MemoryStream from the shared stack to measure the nested error; it is
            // pushed back at the end.
            var ms = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

            // Field 1 is emitted only for a non-null Error, so without one the output holds just
            // field 2.
            if (instance.Error != null)
            {
                stream.WriteByte(10);
                // Empties the borrowed stream so leftovers from an earlier use do not end up in
                // the length or the payload.
                ms.SetLength(0L);
                global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(ms, instance.Error);
                // The length is known only after the error has been serialized into the scratch
                // stream. The prefix is then written before those bytes are copied out.
                uint num2 = (uint)ms.Length;
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, num2);
                ms.WriteTo(stream);
            }

            // The id is always written, so an id of 0 still takes two bytes, 16 and 0.
            stream.WriteByte(16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.RevealedVeinId);
            
            // Hands the scratch stream back to the stack for reuse.
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatResponse instance)
        {
            // Each call gets its own MemoryStream, and ToArray copies out the result.
            using (var ms = new System.IO.MemoryStream())
            {
                global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatResponse.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatResponse instance)
        {
            // The payload is built first so the varint count can precede it, as
            // DeserializeLengthDelimited expects.
            byte[] buffer = global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinSpawnCheatResponse.SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
