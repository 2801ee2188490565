/*
 * Reads and writes a protobuf message with four length-delimited fields: an ErrorMessage (field
 * 1), an Alliance (field 2), a repeated list of Player.Player (field 3) and a
 * RalliesTargetingMembers (field 4). The Deserialize overloads create or take an instance and run
 * the same switch on key bytes. They differ only in where the message ends: at end of stream,
 * after a varint length prefix, or after a length the caller gives. Serialize writes each non-null
 * field after its key. It borrows a scratch MemoryStream from ProtocolParser.Stack to learn each
 * nested message's byte length before writing it, and the byte-array and length-delimited helpers
 * wrap Serialize.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy
{
    /// <summary>
    /// Implements IProtoBuf, so callers can convert through ToObject and ToBytes. All state lives
    /// in the four public fields, which decoding fills in place rather than resetting first.
    /// </summary>
    [global::System.Serializable]
    public class KickAllianceMembersResponse : IProtoBuf
    {
        /// <summary>
        /// Field 1, key byte 10 = (1 &lt;&lt; 3) | 2, meaning field 1 with wire type 2
        /// (length-delimited). It stays null when the input lacks it, and Serialize omits it when
        /// null.
        /// </summary>
        public ErrorMessage Error;

        /// <summary>
        /// Field 2, key byte 18; decoding fills an existing object instead of replacing it.
        /// </summary>
        public Alliance Alliance;

        /// <summary>
        /// Field 3. Each element travels as its own key byte 26 plus a length-prefixed body.
        /// Decoding appends to this list and never clears it, so reusing an instance accumulates
        /// entries.
        /// </summary>
        public List<Player.Player> MembersKicked;

        /// <summary>
        /// Field 4, key byte 34 = (4 &lt;&lt; 3) | 2; handled like Error and Alliance.
        /// </summary>
        public Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers RallyCountTargetingMembers;

        /// <summary>
        /// Decodes into this object rather than a new one, so nested messages already set are
        /// filled in place and MembersKicked keeps any earlier entries.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        public static KickAllianceMembersResponse Deserialize(Stream stream)
        {
            KickAllianceMembersResponse instance = new KickAllianceMembersResponse();
            Deserialize(stream, instance);
            return instance;
        }

        public static KickAllianceMembersResponse DeserializeLengthDelimited(Stream stream)
        {
            KickAllianceMembersResponse instance = new KickAllianceMembersResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static KickAllianceMembersResponse DeserializeLength(Stream stream, int length)
        {
            KickAllianceMembersResponse instance = new KickAllianceMembersResponse();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static KickAllianceMembersResponse Deserialize(byte[] buffer)
        {
            KickAllianceMembersResponse instance = new KickAllianceMembersResponse();
            using (MemoryStream memoryStream = new MemoryStream(buffer))
                Deserialize(memoryStream, instance);
            return instance;
        }

        public static KickAllianceMembersResponse Deserialize(byte[] buffer, KickAllianceMembersResponse instance)
        {
            using (MemoryStream memoryStream = new MemoryStream(buffer))
                Deserialize((Stream)memoryStream, instance);
            return instance;
        }

        /// <summary>
        /// Reads key bytes until ReadByte returns -1, so the message is taken to fill the rest of
        /// the stream. The four single-byte cases cover fields 1 to 4 with wire type 2. For
        /// example, 26 = (3 &lt;&lt; 3) | 2 selects field 3.
        /// </summary>
        public static KickAllianceMembersResponse Deserialize(Stream stream, KickAllianceMembersResponse instance)
        {
            // Created before the loop so case 26 can Add without a null check. As a result the
            // list is non-null after decoding even when no members were present.
            if (instance.MembersKicked == null)
                instance.MembersKicked = new List<Player.Player>();
            while (true)
            {
                int num = stream.ReadByte();
                if (num != -1)
                {
                    switch (num)
                    {
                        // An Error already set is passed to the two-argument overload and filled
                        // in place; otherwise a new one is created from the length-prefixed bytes.
                        case 10:
                            if (instance.Error == null)
                                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                            else
                                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                            continue;
                        case 18:
                            if (instance.Alliance == null)
                            {
                                instance.Alliance = Alliance.DeserializeLengthDelimited(stream);
                                continue;
                            }
                            else
                            {
                                Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
                                continue;
                            }
                        // Each occurrence adds one element, so three key-26 entries in the input
                        // yield three list items in input order.
                        case 26:
                            instance.MembersKicked.Add(Player.Player.DeserializeLengthDelimited(stream));
                            continue;
                        case 34:
                            if (instance.RallyCountTargetingMembers == null)
                            {
                                instance.RallyCountTargetingMembers = Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream);
                                continue;
                            }
                            else
                            {
                                Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream, instance.RallyCountTargetingMembers);
                                continue;
                            }
                        // Any other byte is taken as the first byte of a key for an unrecognised
                        // field, which may span several bytes. ReadKey completes the key, and
                        // SkipKey consumes the value according to its wire type so the next key is
                        // read at the right offset. Field number 0 cannot occur in valid protobuf,
                        // so it is rejected.
                        default:
                            Key key = ProtocolParser.ReadKey((byte)num, stream);
                            uint field = key.Field;
                            if (field == 0U)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                else
                    break;
            }
            return instance;
        }

        /// <summary>
        /// Reads a varint byte count, then parses fields until Position reaches the start plus that
        /// count. Example: a one-byte prefix of 7 leaves Position at 1, so parsing stops at 8. The
        /// stream must report Position.
        /// </summary>
        public static KickAllianceMembersResponse DeserializeLengthDelimited(Stream stream, KickAllianceMembersResponse instance)
        {
            if (instance.MembersKicked == null)
                instance.MembersKicked = new List<Player.Player>();
            long num = (long)ProtocolParser.ReadUInt32(stream);
            long position = stream.Position;
            long num2 = position + num;
            while (true)
            {
                if (stream.Position < num2)
                {
                    int num3 = stream.ReadByte();
                    // Running out of bytes before the computed end throws EndOfStreamException
                    // here. In the unbounded Deserialize, a -1 simply ends the message instead.
                    if (num3 != -1)
                    {
                        switch (num3)
                        {
                            case 10:
                                if (instance.Error == null)
                                    instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                                else
                                    ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                                continue;
                            case 18:
                                if (instance.Alliance == null)
                                {
                                    instance.Alliance = Alliance.DeserializeLengthDelimited(stream);
                                    continue;
                                }
                                else
                                {
                                    Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
                                    continue;
                                }
                            case 26:
                                instance.MembersKicked.Add(Player.Player.DeserializeLengthDelimited(stream));
                                continue;
                            case 34:
                                if (instance.RallyCountTargetingMembers == null)
                                {
                                    instance.RallyCountTargetingMembers = Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream);
                                    continue;
                                }
                                else
                                {
                                    Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream, instance.RallyCountTargetingMembers);
                                    continue;
                                }
                            default:
                                Key key = ProtocolParser.ReadKey((byte)num3, stream);
                                uint field = key.Field;
                                if (field == 0U)
                                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                                else
                                    ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                    }
                    else
                        throw new EndOfStreamException();
                }
                else
                    break;
            }
            // A nested value or skipped field whose own length runs beyond num2 leaves Position
            // past the end. Any position other than exactly num2 is reported as an error, so the
            // prefix and the content must agree.
            if (stream.Position != num2)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Uses the same bounded loop as DeserializeLengthDelimited, but takes the byte count from
        /// the caller instead of reading a prefix. The end is measured from the current Position.
        /// </summary>
        public static KickAllianceMembersResponse DeserializeLength(Stream stream, int length, KickAllianceMembersResponse instance)
        {
            if (instance.MembersKicked == null)
                instance.MembersKicked = new List<Player.Player>();
            long num = stream.Position + (long)length;
            while (true)
            {
                if (stream.Position < num)
                {
                    int num2 = stream.ReadByte();
                    if (num2 != -1)
                    {
                        switch (num2)
                        {
                            case 10:
                                if (instance.Error == null)
                                    instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                                else
                                    ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                                continue;
                            case 18:
                                if (instance.Alliance == null)
                                {
                                    instance.Alliance = Alliance.DeserializeLengthDelimited(stream);
                                    continue;
                                }
                                else
                                {
                                    Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
                                    continue;
                                }
                            case 26:
                                instance.MembersKicked.Add(Player.Player.DeserializeLengthDelimited(stream));
                                continue;
                            case 34:
                                if (instance.RallyCountTargetingMembers == null)
                                {
                                    instance.RallyCountTargetingMembers = Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream);
                                    continue;
                                }
                                else
                                {
                                    Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream, instance.RallyCountTargetingMembers);
                                    continue;
                                }
                            default:
                                Key key = ProtocolParser.ReadKey((byte)num2, stream);
                                uint field = key.Field;
                                if (field == 0U)
                                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                                else
                                    ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                    }
                    else
                        throw new EndOfStreamException();
                }
                else
                    break;
            }
            if (stream.Position != num)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        public byte[] ToBytes()
        {
            return SerializeToBytes(this);
        }

        /// <summary>
        /// Writes fields in number order 1 to 4; a null field or null list emits nothing. A
        /// message-valued field needs its byte length before its body, so each one is first
        /// serialized into the scratch stream. Then its length is written as a varint and the
        /// scratch bytes are copied out.
        /// </summary>
        public static void Serialize(Stream stream, KickAllianceMembersResponse instance)
        {
            MemoryStream memoryStream = ProtocolParser.Stack.Pop();
            if (instance.Error != null)
            {
                stream.WriteByte((byte)10);
                // Truncates the scratch stream so bytes from the previous field, or from an
                // earlier use of the pooled stream, are not copied again.
                memoryStream.SetLength(0L);
                ErrorMessage.Serialize((Stream)memoryStream, instance.Error);
                uint capacity = (uint)memoryStream.Length;
                ProtocolParser.WriteUInt32(stream, capacity);
                memoryStream.WriteTo(stream);
            }
            if (instance.Alliance != null)
            {
                stream.WriteByte((byte)18);
                memoryStream.SetLength(0L);
                Alliance.Serialize((Stream)memoryStream, instance.Alliance);
                uint capacity = (uint)memoryStream.Length;
                ProtocolParser.WriteUInt32(stream, capacity);
                memoryStream.WriteTo(stream);
            }
            if (instance.MembersKicked != null)
            {
                // An empty list writes nothing. Each element gets its own key and length, so the
                // field is emitted as repeated entries.
                foreach (Player.Player membersKicked in instance.MembersKicked)
                {
                    stream.WriteByte((byte)26);
                    memoryStream.SetLength(0L);
                    Player.Player.Serialize((Stream)memoryStream, membersKicked);
                    uint capacity = (uint)memoryStream.Length;
                    ProtocolParser.WriteUInt32(stream, capacity);
                    memoryStream.WriteTo(stream);
                }
            }
            if (instance.RallyCountTargetingMembers != null)
            {
                stream.WriteByte((byte)34);
                memoryStream.SetLength(0L);
                Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.Serialize((Stream)memoryStream, instance.RallyCountTargetingMembers);
                uint capacity = (uint)memoryStream.Length;
                ProtocolParser.WriteUInt32(stream, capacity);
                memoryStream.WriteTo(stream);
            }
            // Returns the scratch stream to the shared pool for later Serialize calls.
            ProtocolParser.Stack.Push(memoryStream);
        }

        public static byte[] SerializeToBytes(KickAllianceMembersResponse instance)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                Serialize((Stream)memoryStream, instance);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Serializes to an array first because the varint length prefix must be known before the
        /// body is written.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, KickAllianceMembersResponse instance)
        {
            byte[] bytes = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }

}
