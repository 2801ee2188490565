/*
 * Encodes and decodes a protobuf message holding a 64-bit BaseId (field 1) and a repeated list of
 * 64-bit MarchIds (field 2), both as varints. The Deserialize overloads share one switch on key
 * bytes. They differ only in how the end is found: end of stream, a varint length prefix, or a
 * length the caller gives. Serialize always writes BaseId and then one key-value pair per march
 * id, and the byte-array and length-delimited helpers wrap it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Marches
{
    /// <summary>
    /// Implements IProtoBuf through ToObject and ToBytes. Decoding fills the given instance rather
    /// than resetting it.
    /// </summary>
    [global::System.Serializable]
    public class KickDefendingMarchRequest : IProtoBuf
    {
        /// <summary>
        /// Field 1, key byte 8 = (1 &lt;&lt; 3) | 0, meaning field 1 as a varint. Serialize writes
        /// it even when it is 0. Decoding leaves its current value when the key is absent.
        /// </summary>
        public long BaseId;

        /// <summary>
        /// Field 2, key byte 16. Decoding appends to this list without clearing it.
        /// </summary>
        public List<long> MarchIds;

        /// <summary>
        /// Decodes into this object, so MarchIds keeps earlier entries and BaseId keeps its value
        /// unless key 8 appears.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        public static KickDefendingMarchRequest Deserialize(Stream stream)
        {
            KickDefendingMarchRequest instance = new KickDefendingMarchRequest();
            Deserialize(stream, instance);
            return instance;
        }

        public static KickDefendingMarchRequest DeserializeLengthDelimited(Stream stream)
        {
            KickDefendingMarchRequest instance = new KickDefendingMarchRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static KickDefendingMarchRequest DeserializeLength(Stream stream, int length)
        {
            KickDefendingMarchRequest instance = new KickDefendingMarchRequest();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static KickDefendingMarchRequest Deserialize(byte[] buffer)
        {
            KickDefendingMarchRequest instance = new KickDefendingMarchRequest();
            using (MemoryStream memoryStream = new MemoryStream(buffer))
                Deserialize(memoryStream, instance);
            return instance;
        }

        public static KickDefendingMarchRequest Deserialize(byte[] buffer, KickDefendingMarchRequest instance)
        {
            using (MemoryStream memoryStream = new MemoryStream(buffer))
                Deserialize((Stream)memoryStream, instance);
            return instance;
        }

        /// <summary>
        /// Reads until ReadByte returns -1. ReadUInt64 decodes a varint, and the cast to long turns
        /// values with the top bit set into negatives. This mirrors Serialize, which casts to
        /// ulong, so a negative id goes out as a ten-byte varint and comes back unchanged.
        /// </summary>
        public static KickDefendingMarchRequest Deserialize(Stream stream, KickDefendingMarchRequest instance)
        {
            if (instance.MarchIds == null)
                instance.MarchIds = new List<long>();
            while (true)
            {
                int num = stream.ReadByte();
                if (num != -1)
                {
                    switch (num)
                    {
                        case 8:
                            // A repeated key 8 overwrites the earlier value, so the last
                            // occurrence wins.
                            instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            // Only the form with key byte 16 before each id is matched here. A
                            // field-2 key with any other wire type goes to the default branch.
                            instance.MarchIds.Add((long)ProtocolParser.ReadUInt64(stream));
                            continue;
                        // Any other key may span several bytes. ReadKey completes it and SkipKey
                        // consumes its value so the next key lines up; field 0 is rejected as
                        // invalid.
                        default:
                            Key key = ProtocolParser.ReadKey((byte)num, stream);
                            uint field = key.Field;
                            if (field == 0U)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                else
                    break;
            }
            return instance;
        }

        /// <summary>
        /// Reads a varint byte count, then decodes until Position equals the start plus that count.
        /// The stream must report Position.
        /// </summary>
        public static KickDefendingMarchRequest DeserializeLengthDelimited(Stream stream, KickDefendingMarchRequest instance)
        {
            if (instance.MarchIds == null)
                instance.MarchIds = new List<long>();
            long num = (long)ProtocolParser.ReadUInt32(stream);
            long position = stream.Position;
            long num2 = position + num;
            while (true)
            {
                if (stream.Position < num2)
                {
                    int num3 = stream.ReadByte();
                    // Hitting end of stream before the computed end throws, rather than ending the
                    // message quietly.
                    if (num3 != -1)
                    {
                        switch (num3)
                        {
                            case 8:
                                instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 16:
                                instance.MarchIds.Add((long)ProtocolParser.ReadUInt64(stream));
                                continue;
                            default:
                                Key key = ProtocolParser.ReadKey((byte)num3, stream);
                                uint field = key.Field;
                                if (field == 0U)
                                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                                else
                                    ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                    }
                    else
                        throw new EndOfStreamException();
                }
                else
                    break;
            }
            // A skipped field whose length runs past num2 leaves Position beyond it, and any
            // mismatch with num2 throws.
            if (stream.Position != num2)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Uses the same bounded loop, but the caller supplies the length and no prefix is read.
        /// </summary>
        public static KickDefendingMarchRequest DeserializeLength(Stream stream, int length, KickDefendingMarchRequest instance)
        {
            if (instance.MarchIds == null)
                instance.MarchIds = new List<long>();
            long num = stream.Position + (long)length;
            while (true)
            {
                if (stream.Position < num)
                {
                    int num2 = stream.ReadByte();
                    if (num2 != -1)
                    {
                        switch (num2)
                        {
                            case 8:
                                instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 16:
                                instance.MarchIds.Add((long)ProtocolParser.ReadUInt64(stream));
                                continue;
                            default:
                                Key key = ProtocolParser.ReadKey((byte)num2, stream);
                                uint field = key.Field;
                                if (field == 0U)
                                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                                else
                                    ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                    }
                    else
                        throw new EndOfStreamException();
                }
                else
                    break;
            }
            if (stream.Position != num)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        public byte[] ToBytes()
        {
            return SerializeToBytes(this);
        }

        /// <summary>
        /// Writes BaseId first, then each id in list order; a null or empty list adds nothing.
        /// Example: BaseId 5 and ids [3] produce the bytes 8, 5, 16, 3.
        /// </summary>
        public static void Serialize(Stream stream, KickDefendingMarchRequest instance)
        {
            MemoryStream memoryStream = ProtocolParser.Stack.Pop();
            stream.WriteByte((byte)8);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
            if (instance.MarchIds != null)
            {
                foreach (long marchId in instance.MarchIds)
                {
                    stream.WriteByte((byte)16);
                    ProtocolParser.WriteUInt64(stream, (ulong)marchId);
                }
            }
            ProtocolParser.Stack.Push(memoryStream);
        }

        /// <summary>
        /// Serializes into a fresh MemoryStream and returns a copy of its contents.
        /// </summary>
        public static byte[] SerializeToBytes(KickDefendingMarchRequest instance)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                Serialize((Stream)memoryStream, instance);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Serializes to an array first so the varint length prefix can precede the body.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, KickDefendingMarchRequest instance)
        {
            byte[] bytes = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
