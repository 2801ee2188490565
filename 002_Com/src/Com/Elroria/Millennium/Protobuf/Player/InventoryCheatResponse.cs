/*
 * Carries an optional error message and three repeated lists of nested messages in protocol buffer
 * fields 1 to 4, all length-delimited. Two of the lists hold the same quantity type and one holds
 * equipment. When reading, each tag goes to the nested type's DeserializeLengthDelimited, which
 * reads its own length prefix, so this class never measures nested bodies. When writing, each
 * nested message is first serialized into one pooled MemoryStream so its length can be written
 * before its bytes. The three reading entry points share this dispatch and differ only in where
 * they stop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Player
{
    [Serializable]
    public class InventoryCheatResponse : IProtoBuf
    {
        /// <summary>
        /// Field 1, null unless tag 10 appears; if it appears again, its contents are merged into
        /// the existing object instead of replacing it.
        /// </summary>
        public ErrorMessage Error;

        /// <summary>
        /// Field 2, one length-delimited Quantity per element, in list order.
        /// </summary>
        public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> ConsumableList;

        /// <summary>
        /// Field 3: same element type and encoding as ConsumableList but its own field number, so
        /// the two lists stay apart on the wire.
        /// </summary>
        public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> MaterialList;

        /// <summary>
        /// Field 4, one length-delimited Equipment message per element.
        /// </summary>
        public List<Com.Elroria.Millennium.Protobuf.Equipment.Equipment> EquipmentList;

        /// <summary>
        /// Reads into this object: entries in the buffer are added to the current lists, and an
        /// Error in the buffer is merged into the current one.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
        {
            return InventoryCheatResponse.Deserialize(buffer, this);
        }

        public static InventoryCheatResponse Deserialize(Stream stream)
        {
            InventoryCheatResponse instance = new InventoryCheatResponse();
            InventoryCheatResponse.Deserialize(stream, instance);
            return instance;
        }

        public static InventoryCheatResponse DeserializeLengthDelimited(Stream stream)
        {
            InventoryCheatResponse instance = new InventoryCheatResponse();
            InventoryCheatResponse.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static InventoryCheatResponse DeserializeLength(Stream stream, int length)
        {
            InventoryCheatResponse instance = new InventoryCheatResponse();
            InventoryCheatResponse.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static InventoryCheatResponse Deserialize(byte[] buffer)
        {
            InventoryCheatResponse instance = new InventoryCheatResponse();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                InventoryCheatResponse.Deserialize(stream, instance);
            }
            return instance;
        }

        public static InventoryCheatResponse Deserialize(byte[] buffer, InventoryCheatResponse instance)
        {
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                InventoryCheatResponse.Deserialize(stream, instance);
            }
            return instance;
        }

        public static InventoryCheatResponse Deserialize(Stream stream, InventoryCheatResponse instance)
        {
            // All three lists are created first so the Add calls need no null checks, and so a
            // response with no entries still has empty lists.
            if (instance.ConsumableList == null)
            {
                instance.ConsumableList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            }
            if (instance.MaterialList == null)
            {
                instance.MaterialList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            }
            if (instance.EquipmentList == null)
            {
                instance.EquipmentList = new List<Com.Elroria.Millennium.Protobuf.Equipment.Equipment>();
            }
            while (true)
            {
                int num = stream.ReadByte();
                if (num != -1)
                {
                    switch (num)
                    {
                        // Tag 10 is field 1 with wire type 2, (1 << 3) | 2. Passing the existing
                        // Error lets a repeated field 1 merge into it.
                        case 10:
                            if (instance.Error == null)
                            {
                                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                            }
                            else
                            {
                                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                            }
                            continue;
                        // Tags 18, 26 and 34 are fields 2, 3 and 4 with wire type 2. Each nested
                        // read takes its own varint length and body and leaves the stream on the
                        // next tag.
                        case 18:
                            instance.ConsumableList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                            continue;
                        case 26:
                            instance.MaterialList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                            continue;
                        case 34:
                            instance.EquipmentList.Add(Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream));
                            continue;
                    }
                    // Unknown fields are skipped by wire type; field 0 leaves the loop only to
                    // reach the exception after it.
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

        public static InventoryCheatResponse DeserializeLengthDelimited(Stream stream, InventoryCheatResponse instance)
        {
            if (instance.ConsumableList == null)
            {
                instance.ConsumableList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            }
            if (instance.MaterialList == null)
            {
                instance.MaterialList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            }
            if (instance.EquipmentList == null)
            {
                instance.EquipmentList = new List<Com.Elroria.Millennium.Protobuf.Equipment.Equipment>();
            }
            // The outer byte count bounds the whole response, and every nested read must finish
            // inside it. Example: a count of 20 read at position 5 gives an end of 25, and only
            // landing exactly on 25 ends normally.
            long num = (long)ProtocolParser.ReadUInt32(stream);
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
                int num2 = stream.ReadByte();
                // End of stream before the declared end means the response was cut short.
                if (num2 == -1)
                {
                    throw new EndOfStreamException();
                }
                switch (num2)
                {
                    case 10:
                        if (instance.Error == null)
                        {
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        }
                        else
                        {
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        }
                        continue;
                    case 18:
                        instance.ConsumableList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 26:
                        instance.MaterialList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.EquipmentList.Add(Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream));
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

        public static InventoryCheatResponse DeserializeLength(Stream stream, int length, InventoryCheatResponse instance)
        {
            if (instance.ConsumableList == null)
            {
                instance.ConsumableList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            }
            if (instance.MaterialList == null)
            {
                instance.MaterialList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            }
            if (instance.EquipmentList == null)
            {
                instance.EquipmentList = new List<Com.Elroria.Millennium.Protobuf.Equipment.Equipment>();
            }
            // Same loop with the bound given by the caller; a length of 0 returns at once with
            // empty lists and Error unchanged.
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
                switch (num2)
                {
                    case 10:
                        if (instance.Error == null)
                        {
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        }
                        else
                        {
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        }
                        continue;
                    case 18:
                        instance.ConsumableList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 26:
                        instance.MaterialList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.EquipmentList.Add(Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream));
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
            return InventoryCheatResponse.SerializeToBytes(this);
        }

        public static void Serialize(Stream stream, InventoryCheatResponse instance)
        {
            // One pooled buffer serves each nested message in turn and is pushed back at the end;
            // keep the Pop and Push paired.
            MemoryStream memoryStream = ProtocolParser.Stack.Pop();
            if (instance.Error != null)
            {
                // The tag comes first, then the varint length of the nested body, then the body;
                // the body is buffered because its length must be known first. Example: an Error
                // of 4 bytes gives 0A 04 followed by those 4 bytes.
                stream.WriteByte(10);
                // Clearing the buffer before each nested message keeps the previous message's
                // bytes out of this length and copy.
                memoryStream.SetLength(0L);
                ErrorMessage.Serialize(memoryStream, instance.Error);
                uint value = (uint)memoryStream.Length;
                ProtocolParser.WriteUInt32(stream, value);
                // WriteTo copies the whole buffer contents whatever its position, so no rewind is
                // needed after writing into it.
                memoryStream.WriteTo(stream);
            }
            // A null list is skipped and an empty list writes nothing, so both read back as an
            // empty list.
            if (instance.ConsumableList != null)
            {
                foreach (Com.Elroria.Millennium.Protobuf.Commons.Quantity current in instance.ConsumableList)
                {
                    stream.WriteByte(18);
                    memoryStream.SetLength(0L);
                    Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(memoryStream, current);
                    uint value2 = (uint)memoryStream.Length;
                    ProtocolParser.WriteUInt32(stream, value2);
                    memoryStream.WriteTo(stream);
                }
            }
            if (instance.MaterialList != null)
            {
                foreach (Com.Elroria.Millennium.Protobuf.Commons.Quantity current2 in instance.MaterialList)
                {
                    stream.WriteByte(26);
                    memoryStream.SetLength(0L);
                    Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(memoryStream, current2);
                    uint value3 = (uint)memoryStream.Length;
                    ProtocolParser.WriteUInt32(stream, value3);
                    memoryStream.WriteTo(stream);
                }
            }
            // Fields go out in number order 1 to 4, and each list keeps its order, which is also
            // the order entries are added on read.
            if (instance.EquipmentList != null)
            {
                foreach (Com.Elroria.Millennium.Protobuf.Equipment.Equipment current3 in instance.EquipmentList)
                {
                    stream.WriteByte(34);
                    memoryStream.SetLength(0L);
                    Com.Elroria.Millennium.Protobuf.Equipment.Equipment.Serialize(memoryStream, current3);
                    uint value4 = (uint)memoryStream.Length;
                    ProtocolParser.WriteUInt32(stream, value4);
                    memoryStream.WriteTo(stream);
                }
            }
            ProtocolParser.Stack.Push(memoryStream);
        }

        public static byte[] SerializeToBytes(InventoryCheatResponse instance)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                InventoryCheatResponse.Serialize(memoryStream, instance);
                return memoryStream.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, InventoryCheatResponse instance)
        {
            // The whole response is built as an array first so its total length can be written
            // ahead of it, matching DeserializeLengthDelimited.
            byte[] array = InventoryCheatResponse.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)array.Length);
            stream.Write(array, 0, array.Length);
        }
    }
}
