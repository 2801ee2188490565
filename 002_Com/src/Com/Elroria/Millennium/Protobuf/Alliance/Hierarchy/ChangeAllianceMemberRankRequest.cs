/*
 * Carries an alliance id, a player id and a new rank id as three varint protobuf fields, and reads
 * and writes them with SilentOrbit's ProtocolParser. The public Deserialize overloads create or
 * take an instance and hand it to one of three loops. Those loops stop at the end of the stream,
 * at a length prefix read from the stream, or at a caller-given length. Writing goes through
 * Serialize, which SerializeToBytes runs on a fresh MemoryStream and SerializeLengthDelimited
 * prefixes with the resulting byte count. Serialize pops an item from ProtocolParser.Stack and
 * pushes it back at the end, so those two calls must stay paired.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy
{
    [global::System.Serializable]
    public class ChangeAllianceMemberRankRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1 (key byte 8). It is stored as a long but carried as an unsigned varint, so
        /// negative ids cost ten bytes on the wire.
        /// </summary>
        public long AllianceId;

        /// <summary>
        /// Field 2 (key byte 16), handled the same way as AllianceId.
        /// </summary>
        public long PlayerId;

        /// <summary>
        /// Field 3 (key byte 24). It is read back by keeping the low 32 bits of the decoded 64-bit
        /// value, which is how a sign-extended negative int survives the round trip.
        /// </summary>
        public int NewRankWodId;

        #region ProtoBuf serialization methods

        /// <summary>
        /// Deserializes into this existing object and returns it. Nothing is reset first, so values
        /// absent from the buffer remain.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return ChangeAllianceMemberRankRequest.Deserialize(buffer, this);
        }

        public static ChangeAllianceMemberRankRequest Deserialize(Stream stream)
        {
            var instance = new ChangeAllianceMemberRankRequest();
            Deserialize(stream, instance);
            return instance;
        }

        public static ChangeAllianceMemberRankRequest DeserializeLengthDelimited(Stream stream)
        {
            var instance = new ChangeAllianceMemberRankRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static ChangeAllianceMemberRankRequest DeserializeLength(Stream stream, int length)
        {
            var instance = new ChangeAllianceMemberRankRequest();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static ChangeAllianceMemberRankRequest Deserialize(byte[] buffer)
        {
            var instance = new ChangeAllianceMemberRankRequest();
            using(var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static ChangeAllianceMemberRankRequest Deserialize(byte[] buffer, ChangeAllianceMemberRankRequest instance)
        {
            using(var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Treats everything left in the stream as one message and stops only when ReadByte returns
        /// -1. Each occurrence of a field replaces the last.
        /// </summary>
        public static ChangeAllianceMemberRankRequest Deserialize(Stream stream, ChangeAllianceMemberRankRequest instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // 8, 16 and 24 are fields 1 to 3 with wire type 0 (varint). Any other byte goes to
                // the default branch, including a known field number sent under another wire type.
                switch (keyByte)
                {
                    case 8:
                        instance.AllianceId = (long)pb.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.PlayerId = (long)pb.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.NewRankWodId = (int)pb.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        // Decodes the rest of a possibly multi-byte key and rejects field 0 as a
                        // sign of corrupt or misaligned input. It then skips the value according
                        // to its wire type, so unknown fields are ignored.
                        var key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        pb.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }

        /// <summary>
        /// The varint prefix gives the message size, and adding the position after the prefix turns
        /// it into an absolute end offset. Example: prefix 0x07 read at position 10 leaves Position
        /// at 11, so limit is 18.
        /// </summary>
        public static ChangeAllianceMemberRankRequest DeserializeLengthDelimited(Stream stream, ChangeAllianceMemberRankRequest instance)
        {
            long limit = pb.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 8:
                        instance.AllianceId = (long)pb.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.PlayerId = (long)pb.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.NewRankWodId = (int)pb.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        pb.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            // Reached when the last value read extended beyond the end offset.
            if (stream.Position != limit)
                throw new pb.ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Like DeserializeLengthDelimited, but the size comes from the caller and the stream must
        /// already be at the first key byte.
        /// </summary>
        public static ChangeAllianceMemberRankRequest DeserializeLength(Stream stream, int length, ChangeAllianceMemberRankRequest instance)
        {
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 8:
                        instance.AllianceId = (long)pb.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.PlayerId = (long)pb.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.NewRankWodId = (int)pb.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        pb.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            if (stream.Position != limit)
                throw new pb.ProtocolBufferException("Read past max limit");
            return instance;
        }

        public byte[] ToBytes()
        {
            return ChangeAllianceMemberRankRequest.SerializeToBytes(this);
        }

        /// <summary>
        /// Emits all three fields in field-number order each time, even when they are zero.
        /// Example: AllianceId 300 is written as 08 AC 02, since 300 needs two varint bytes.
        /// </summary>
        public static void Serialize(Stream stream, ChangeAllianceMemberRankRequest instance)
        {
            var msField = pb.ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            pb.ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
            stream.WriteByte(16);
            pb.ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
            stream.WriteByte(24);
            pb.ProtocolParser.WriteUInt64(stream, (ulong)instance.NewRankWodId);
            pb.ProtocolParser.Stack.Push(msField);
        }

        /// <summary>
        /// The MemoryStream grows as needed, and ToArray copies out exactly the bytes written.
        /// </summary>
        public static byte[] SerializeToBytes(ChangeAllianceMemberRankRequest instance)
        {
            using(var ms = new MemoryStream())
            {
                ChangeAllianceMemberRankRequest.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Serializes the whole message first so its length is known, then writes that length
        /// followed by the bytes.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, ChangeAllianceMemberRankRequest instance)
        {
            var data = ChangeAllianceMemberRankRequest.SerializeToBytes(instance);
            pb.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
        #endregion
    }
}
#pragma warning restore 1591, 0612, 3021
#endregion
