/*
 * Converts a manufacture-equipment response between objects and Protocol Buffers wire bytes. Three
 * nested messages (Error, Equipment, Task) and two repeated lists (StatList, MaterialList) map to
 * fields 1 to 5, and each is sent length-delimited. Every deserialize overload creates or takes an
 * instance and passes it to one of three loops that differ only in where they stop: at end of
 * stream, at a length read from a varint prefix, or at a length the caller gives. Serialization
 * writes the fields in order 1 to 5 through a scratch MemoryStream borrowed from
 * ProtocolParser.Stack and returned when done. The byte-array and length-delimited forms both wrap
 * that one Serialize.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Com.Elroria.Millennium.Protobuf.Commons;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Equipment
{
    /// <summary>
    /// Plain message holder with public fields. A null nested field is absent on the wire, and
    /// after any deserialize call both lists are non-null.
    /// </summary>
    [Serializable]
    public class ManufactureEquipmentResponse : IProtoBuf
    {
        /// <summary>
        /// Field 1, tag byte 10. It stays null when the message carries no error, and is then not
        /// written at all.
        /// </summary>
        public ErrorMessage Error;

        /// <summary>
        /// Field 2, tag byte 18. A second occurrence on the wire is merged into the object already
        /// held here rather than replacing it.
        /// </summary>
        public Equipment Equipment;

        public ManufacturingTask Task;

        /// <summary>
        /// Field 4, repeated: each Stat is its own tagged, length-prefixed entry. Reading appends,
        /// so deserializing into an instance that already holds stats keeps the old ones.
        /// </summary>
        public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;

        /// <summary>
        /// Field 5, repeated with tag byte 42, appended in arrival order the same way as StatList.
        /// </summary>
        public List<Quantity> MaterialList;

        /// <summary>
        /// Reads the whole buffer into this same instance and returns this. Values already set are
        /// merged or appended to, not cleared.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
        {
            return ManufactureEquipmentResponse.Deserialize(buffer, this);
        }

        /// <summary>
        /// Reads a fresh instance until the stream reports end of input, so the stream must hold
        /// exactly one message and nothing after it.
        /// </summary>
        public static ManufactureEquipmentResponse Deserialize(Stream stream)
        {
            ManufactureEquipmentResponse instance = new ManufactureEquipmentResponse();
            ManufactureEquipmentResponse.Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Reads a fresh instance whose byte count comes first as a varint, and leaves the stream
        /// just past the message so further data can follow.
        /// </summary>
        public static ManufactureEquipmentResponse DeserializeLengthDelimited(Stream stream)
        {
            ManufactureEquipmentResponse instance = new ManufactureEquipmentResponse();
            ManufactureEquipmentResponse.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static ManufactureEquipmentResponse DeserializeLength(Stream stream, int length)
        {
            ManufactureEquipmentResponse instance = new ManufactureEquipmentResponse();
            ManufactureEquipmentResponse.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static ManufactureEquipmentResponse Deserialize(byte[] buffer)
        {
            ManufactureEquipmentResponse instance = new ManufactureEquipmentResponse();
            using (MemoryStream memoryStream = new MemoryStream(buffer))
            {
                ManufactureEquipmentResponse.Deserialize(memoryStream, instance);
            }

            return instance;
        }

        public static ManufactureEquipmentResponse Deserialize(byte[] buffer, ManufactureEquipmentResponse instance)
        {
            using (MemoryStream memoryStream = new MemoryStream(buffer))
            {
                ManufactureEquipmentResponse.Deserialize(memoryStream, instance);
            }

            return instance;
        }

        /// <summary>
        /// Core unbounded reader: each pass reads one tag byte and dispatches on it. A clean end of
        /// stream between fields ends the message, which is why this form cannot be followed by
        /// other data.
        /// </summary>
        public static ManufactureEquipmentResponse Deserialize(Stream stream, ManufactureEquipmentResponse instance)
        {
            // Lists are created before any field is read so the repeated cases can add to them
            // without a null check. Existing lists are kept and appended to.
            if (instance.StatList == null)
            {
                instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            }

            if (instance.MaterialList == null)
            {
                instance.MaterialList = new List<Quantity>();
            }

            while (true)
            {
                // Every known tag here fits in one byte, because field numbers up to 15 encode as
                // (field << 3) | wireType in a single varint byte.
                int num = stream.ReadByte();
                if (num == -1)
                {
                    break;
                }

                switch (num)
                {
                    // 10 is (1 << 3) | 2: field 1 with wire type 2, a length-prefixed nested
                    // message.
                    case 10:
                    {
                        // An existing ErrorMessage is filled in place, so a repeated occurrence
                        // overwrites only the subfields it carries.
                        if (instance.Error == null)
                        {
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        }
                        else
                        {
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        }

                        continue;
                    }
                    case 18:
                    {
                        if (instance.Equipment == null)
                        {
                            instance.Equipment = global::Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream);
                        }
                        else
                        {
                            global::Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream, instance.Equipment);
                        }

                        continue;
                    }
                    case 26:
                    {
                        if (instance.Task == null)
                        {
                            instance.Task = ManufacturingTask.DeserializeLengthDelimited(stream);
                        }
                        else
                        {
                            ManufacturingTask.DeserializeLengthDelimited(stream, instance.Task);
                        }

                        continue;
                    }
                    // 34 is (4 << 3) | 2. Each occurrence adds one element, and a list with no
                    // entries on the wire simply has no bytes with this tag.
                    case 34:
                    {
                        instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    }
                    // 42 is (5 << 3) | 2, giving one Quantity per occurrence.
                    case 42:
                    {
                        instance.MaterialList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    }
                    default:
                    {
                        // Any other byte starts a key that may span more bytes, and ReadKey
                        // finishes the varint and splits it into field number and wire type. A
                        // known field number sent with another wire type also lands here and is
                        // skipped: for example, byte 8 (field 1 as a varint).
                        Key key = ProtocolParser.ReadKey((byte)num, stream);
                        uint field = key.Field;
                        // Field 0 is not a valid protobuf field number, so seeing it means the
                        // reader has lost its place in the stream.
                        if (field == 0U)
                        {
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        }

                        // Unknown fields are consumed according to their wire type and dropped, so
                        // they are not kept for re-serialization.
                        ProtocolParser.SkipKey(stream, key);
                        break;
                    }
                }
            }

            return instance;
        }

        /// <summary>
        /// Bounded reader: the message size comes first, and the loop must stop exactly at that
        /// offset. It relies on stream.Position, so the stream must report positions.
        /// </summary>
        public static ManufactureEquipmentResponse DeserializeLengthDelimited(Stream stream, ManufactureEquipmentResponse instance)
        {
            if (instance.StatList == null)
            {
                instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            }

            if (instance.MaterialList == null)
            {
                instance.MaterialList = new List<Quantity>();
            }

            // The varint prefix is turned into an absolute end offset. For example, a prefix of 5
            // that leaves Position at 10 gives an end of 15.
            long num = (long)((ulong)ProtocolParser.ReadUInt32(stream));
            num += stream.Position;
            while (true)
            {
                // Landing exactly on the end closes the message. Passing it means a nested read
                // consumed bytes beyond this message's length, and that is reported as an error
                // instead of misreading the data that follows.
                if (stream.Position >= num)
                {
                    if (stream.Position == num)
                    {
                        break;
                    }

                    throw new ProtocolBufferException("Read past max limit");
                }

                int num2 = stream.ReadByte();
                // Running out of input before the declared end means a truncated message, unlike
                // the unbounded reader, where end of stream is the normal stop.
                if (num2 == -1)
                {
                    throw new EndOfStreamException();
                }

                switch (num2)
                {
                    case 10:
                    {
                        if (instance.Error == null)
                        {
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        }
                        else
                        {
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        }

                        continue;
                    }
                    case 18:
                    {
                        if (instance.Equipment == null)
                        {
                            instance.Equipment = global::Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream);
                        }
                        else
                        {
                            global::Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream, instance.Equipment);
                        }

                        continue;
                    }
                    case 26:
                    {
                        if (instance.Task == null)
                        {
                            instance.Task = ManufacturingTask.DeserializeLengthDelimited(stream);
                        }
                        else
                        {
                            ManufacturingTask.DeserializeLengthDelimited(stream, instance.Task);
                        }

                        continue;
                    }
                    case 34:
                    {
                        instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    }
                    case 42:
                    {
                        instance.MaterialList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    }
                    default:
                    {
                        Key key = ProtocolParser.ReadKey((byte)num2, stream);
                        uint field = key.Field;
                        if (field == 0U)
                        {
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        }

                        ProtocolParser.SkipKey(stream, key);
                        continue;
                    }
                }
            }

            return instance;
        }

        /// <summary>
        /// Bounded like the length-delimited reader, but the size comes from the caller instead of
        /// a varint prefix.
        /// </summary>
        public static ManufactureEquipmentResponse DeserializeLength(Stream stream, int length, ManufactureEquipmentResponse instance)
        {
            if (instance.StatList == null)
            {
                instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            }

            if (instance.MaterialList == null)
            {
                instance.MaterialList = new List<Quantity>();
            }

            // The end offset is the current position plus length, so a length of 0 returns at once
            // with only the lists initialized.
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
                    {
                        if (instance.Error == null)
                        {
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        }
                        else
                        {
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        }

                        continue;
                    }
                    case 18:
                    {
                        if (instance.Equipment == null)
                        {
                            instance.Equipment = global::Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream);
                        }
                        else
                        {
                            global::Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream, instance.Equipment);
                        }

                        continue;
                    }
                    case 26:
                    {
                        if (instance.Task == null)
                        {
                            instance.Task = ManufacturingTask.DeserializeLengthDelimited(stream);
                        }
                        else
                        {
                            ManufacturingTask.DeserializeLengthDelimited(stream, instance.Task);
                        }

                        continue;
                    }
                    case 34:
                    {
                        instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    }
                    case 42:
                    {
                        instance.MaterialList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    }
                    default:
                    {
                        Key key = ProtocolParser.ReadKey((byte)num2, stream);
                        uint field = key.Field;
                        if (field == 0U)
                        {
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        }

                        ProtocolParser.SkipKey(stream, key);
                        continue;
                    }
                }
            }

            return instance;
        }

        public byte[] ToBytes()
        {
            return ManufactureEquipmentResponse.SerializeToBytes(this);
        }

        /// <summary>
        /// Writes fields in ascending field number and skips null nested messages and null lists.
        /// Each nested message is first written into the scratch stream so its length is known, and
        /// then its tag, varint length and bytes go to the output.
        /// </summary>
        public static void Serialize(Stream stream, ManufactureEquipmentResponse instance)
        {
            // The scratch stream comes from ProtocolParser.Stack and is pushed back at the end so
            // later calls can reuse it.
            MemoryStream memoryStream = ProtocolParser.Stack.Pop();
            if (instance.Error != null)
            {
                stream.WriteByte(10);
                // Truncating to zero clears the previous field's bytes, so each nested message is
                // measured alone.
                memoryStream.SetLength(0L);
                ErrorMessage.Serialize(memoryStream, instance.Error);
                // The length is taken after serializing because the varint prefix must give the
                // nested message's exact size. For example, a 300-byte Equipment is prefixed by
                // the two varint bytes 0xAC 0x02.
                uint value = (uint)memoryStream.Length;
                ProtocolParser.WriteUInt32(stream, value);
                memoryStream.WriteTo(stream);
            }

            if (instance.Equipment != null)
            {
                stream.WriteByte(18);
                memoryStream.SetLength(0L);
                global::Com.Elroria.Millennium.Protobuf.Equipment.Equipment.Serialize(memoryStream, instance.Equipment);
                uint value2 = (uint)memoryStream.Length;
                ProtocolParser.WriteUInt32(stream, value2);
                memoryStream.WriteTo(stream);
            }

            if (instance.Task != null)
            {
                stream.WriteByte(26);
                memoryStream.SetLength(0L);
                ManufacturingTask.Serialize(memoryStream, instance.Task);
                uint value3 = (uint)memoryStream.Length;
                ProtocolParser.WriteUInt32(stream, value3);
                memoryStream.WriteTo(stream);
            }

            // Each list element is written as its own tag 34 entry. An empty list writes nothing
            // and reads back as an empty list.
            if (instance.StatList != null)
            {
                foreach (Com.Elroria.Millennium.Protobuf.Commons.Stat stat in instance.StatList)
                {
                    stream.WriteByte(34);
                    memoryStream.SetLength(0L);
                    global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(memoryStream, stat);
                    uint value4 = (uint)memoryStream.Length;
                    ProtocolParser.WriteUInt32(stream, value4);
                    memoryStream.WriteTo(stream);
                }
            }

            if (instance.MaterialList != null)
            {
                foreach (Quantity quantity in instance.MaterialList)
                {
                    stream.WriteByte(42);
                    memoryStream.SetLength(0L);
                    global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(memoryStream, quantity);
                    uint value5 = (uint)memoryStream.Length;
                    ProtocolParser.WriteUInt32(stream, value5);
                    memoryStream.WriteTo(stream);
                }
            }

            ProtocolParser.Stack.Push(memoryStream);
        }

        /// <summary>
        /// Serializes into a private MemoryStream and copies its contents out, with no length
        /// prefix.
        /// </summary>
        public static byte[] SerializeToBytes(ManufactureEquipmentResponse instance)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                ManufactureEquipmentResponse.Serialize(memoryStream, instance);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// The whole message is built as an array first so its size is known before the varint
        /// length prefix is written ahead of the bytes. DeserializeLengthDelimited reads this
        /// layout back.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, ManufactureEquipmentResponse instance)
        {
            byte[] array = ManufactureEquipmentResponse.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)array.Length);
            stream.Write(array, 0, array.Length);
        }
    }
}
