/*
 * Encodes and decodes a message holding an Id, a list of Quantity entries and two booleans, in
 * protocol buffers wire format via SilentOrbit's ProtocolParser. Every deserialize overload feeds
 * one of three key-reading loops, which end at the end of the stream, after a varint length
 * prefix, or after a length the caller gives. Serialize writes the Id, then each Quantity as a
 * length-prefixed block built in a scratch stream borrowed from ProtocolParser.Stack, then both
 * flags. SerializeLengthDelimited adds the outer length prefix that DeserializeLengthDelimited
 * expects.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Missions
{
    [global::System.Serializable]
    public class MissionTimeSkipRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, varint. A negative value is sent as ten bytes and restored by the (long) cast
        /// on read.
        /// </summary>
        public long Id;

        /// <summary>
        /// Field 2, repeated, key 18 (2*8+2, length-delimited). The readers create the list when it
        /// is null and only append to it.
        /// </summary>
        public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> ConsumablesToUse;

        /// <summary>
        /// Field 3, a varint boolean read and written through ReadBool and WriteBool.
        /// </summary>
        public bool UseHardCurrency;

        /// <summary>
        /// Field 4, with the same encoding as UseHardCurrency.
        /// </summary>
        public bool PurchaseAndUse;

        public MissionTimeSkipRequest()
        {
        }

        /// <summary>
        /// Decodes into this instance. Any ConsumablesToUse entries already present stay, and the
        /// new ones are appended after them.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        public static MissionTimeSkipRequest Deserialize(Stream stream)
        {
            var instance = new MissionTimeSkipRequest();
            Deserialize(stream, instance);
            return instance;
        }

        public static MissionTimeSkipRequest DeserializeLengthDelimited(Stream stream)
        {
            var instance = new MissionTimeSkipRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static MissionTimeSkipRequest DeserializeLength(Stream stream, int length)
        {
            var instance = new MissionTimeSkipRequest();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static MissionTimeSkipRequest Deserialize(byte[] buffer)
        {
            var instance = new MissionTimeSkipRequest();
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static MissionTimeSkipRequest Deserialize(byte[] buffer, MissionTimeSkipRequest instance)
        {
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// The message runs to the end of the stream, since only ReadByte returning -1 ends the
        /// loop. Fields are accepted in any order, and a repeated scalar key keeps its last value.
        /// </summary>
        public static MissionTimeSkipRequest Deserialize(Stream stream, MissionTimeSkipRequest instance)
        {
            if (instance.ConsumablesToUse == null)
                instance.ConsumablesToUse = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // Key bytes: 8 is field 1 varint, 18 is field 2 length-delimited, and 24 and 32
                // are fields 3 and 4 varint. Any other byte, including a known field with an
                // unexpected wire type, goes to default.
                switch (keyByte)
                {
                    case 8:
                        instance.Id = (long)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.ConsumablesToUse.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 24:
                        instance.UseHardCurrency = ProtocolParser.ReadBool(stream);
                        continue;
                    case 32:
                        instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
                        continue;
                    // Reads the full key, which may span several bytes, and skips its value by
                    // wire type, so unknown fields are tolerated. Field 0 is invalid and aborts
                    // the read.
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

        public static MissionTimeSkipRequest DeserializeLengthDelimited(Stream stream, MissionTimeSkipRequest instance)
        {
            if (instance.ConsumablesToUse == null)
                instance.ConsumablesToUse = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            // The limit is the prefix value plus the position just after the prefix. For example,
            // a prefix of 3 read from position 10 gives Position 11 and a limit of 14. This
            // requires a stream that reports Position.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if ((stream.Position < limit))
                {
                    int keyByte = stream.ReadByte();
                    // Reaching the end of the stream before the limit means the block was
                    // truncated, so it throws instead of returning a partial object.
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    switch (keyByte)
                    {
                        case 8:
                            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.ConsumablesToUse.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                            continue;
                        case 24:
                            instance.UseHardCurrency = ProtocolParser.ReadBool(stream);
                            continue;
                        case 32:
                            instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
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
                    // Position beyond the limit means a value straddled the declared end. The
                    // block is rejected rather than partly accepted.
                    throw new ProtocolBufferException("Read past max limit");
                }
            }
            return instance;
        }

        /// <summary>
        /// Same bounded loop, but the caller gives the byte count and no prefix is consumed.
        /// </summary>
        public static MissionTimeSkipRequest DeserializeLength(Stream stream, int length, MissionTimeSkipRequest instance)
        {
            if (instance.ConsumablesToUse == null)
                instance.ConsumablesToUse = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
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
                        case 8:
                            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.ConsumablesToUse.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                            continue;
                        case 24:
                            instance.UseHardCurrency = ProtocolParser.ReadBool(stream);
                            continue;
                        case 32:
                            instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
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
            return MissionTimeSkipRequest.SerializeToBytes(this);
        }

        /// <summary>
        /// Writes fields in the order 1, 2, 3, 4. Id and both flags are always written, so a false
        /// flag still costs a key byte and a value byte.
        /// </summary>
        public static void Serialize(Stream stream, MissionTimeSkipRequest instance)
        {
            // The scratch stream is taken from ProtocolParser's shared stack and pushed back at
            // the end of the method.
            MemoryStream intermediateStream = ProtocolParser.Stack.Pop();
            stream.WriteByte((byte)8);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
            // A null list and an empty list produce identical output, so after a round trip a null
            // list comes back empty.
            if (instance.ConsumablesToUse != null)
            {
                foreach (var ie in instance.ConsumablesToUse)
                {
                    stream.WriteByte((byte)18);
                    // Resets the scratch stream for each item. Without this, each length would
                    // also count the previous items' bytes.
                    intermediateStream.SetLength(0L);
                    Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(intermediateStream, ie);
                    uint preKey = (uint)intermediateStream.Length;
                    ProtocolParser.WriteUInt32(stream, preKey);
                    intermediateStream.WriteTo(stream);
                }
            }
            stream.WriteByte((byte)24);
            ProtocolParser.WriteBool(stream, instance.UseHardCurrency);
            stream.WriteByte((byte)32);
            ProtocolParser.WriteBool(stream, instance.PurchaseAndUse);
            ProtocolParser.Stack.Push(intermediateStream);
        }

        /// <summary>
        /// Serializes into a new MemoryStream and returns a copy of its contents.
        /// </summary>
        public static byte[] SerializeToBytes(MissionTimeSkipRequest instance)
        {
            using (var ms = new MemoryStream())
            {
                MissionTimeSkipRequest.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Serializes the whole message to bytes first so its length is known, then writes that
        /// length as a varint followed by the bytes.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, MissionTimeSkipRequest instance)
        {
            byte[] buffer = MissionTimeSkipRequest.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }

    }

}
