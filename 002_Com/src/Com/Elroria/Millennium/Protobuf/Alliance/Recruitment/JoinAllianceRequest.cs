/*
 * Carries one 64-bit alliance id as protocol buffer field 1 and converts it to and from bytes. The
 * reading entry points differ only in where they stop: at end of stream, at a varint length
 * prefix, or at a byte count the caller gives. Overloads that take no instance create a new one
 * and hand it to the instance overload. Writing always emits the field, and
 * SerializeLengthDelimited puts the byte count in front so DeserializeLengthDelimited can read it
 * back.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment
{
    [Serializable]
    public class JoinAllianceRequest : IProtoBuf
    {
        /// <summary>
        /// Sent as a varint of the long read as a ulong, so -1 becomes the 10-byte varint of
        /// 0xFFFFFFFFFFFFFFFF and casts back to -1 on read.
        /// </summary>
        public long AllianceId;

        /// <summary>
        /// Fills this object rather than a new one: a field 1 in the buffer overwrites AllianceId,
        /// and if it is absent the current value stays.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
        {
            return JoinAllianceRequest.Deserialize(buffer, this);
        }

        public static JoinAllianceRequest Deserialize(Stream stream)
        {
            JoinAllianceRequest instance = new JoinAllianceRequest();
            JoinAllianceRequest.Deserialize(stream, instance);
            return instance;
        }

        public static JoinAllianceRequest DeserializeLengthDelimited(Stream stream)
        {
            JoinAllianceRequest instance = new JoinAllianceRequest();
            JoinAllianceRequest.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static JoinAllianceRequest DeserializeLength(Stream stream, int length)
        {
            JoinAllianceRequest instance = new JoinAllianceRequest();
            JoinAllianceRequest.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static JoinAllianceRequest Deserialize(byte[] buffer)
        {
            JoinAllianceRequest instance = new JoinAllianceRequest();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                JoinAllianceRequest.Deserialize(stream, instance);
            }
            return instance;
        }

        public static JoinAllianceRequest Deserialize(byte[] buffer, JoinAllianceRequest instance)
        {
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                JoinAllianceRequest.Deserialize(stream, instance);
            }
            return instance;
        }

        /// <summary>
        /// Reads until ReadByte reports end of stream, so all remaining bytes count as one message;
        /// a repeated field 1 keeps the last value.
        /// </summary>
        public static JoinAllianceRequest Deserialize(Stream stream, JoinAllianceRequest instance)
        {
            while (true)
            {
                int num = stream.ReadByte();
                if (num != -1)
                {
                    // Tag byte 8 is field 1 with wire type 0 (varint), (1 << 3) | 0, so it is
                    // matched without decoding a full key.
                    if (num == 8)
                    {
                        instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                    // Other tags are decoded as full keys and skipped by wire type; field number 0
                    // is never valid and breaks out to the exception below.
                    Key key = ProtocolParser.ReadKey((byte)num, stream);
                    uint field = key.Field;
                    if (field == 0u)
                    {
                        break;
                    }
                    ProtocolParser.SkipKey(stream, key);
                    continue;
                }
                return instance;
            }
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }

        public static JoinAllianceRequest DeserializeLengthDelimited(Stream stream, JoinAllianceRequest instance)
        {
            // The message starts with a varint byte count, and adding the position after it gives
            // the end offset: a count of 3 read leaving the position at 10 gives 13. The stream
            // must support Position.
            long num = (long)ProtocolParser.ReadUInt32(stream);
            num += stream.Position;
            while (true)
            {
                if (stream.Position >= num)
                {
                    // Landing exactly on the end offset is the only normal exit; going past it
                    // means a value ran beyond the declared length.
                    if (stream.Position == num)
                    {
                        break;
                    }
                    throw new ProtocolBufferException("Read past max limit");
                }
                int num2 = stream.ReadByte();
                if (num2 == -1)
                {
                    // Running out of data before the declared end is a cut-off message, whereas in
                    // the unbounded Deserialize end of stream is the normal finish.
                    throw new EndOfStreamException();
                }
                if (num2 == 8)
                {
                    instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
                    continue;
                }
                Key key = ProtocolParser.ReadKey((byte)num2, stream);
                uint field = key.Field;
                if (field == 0u)
                {
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }
                ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static JoinAllianceRequest DeserializeLength(Stream stream, int length, JoinAllianceRequest instance)
        {
            // Same bounded loop as DeserializeLengthDelimited, with the count given by the caller
            // instead of read from the stream.
            long num = stream.Position + (long)length;
            while (true)
            {
                if (stream.Position >= num)
                {
                    if (stream.Position == num)
                    {
                        break;
                    }
                    throw new ProtocolBufferException("Read past max limit");
                }
                int num2 = stream.ReadByte();
                if (num2 == -1)
                {
                    throw new EndOfStreamException();
                }
                if (num2 == 8)
                {
                    instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
                    continue;
                }
                Key key = ProtocolParser.ReadKey((byte)num2, stream);
                uint field = key.Field;
                if (field == 0u)
                {
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }
                ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public byte[] ToBytes()
        {
            return JoinAllianceRequest.SerializeToBytes(this);
        }

        public static void Serialize(Stream stream, JoinAllianceRequest instance)
        {
            // A pooled buffer is taken from the shared ProtocolParser.Stack and pushed back at the
            // end; keep the Pop and Push paired.
            MemoryStream memoryStream = ProtocolParser.Stack.Pop();
            // Written even when AllianceId is 0. Example: 300 is written as bytes 08 AC 02, the
            // tag followed by the two-byte varint.
            stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
            ProtocolParser.Stack.Push(memoryStream);
        }

        public static byte[] SerializeToBytes(JoinAllianceRequest instance)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                JoinAllianceRequest.Serialize(memoryStream, instance);
                return memoryStream.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, JoinAllianceRequest instance)
        {
            // The body is built as an array first so its length can be written ahead of it.
            byte[] array = JoinAllianceRequest.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)array.Length);
            stream.Write(array, 0, array.Length);
        }
    }
}
