/*
 * Encodes and decodes a message made of four nested parts: an optional ErrorMessage, an optional
 * MissionData, and repeated Stat and Quantity lists. All four are length-delimited fields in
 * protocol buffers wire format. Decoding hands each nested block to that type's own
 * DeserializeLengthDelimited, which reads the block's length prefix; for MissionData, that bounded
 * reader stops at the block's end rather than consuming the rest of this message. The three loops
 * here end at the end of the stream, after a varint prefix, or after a length the caller passes.
 * Serialize writes each present part by filling one scratch stream from ProtocolParser.Stack,
 * measuring it, and copying it after its key and length.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Missions
{
    [global::System.Serializable]
    public class MissionTimeSkipResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, key 10. When this is null, no error block is written. When decoding meets the
        /// key again, the new data is merged into the existing object instead of replacing it.
        /// </summary>
        public ErrorMessage Error;

        /// <summary>
        /// Field 2, key 18, a nested MissionData, merged the same way as Error: a second block
        /// overwrites its scalars and appends to its RewardList.
        /// </summary>
        public MissionData Mission;

        /// <summary>
        /// Field 3, key 26. Repeated Stat blocks are appended in the order they appear on the wire.
        /// </summary>
        public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;

        /// <summary>
        /// Field 4, key 34, repeated Quantity blocks. Both lists are created when null and are
        /// never cleared by the readers.
        /// </summary>
        public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> ItemList;

        public MissionTimeSkipResponse()
        {
        }

        /// <summary>
        /// Decodes into this instance, merging into any existing Error and Mission and appending to
        /// both lists.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        public static MissionTimeSkipResponse Deserialize(Stream stream)
        {
            var instance = new MissionTimeSkipResponse();
            Deserialize(stream, instance);
            return instance;
        }

        public static MissionTimeSkipResponse DeserializeLengthDelimited(Stream stream)
        {
            var instance = new MissionTimeSkipResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static MissionTimeSkipResponse DeserializeLength(Stream stream, int length)
        {
            var instance = new MissionTimeSkipResponse();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static MissionTimeSkipResponse Deserialize(byte[] buffer)
        {
            var instance = new MissionTimeSkipResponse();
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static MissionTimeSkipResponse Deserialize(byte[] buffer, MissionTimeSkipResponse instance)
        {
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static MissionTimeSkipResponse Deserialize(Stream stream, MissionTimeSkipResponse instance)
        {
            // Both lists are made non-null before reading, so a decoded instance never has a null
            // list even if none of its elements were sent.
            if (instance.StatList == null)
                instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            if (instance.ItemList == null)
                instance.ItemList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // All four keys have wire type 2 (length-delimited): 10, 18, 26 and 34 are fields
                // 1 to 4. Any other key byte goes to default.
                switch (keyByte)
                {
                    case 10:
                        // The first block creates the object. A later block with the same key is
                        // merged into that object, following the protocol buffers rule for
                        // repeated embedded messages.
                        if (instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        if (instance.Mission == null)
                            instance.Mission = MissionData.DeserializeLengthDelimited(stream);
                        else
                            MissionData.DeserializeLengthDelimited(stream, instance.Mission);
                        continue;
                    case 26:
                        instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.ItemList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    // Unknown keys are read in full and their values skipped by wire type. Field 0
                    // is invalid and stops the read.
                    default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0U)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }

        public static MissionTimeSkipResponse DeserializeLengthDelimited(Stream stream, MissionTimeSkipResponse instance)
        {
            if (instance.StatList == null)
                instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            if (instance.ItemList == null)
                instance.ItemList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            // Computes the end position from a varint prefix: a prefix of 40 read starting at
            // position 2 (one byte) ends at 43.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if ((stream.Position < limit))
                {
                    int keyByte = stream.ReadByte();
                    // Running out of data before the limit is treated as truncation and throws.
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    switch (keyByte)
                    {
                        case 10:
                            if (instance.Error == null)
                                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                            else
                                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                            continue;
                        case 18:
                            if (instance.Mission == null)
                                instance.Mission = MissionData.DeserializeLengthDelimited(stream);
                            else
                                MissionData.DeserializeLengthDelimited(stream, instance.Mission);
                            continue;
                        case 26:
                            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                            continue;
                        case 34:
                            instance.ItemList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                            continue;
                        default:
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0U)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                else if ((stream.Position == limit))
                {
                    break;
                }
                else
                {
                    // A nested block that reads past the declared end pushes Position beyond the
                    // limit, and the whole message is rejected.
                    throw new ProtocolBufferException("Read past max limit");
                }
            }
            return instance;
        }

        public static MissionTimeSkipResponse DeserializeLength(Stream stream, int length, MissionTimeSkipResponse instance)
        {
            if (instance.StatList == null)
                instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            if (instance.ItemList == null)
                instance.ItemList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            // Same bounded loop, with the caller's length in place of a prefix.
            long limit = stream.Position + length;
            while (true)
            {
                if ((stream.Position < limit))
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    switch (keyByte)
                    {
                        case 10:
                            if (instance.Error == null)
                                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                            else
                                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                            continue;
                        case 18:
                            if (instance.Mission == null)
                                instance.Mission = MissionData.DeserializeLengthDelimited(stream);
                            else
                                MissionData.DeserializeLengthDelimited(stream, instance.Mission);
                            continue;
                        case 26:
                            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                            continue;
                        case 34:
                            instance.ItemList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                            continue;
                        default:
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0U)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                else if ((stream.Position == limit))
                {
                    break;
                }
                else
                {
                    throw new ProtocolBufferException("Read past max limit");
                }
            }
            return instance;
        }

        public byte[] ToBytes()
        {
            return MissionTimeSkipResponse.SerializeToBytes(this);
        }

        /// <summary>
        /// Writes fields in the order 1 to 4, leaving out null parts and null lists. Each nested
        /// part is serialized into the scratch stream first, because its length has to be written
        /// before its bytes.
        /// </summary>
        public static void Serialize(Stream stream, MissionTimeSkipResponse instance)
        {
            // This scratch stream is popped here and pushed back at the end. MissionData.Serialize
            // pops a separate one, so filling this stream with a mission does not disturb it.
            MemoryStream intermediateStream = ProtocolParser.Stack.Pop();
            if (instance.Error != null)
            {
                stream.WriteByte((byte)10);
                // Truncates the shared scratch stream before each part, so every length covers
                // only that part.
                intermediateStream.SetLength(0L);
                ErrorMessage.Serialize(intermediateStream, instance.Error);
                uint preKey = (uint)intermediateStream.Length;
                ProtocolParser.WriteUInt32(stream, preKey);
                intermediateStream.WriteTo(stream);
            }
            if (instance.Mission != null)
            {
                stream.WriteByte((byte)18);
                intermediateStream.SetLength(0L);
                MissionData.Serialize(intermediateStream, instance.Mission);
                uint preKey = (uint)intermediateStream.Length;
                ProtocolParser.WriteUInt32(stream, preKey);
                intermediateStream.WriteTo(stream);
            }
            // A null list writes nothing, so the reader ends up with an empty list rather than
            // null.
            if (instance.StatList != null)
            {
                foreach (var ie in instance.StatList)
                {
                    stream.WriteByte((byte)26);
                    intermediateStream.SetLength(0L);
                    Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(intermediateStream, ie);
                    uint preKey = (uint)intermediateStream.Length;
                    ProtocolParser.WriteUInt32(stream, preKey);
                    intermediateStream.WriteTo(stream);
                }
            }
            if (instance.ItemList != null)
            {
                foreach (var ie in instance.ItemList)
                {
                    stream.WriteByte((byte)34);
                    intermediateStream.SetLength(0L);
                    Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(intermediateStream, ie);
                    uint preKey = (uint)intermediateStream.Length;
                    ProtocolParser.WriteUInt32(stream, preKey);
                    intermediateStream.WriteTo(stream);
                }
            }
            ProtocolParser.Stack.Push(intermediateStream);
        }

        /// <summary>
        /// Serializes into a new MemoryStream and returns its contents as an array.
        /// </summary>
        public static byte[] SerializeToBytes(MissionTimeSkipResponse instance)
        {
            using (var ms = new MemoryStream())
            {
                MissionTimeSkipResponse.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Serializes the full message first, then writes its byte count as a varint before the
        /// bytes, matching DeserializeLengthDelimited.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, MissionTimeSkipResponse instance)
        {
            byte[] buffer = MissionTimeSkipResponse.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }

    }

}
