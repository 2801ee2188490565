/*
 * Holds an alliance id and a new language id and converts them to and from the protobuf wire
 * format through SilentOrbit's ProtocolParser. Every read path ends in one of three loops that
 * differ only in where they stop: at the end of the stream, at a length prefix read from the
 * stream, or at a length the caller passes. The write path runs Serialize into a fresh
 * MemoryStream, and SerializeLengthDelimited adds the byte count that DeserializeLengthDelimited
 * expects. Serialize takes an item from ProtocolParser.Stack and pushes it back before leaving, so
 * the pop and push must stay paired.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Alliance.General
{
    [global::System.Serializable]
    public class ChangeAllianceLanguageRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Protobuf field 1, sent as a varint. A negative value is written as its 64-bit two's
        /// complement, which takes ten bytes, and the (long) cast on read restores it.
        /// </summary>
        public long AllianceId;

        /// <summary>
        /// Field 2, also a varint. Serialize widens it to ulong with sign extension, so -1 goes out
        /// as ten bytes. Reading keeps the low 32 bits of the decoded value, which gives -1 again.
        /// </summary>
        public int NewLanguageWodId;

        #region ProtoBuf serialization methods

        /// <summary>
        /// Fills this object in place rather than creating a new one, so a field missing from the
        /// buffer keeps whatever value it already had.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return ChangeAllianceLanguageRequest.Deserialize(buffer, this);
        }

        public static ChangeAllianceLanguageRequest Deserialize(Stream stream)
        {
            var instance = new ChangeAllianceLanguageRequest();
            Deserialize(stream, instance);
            return instance;
        }

        public static ChangeAllianceLanguageRequest DeserializeLengthDelimited(Stream stream)
        {
            var instance = new ChangeAllianceLanguageRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static ChangeAllianceLanguageRequest DeserializeLength(Stream stream, int length)
        {
            var instance = new ChangeAllianceLanguageRequest();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static ChangeAllianceLanguageRequest Deserialize(byte[] buffer)
        {
            var instance = new ChangeAllianceLanguageRequest();
            using(var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static ChangeAllianceLanguageRequest Deserialize(byte[] buffer, ChangeAllianceLanguageRequest instance)
        {
            using(var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads key/value pairs until ReadByte reports end of stream, so the whole rest of the
        /// stream is taken as this message. A field repeated in the data overwrites the earlier
        /// value.
        /// </summary>
        public static ChangeAllianceLanguageRequest Deserialize(Stream stream, ChangeAllianceLanguageRequest instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // Single-byte keys are (field << 3 | wire type): 8 is field 1 as a varint and 16
                // is field 2 as a varint. A known field sent with a different wire type does not
                // match here and is skipped by the default branch.
                switch (keyByte)
                {
                    case 8:
                        instance.AllianceId = (long)pb.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.NewLanguageWodId = (int)pb.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        // ReadKey finishes decoding the key from its first byte, which covers
                        // multi-byte keys. Field 0 never appears in valid data, so it means the
                        // stream is misaligned.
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
        /// Reads a varint length first, then treats the next that many bytes as the message.
        /// Example: prefix 04 read at position 0 leaves Position at 1, so limit is 5. Needs a
        /// stream whose Position can be read.
        /// </summary>
        public static ChangeAllianceLanguageRequest DeserializeLengthDelimited(Stream stream, ChangeAllianceLanguageRequest instance)
        {
            long limit = pb.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // Inside the limit, running out of bytes is an error rather than a normal end.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 8:
                        instance.AllianceId = (long)pb.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.NewLanguageWodId = (int)pb.ProtocolParser.ReadUInt64(stream);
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
            // A value that ran across the limit ends the loop past it. That overrun is reported
            // here instead of leaving the caller misaligned.
            if (stream.Position != limit)
                throw new pb.ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Same loop as DeserializeLengthDelimited, but the caller supplies the byte count and no
        /// prefix is read.
        /// </summary>
        public static ChangeAllianceLanguageRequest DeserializeLength(Stream stream, int length, ChangeAllianceLanguageRequest instance)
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
                        instance.NewLanguageWodId = (int)pb.ProtocolParser.ReadUInt64(stream);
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
            return ChangeAllianceLanguageRequest.SerializeToBytes(this);
        }

        /// <summary>
        /// Writes both fields on every call, zeros included. Example: AllianceId 5 and
        /// NewLanguageWodId 2 produce 08 05 10 02.
        /// </summary>
        public static void Serialize(Stream stream, ChangeAllianceLanguageRequest instance)
        {
            var msField = pb.ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            pb.ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
            stream.WriteByte(16);
            pb.ProtocolParser.WriteUInt64(stream, (ulong)instance.NewLanguageWodId);
            pb.ProtocolParser.Stack.Push(msField);
        }

        public static byte[] SerializeToBytes(ChangeAllianceLanguageRequest instance)
        {
            using(var ms = new MemoryStream())
            {
                ChangeAllianceLanguageRequest.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Writes the byte count before the body, so the example message above goes out as 04 08 05
        /// 10 02, which is what DeserializeLengthDelimited reads back.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, ChangeAllianceLanguageRequest instance)
        {
            var data = ChangeAllianceLanguageRequest.SerializeToBytes(instance);
            pb.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
        #endregion
        

    }
    
}

#pragma warning restore 1591, 0612, 3021
#endregion
