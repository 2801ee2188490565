/*
 * Holds a stage number as field 1 and a repeated list of integer ids as field 2, both varints, and
 * converts them to and from protocol buffer bytes. Each reading entry point first makes sure the
 * list exists and then appends every field-2 value it meets. Reading into an object that already
 * holds ids therefore adds to them instead of replacing them. Writing emits the stage, then one
 * tag and value pair for each list entry, in list order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
    [Serializable]
    public class InventoryLootModule : IProtoBuf
    {
        /// <summary>
        /// Kept as an int but sent as the varint of its sign-extended 64-bit value, so a negative
        /// stage takes 10 bytes and is cut back to the same int on read.
        /// </summary>
        public int Stage;

        /// <summary>
        /// Repeated field 2 in unpacked form, one tag per element. It is non-null after any
        /// Deserialize call, and when null at write time no entries are written.
        /// </summary>
        public List<int> InventoryWodId;

        /// <summary>
        /// Reads into this object, so ids in the buffer are added after any already in
        /// InventoryWodId.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
        {
            return InventoryLootModule.Deserialize(buffer, this);
        }

        public static InventoryLootModule Deserialize(Stream stream)
        {
            InventoryLootModule instance = new InventoryLootModule();
            InventoryLootModule.Deserialize(stream, instance);
            return instance;
        }

        public static InventoryLootModule DeserializeLengthDelimited(Stream stream)
        {
            InventoryLootModule instance = new InventoryLootModule();
            InventoryLootModule.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static InventoryLootModule DeserializeLength(Stream stream, int length)
        {
            InventoryLootModule instance = new InventoryLootModule();
            InventoryLootModule.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static InventoryLootModule Deserialize(byte[] buffer)
        {
            InventoryLootModule instance = new InventoryLootModule();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                InventoryLootModule.Deserialize(stream, instance);
            }
            return instance;
        }

        public static InventoryLootModule Deserialize(byte[] buffer, InventoryLootModule instance)
        {
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                InventoryLootModule.Deserialize(stream, instance);
            }
            return instance;
        }

        public static InventoryLootModule Deserialize(Stream stream, InventoryLootModule instance)
        {
            // The list is created before reading so the case-16 branch can always Add, and so a
            // message with no ids still gives an empty list.
            if (instance.InventoryWodId == null)
            {
                instance.InventoryWodId = new List<int>();
            }
            while (true)
            {
                int @byte;
                @byte = stream.ReadByte();
                if (@byte != -1)
                {
                    switch (@byte)
                    {
                        // Tag 8 is field 1 as a varint; if it occurs more than once, the last
                        // value wins.
                        case 8:
                            instance.Stage = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        // Tag 16 is field 2 as a varint, (2 << 3) | 0. Only this unpacked form is
                        // collected; other wire types for field 2 reach ReadKey and are skipped.
                        // Example: bytes 08 02 10 05 10 07 give Stage 2 and ids [5, 7].
                        case 16:
                            instance.InventoryWodId.Add((int)ProtocolParser.ReadUInt64(stream));
                            continue;
                    }
                    // Unknown fields are skipped by wire type; field 0 breaks out to the exception
                    // after the loop.
                    Key key = ProtocolParser.ReadKey((byte)@byte, stream);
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

        public static InventoryLootModule DeserializeLengthDelimited(Stream stream, InventoryLootModule instance)
        {
            if (instance.InventoryWodId == null)
            {
                instance.InventoryWodId = new List<int>();
            }
            long num;
            // A varint byte count comes before the body; the end offset is that count plus the
            // position after it, and reading must stop exactly on it.
            num = (long)ProtocolParser.ReadUInt32(stream);
            num += stream.Position;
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
                int @byte;
                @byte = stream.ReadByte();
                // End of stream before the declared end means the message was cut short.
                if (@byte == -1)
                {
                    throw new EndOfStreamException();
                }
                switch (@byte)
                {
                    case 8:
                        instance.Stage = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.InventoryWodId.Add((int)ProtocolParser.ReadUInt64(stream));
                        continue;
                }
                Key key = ProtocolParser.ReadKey((byte)@byte, stream);
                uint field = key.Field;
                if (field == 0u)
                {
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }
                ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static InventoryLootModule DeserializeLength(Stream stream, int length, InventoryLootModule instance)
        {
            if (instance.InventoryWodId == null)
            {
                instance.InventoryWodId = new List<int>();
            }
            long num;
            // The caller gives the bound; the exact-end rule still holds, and a length of 0
            // returns at once with only the list set up.
            num = stream.Position + (long)length;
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
                int @byte;
                @byte = stream.ReadByte();
                if (@byte == -1)
                {
                    throw new EndOfStreamException();
                }
                switch (@byte)
                {
                    case 8:
                        instance.Stage = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.InventoryWodId.Add((int)ProtocolParser.ReadUInt64(stream));
                        continue;
                }
                Key key = ProtocolParser.ReadKey((byte)@byte, stream);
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
            return InventoryLootModule.SerializeToBytes(this);
        }

        public static void Serialize(Stream stream, InventoryLootModule instance)
        {
            MemoryStream memoryStream;
            memoryStream = ProtocolParser.Stack.Pop();
            // Stage is always written, even when 0, so a default object with no ids serializes to
            // 08 00.
            stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.Stage);
            // A null list and an empty list both write no field-2 entries, and both read back as
            // an empty list.
            if (instance.InventoryWodId != null)
            {
                foreach (int current in instance.InventoryWodId)
                {
                    stream.WriteByte(16);
                    ProtocolParser.WriteUInt64(stream, (ulong)current);
                }
            }
            ProtocolParser.Stack.Push(memoryStream);
        }

        public static byte[] SerializeToBytes(InventoryLootModule instance)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                InventoryLootModule.Serialize(memoryStream, instance);
                return memoryStream.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, InventoryLootModule instance)
        {
            byte[] array;
            // The body is built as an array first so its length can be written ahead of it, as
            // DeserializeLengthDelimited expects.
            array = InventoryLootModule.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)array.Length);
            stream.Write(array, 0, array.Length);
        }
    }
}
