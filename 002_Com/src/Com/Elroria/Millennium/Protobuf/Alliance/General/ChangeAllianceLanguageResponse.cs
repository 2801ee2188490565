/*
 * Reads and writes a protocol buffer message with two optional nested messages: an ErrorMessage as
 * field 1 and an Alliance as field 2. Three read paths (whole stream, varint length prefix, or a
 * caller-given length) share the same tag switch. That switch merges a repeated field into the
 * object already present and skips unknown fields through ProtocolParser. Writing emits each
 * non-null field as tag, varint length and body, staging each body in a pooled MemoryStream to
 * learn its size first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Alliance.General
{
    [global::System.Serializable]
    public class ChangeAllianceLanguageResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
    {

        /// <summary>
        /// Field 1 on the wire; null means the field was absent and is not written by Serialize.
        /// </summary>
        public ErrorMessage Error;
        /// <summary>
        /// Field 2 on the wire; fully qualified because the field name matches its type name.
        /// </summary>
        public global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance Alliance;

        /// <summary>
        /// Merges the bytes into this existing instance rather than a new one, so fields already
        /// set are kept unless the buffer overwrites or merges into them.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        public static  ChangeAllianceLanguageResponse Deserialize(global::System.IO.Stream stream)
        {
            var instance = new ChangeAllianceLanguageResponse();
            Deserialize(stream, instance);
            return instance;
        }

        public static ChangeAllianceLanguageResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            var instance = new ChangeAllianceLanguageResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static ChangeAllianceLanguageResponse DeserializeLength(global::System.IO.Stream stream, int length)
        {
            var instance = new ChangeAllianceLanguageResponse();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static ChangeAllianceLanguageResponse Deserialize(byte[] buffer)
        {
            var instance = new ChangeAllianceLanguageResponse();
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static ChangeAllianceLanguageResponse Deserialize(byte[] buffer, ChangeAllianceLanguageResponse instance)
        {
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads until the stream ends, so the stream must hold exactly one message; any trailing
        /// bytes would be parsed as more fields of it.
        /// </summary>
        public static ChangeAllianceLanguageResponse Deserialize(Stream stream, ChangeAllianceLanguageResponse instance)
        {
            while (true)
            {
                // In a well-formed stream, -1 can only appear here, between fields, so it is
                // treated as a normal end rather than an error.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                switch (keyByte)
                {
                    // Tag 10 is field 1 with wire type 2 (1 << 3 | 2), a length-delimited nested
                    // message; single-byte tags are matched directly to avoid decoding the varint.
                    case 10:
                        // A second occurrence of field 1 is merged into the existing ErrorMessage
                        // instead of replacing it, as protobuf merge rules require.
                        if (instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    // Tag 18 is field 2 with wire type 2 (2 << 3 | 2).
                    case 18:
                        if (instance.Alliance == null)
                            instance.Alliance = global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
                        continue;

                    default:
                        // Decodes the full varint key, which may continue past this first byte, so
                        // the field number and wire type are known for skipping.
                        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        // Field number 0 is never valid in protobuf, so it signals a misaligned or
                        // corrupt stream.
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                        // Unknown fields are discarded, not preserved, so they are lost when the
                        // message is written again.
                        ProtocolParser.SkipKey(stream, key);
                        break;
                }
            }

            return instance;
        }

        public static ChangeAllianceLanguageResponse DeserializeLengthDelimited(Stream stream, ChangeAllianceLanguageResponse instance)
        {
            // The varint prefix gives the message body size; the stream must support Position,
            // since the end is tracked as an absolute offset.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Stopping exactly at the limit is success; overshooting means a nested read
                // consumed bytes beyond this message, so the data is rejected.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new ProtocolBufferException("Read past max limit");
                }

                int keyByte = stream.ReadByte();
                // Unlike the whole-stream reader, running out of data before the limit is an error
                // here, because the prefix promised more bytes.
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
                    case 18:
                        if (instance.Alliance == null)
                            instance.Alliance = global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
                        continue;

                    default:
                        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                        ProtocolParser.SkipKey(stream, key);
                        break;
                }
            }

            return instance;
        }

        public static ChangeAllianceLanguageResponse DeserializeLength(Stream stream, int length, ChangeAllianceLanguageResponse instance)
        {
            // Same loop as the length-delimited reader, but the caller supplies the length; for
            // example, Position 40 with length 12 stops at offset 52.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new ProtocolBufferException("Read past max limit");
                }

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
                    case 18:
                        if (instance.Alliance == null)
                            instance.Alliance = global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
                        continue;

                    default:
                        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                        ProtocolParser.SkipKey(stream, key);
                        break;
                }
            }

            return instance;
        }

        public byte[] ToBytes()
        {
            return SerializeToBytes(this);
        }

        public static void Serialize(global::System.IO.Stream stream, ChangeAllianceLanguageResponse instance)
        {
            // Borrows a scratch buffer from the shared pool; it is returned at the end so nested
            // Serialize calls can borrow their own.
            var ms = ProtocolParser.Stack.Pop();

            if (instance.Error != null)
            {
                stream.WriteByte(10);
                // Clears whatever an earlier field left in the shared buffer before the body is
                // written into it.
                ms.SetLength(0);

                ErrorMessage.Serialize(ms, instance.Error);
                // The body size must be known before its bytes are written; for example, a 5-byte
                // ErrorMessage is written as 0x0A, 0x05, then the 5 bytes.
                var bytes = (uint)ms.Length;
                ProtocolParser.WriteUInt32(stream, bytes);
                ms.WriteTo(stream);
            }
            // Fields are written in field-number order; a null field produces no bytes at all.
            if (instance.Alliance != null)
            {
                stream.WriteByte(18);
                ms.SetLength(0);

                global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.Serialize(ms, instance.Alliance);
                var bytes = (uint)ms.Length;
                ProtocolParser.WriteUInt32(stream, bytes);
                ms.WriteTo(stream);
            }
            ProtocolParser.Stack.Push(ms);
        }

        /// <summary>
        /// An instance with both fields null yields an empty array.
        /// </summary>
        public static byte[] SerializeToBytes(ChangeAllianceLanguageResponse instance)
        {
            using (var ms = new MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Serializes fully into an array first, because the varint length must precede the body;
        /// for example, a 300-byte body gets the two-byte prefix 0xAC 0x02.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, ChangeAllianceLanguageResponse instance)
        {
            var instanceBytes = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)instanceBytes.Length);
            stream.Write(instanceBytes, 0, instanceBytes.Length);
        }
    }

}
