/*
 * Describes a cheat request that names a march by id and gives a time offset in seconds, and
 * converts it to and from the Protocol Buffers wire format. Both fields are varints: MarchId is
 * field 1 with key 8, and TimeOffsetSeconds is field 2 with key 16. The Deserialize overloads
 * build or reuse an instance and end in a loop that stops at end of stream, after a varint length
 * prefix's count of bytes, or after a length the caller gives. Unknown fields are skipped in every
 * loop. Serialize writes both fields on every call.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using global::System;
using global::System.Collections.Generic;
namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    [global::System.Serializable]
    public class SendMarchBackToOwningBaseCheatRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Encoded as the unsigned varint of its 64-bit pattern; a value of 0 is still written.
        /// </summary>
        public long MarchId;
        /// <summary>
        /// Written sign-extended to 64 bits and read back by truncating to 32 bits, so negative
        /// offsets survive the round trip. For example, -5 becomes 0xFFFFFFFFFFFFFFFB (ten varint
        /// bytes) and the int cast turns it back into -5.
        /// </summary>
        public int TimeOffsetSeconds;

        public SendMarchBackToOwningBaseCheatRequest()
        {
        }

        /// <summary>
        /// Decodes buffer into this object and returns it. Fields missing from buffer keep whatever
        /// they held before.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return SendMarchBackToOwningBaseCheatRequest.Deserialize(buffer, this); }

        public static SendMarchBackToOwningBaseCheatRequest Deserialize(global::System.IO.Stream stream)
        {
            SendMarchBackToOwningBaseCheatRequest instance = new SendMarchBackToOwningBaseCheatRequest();
            SendMarchBackToOwningBaseCheatRequest.Deserialize(stream, instance);
            return instance;
        }

        public static SendMarchBackToOwningBaseCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            SendMarchBackToOwningBaseCheatRequest instance = new SendMarchBackToOwningBaseCheatRequest();
            SendMarchBackToOwningBaseCheatRequest.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static SendMarchBackToOwningBaseCheatRequest DeserializeLength(global::System.IO.Stream stream, int length)
        {
            SendMarchBackToOwningBaseCheatRequest instance = new SendMarchBackToOwningBaseCheatRequest();
            SendMarchBackToOwningBaseCheatRequest.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static SendMarchBackToOwningBaseCheatRequest Deserialize(byte[] buffer)
        {
            SendMarchBackToOwningBaseCheatRequest instance = new SendMarchBackToOwningBaseCheatRequest();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                SendMarchBackToOwningBaseCheatRequest.Deserialize(ms, instance);
            return instance;
        }

        public static SendMarchBackToOwningBaseCheatRequest Deserialize(byte[] buffer, SendMarchBackToOwningBaseCheatRequest instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                SendMarchBackToOwningBaseCheatRequest.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// With no key bytes in the stream, both fields stay as they were (0 for a new instance).
        /// If a field appears twice, the last value wins.
        /// </summary>
        public static SendMarchBackToOwningBaseCheatRequest Deserialize(global::System.IO.Stream stream, SendMarchBackToOwningBaseCheatRequest instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // 8 = 1 << 3 | 0 and 16 = 2 << 3 | 0, so both cases are varint wire type. Longer
                // or unknown keys fall to default.
                switch (keyByte)
                {
                case 8:
                    instance.MarchId = (long)pb.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 16:
                    instance.TimeOffsetSeconds = (int)pb.ProtocolParser.ReadUInt64(stream);
                    continue;
                default:
                    // Field number 0 is never valid, so it means the stream is misread. Any other
                    // unrecognised field is skipped by its wire type so that newer senders can add
                    // fields.
                    pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;
                    if (field == 0)
                        throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    pb.ProtocolParser.SkipKey(stream, key);
                    continue;
                }
            }
            return instance;
        }

        public static SendMarchBackToOwningBaseCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream, SendMarchBackToOwningBaseCheatRequest instance)
        {
            // The prefix counts the body bytes that follow it. A read that ends past limit throws,
            // and one that ends exactly on it stops.
            long length = pb.ProtocolParser.ReadUInt32(stream);
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                    if (stream.Position == limit)
                        break;
                    else
                        throw new pb.ProtocolBufferException("Read past max limit");
                // Running out of stream before limit throws instead of returning a partly filled
                // instance.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                case 8:
                    instance.MarchId = (long)pb.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 16:
                    instance.TimeOffsetSeconds = (int)pb.ProtocolParser.ReadUInt64(stream);
                    continue;
                default:
                    pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;
                    if (field == 0)
                        throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    pb.ProtocolParser.SkipKey(stream, key);
                    continue;
                }
            }
            return instance;
        }

        public static SendMarchBackToOwningBaseCheatRequest DeserializeLength(global::System.IO.Stream stream, int length, SendMarchBackToOwningBaseCheatRequest instance)
        {
            // Same bounded loop as the prefixed version, except the caller already knows the
            // length.
            long limit = stream.Position + length;
            while (true)
            {
                if(stream.Position >= limit)
                    if (stream.Position == limit)
                        break;
                    else
                        throw new pb.ProtocolBufferException("Read past max limit");
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                case 8:
                    instance.MarchId = (long)pb.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 16:
                    instance.TimeOffsetSeconds = (int)pb.ProtocolParser.ReadUInt64(stream);
                    continue;
                default:
                    pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;
                    if (field == 0)
                        throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    pb.ProtocolParser.SkipKey(stream, key);
                    continue;
                }
            }
            return instance;
        }
        
        public byte[] ToBytes()
        {
            return SerializeToBytes(this);
        }

        public static void Serialize(global::System.IO.Stream stream, SendMarchBackToOwningBaseCheatRequest instance)
        {
            global::System.IO.MemoryStream ms_0 = pb.ProtocolParser.Stack.Pop();
            // Written in field order 1 then 2, with the same key bytes the decoders switch on.
            stream.WriteByte(8);
            pb.ProtocolParser.WriteUInt64(stream, (ulong)instance.MarchId);
            stream.WriteByte(16);
            pb.ProtocolParser.WriteUInt64(stream, (ulong)instance.TimeOffsetSeconds);
            pb.ProtocolParser.Stack.Push(ms_0);
        }
        
        public static byte[] SerializeToBytes(SendMarchBackToOwningBaseCheatRequest instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                SendMarchBackToOwningBaseCheatRequest.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Serializes into a byte array first so the varint length can be written before the body.
        /// The output is what DeserializeLengthDelimited expects.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, SendMarchBackToOwningBaseCheatRequest instance)
        {
            byte[] data = SendMarchBackToOwningBaseCheatRequest.SerializeToBytes(instance);
            pb.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    
    }
    
}

#endregion

#pragma warning restore 1591, 0612, 3021
