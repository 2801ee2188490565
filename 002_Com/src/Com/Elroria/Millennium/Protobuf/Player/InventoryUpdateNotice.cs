/*
 * Defines a message with no fields: it serializes to zero bytes, and reading it only checks and
 * skips whatever fields arrive. The three reading entry points differ only in how far they read:
 * to end of stream, to a varint length prefix, or to a byte count the caller gives. None of them
 * changes the instance. Any field a sender includes is thrown away after its key is checked.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Player
{
    [Serializable]
    public class InventoryUpdateNotice : IProtoBuf
    {
        /// <summary>
        /// Returns this same object; with no fields, the buffer is read only to check and skip its
        /// keys.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
        {
            return InventoryUpdateNotice.Deserialize(buffer, this);
        }

        public static InventoryUpdateNotice Deserialize(Stream stream)
        {
            InventoryUpdateNotice instance = new InventoryUpdateNotice();
            InventoryUpdateNotice.Deserialize(stream, instance);
            return instance;
        }

        public static InventoryUpdateNotice DeserializeLengthDelimited(Stream stream)
        {
            InventoryUpdateNotice instance = new InventoryUpdateNotice();
            InventoryUpdateNotice.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static InventoryUpdateNotice DeserializeLength(Stream stream, int length)
        {
            InventoryUpdateNotice instance = new InventoryUpdateNotice();
            InventoryUpdateNotice.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static InventoryUpdateNotice Deserialize(byte[] buffer)
        {
            InventoryUpdateNotice instance = new InventoryUpdateNotice();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                InventoryUpdateNotice.Deserialize(stream, instance);
            }
            return instance;
        }

        public static InventoryUpdateNotice Deserialize(byte[] buffer, InventoryUpdateNotice instance)
        {
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                InventoryUpdateNotice.Deserialize(stream, instance);
            }
            return instance;
        }

        /// <summary>
        /// Each key goes through ReadKey and SkipKey because no field number is known here; end of
        /// stream is the normal exit.
        /// </summary>
        public static InventoryUpdateNotice Deserialize(Stream stream, InventoryUpdateNotice instance)
        {
            while (true)
            {
                int num = stream.ReadByte();
                if (num == -1)
                {
                    break;
                }
                Key key = ProtocolParser.ReadKey((byte)num, stream);
                uint field = key.Field;
                // Field number 0 cannot appear in a valid key, so it is reported at once instead
                // of being skipped.
                if (field == 0u)
                {
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }
                ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static InventoryUpdateNotice DeserializeLengthDelimited(Stream stream, InventoryUpdateNotice instance)
        {
            // Even with no fields, the prefix must be read so the stream ends just past this
            // message; for a notice written by SerializeLengthDelimited the prefix is 0 and the
            // loop exits at once.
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
                if (num2 == -1)
                {
                    // End of stream before the declared end means the data was cut short.
                    throw new EndOfStreamException();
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

        public static InventoryUpdateNotice DeserializeLength(Stream stream, int length, InventoryUpdateNotice instance)
        {
            // A length of 0, as written for this type, returns without reading anything.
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
            return InventoryUpdateNotice.SerializeToBytes(this);
        }

        public static void Serialize(Stream stream, InventoryUpdateNotice instance)
        {
            // The pooled buffer is taken and pushed straight back, so the shared
            // ProtocolParser.Stack is left as it was and no bytes reach the stream.
            MemoryStream memoryStream = ProtocolParser.Stack.Pop();
            ProtocolParser.Stack.Push(memoryStream);
        }

        /// <summary>
        /// Returns an empty array, because Serialize writes nothing.
        /// </summary>
        public static byte[] SerializeToBytes(InventoryUpdateNotice instance)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                InventoryUpdateNotice.Serialize(memoryStream, instance);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// The output is the single byte 00, the varint of the zero length, with no body after it.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, InventoryUpdateNotice instance)
        {
            byte[] array = InventoryUpdateNotice.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)array.Length);
            stream.Write(array, 0, array.Length);
        }
    }
}
