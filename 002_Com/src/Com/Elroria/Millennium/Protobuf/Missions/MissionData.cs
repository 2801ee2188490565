/*
 * Converts a mission record between its object form and the protocol buffers wire format, using
 * the SilentOrbit ProtocolParser helpers for varints, keys and skipping unknown fields. Every
 * Deserialize overload ends in one of three key-reading loops that differ only in where they stop:
 * at the end of the stream, after a varint length prefix, or after a byte count the caller passes.
 * Serialize writes fields 1 to 6 as varints and each reward as a length-prefixed nested Quantity,
 * borrowing a scratch MemoryStream from ProtocolParser.Stack and returning it when done. ToBytes
 * and SerializeLengthDelimited both build on SerializeToBytes, and the length-delimited writer
 * produces what DeserializeLengthDelimited reads.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Missions
{
    [global::System.Serializable]
    public class MissionData : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, varint. The value is written as its two's-complement bit pattern, so a negative
        /// Id takes ten bytes on the wire and the (long) cast on read restores it.
        /// </summary>
        public long Id;

        /// <summary>
        /// Field 2, varint. It is read by casting the number straight to the enum, so a value with
        /// no named member is stored as is rather than rejected.
        /// </summary>
        public MissionType Type;

        /// <summary>
        /// Field 3, varint, decoded by the same unchecked enum cast as Type.
        /// </summary>
        public MissionState State;

        /// <summary>
        /// Field 4, varint. Serialize sign-extends a negative value to a ten-byte varint, and
        /// reading casts the 64-bit number back to int, keeping the low 32 bits, so -1 round-trips
        /// as -1.
        /// </summary>
        public int Quality;

        /// <summary>
        /// Field 5, varint, with the same int encoding as Quality.
        /// </summary>
        public int Duration;

        /// <summary>
        /// Field 6, varint, with the same int encoding as Quality.
        /// </summary>
        public int SecondsRemaining;

        /// <summary>
        /// Field 7, repeated; each element is a length-prefixed Quantity. The readers create the
        /// list when it is null and only ever append to it, so decoding into an instance that
        /// already has entries keeps the old ones in front.
        /// </summary>
        public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> RewardList;

        public MissionData()
        {
        }

        /// <summary>
        /// Decodes the buffer into this instance through the end-of-stream reader. Scalar fields
        /// take whatever the buffer holds, and RewardList is appended to, not replaced.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        public static MissionData Deserialize(Stream stream)
        {
            var instance = new MissionData();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint byte count before the message body, as written by
        /// SerializeLengthDelimited.
        /// </summary>
        public static MissionData DeserializeLengthDelimited(Stream stream)
        {
            var instance = new MissionData();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// Reads exactly length bytes with no prefix. The stream must support Position.
        /// </summary>
        public static MissionData DeserializeLength(Stream stream, int length)
        {
            var instance = new MissionData();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static MissionData Deserialize(byte[] buffer)
        {
            var instance = new MissionData();
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static MissionData Deserialize(byte[] buffer, MissionData instance)
        {
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Treats the whole rest of the stream as this message: the loop ends only when ReadByte
        /// returns -1, so any data after the message would also be read into it. Fields may arrive
        /// in any order, and a scalar key that repeats keeps its last value.
        /// </summary>
        public static MissionData Deserialize(Stream stream, MissionData instance)
        {
            if (instance.RewardList == null)
                instance.RewardList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // Each case matches a whole key byte, which is the field number shifted left three
                // bits plus the wire type. For example, 8 is field 1 varint and 58 is field 7 with
                // wire type 2 (7*8+2). A known field sent with a different wire type falls through
                // to default.
                switch (keyByte)
                {
                    case 8:
                        instance.Id = (long)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.Type = (MissionType)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.State = (MissionState)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.Quality = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 40:
                        instance.Duration = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 48:
                        instance.SecondsRemaining = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 58:
                        instance.RewardList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    // An unrecognised key is parsed in full, which may read further key bytes, and
                    // its value is skipped according to its wire type, so extra fields from a
                    // newer sender still decode. Field number 0 is invalid in the format and stops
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

        public static MissionData DeserializeLengthDelimited(Stream stream, MissionData instance)
        {
            if (instance.RewardList == null)
                instance.RewardList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            // The limit is the prefix value plus the position just after the prefix. For example,
            // a prefix of 5 read from position 0 leaves Position at 1, so the limit is 6.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if ((stream.Position < limit))
                {
                    int keyByte = stream.ReadByte();
                    // Within the limit, running out of data is an error, not a normal end.
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    switch (keyByte)
                    {
                        case 8:
                            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            instance.Type = (MissionType)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 24:
                            instance.State = (MissionState)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.Quality = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.Duration = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.SecondsRemaining = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 58:
                            instance.RewardList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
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
                    // Position can only pass the limit if the last value ran across the declared
                    // end, such as a varint starting at 5 and ending at 7 with a limit of 6. The
                    // message is rejected rather than cut short.
                    throw new ProtocolBufferException("Read past max limit");
                }
            }
            return instance;
        }

        public static MissionData DeserializeLength(Stream stream, int length, MissionData instance)
        {
            if (instance.RewardList == null)
                instance.RewardList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            // Same loop as DeserializeLengthDelimited, except the caller supplies the byte count
            // and no prefix is read.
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
                        case 16:
                            instance.Type = (MissionType)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 24:
                            instance.State = (MissionState)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.Quality = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.Duration = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.SecondsRemaining = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 58:
                            instance.RewardList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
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
            return MissionData.SerializeToBytes(this);
        }

        /// <summary>
        /// Writes every scalar field, zeros included, then each reward, in ascending field-number
        /// order. A reward's byte length has to come before its bytes, so each reward is first
        /// serialized into the scratch stream, measured, and then copied out.
        /// </summary>
        public static void Serialize(Stream stream, MissionData instance)
        {
            // The scratch stream comes from ProtocolParser's shared stack and is pushed back at
            // the end. Quantity.Serialize may take its own stream from the same stack.
            MemoryStream intermediateStream = ProtocolParser.Stack.Pop();
            stream.WriteByte((byte)8);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
            stream.WriteByte((byte)16);
            // Enums pass through int, so a negative value is sign-extended the same way as the int
            // fields.
            ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.Type);
            stream.WriteByte((byte)24);
            ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.State);
            stream.WriteByte((byte)32);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.Quality);
            stream.WriteByte((byte)40);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.Duration);
            stream.WriteByte((byte)48);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsRemaining);
            // A null list writes nothing, which gives the same bytes as an empty list.
            if (instance.RewardList != null)
            {
                foreach (var ie in instance.RewardList)
                {
                    stream.WriteByte((byte)58);
                    // Clears the previous reward's bytes so that each length covers only the
                    // current reward.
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
        /// Serializes into a fresh MemoryStream and copies its contents out as an array.
        /// </summary>
        public static byte[] SerializeToBytes(MissionData instance)
        {
            using (var ms = new MemoryStream())
            {
                MissionData.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Builds the whole message first so its length is known, then writes that length as a
        /// varint followed by the bytes.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, MissionData instance)
        {
            byte[] buffer = MissionData.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }

    }

}
