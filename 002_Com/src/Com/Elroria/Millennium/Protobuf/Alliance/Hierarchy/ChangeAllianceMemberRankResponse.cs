/*
 * Carries two optional nested messages, an ErrorMessage and an AllianceMember, and converts them
 * to and from protobuf, each embedded as a length-delimited field. The reading loops match those
 * of the request types, but they hand each field's bytes to the nested type's
 * DeserializeLengthDelimited, which reads its own length prefix and stops at it. Serialize borrows
 * one scratch stream from ProtocolParser.Stack and serializes each present nested message into it
 * to learn its size. It then writes the key, size and bytes to the output. A null field is left
 * out when writing and stays null after reading if it is absent.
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
    public class ChangeAllianceMemberRankResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, key byte 10 (wire type 2). It may be null, and Serialize omits it then.
        /// </summary>
        public ErrorMessage Error;

        /// <summary>
        /// Field 2, key byte 18. Also optional; when it is present on the wire it is decoded with
        /// AllianceMember's length-delimited reader.
        /// </summary>
        public AllianceMember UpdatedMember;

        #region ProtoBuf serialization methods

        /// <summary>
        /// Reuses this object: nested messages already set are merged into rather than replaced,
        /// and fields missing from the buffer are left unchanged.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return ChangeAllianceMemberRankResponse.Deserialize(buffer, this);
        }

        public static ChangeAllianceMemberRankResponse Deserialize(Stream stream)
        {
            var instance = new ChangeAllianceMemberRankResponse();
            Deserialize(stream, instance);
            return instance;
        }

        public static ChangeAllianceMemberRankResponse DeserializeLengthDelimited(Stream stream)
        {
            var instance = new ChangeAllianceMemberRankResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static ChangeAllianceMemberRankResponse DeserializeLength(Stream stream, int length)
        {
            var instance = new ChangeAllianceMemberRankResponse();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static ChangeAllianceMemberRankResponse Deserialize(byte[] buffer)
        {
            var instance = new ChangeAllianceMemberRankResponse();
            using(var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static ChangeAllianceMemberRankResponse Deserialize(byte[] buffer, ChangeAllianceMemberRankResponse instance)
        {
            using(var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads until end of stream. Key bytes 10 and 18 are fields 1 and 2 with wire type 2, so
        /// each is followed by a length and that many bytes of the nested message.
        /// </summary>
        public static ChangeAllianceMemberRankResponse Deserialize(Stream stream, ChangeAllianceMemberRankResponse instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    case 10:
                        // The first occurrence creates the nested object. A later occurrence of
                        // the same field is decoded into that same object, so its fields are
                        // merged instead of replacing it.
                        if(instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        if(instance.UpdatedMember == null)
                            instance.UpdatedMember = AllianceMember.DeserializeLengthDelimited(stream);
                        else
                            AllianceMember.DeserializeLengthDelimited(stream, instance.UpdatedMember);
                        continue;
                    default:
                        // Any other key, such as field 1 sent as a varint, is decoded fully and
                        // its value skipped. Field number 0 is treated as corrupt input.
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
        /// The outer length prefix bounds this message, and the nested readers consume their own
        /// inner prefixes within it. Example: outer prefix 12 read at position 0 gives limit 1 + 12
        /// = 13.
        /// </summary>
        public static ChangeAllianceMemberRankResponse DeserializeLengthDelimited(Stream stream, ChangeAllianceMemberRankResponse instance)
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
                    case 10:
                        if(instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        if(instance.UpdatedMember == null)
                            instance.UpdatedMember = AllianceMember.DeserializeLengthDelimited(stream);
                        else
                            AllianceMember.DeserializeLengthDelimited(stream, instance.UpdatedMember);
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
            // A nested message whose declared length crosses the outer limit leaves Position
            // beyond it and ends here.
            if (stream.Position != limit)
                throw new pb.ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// The size is given by the caller instead of a prefix read from the stream.
        /// </summary>
        public static ChangeAllianceMemberRankResponse DeserializeLength(Stream stream, int length, ChangeAllianceMemberRankResponse instance)
        {
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 10:
                        if(instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        if(instance.UpdatedMember == null)
                            instance.UpdatedMember = AllianceMember.DeserializeLengthDelimited(stream);
                        else
                            AllianceMember.DeserializeLengthDelimited(stream, instance.UpdatedMember);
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
            return ChangeAllianceMemberRankResponse.SerializeToBytes(this);
        }

        /// <summary>
        /// The nested size has to be known before it can be written ahead of the bytes. So each
        /// nested message is first written to the scratch stream msField and then copied out.
        /// </summary>
        public static void Serialize(Stream stream, ChangeAllianceMemberRankResponse instance)
        {
            var msField = pb.ProtocolParser.Stack.Pop();
            if(instance.Error != null)
            {
                stream.WriteByte(10);
                // Clearing the scratch stream matters because the same stream serves both fields.
                // Without it, the second field would carry the first field's bytes too.
                msField.SetLength(0);
                ErrorMessage.Serialize(msField, instance.Error);
                // Example: an ErrorMessage that serializes to 3 bytes is written as 0A 03 followed
                // by those 3 bytes.
                uint msFieldLength = (uint)msField.Length;
                pb.ProtocolParser.WriteUInt32(stream, msFieldLength);
                msField.WriteTo(stream);
            }
            if(instance.UpdatedMember != null)
            {
                stream.WriteByte(18);
                msField.SetLength(0);
                AllianceMember.Serialize(msField, instance.UpdatedMember);
                uint msFieldLength = (uint)msField.Length;
                pb.ProtocolParser.WriteUInt32(stream, msFieldLength);
                msField.WriteTo(stream);
            }
            // Returns the scratch stream to the shared stack for the next Serialize call to reuse.
            pb.ProtocolParser.Stack.Push(msField);
        }

        /// <summary>
        /// An instance with both fields null serializes to an empty array.
        /// </summary>
        public static byte[] SerializeToBytes(ChangeAllianceMemberRankResponse instance)
        {
            using(var ms = new MemoryStream())
            {
                ChangeAllianceMemberRankResponse.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The outer prefix counts the whole body, including the nested keys and their inner length
        /// prefixes.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, ChangeAllianceMemberRankResponse instance)
        {
            var data = ChangeAllianceMemberRankResponse.SerializeToBytes(instance);
            pb.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
        #endregion
    }
    
}

#pragma warning restore 1591, 0612, 3021
#endregion
