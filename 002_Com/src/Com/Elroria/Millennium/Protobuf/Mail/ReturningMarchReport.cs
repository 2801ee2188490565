/*
 * Reads and writes a mail report message in the protocol buffers wire format, with four fields: a
 * required string Id, a repeated list of looted Stat entries, a ScenarioType enum and an optional
 * nested ScoutingReport. Every Deserialize variant builds or takes an instance and runs the same
 * tag switch, differing only in where reading stops: end of stream, a varint length prefix, or a
 * caller-given length. Serialize writes the fields in field-number order, borrowing a scratch
 * buffer from ProtocolParser.Stack so each nested message can be measured before its length prefix
 * is written.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using System.Text;
using Com.Elroria.Millennium.Protobuf.Mail;
namespace Com.Elroria.Millennium.Protobuf.Mail
{
    [global::System.Serializable]
    public class ReturningMarchReport : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, written with key byte 10 ((1 &lt;&lt; 3) | 2, a length-delimited string);
        /// Serialize throws if it is null.
        /// </summary>
        public string Id;
        /// <summary>
        /// Field 2, repeated; each entry is its own length-delimited Stat under key byte 18.
        /// Deserializing appends to this list without clearing it, so reusing an instance keeps
        /// older entries.
        /// </summary>
        public List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat> LootedResources;
        /// <summary>
        /// Field 3, a varint under key byte 24 ((3 &lt;&lt; 3) | 0). Every deserialize path resets
        /// it to PLAYER_BASE_ATTACK before reading, so that value stands when the field is absent.
        /// </summary>
        public ScenarioType ScenarioType;
        /// <summary>
        /// Field 4, an embedded message under key byte 34 ((4 &lt;&lt; 3) | 2); null when the field
        /// never appears.
        /// </summary>
        public ScoutingReport ScoutingReport;
        public ReturningMarchReport()
        {
        }

        /// <summary>
        /// Fills this existing instance from the buffer rather than creating a new one, so prior
        /// list entries and the scouting report are merged into.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
        {
            return ReturningMarchReport.Deserialize(buffer, this);
        }
        /// <summary>
        /// Reads until the stream ends, so the stream must hold exactly one message and nothing
        /// after it.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport Deserialize(Stream stream)
        {
            var instance = new Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport();
            Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport.Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint byte count before the message body.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport DeserializeLengthDelimited(Stream stream)
        {
            var instance = new Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport();
            Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        /// <summary>
        /// Reads exactly length bytes from the current position, with no prefix.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport DeserializeLength(Stream stream, int length)
        {
            var instance = new Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport();
            Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport.DeserializeLength(stream, length, instance);
            return instance;
        }
        public static Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport Deserialize(byte[] buffer)
        {
            var instance = new Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport();
            using (var ms = new MemoryStream(buffer))
                Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport.Deserialize(ms, instance);
            return instance;
        }

        public static Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport instance)
        {
            using (var ms = new MemoryStream(buffer))
                Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport.Deserialize(ms, instance);
            return instance;
        }
        /// <summary>
        /// Core reader for an unframed message: loops until ReadByte returns -1, treating end of
        /// stream as the normal end of the message.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport Deserialize(Stream stream, Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport instance)
        {
            // Creates the list only when missing, so an instance passed in keeps and extends its
            // existing entries.
            if(instance.LootedResources == null)
                instance.LootedResources = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            instance.ScenarioType = Com.Elroria.Millennium.Protobuf.Mail.ScenarioType.PLAYER_BASE_ATTACK;
            while (true)
            {
                // The key is read as one byte; keys for fields 1 to 15 fit in one varint byte, so
                // the four known fields are matched directly by the switch.
                int num = stream.ReadByte();
                if (num == -1)
                    break;
                switch (num)
                {
                    case 10:
                        instance.Id = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 18:
                        instance.LootedResources.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    case 24:
                        // The cast does not check the number against the enum's members, so an
                        // unlisted value is kept as a raw number.
                        instance.ScenarioType = (Com.Elroria.Millennium.Protobuf.Mail.ScenarioType)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 34:
                        // A repeated occurrence of field 4 merges into the existing report instead
                        // of replacing it, matching protobuf merge rules for embedded messages.
                        if (instance.ScoutingReport == null)
                            instance.ScoutingReport = Com.Elroria.Millennium.Protobuf.Mail.ScoutingReport.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Mail.ScoutingReport.DeserializeLengthDelimited(stream, instance.ScoutingReport);
                        continue;
                    default:
                        // Any other byte is the start of a key for an unknown field or wire type;
                        // ReadKey finishes decoding it, possibly reading more bytes for a
                        // multi-byte key.
                        Key key = ProtocolParser.ReadKey((byte)num, stream);
                        uint field = key.Field;
                        if (field == 0U)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        // Unknown fields are skipped according to their wire type, so a message
                        // from a newer schema still parses.
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }

        public static Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport DeserializeLengthDelimited(Stream stream, Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport instance)
        {
            if(instance.LootedResources == null)
                instance.LootedResources = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            instance.ScenarioType = Com.Elroria.Millennium.Protobuf.Mail.ScenarioType.PLAYER_BASE_ATTACK;
            // The prefix gives the body size; adding the current position turns it into an
            // absolute end offset, so the stream must support Position.
            long length = (long)ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length)
            {
                var key = stream.ReadByte();
                // Here the end of stream is an error, because the prefix promised more bytes than
                // the stream held.
                if(key == -1)
                    throw new System.IO.EndOfStreamException();
                    switch (key)
                {
                    case 10:
                        instance.Id = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 18:
                        instance.LootedResources.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    case 24:
                        instance.ScenarioType = (Com.Elroria.Millennium.Protobuf.Mail.ScenarioType)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 34:
                        if (instance.ScoutingReport == null)
                            instance.ScoutingReport = Com.Elroria.Millennium.Protobuf.Mail.ScoutingReport.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Mail.ScoutingReport.DeserializeLengthDelimited(stream, instance.ScoutingReport);
                        continue;
                    default:
                        Key key1 = ProtocolParser.ReadKey((byte) key, stream);
                        uint field = key1.Field;
                        if (field == 0U)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key1);
                        continue;
                }
                }

            // A field that ran over the prefixed end leaves Position beyond length; for example
            // with a prefix of 5 read at position 1, the limit is 6 and a position of 7 throws
            // here.
            if(stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }
        public static Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport DeserializeLength(Stream stream, int length, Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport instance)
        {
            if(instance.LootedResources == null)
                instance.LootedResources = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            instance.ScenarioType = Com.Elroria.Millennium.Protobuf.Mail.ScenarioType.PLAYER_BASE_ATTACK;
            // Same as the length-delimited reader but the limit comes from the caller, for example
            // position 20 and length 8 gives a limit of 28.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                var key = stream.ReadByte();
                if(key == -1)
                    throw new System.IO.EndOfStreamException();
                    switch (key)
                {
                    case 10:
                        instance.Id = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 18:
                        instance.LootedResources.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    case 24:
                        instance.ScenarioType = (Com.Elroria.Millennium.Protobuf.Mail.ScenarioType)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 34:
                        if (instance.ScoutingReport == null)
                            instance.ScoutingReport = Com.Elroria.Millennium.Protobuf.Mail.ScoutingReport.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Mail.ScoutingReport.DeserializeLengthDelimited(stream, instance.ScoutingReport);
                        continue;
                    default:
                        Key key1 = ProtocolParser.ReadKey((byte) key, stream);
                        uint field = key1.Field;
                        if (field == 0U)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key1);
                        continue;
                }
                }

            // Catches a last field whose bytes extended past the given length.
            if(stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }
        public byte[] ToBytes() => SerializeToBytes(this);

        /// <summary>
        /// Writes fields in order 1 to 4 with no outer length prefix; SerializeLengthDelimited adds
        /// one.
        /// </summary>
        public static void Serialize(Stream stream, Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport instance)
        {
            // Borrows a shared scratch stream; nested messages are serialized into it first
            // because their length must be written before their bytes.
            var stream1 = ProtocolParser.Stack.Pop();
            if(instance.Id == null)
                throw new ProtocolBufferException("Id is required by the proto specification.");
            stream.WriteByte(10);
            ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Id));
            if(instance.LootedResources != null)
            {
                foreach(var looted in instance.LootedResources)
                {
                    stream.WriteByte(18);
                    // Truncating the scratch stream before each use keeps bytes from the previous
                    // entry out of this one.
                    stream1.SetLength(0L);
                    global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(stream1, looted);
                    // The measured length becomes the varint prefix, then the buffered bytes are
                    // copied after it.
                    uint num1 = (uint) stream1.Length;
                    ProtocolParser.WriteUInt32(stream, num1);
                    stream1.WriteTo(stream);
                }
            }
            {
                // ScenarioType is always written, even when it holds the default value.
                stream.WriteByte(24);
                ProtocolParser.WriteUInt64(stream, (ulong)instance.ScenarioType);
                if(instance.ScoutingReport != null)
                {
                    stream.WriteByte(34);
                    stream1.SetLength(0L);
                    Com.Elroria.Millennium.Protobuf.Mail.ScoutingReport.Serialize(stream1, instance.ScoutingReport);
                    uint num2 = (uint) stream1.Length;
                    ProtocolParser.WriteUInt32(stream, num2);
                    stream1.WriteTo(stream);
                }
            }
            // Returns the scratch stream to the shared stack so later Serialize calls can reuse
            // it.
            ProtocolParser.Stack.Push(stream1);
        }

        /// <summary>
        /// Serializes into a fresh in-memory stream and returns a copy of its contents.
        /// </summary>
        public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport instance)
        {
            using (var ms = new MemoryStream())
            {
                Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        public static void SerializeLengthDelimited(Stream stream, Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport instance)
        {
            // The whole message is serialized first so its byte count is known; the count goes out
            // as a varint before the bytes, the framing DeserializeLengthDelimited expects.
            byte[] buffer = Com.Elroria.Millennium.Protobuf.Mail.ReturningMarchReport.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        
    }
}
