/*
 * Reads and writes a protobuf message that has no fields of its own. Every deserialize overload
 * ends in a loop that decodes each key and drops its value through ProtocolParser.SkipKey, so any
 * fields a sender includes are consumed and discarded. Serializing produces zero bytes, and the
 * length-delimited form is the one-byte varint length 0. The overloads that build a new instance,
 * the byte-array overloads, and ToObject/ToBytes all delegate to the stream overloads that take an
 * instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Xml.Serialization;

namespace Com.Elroria.Millennium.Protobuf.Misc
{
    [Serializable]
    public class VersionCheckRequest : IProtoBuf
    {
        public VersionCheckRequest()
        {
        }

        /// <summary>
        /// Fills this object from buffer and returns it; with no fields, this only checks that the
        /// bytes parse as a sequence of keys and values.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer) {
            return Deserialize(buffer, this);
        }

        public static VersionCheckRequest Deserialize(Stream stream)
        {
            VersionCheckRequest instance = new VersionCheckRequest();
            Deserialize(stream, instance);
            return instance;
        }

        public static VersionCheckRequest DeserializeLengthDelimited(Stream stream)
        {
            VersionCheckRequest instance = new VersionCheckRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static VersionCheckRequest DeserializeLength(Stream stream, int length)
        {
            VersionCheckRequest instance = new VersionCheckRequest();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static VersionCheckRequest Deserialize(byte[] buffer)
        {
            VersionCheckRequest instance = new VersionCheckRequest();
            using(var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static VersionCheckRequest Deserialize(byte[] buffer, VersionCheckRequest instance)
        {
            using(var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads until ReadByte reports end of stream, so it consumes everything left in stream; a
        /// message embedded in other data needs one of the length-bounded overloads instead.
        /// </summary>
        public static VersionCheckRequest Deserialize(Stream stream, VersionCheckRequest instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                // Field number 0 is never valid in protobuf, so a zero here means the bytes are
                // not a key, for example when reading has fallen out of step with the data.
                if(field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static VersionCheckRequest DeserializeLengthDelimited(Stream stream, VersionCheckRequest instance)
        {
            // The varint length is counted from just after the prefix: a prefix of 4 read when
            // Position reaches 10 gives limit 14. Position is read, so the stream must support it.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                if(field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            // Skipping a value can carry Position beyond the limit; that overrun is reported
            // instead of being accepted.
            if(stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        public static VersionCheckRequest DeserializeLength(Stream stream, int length, VersionCheckRequest instance)
        {
            // Here the caller supplies the byte count, so no prefix is read; the same overrun
            // check applies at the end.
            long limit = stream.Position + length;
            while(stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                if(field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            if(stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        public byte[] ToBytes() {
            return SerializeToBytes(this);
        }

        public static void Serialize(Stream stream, VersionCheckRequest instance)
        {
            // Borrows a scratch MemoryStream from the shared ProtocolParser stack and returns it
            // straight away; with no fields, nothing is written to stream.
            var ms = ProtocolParser.Stack.Pop();
            ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(VersionCheckRequest instance)
        {
            using (var ms = new MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, VersionCheckRequest instance)
        {
            // The message is serialized completely first so its length is known before the prefix
            // is written; here data is empty, so only the prefix 0 goes out.
            byte[] data = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }

}
