/*
 * Reads and writes a protobuf message that defines no fields. Each deserialize overload reduces to
 * a loop that reads every key and discards its value through ProtocolParser.SkipKey, while
 * checking framing and rejecting field number 0. Serialize writes nothing, so ToBytes gives an
 * empty array and SerializeLengthDelimited writes just the varint length 0. The wrappers that
 * build a fresh instance or wrap a byte array in a MemoryStream all end in the stream overloads
 * that take an instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Xml.Serialization;

namespace Com.Elroria.Millennium.Protobuf.Vault
{
    [Serializable]
    public class VaultWithdrawInvestmentRequest : IProtoBuf
    {
        public VaultWithdrawInvestmentRequest()
        {
        }

        /// <summary>
        /// Parses buffer into this object and returns it; no state changes, but malformed framing
        /// still throws.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer) {
            return Deserialize(buffer, this);
        }

        public static VaultWithdrawInvestmentRequest Deserialize(Stream stream)
        {
            VaultWithdrawInvestmentRequest instance = new VaultWithdrawInvestmentRequest();
            Deserialize(stream, instance);
            return instance;
        }

        public static VaultWithdrawInvestmentRequest DeserializeLengthDelimited(Stream stream)
        {
            VaultWithdrawInvestmentRequest instance = new VaultWithdrawInvestmentRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static VaultWithdrawInvestmentRequest DeserializeLength(Stream stream, int length)
        {
            VaultWithdrawInvestmentRequest instance = new VaultWithdrawInvestmentRequest();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static VaultWithdrawInvestmentRequest Deserialize(byte[] buffer)
        {
            VaultWithdrawInvestmentRequest instance = new VaultWithdrawInvestmentRequest();
            using(var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static VaultWithdrawInvestmentRequest Deserialize(byte[] buffer, VaultWithdrawInvestmentRequest instance)
        {
            using(var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Loops until end of stream, so all remaining bytes are taken as belonging to this
        /// message.
        /// </summary>
        public static VaultWithdrawInvestmentRequest Deserialize(Stream stream, VaultWithdrawInvestmentRequest instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                // A key with field number 0 cannot come from valid protobuf, so it signals bytes
                // that are out of step with the data.
                if(field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static VaultWithdrawInvestmentRequest DeserializeLengthDelimited(Stream stream, VaultWithdrawInvestmentRequest instance)
        {
            // The limit is relative to the position after the varint prefix: prefix 3 read when
            // Position reaches 7 means bytes up to offset 10 belong to this message.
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
            // Skipping an unknown value may run beyond the limit; the overrun is caught here
            // rather than left for the next reader.
            if(stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        public static VaultWithdrawInvestmentRequest DeserializeLength(Stream stream, int length, VaultWithdrawInvestmentRequest instance)
        {
            // The caller supplies the byte count, so no prefix is consumed; the same overrun check
            // follows.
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

        public static void Serialize(Stream stream, VaultWithdrawInvestmentRequest instance)
        {
            // Takes a scratch stream from ProtocolParser.Stack and returns it unused, since there
            // are no nested fields to stage.
            var ms = ProtocolParser.Stack.Pop();
            ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(VaultWithdrawInvestmentRequest instance)
        {
            using (var ms = new MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, VaultWithdrawInvestmentRequest instance)
        {
            // The body is serialized first so its length is known; for this message the length is
            // 0 and only that one prefix byte is written.
            byte[] data = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }

}
