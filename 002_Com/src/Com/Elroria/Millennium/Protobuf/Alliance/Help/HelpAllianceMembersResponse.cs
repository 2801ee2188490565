/*
 * Converts one protocol buffer message to and from bytes. The message has five length-delimited
 * fields, numbered 1 to 5: an ErrorMessage, a HelpFailed, a repeated AllianceHelp list, a
 * DailyAllianceHelpBar and a repeated Stat list. Every read funnels into one of three loops that
 * differ only in where they stop: at the end of the stream, at a length taken from a varint
 * prefix, or at a length the caller passes. The other read overloads either create a fresh
 * instance or wrap a byte array in a MemoryStream before calling those loops. Every write goes
 * through Serialize, which ToBytes, SerializeToBytes and SerializeLengthDelimited wrap, so the
 * read and write paths share the same key bytes.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.Help
{
    #region HelpAllianceMembersResponse

    [global::System.Serializable]
    public class HelpAllianceMembersResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        #region Fields

        /// <summary>
        /// Field 1. It stays null when the message carries none, and Serialize then writes nothing
        /// for it.
        /// </summary>
        public global::Com.Elroria.Millennium.Protobuf.ErrorMessage Error;

        /// <summary>
        /// Field 2. If it is already set before a read, incoming bytes are merged into the existing
        /// object rather than replacing it.
        /// </summary>
        public global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed TaskFailed;

        /// <summary>
        /// Field 3, repeated. Each entry is its own keyed, length-prefixed record on the wire.
        /// Reads append to the list without clearing it.
        /// </summary>
        public global::System.Collections.Generic.List<AllianceHelp> NewHelpsListVersion;

        /// <summary>
        /// Field 4, a single nested message that is merged on repeat the same way as field 2.
        /// </summary>
        public global::Com.Elroria.Millennium.Protobuf.Alliance.Help.DailyAllianceHelpBar DailyFundsloyaltyHelpBar;

        /// <summary>
        /// Field 5, repeated like field 3. Every reader creates the list when it is null, so after
        /// any read neither list is null.
        /// </summary>
        public global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;

        #endregion

        #region Construct

        /// <summary>
        /// Leaves every field at its default. Both lists stay null until a read creates them.
        /// </summary>
        public HelpAllianceMembersResponse()
        {
        }

        #endregion

        #region Serialize/Deserialize

        /// <summary>
        /// Parses the bytes into this instance
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            // Merges the buffer into this instance and returns the same object. Nested messages
            // already present are merged into, and list entries are added after the existing ones.
            return Deserialize(buffer, this);
        }

        /// <summary>
        /// Read from stream into new instance
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse Deserialize(global::System.IO.Stream stream)
        {
            global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse instance = new global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse();
            // Reads until the stream reports its end, so the stream must hold this message and
            // nothing after it.
            global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse.Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Read length prefixed data from stream into a new instance
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse instance = new Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse();
            // A fresh instance means no earlier data is mixed into the result. The two-argument
            // overload reads the varint length itself.
            Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// Read fixed length bytes from stream into a new instance
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse DeserializeLength(global::System.IO.Stream stream, int length)
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse instance = new Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse();
            // The caller supplies the byte count, for framing where the length is known from
            // elsewhere rather than from a prefix.
            Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse.DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// Read from buffer into new instance
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse Deserialize(byte[] buffer)
        {
            global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse instance = new HelpAllianceMembersResponse();
            // The whole array is treated as one message with no length prefix. Disposing the
            // MemoryStream leaves the caller's array untouched.
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Read from buffer into an existing instance
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse instance)
        {
            // Same as the overload above, but it merges into the caller's instance, so existing
            // list entries stay and new ones follow.
            using(var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Read data from stream into instance (does not read a lenght prefix)
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse Deserialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse instance)
        {
            // Lists are created only when null, so an instance reused across reads keeps its old
            // entries and the new ones are appended.
            if(instance.NewHelpsListVersion == null)
                instance.NewHelpsListVersion = new global::System.Collections.Generic.List<AllianceHelp>();
            if(instance.StatList == null)
                instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            // Reads one field per pass until ReadByte returns -1. Ending there is normal for this
            // overload, whereas the bounded readers treat it as an error.
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                // Switches on the raw first key byte, which equals (field number << 3) | wire type
                // when the field number is below 16. 10 is field 1 with wire type 2
                // (length-delimited), and each later case adds 8 for the next field number.
                switch (keyByte)
                {
                    case 10:
                        // A second occurrence of field 1 merges into the existing ErrorMessage
                        // instead of replacing it, as protocol buffers specify for embedded
                        // messages.
                        if(instance.Error == null)
                            instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        if(instance.TaskFailed == null)
                            instance.TaskFailed = global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed.DeserializeLengthDelimited(stream, instance.TaskFailed);
                        continue;
                    case 26:
                        // Each occurrence of key 26 adds exactly one entry, so the list keeps the
                        // order the entries had on the wire.
                        instance.NewHelpsListVersion.Add(AllianceHelp.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        if(instance.DailyFundsloyaltyHelpBar == null)
                            instance.DailyFundsloyaltyHelpBar = global::Com.Elroria.Millennium.Protobuf.Alliance.Help.DailyAllianceHelpBar.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.Help.DailyAllianceHelpBar.DeserializeLengthDelimited(stream, instance.DailyFundsloyaltyHelpBar);
                        continue;
                    case 42:
                        instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    // Any key not matched above is fully decoded here and its value passed over
                    // instead of failing the read. This includes multi-byte keys for field numbers
                    // 16 and up, and fields 1 to 5 arriving with another wire type.
                    default:
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        // Field number 0 never occurs in valid protocol buffer data. It means the
                        // reader is misaligned with the stream, so parsing stops with an
                        // exception.
                        if (key.Field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            return instance;
        }

        /// <summary>
        /// Read length prefixed data from stream into an existing instance
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse DeserializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse instance)
        {
            if(instance.NewHelpsListVersion == null)
                instance.NewHelpsListVersion = new global::System.Collections.Generic.List<AllianceHelp>();
            if(instance.StatList == null)
                instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            // The varint prefix gives the body length, made absolute by adding the Position
            // reached after reading it. For example, a prefix of 5 that leaves Position at 20
            // gives a limit of 25. The stream must support Position.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // Running out of data before the limit means the prefix promised more bytes than
                // exist, so this reader throws instead of returning a partial message.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 10:
                        if(instance.Error == null)
                            instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        if(instance.TaskFailed == null)
                            instance.TaskFailed = global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed.DeserializeLengthDelimited(stream, instance.TaskFailed);
                        continue;
                    case 26:
                        instance.NewHelpsListVersion.Add(AllianceHelp.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        if(instance.DailyFundsloyaltyHelpBar == null)
                            instance.DailyFundsloyaltyHelpBar = global::Com.Elroria.Millennium.Protobuf.Alliance.Help.DailyAllianceHelpBar.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.Help.DailyAllianceHelpBar.DeserializeLengthDelimited(stream, instance.DailyFundsloyaltyHelpBar);
                        continue;
                    case 42:
                        instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    default:
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            // A nested reader or SkipKey can carry Position past the limit when the last field's
            // own length crosses the boundary. The loop then exits, and this check turns that
            // overrun into an error.
            if (stream.Position > limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Read fixed length bytes from stream into an existing instance
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse DeserializeLength(global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse instance)
        {
            if(instance.NewHelpsListVersion == null)
                instance.NewHelpsListVersion = new global::System.Collections.Generic.List<AllianceHelp>();
            if(instance.StatList == null)
                instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            // The limit comes from the caller's length instead of a prefix. The loop and the final
            // overrun check are the same as in the prefixed reader.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 10:
                        if(instance.Error == null)
                            instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        if(instance.TaskFailed == null)
                            instance.TaskFailed = global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed.DeserializeLengthDelimited(stream, instance.TaskFailed);
                        continue;
                    case 26:
                        instance.NewHelpsListVersion.Add(AllianceHelp.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        if(instance.DailyFundsloyaltyHelpBar == null)
                            instance.DailyFundsloyaltyHelpBar = global::Com.Elroria.Millennium.Protobuf.Alliance.Help.DailyAllianceHelpBar.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.Help.DailyAllianceHelpBar.DeserializeLengthDelimited(stream, instance.DailyFundsloyaltyHelpBar);
                        continue;
                    case 42:
                        instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    default:
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            if (stream.Position > limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Helper: Get bytes of Serialize(), use in your own stream code for performance
        /// </summary>
        public byte[] ToBytes()
        {
            // Allocates a new array sized to the encoded message each call.
            return Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse.SerializeToBytes(this);
        }

        /// <summary>
        /// Serialize to stream (does not write a length prefix)
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse instance)
        {
            // Borrows a scratch MemoryStream from the library's shared stack. Each nested message
            // is written there first because its length has to appear on the wire before its
            // bytes.
            var new_stream = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

            if(instance.Error != null)
            {
                // Key byte 10 is field 1 with the length-delimited wire type, matching the
                // reader's case 10.
                stream.WriteByte(10);
                // Clearing the scratch buffer keeps bytes from the previous field out of this one.
                new_stream.SetLength(0);
                // Nested Serialize calls pop their own scratch stream while this one is held, so
                // each nesting level writes into a separate buffer.
                global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(new_stream, instance.Error);
                // The length is written as a varint. For example, a 3-byte ErrorMessage body
                // produces the bytes 10, 3, then those 3 bytes.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)new_stream.Length);
                new_stream.WriteTo(stream);
            }
            if(instance.TaskFailed != null)
            {
                stream.WriteByte(18);
                new_stream.SetLength(0);
                global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpFailed.Serialize(new_stream, instance.TaskFailed);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)new_stream.Length);
                new_stream.WriteTo(stream);
            }
            // A null list and an empty list both write nothing, and a reader turns either into an
            // empty list.
            if(instance.NewHelpsListVersion != null)
                foreach (var elem in instance.NewHelpsListVersion)
                {
                    // One key and length prefix per element, the same layout the reader's case 26
                    // consumes one entry at a time.
                    stream.WriteByte(26);
                    new_stream.SetLength(0);
                    AllianceHelp.Serialize(new_stream, elem);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)new_stream.Length);
                    new_stream.WriteTo(stream);
                }
            if(instance.DailyFundsloyaltyHelpBar != null)
            {
                stream.WriteByte(34);
                new_stream.SetLength(0);
                global::Com.Elroria.Millennium.Protobuf.Alliance.Help.DailyAllianceHelpBar.Serialize(new_stream, instance.DailyFundsloyaltyHelpBar);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)new_stream.Length);
                new_stream.WriteTo(stream);
            }
            // Field 5 is written last, after field 4, so the output is in ascending field order.
            if(instance.StatList != null)
                foreach (var elem in instance.StatList)
                {
                    stream.WriteByte(42);
                    new_stream.SetLength(0);
                    global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(new_stream, elem);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)new_stream.Length);
                    new_stream.WriteTo(stream);
                }
            // Returns the scratch stream to the stack so later Serialize calls can reuse it.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(new_stream);
        }

        /// <summary>
        /// Helper: Serialize into a MemoryStream and return its byte array
        /// </summary>
        public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse instance)
        {
            using(var ms = new global::System.IO.MemoryStream())
            {
                global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse.Serialize(ms, instance);
                // ToArray copies only the bytes actually written, not the MemoryStream's spare
                // capacity.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Helper: Serialize to a MemoryStream then does a WriteUInt32 of the length, and finaly the buffer itself
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse instance)
        {
            // Serializes the full message first so its length is known, then writes that length as
            // a varint before the body. This is the framing DeserializeLengthDelimited reads back.
            var bytes = global::Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersResponse.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
        #endregion
    }

    #endregion
}
