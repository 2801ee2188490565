/*
 * Converts a manufacture time-skip request between objects and Protocol Buffers wire bytes: a task
 * id (field 1, varint), a repeated list of Quantity entries (field 2, length-delimited) and two
 * flags (fields 3 and 4, varint bools). Reading uses three loop shapes, which stop at end of
 * stream, at a varint length prefix or at a length the caller gives, and unknown fields are
 * skipped. Serialize always writes the id and both flags, even at their default values. The list
 * contributes one entry per element through a scratch MemoryStream borrowed from
 * ProtocolParser.Stack.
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
    /// Public-field message. After any deserialize call ConsumablesToUse is non-null, and fields
    /// absent from the wire keep whatever the instance held before.
    /// </summary>
    [Serializable]
    public class ManufactureEquipmentTimeSkipRequest : IProtoBuf
    {
        /// <summary>
        /// Field 1, tag byte 8, which is (1 &lt;&lt; 3) | 0, a varint. It is carried as an unsigned
        /// varint and cast back, so the long's bit pattern is kept, including for negative values.
        /// </summary>
        public long TaskId;

        /// <summary>
        /// Field 2, repeated, tag byte 18. Reading appends, so a reused instance keeps its earlier
        /// entries.
        /// </summary>
        public List<Quantity> ConsumablesToUse;

        /// <summary>
        /// Field 3, tag byte 24, written even when false.
        /// </summary>
        public bool UseHardCurrency;

        /// <summary>
        /// Field 4, tag byte 32, written even when false.
        /// </summary>
        public bool PurchaseAndUse;

        /// <summary>
        /// Reads the buffer into this instance and returns this. Scalars that appear are
        /// overwritten, and the list is appended to.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
        {
            return ManufactureEquipmentTimeSkipRequest.Deserialize(buffer, this);
        }

        /// <summary>
        /// Reads a new instance up to end of stream, so nothing may follow the message in the
        /// stream.
        /// </summary>
        public static ManufactureEquipmentTimeSkipRequest Deserialize(Stream stream)
        {
            ManufactureEquipmentTimeSkipRequest instance = new ManufactureEquipmentTimeSkipRequest();
            ManufactureEquipmentTimeSkipRequest.Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Reads a new instance preceded by its varint byte count, and leaves the stream positioned
        /// after it.
        /// </summary>
        public static ManufactureEquipmentTimeSkipRequest DeserializeLengthDelimited(Stream stream)
        {
            ManufactureEquipmentTimeSkipRequest instance = new ManufactureEquipmentTimeSkipRequest();
            ManufactureEquipmentTimeSkipRequest.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static ManufactureEquipmentTimeSkipRequest DeserializeLength(Stream stream, int length)
        {
            ManufactureEquipmentTimeSkipRequest instance = new ManufactureEquipmentTimeSkipRequest();
            ManufactureEquipmentTimeSkipRequest.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static ManufactureEquipmentTimeSkipRequest Deserialize(byte[] buffer)
        {
            ManufactureEquipmentTimeSkipRequest instance = new ManufactureEquipmentTimeSkipRequest();
            using (MemoryStream memoryStream = new MemoryStream(buffer))
            {
                ManufactureEquipmentTimeSkipRequest.Deserialize(memoryStream, instance);
            }

            return instance;
        }

        public static ManufactureEquipmentTimeSkipRequest Deserialize(byte[] buffer, ManufactureEquipmentTimeSkipRequest instance)
        {
            using (MemoryStream memoryStream = new MemoryStream(buffer))
            {
                ManufactureEquipmentTimeSkipRequest.Deserialize(memoryStream, instance);
            }

            return instance;
        }

        /// <summary>
        /// Unbounded reader: it reads one tag byte per pass and stops only when the stream ends
        /// between fields. A later duplicate of a scalar field overwrites the earlier value.
        /// </summary>
        public static ManufactureEquipmentTimeSkipRequest Deserialize(Stream stream, ManufactureEquipmentTimeSkipRequest instance)
        {
            if (instance.ConsumablesToUse == null)
            {
                instance.ConsumablesToUse = new List<Quantity>();
            }

            while (true)
            {
                int num = stream.ReadByte();
                if (num == -1)
                {
                    break;
                }

                switch (num)
                {
                    // 8 is field 1 with wire type 0. The value is read as a 64-bit varint and
                    // reinterpreted as signed, so -1 written as ulong reads back as -1.
                    case 8:
                    {
                        instance.TaskId = (long)((ulong)ProtocolParser.ReadUInt64(stream));
                        continue;
                    }
                    case 18:
                    {
                        instance.ConsumablesToUse.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    }
                    // 24 and 32 are fields 3 and 4 as varints, decoded by ReadBool.
                    case 24:
                    {
                        instance.UseHardCurrency = ProtocolParser.ReadBool(stream);
                        continue;
                    }
                    case 32:
                    {
                        instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
                        continue;
                    }
                    // Other bytes begin a longer or unknown key, which ReadKey completes. Field 0
                    // is rejected as a sign that the reader lost its place, and anything else is
                    // skipped by wire type and discarded.
                    default:
                    {
                        Key key = ProtocolParser.ReadKey((byte)num, stream);
                        uint field = key.Field;
                        if (field == 0U)
                        {
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        }

                        ProtocolParser.SkipKey(stream, key);
                        break;
                    }
                }
            }

            return instance;
        }

        /// <summary>
        /// Bounded reader: the varint prefix plus the position after it gives the end offset, and
        /// the loop must land exactly there. For example, a prefix of 12 that leaves Position at 3
        /// gives 15. Overshooting, or hitting end of stream first, throws, and the stream must
        /// report Position.
        /// </summary>
        public static ManufactureEquipmentTimeSkipRequest DeserializeLengthDelimited(Stream stream, ManufactureEquipmentTimeSkipRequest instance)
        {
            if (instance.ConsumablesToUse == null)
            {
                instance.ConsumablesToUse = new List<Quantity>();
            }

            long num = (long)((ulong)ProtocolParser.ReadUInt32(stream));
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
                if (num2 == -1)
                {
                    throw new EndOfStreamException();
                }

                switch (num2)
                {
                    case 8:
                    {
                        instance.TaskId = (long)((ulong)ProtocolParser.ReadUInt64(stream));
                        continue;
                    }
                    case 18:
                    {
                        instance.ConsumablesToUse.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    }
                    case 24:
                    {
                        instance.UseHardCurrency = ProtocolParser.ReadBool(stream);
                        continue;
                    }
                    case 32:
                    {
                        instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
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
        /// Same bounded loop, with the end set to the current position plus length, so a length of
        /// 0 reads nothing.
        /// </summary>
        public static ManufactureEquipmentTimeSkipRequest DeserializeLength(Stream stream, int length, ManufactureEquipmentTimeSkipRequest instance)
        {
            if (instance.ConsumablesToUse == null)
            {
                instance.ConsumablesToUse = new List<Quantity>();
            }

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
                    case 8:
                    {
                        instance.TaskId = (long)((ulong)ProtocolParser.ReadUInt64(stream));
                        continue;
                    }
                    case 18:
                    {
                        instance.ConsumablesToUse.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    }
                    case 24:
                    {
                        instance.UseHardCurrency = ProtocolParser.ReadBool(stream);
                        continue;
                    }
                    case 32:
                    {
                        instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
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
            return ManufactureEquipmentTimeSkipRequest.SerializeToBytes(this);
        }

        /// <summary>
        /// Writes field 1, then each list entry, then fields 3 and 4, in field order. List entries
        /// go through the scratch stream so each Quantity's length is known before its bytes are
        /// copied out, and the stream is pushed back at the end.
        /// </summary>
        public static void Serialize(Stream stream, ManufactureEquipmentTimeSkipRequest instance)
        {
            MemoryStream memoryStream = ProtocolParser.Stack.Pop();
            // Tag 8 and the id are written unconditionally, so a zero id still takes two bytes on
            // the wire.
            stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.TaskId);
            if (instance.ConsumablesToUse != null)
            {
                foreach (Quantity quantity in instance.ConsumablesToUse)
                {
                    stream.WriteByte(18);
                    // Cleared before each element so the measured length covers only that
                    // Quantity.
                    memoryStream.SetLength(0L);
                    global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(memoryStream, quantity);
                    uint value = (uint)memoryStream.Length;
                    ProtocolParser.WriteUInt32(stream, value);
                    memoryStream.WriteTo(stream);
                }
            }

            // Both flags are always written, so a false value is sent explicitly rather than
            // omitted.
            stream.WriteByte(24);
            ProtocolParser.WriteBool(stream, instance.UseHardCurrency);
            stream.WriteByte(32);
            ProtocolParser.WriteBool(stream, instance.PurchaseAndUse);
            ProtocolParser.Stack.Push(memoryStream);
        }

        /// <summary>
        /// Serializes into a private MemoryStream and returns its bytes without a length prefix.
        /// </summary>
        public static byte[] SerializeToBytes(ManufactureEquipmentTimeSkipRequest instance)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                ManufactureEquipmentTimeSkipRequest.Serialize(memoryStream, instance);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Builds the full array first so the varint length prefix can come before it, which is the
        /// layout DeserializeLengthDelimited expects.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, ManufactureEquipmentTimeSkipRequest instance)
        {
            byte[] array = ManufactureEquipmentTimeSkipRequest.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)array.Length);
            stream.Write(array, 0, array.Length);
        }
    }
}
