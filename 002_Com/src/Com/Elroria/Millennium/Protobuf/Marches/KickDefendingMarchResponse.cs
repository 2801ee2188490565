/*
 * Encodes and decodes a protobuf message made of an ErrorMessage (field 1, key byte 10) and a
 * repeated list of March messages (field 2, key byte 18), both length-delimited. The Deserialize
 * overloads share one switch on key bytes. They differ only in whether the message ends at end of
 * stream, after a varint length prefix, or after a length the caller gives. Serialize writes Error
 * if set and then each March, borrowing a scratch MemoryStream from ProtocolParser.Stack to
 * measure each nested body before writing its length.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Marches
{
    /// <summary>
    /// Implements IProtoBuf through ToObject and ToBytes. The two public fields hold all state, and
    /// decoding fills them in place.
    /// </summary>
    [global::System.Serializable]
    public class KickDefendingMarchResponse : IProtoBuf
    {
        /// <summary>
        /// Field 1; it stays null when the input lacks it, and Serialize skips it when null.
        /// </summary>
        public ErrorMessage Error;

        /// <summary>
        /// Field 2. Each March is its own key byte 18 = (2 &lt;&lt; 3) | 2 plus a length-prefixed
        /// body. Decoding appends and never clears the list.
        /// </summary>
        public List<March> KickedMarches;

        /// <summary>
        /// Decodes into this object, so an Error already set is filled in place and KickedMarches
        /// keeps its earlier entries.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        public static KickDefendingMarchResponse Deserialize(Stream stream)
        {
            KickDefendingMarchResponse instance = new KickDefendingMarchResponse();
            Deserialize(stream, instance);
            return instance;
        }

        public static KickDefendingMarchResponse DeserializeLengthDelimited(Stream stream)
        {
            KickDefendingMarchResponse instance = new KickDefendingMarchResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static KickDefendingMarchResponse DeserializeLength(Stream stream, int length)
        {
            KickDefendingMarchResponse instance = new KickDefendingMarchResponse();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static KickDefendingMarchResponse Deserialize(byte[] buffer)
        {
            KickDefendingMarchResponse instance = new KickDefendingMarchResponse();
            using (MemoryStream memoryStream = new MemoryStream(buffer))
                Deserialize(memoryStream, instance);
            return instance;
        }

        public static KickDefendingMarchResponse Deserialize(byte[] buffer, KickDefendingMarchResponse instance)
        {
            using (MemoryStream memoryStream = new MemoryStream(buffer))
                Deserialize((Stream)memoryStream, instance);
            return instance;
        }

        /// <summary>
        /// Reads key bytes until ReadByte returns -1, treating the rest of the stream as one
        /// message.
        /// </summary>
        public static KickDefendingMarchResponse Deserialize(Stream stream, KickDefendingMarchResponse instance)
        {
            // Created before the loop so case 18 can Add directly. The list is therefore non-null
            // after decoding even when the input has no marches.
            if (instance.KickedMarches == null)
                instance.KickedMarches = new List<March>();
            while (true)
            {
                int num = stream.ReadByte();
                if (num != -1)
                {
                    switch (num)
                    {
                        // An Error already set is passed to the two-argument overload and filled
                        // in place instead of being replaced.
                        case 10:
                            if (instance.Error == null)
                                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                            else
                                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                            continue;
                        case 18:
                            // Each key-18 entry adds one March, preserving input order.
                            instance.KickedMarches.Add(March.DeserializeLengthDelimited(stream));
                            continue;
                        // Any other byte begins a key for an unrecognised field, possibly spanning
                        // several bytes. ReadKey completes it and SkipKey consumes its value so
                        // parsing stays aligned; field 0 is rejected.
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
        /// Reads a varint byte count, then parses until Position reaches the start plus that count.
        /// Example: a one-byte prefix of 12 leaves Position at 1, so parsing ends at 13.
        /// </summary>
        public static KickDefendingMarchResponse DeserializeLengthDelimited(Stream stream, KickDefendingMarchResponse instance)
        {
            if (instance.KickedMarches == null)
                instance.KickedMarches = new List<March>();
            long num = (long)ProtocolParser.ReadUInt32(stream);
            long position = stream.Position;
            long num2 = position + num;
            while (true)
            {
                if (stream.Position < num2)
                {
                    int num3 = stream.ReadByte();
                    // End of stream before the computed end throws EndOfStreamException instead of
                    // ending the message.
                    if (num3 != -1)
                    {
                        switch (num3)
                        {
                            case 10:
                                if (instance.Error == null)
                                    instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                                else
                                    ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                                continue;
                            case 18:
                                instance.KickedMarches.Add(March.DeserializeLengthDelimited(stream));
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
            // A nested March or skipped field longer than the remaining budget leaves Position
            // past num2. Any position other than exactly num2 throws.
            if (stream.Position != num2)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Uses the same bounded loop, but the caller supplies the byte count and no prefix is
        /// read.
        /// </summary>
        public static KickDefendingMarchResponse DeserializeLength(Stream stream, int length, KickDefendingMarchResponse instance)
        {
            if (instance.KickedMarches == null)
                instance.KickedMarches = new List<March>();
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
                            case 10:
                                if (instance.Error == null)
                                    instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                                else
                                    ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                                continue;
                            case 18:
                                instance.KickedMarches.Add(March.DeserializeLengthDelimited(stream));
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
        /// Error is written first if set, then each March in list order; a null or empty list
        /// writes nothing. Each nested message is serialized into the scratch stream so its length
        /// can be written as a varint ahead of its bytes.
        /// </summary>
        public static void Serialize(Stream stream, KickDefendingMarchResponse instance)
        {
            MemoryStream memoryStream = ProtocolParser.Stack.Pop();
            if (instance.Error != null)
            {
                stream.WriteByte((byte)10);
                // Truncates the scratch stream so leftover bytes from an earlier use are not
                // copied again.
                memoryStream.SetLength(0L);
                ErrorMessage.Serialize((Stream)memoryStream, instance.Error);
                uint capacity = (uint)memoryStream.Length;
                ProtocolParser.WriteUInt32(stream, capacity);
                memoryStream.WriteTo(stream);
            }
            if (instance.KickedMarches != null)
            {
                foreach (March kickedMarch in instance.KickedMarches)
                {
                    stream.WriteByte((byte)18);
                    // Reset for every element; without it, each March would be written after all
                    // the earlier ones.
                    memoryStream.SetLength(0L);
                    March.Serialize((Stream)memoryStream, kickedMarch);
                    uint capacity = (uint)memoryStream.Length;
                    ProtocolParser.WriteUInt32(stream, capacity);
                    memoryStream.WriteTo(stream);
                }
            }
            // Returns the scratch stream to the shared pool.
            ProtocolParser.Stack.Push(memoryStream);
        }

        /// <summary>
        /// Serializes into a fresh MemoryStream and returns a copy of its contents.
        /// </summary>
        public static byte[] SerializeToBytes(KickDefendingMarchResponse instance)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                Serialize((Stream)memoryStream, instance);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Serializes to an array first because the length prefix must be written before the body.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, KickDefendingMarchResponse instance)
        {
            byte[] bytes = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }

}
