/*
 * Reads and writes a protobuf message carrying an integer NewLevel as field 1 and a repeated list
 * of Stat messages as field 2. The three deserialize loops share one body: each matches the whole
 * first key byte against the two known keys and reads that value directly, and otherwise decodes
 * the key and skips the field. The loops differ only in where they stop. Serialize writes NewLevel
 * every time and writes each Stat as a length-prefixed nested message, building each one in a
 * scratch MemoryStream borrowed from ProtocolParser.Stack.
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
    public class VaultUpdateLevelNotice : IProtoBuf
    {
        /// <summary>
        /// Written on every serialize, even when 0. On reading, the 64-bit varint is cast to int,
        /// so -1, written as the ten-byte varint of 0xFFFFFFFFFFFFFFFF, reads back as -1.
        /// </summary>
        public int NewLevel;
        /// <summary>
        /// Never null after deserializing, because each loop creates the list if it is missing and
        /// then appends to it, so reading into an existing instance adds to the stats it already
        /// holds.
        /// </summary>
        public List<Stat> ChangedStat;

        public VaultUpdateLevelNotice()
        {
        }

        /// <summary>
        /// Deserializes buffer into this object; since ChangedStat is appended to, two calls on the
        /// same object keep the stats from both buffers.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer) {
            return Deserialize(buffer, this);
        }

        public static VaultUpdateLevelNotice Deserialize(Stream stream)
        {
            VaultUpdateLevelNotice instance = new VaultUpdateLevelNotice();
            Deserialize(stream, instance);
            return instance;
        }

        public static VaultUpdateLevelNotice DeserializeLengthDelimited(Stream stream)
        {
            VaultUpdateLevelNotice instance = new VaultUpdateLevelNotice();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static VaultUpdateLevelNotice DeserializeLength(Stream stream, int length)
        {
            VaultUpdateLevelNotice instance = new VaultUpdateLevelNotice();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static VaultUpdateLevelNotice Deserialize(byte[] buffer)
        {
            VaultUpdateLevelNotice instance = new VaultUpdateLevelNotice();
            using(var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static VaultUpdateLevelNotice Deserialize(byte[] buffer, VaultUpdateLevelNotice instance)
        {
            using(var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Consumes the stream up to its end; a copy embedded in other data must be read with a
        /// length-bounded overload.
        /// </summary>
        public static VaultUpdateLevelNotice Deserialize(Stream stream, VaultUpdateLevelNotice instance)
        {
            if(instance.ChangedStat == null)
                instance.ChangedStat = new List<Stat>();
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // Key bytes are compared whole: 8 is field 1 with varint wire type (1<<3|0) and 18
                // is field 2 length-delimited (2<<3|2). Field 1 sent with any other wire type
                // falls through and is skipped as unknown.
                switch (keyByte)
                {
                    case 8:
                        instance.NewLevel = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        // Each key 18 is one Stat carrying its own length prefix, so the list
                        // keeps the order of the stream.
                        instance.ChangedStat.Add(Stat.DeserializeLengthDelimited(stream));
                        continue;
                }
                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                // Field number 0 is never valid, so these bytes cannot be a key and parsing stops.
                if(field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static VaultUpdateLevelNotice DeserializeLengthDelimited(Stream stream, VaultUpdateLevelNotice instance)
        {
            if(instance.ChangedStat == null)
                instance.ChangedStat = new List<Stat>();
            // The limit is the varint length plus the position just after the prefix, e.g. length
            // 6 read when Position reaches 2 gives limit 8.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                switch (keyByte)
                {
                    case 8:
                        instance.NewLevel = (int)ProtocolParser.ReadUInt64(stream);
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
            // A value that runs over the limit leaves Position beyond it, and that case is
            // reported here.
            if(stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        public static VaultUpdateLevelNotice DeserializeLength(Stream stream, int length, VaultUpdateLevelNotice instance)
        {
            if(instance.ChangedStat == null)
                instance.ChangedStat = new List<Stat>();
            // The caller gives the byte count directly, so no length prefix is read from the
            // stream.
            long limit = stream.Position + length;
            while(stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                switch (keyByte)
                {
                    case 8:
                        instance.NewLevel = (int)ProtocolParser.ReadUInt64(stream);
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

        public static void Serialize(Stream stream, VaultUpdateLevelNotice instance)
        {
            // The scratch stream holds one nested Stat at a time and is pushed back onto the
            // shared stack at the end of the method.
            var ms = ProtocolParser.Stack.Pop();
            stream.WriteByte((byte)8);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.NewLevel);
            if (instance.ChangedStat != null)
            {
                foreach(Stat i in instance.ChangedStat)
                {
                    stream.WriteByte((byte)18);
                    // The scratch stream is emptied for each Stat because it is reused. The nested
                    // bytes must be complete first, since their length prefix goes ahead of them:
                    // NewLevel 3 with one 4-byte Stat gives 08 03 12 04 and then those 4 bytes.
                    ms.SetLength(0);
                    Stat.Serialize(ms, i);
                    uint size = (uint)ms.Length;
                    ProtocolParser.WriteUInt32(stream, size);
                    ms.WriteTo(stream);
                }
            }
            ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(VaultUpdateLevelNotice instance)
        {
            using (var ms = new MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, VaultUpdateLevelNotice instance)
        {
            // The prefix is the size of the whole message, known only after serializing it into a
            // separate array.
            byte[] data = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }

}
