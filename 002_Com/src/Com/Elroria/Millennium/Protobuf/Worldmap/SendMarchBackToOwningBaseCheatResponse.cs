/*
 * Describes the reply to the march-return cheat request: its only content is an optional
 * ErrorMessage in field 1, and the class converts it to and from the Protocol Buffers wire format.
 * The Deserialize overloads create or reuse an instance and end in a loop that stops at end of
 * stream, after a varint length prefix's count of bytes, or after a length the caller gives.
 * Serialize writes Error as a length-delimited nested message only when it is set. A reply without
 * an error therefore serializes to zero bytes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using global::System;
using global::System.Collections.Generic;
namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    [global::System.Serializable]
    public class SendMarchBackToOwningBaseCheatResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Stays null when field 1 is absent, and a null Error is not written at all. So null and
        /// "no field on the wire" are the same thing.
        /// </summary>
        public ErrorMessage Error;

        public SendMarchBackToOwningBaseCheatResponse()
        {
        }

        /// <summary>
        /// Decodes buffer into this object and returns it. An Error already present is merged into
        /// rather than replaced.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return SendMarchBackToOwningBaseCheatResponse.Deserialize(buffer, this); }

        public static SendMarchBackToOwningBaseCheatResponse Deserialize(global::System.IO.Stream stream)
        {
            SendMarchBackToOwningBaseCheatResponse instance = new SendMarchBackToOwningBaseCheatResponse();
            SendMarchBackToOwningBaseCheatResponse.Deserialize(stream, instance);
            return instance;
        }

        public static SendMarchBackToOwningBaseCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            SendMarchBackToOwningBaseCheatResponse instance = new SendMarchBackToOwningBaseCheatResponse();
            SendMarchBackToOwningBaseCheatResponse.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static SendMarchBackToOwningBaseCheatResponse DeserializeLength(global::System.IO.Stream stream, int length)
        {
            SendMarchBackToOwningBaseCheatResponse instance = new SendMarchBackToOwningBaseCheatResponse();
            SendMarchBackToOwningBaseCheatResponse.DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// An empty array decodes to an instance whose Error is null.
        /// </summary>
        public static SendMarchBackToOwningBaseCheatResponse Deserialize(byte[] buffer)
        {
            SendMarchBackToOwningBaseCheatResponse instance = new SendMarchBackToOwningBaseCheatResponse();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                SendMarchBackToOwningBaseCheatResponse.Deserialize(ms, instance);
            return instance;
        }

        public static SendMarchBackToOwningBaseCheatResponse Deserialize(byte[] buffer, SendMarchBackToOwningBaseCheatResponse instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                SendMarchBackToOwningBaseCheatResponse.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads until ReadByte returns -1, so the message must be the last thing in the stream.
        /// </summary>
        public static SendMarchBackToOwningBaseCheatResponse Deserialize(global::System.IO.Stream stream, SendMarchBackToOwningBaseCheatResponse instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                // 10 = 1 << 3 | 2: field 1 with the length-delimited wire type used for nested
                // messages.
                case 10:
                    // A second field 1 merges into the existing ErrorMessage instead of creating a
                    // new one.
                    if (instance.Error == null)
                        instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                    else
                        ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                    continue;
                default:
                    // Field 0 cannot be valid and throws. Any other unknown field is skipped by
                    // wire type, so extra fields from a sender do not break decoding.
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

        public static SendMarchBackToOwningBaseCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream, SendMarchBackToOwningBaseCheatResponse instance)
        {
            // The varint prefix gives the body size, and limit marks where this message ends in
            // the stream. Position has to be readable for this to work.
            long length = pb.ProtocolParser.ReadUInt32(stream);
            long limit = stream.Position + length;
            while (true)
            {
                // Stopping exactly on limit is the normal end. Going past it means a nested
                // ErrorMessage read further than the declared size.
                if (stream.Position >= limit)
                    if (stream.Position == limit)
                        break;
                    else
                        throw new pb.ProtocolBufferException("Read past max limit");
                int keyByte = stream.ReadByte();
                // Within a declared length, reaching end of stream early is an error.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                case 10:
                    if (instance.Error == null)
                        instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                    else
                        ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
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

        public static SendMarchBackToOwningBaseCheatResponse DeserializeLength(global::System.IO.Stream stream, int length, SendMarchBackToOwningBaseCheatResponse instance)
        {
            // The same bounds check as the prefixed version, but with a length the caller passes
            // in.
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
                case 10:
                    if (instance.Error == null)
                        instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                    else
                        ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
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

        public static void Serialize(global::System.IO.Stream stream, SendMarchBackToOwningBaseCheatResponse instance)
        {
            // Borrowed so ErrorMessage can be serialized first and its length measured. It is
            // pushed back on the stack at the end.
            global::System.IO.MemoryStream ms_0 = pb.ProtocolParser.Stack.Pop();
            // Nothing is written for a null Error, so the encoded size can be 0.
            if (instance.Error != null)
            {
                stream.WriteByte(10);
                // Emptied before use so that bytes left over from the stack's previous user are
                // not counted.
                ms_0.SetLength(0);
                ErrorMessage.Serialize(ms_0, instance.Error);
                uint length_2 = (uint)ms_0.Length;
                pb.ProtocolParser.WriteUInt32(stream, length_2);
                ms_0.WriteTo(stream);
            }
            pb.ProtocolParser.Stack.Push(ms_0);
        }
        
        public static byte[] SerializeToBytes(SendMarchBackToOwningBaseCheatResponse instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                SendMarchBackToOwningBaseCheatResponse.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Builds the body first so its byte count can be written as a varint prefix. A null Error
        /// gives a single 0 byte.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, SendMarchBackToOwningBaseCheatResponse instance)
        {
            byte[] data = SendMarchBackToOwningBaseCheatResponse.SerializeToBytes(instance);
            pb.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    
    }
    
}

#endregion

#pragma warning restore 1591, 0612, 3021
