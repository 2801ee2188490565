/*
 * Reads and writes a protobuf message holding an optional ErrorMessage as field 1 and a repeated
 * list of Stat messages as field 2, both as length-prefixed nested messages. The three deserialize
 * loops share one body: each compares the whole first key byte with the two known keys and hands
 * the nested bytes to ErrorMessage or Stat, and skips any other field after checking that its
 * number is not 0. They differ only in where reading stops: end of stream, a varint length prefix,
 * or a length the caller passes in. Serialize stages each nested message in a scratch MemoryStream
 * borrowed from ProtocolParser.Stack so its length can be written before its bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Xml.Serialization;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace Com.Elroria.Millennium.Protobuf.Vault
{
    [Serializable]
    public class VaultWithdrawInvestmentResponse : IProtoBuf
    {
        /// <summary>
        /// Left null when field 1 is absent. When it appears more than once, later copies are read
        /// into the same object instead of replacing it.
        /// </summary>
        public ErrorMessage Error;
        /// <summary>
        /// Created empty before reading if null, so it is never null after deserializing; entries
        /// are appended, so an instance that is read into again keeps its earlier stats.
        /// </summary>
        public List<Stat> ChangedStat;

        public VaultWithdrawInvestmentResponse()
        {
        }

        /// <summary>
        /// Deserializes buffer into this object; an existing Error is read into in place and
        /// ChangedStat grows rather than being replaced.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer) {
            return Deserialize(buffer, this);
        }

        public static VaultWithdrawInvestmentResponse Deserialize(Stream stream)
        {
            VaultWithdrawInvestmentResponse instance = new VaultWithdrawInvestmentResponse();
            Deserialize(stream, instance);
            return instance;
        }

        public static VaultWithdrawInvestmentResponse DeserializeLengthDelimited(Stream stream)
        {
            VaultWithdrawInvestmentResponse instance = new VaultWithdrawInvestmentResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static VaultWithdrawInvestmentResponse DeserializeLength(Stream stream, int length)
        {
            VaultWithdrawInvestmentResponse instance = new VaultWithdrawInvestmentResponse();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static VaultWithdrawInvestmentResponse Deserialize(byte[] buffer)
        {
            VaultWithdrawInvestmentResponse instance = new VaultWithdrawInvestmentResponse();
            using(var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static VaultWithdrawInvestmentResponse Deserialize(byte[] buffer, VaultWithdrawInvestmentResponse instance)
        {
            using(var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads until the stream ends, so the stream must hold only this message.
        /// </summary>
        public static VaultWithdrawInvestmentResponse Deserialize(Stream stream, VaultWithdrawInvestmentResponse instance)
        {
            if(instance.ChangedStat == null)
                instance.ChangedStat = new List<Stat>();
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // 10 is field 1 length-delimited (1<<3|2) and 18 is field 2 length-delimited
                // (2<<3|2); the key byte is matched whole, so the same field numbers with other
                // wire types are skipped.
                switch (keyByte)
                {
                    case 10:
                        // The first Error read creates the object; any later one goes through the
                        // instance overload into that same object.
                        if(instance.Error== null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        // One Stat per key 18, read with its own length prefix, in stream order.
                        instance.ChangedStat.Add(Stat.DeserializeLengthDelimited(stream));
                        continue;
                }
                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                // Field number 0 is never valid, so the bytes here cannot be a key.
                if(field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static VaultWithdrawInvestmentResponse DeserializeLengthDelimited(Stream stream, VaultWithdrawInvestmentResponse instance)
        {
            if(instance.ChangedStat == null)
                instance.ChangedStat = new List<Stat>();
            // The limit counts from just after the prefix, e.g. a prefix of 12 read when Position
            // reaches 5 gives limit 17.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                switch (keyByte)
                {
                    case 10:
                        if(instance.Error== null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        instance.ChangedStat.Add(Stat.DeserializeLengthDelimited(stream));
                        continue;
                }
                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                if(field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            // A nested value that runs past the limit moves Position beyond it, which is reported
            // as an error.
            if(stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        public static VaultWithdrawInvestmentResponse DeserializeLength(Stream stream, int length, VaultWithdrawInvestmentResponse instance)
        {
            if(instance.ChangedStat == null)
                instance.ChangedStat = new List<Stat>();
            // The caller provides the length, so no prefix is read; framing is checked in the same
            // way.
            long limit = stream.Position + length;
            while(stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                switch (keyByte)
                {
                    case 10:
                        if(instance.Error== null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        instance.ChangedStat.Add(Stat.DeserializeLengthDelimited(stream));
                        continue;
                }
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

        public static void Serialize(Stream stream, VaultWithdrawInvestmentResponse instance)
        {
            // Borrowed scratch stream used for both nested fields and pushed back at the end of
            // the method.
            var ms = ProtocolParser.Stack.Pop();
            // Error is written only when present, so a null Error produces no field 1 and reads
            // back as null.
            if (instance.Error!= null)
            {
                stream.WriteByte((byte)10);
                // Cleared before each nested message because the scratch stream is reused; the
                // body must be complete before its length prefix can be written ahead of it.
                ms.SetLength(0);
                ErrorMessage.Serialize(ms, instance.Error);
                uint size = (uint)ms.Length;
                ProtocolParser.WriteUInt32(stream, size);
                ms.WriteTo(stream);
            }
            if (instance.ChangedStat != null)
            {
                foreach(Stat i in instance.ChangedStat)
                {
                    stream.WriteByte((byte)18);
                    // For a Stat of 5 bytes this writes 12, 05 and then the 5 bytes, after any
                    // Error field.
                    ms.SetLength(0);
                    Stat.Serialize(ms, i);
                    uint size = (uint)ms.Length;
                    ProtocolParser.WriteUInt32(stream, size);
                    ms.WriteTo(stream);
                }
            }
            ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(VaultWithdrawInvestmentResponse instance)
        {
            using (var ms = new MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, VaultWithdrawInvestmentResponse instance)
        {
            // Serializes into a separate array first so the length prefix can cover the whole
            // message.
            byte[] data = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }

}
