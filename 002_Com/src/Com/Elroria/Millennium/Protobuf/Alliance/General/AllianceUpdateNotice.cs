/*
 * Holds one alliance update message and converts it between C# objects and protocol buffer bytes
 * using the SilentOrbit.ProtocolBuffers runtime. The three stream readers share one field switch
 * and differ only in where they stop: at the end of the stream, after a varint length prefix, or
 * after a length the caller gives. Every reader merges into the instance it is given. Nested
 * messages merge into objects that already exist, repeated fields are appended to, and scalars are
 * overwritten. Serialize writes the fields in ascending field-number order, borrowing a scratch
 * MemoryStream from ProtocolParser.Stack to measure each nested message before its length prefix,
 * and pushes it back at the end.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Com.Elroria.Millennium.Protobuf.Alliance.Help;
using pbc = global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog;
using pco = global::Com.Elroria.Millennium.Protobuf.Commons;
using pp = global::Com.Elroria.Millennium.Protobuf.Player;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Alliance.General {

    /// <summary>
    /// Implements IProtoBuf through ToObject and ToBytes. A reference field left null, or a list
    /// left null or empty, is simply not written, and on reading an absent field keeps whatever
    /// value the target instance already had.
    /// </summary>
    [global::System.Serializable]
    public class AllianceUpdateNotice : global::SilentOrbit.ProtocolBuffers.IProtoBuf {
        /// <summary>
        /// Field 1, length-delimited, key byte 10 = (1 &lt;&lt; 3) | 2. Null means absent and
        /// nothing is written.
        /// </summary>
        public Alliance UpdatedAlliance;
        /// <summary>
        /// Field 2, a varint with key byte 16 = (2 &lt;&lt; 3) | 0. It is always written, even when
        /// zero. It is kept as a signed long but passes through an unsigned 64-bit varint, so -1
        /// travels as 0xFFFFFFFFFFFFFFFF, which takes ten varint bytes, and casts back to -1.
        /// </summary>
        public long DisbandedAllianceId;
        /// <summary>
        /// Field 3, length-delimited, key byte 26.
        /// </summary>
        public AllianceMember MemberJoined;
        /// <summary>
        /// Field 4, key byte 34. It uses the Player message type, not AllianceMember.
        /// </summary>
        public pp.Player MemberLeaved;
        /// <summary>
        /// Field 5, key byte 42, also a Player message.
        /// </summary>
        public pp.Player MemberKicked;
        /// <summary>
        /// Field 6, key byte 50.
        /// </summary>
        public AllianceMember OldAllianceLeader;
        /// <summary>
        /// Field 7, key byte 58.
        /// </summary>
        public AllianceMember UpdatedMember;
        /// <summary>
        /// Field 8, repeated, key byte 66. Each element is written as its own key, length and body
        /// record, and readers append one element per record.
        /// </summary>
        public List<pb.AllianceHelp> Helps;
        /// <summary>
        /// Field 9, length-delimited, key byte 74.
        /// </summary>
        public pb.DailyAllianceHelpBar DailyFundsloyaltyHelpBar;
        /// <summary>
        /// Field 10, repeated, key byte 82.
        /// </summary>
        public List<pbc.WishedItem> AllianceCatalogItems;
        /// <summary>
        /// Field 11, repeated, key byte 90.
        /// </summary>
        public List<pco.Quantity> AllianceStoreItems;
        /// <summary>
        /// Field 12, repeated, key byte 98.
        /// </summary>
        public List<pco.Stat> AllianceStats;
        /// <summary>
        /// Field 13, length-delimited, key byte 106.
        /// </summary>
        public RalliesTargetingMembers RallyCountTargetingMembers;
        /// <summary>
        /// Field 14, length-delimited, key byte 114.
        /// </summary>
        public RalliesCreatedData RalliesCreated;
        /// <summary>
        /// Field 15, key byte 122. It is the highest field number whose key still fits in a single
        /// byte.
        /// </summary>
        public pb.AllianceHelp SingleAllianceHelpUpdate;
        /// <summary>
        /// Field 16, a varint bool. Its key needs two bytes, so readers handle it in the default
        /// branch rather than in a case. It is written only when true.
        /// </summary>
        public bool HasAllianceHelpData;

        /// <summary>
        /// Merges the buffer into this same object and returns it. Fields the buffer omits keep
        /// their current values, and the lists grow instead of being replaced.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
            return Deserialize(buffer, this);
        }

        /// <summary>
        /// Reads until the stream ends, so everything left in the stream must belong to this one
        /// message.
        /// </summary>
        public static AllianceUpdateNotice Deserialize(Stream stream) {
            AllianceUpdateNotice instance = new AllianceUpdateNotice();
            Deserialize(stream, instance);
            return instance;
        }
        /// <summary>
        /// Expects a varint byte count before the message body and consumes exactly that many bytes
        /// after it.
        /// </summary>
        public static AllianceUpdateNotice DeserializeLengthDelimited(Stream stream) {
            AllianceUpdateNotice instance = new AllianceUpdateNotice();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        /// <summary>
        /// Takes the byte count from the caller and reads no prefix from the stream.
        /// </summary>
        public static AllianceUpdateNotice DeserializeLength(Stream stream, int length) {
            AllianceUpdateNotice instance = new AllianceUpdateNotice();
            DeserializeLength(stream, length, instance);
            return instance;
        }
        /// <summary>
        /// An empty buffer gives an instance with empty lists, a zero id, a false flag and null
        /// nested fields.
        /// </summary>
        public static AllianceUpdateNotice Deserialize(byte[] buffer) {
            AllianceUpdateNotice instance = new AllianceUpdateNotice();
            using(MemoryStream ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Merges into the given instance instead of a new one, using the same rules as ToObject.
        /// </summary>
        public static AllianceUpdateNotice Deserialize(byte[] buffer, AllianceUpdateNotice instance) {
            using(MemoryStream ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        /// <summary>
        /// Creates the four lists before the loop so the repeated cases can call Add without a null
        /// check. Any elements already in the lists are kept.
        /// </summary>
        public static AllianceUpdateNotice Deserialize(Stream stream, AllianceUpdateNotice instance) {
            if (instance.Helps == null)
                instance.Helps = new List<pb.AllianceHelp>();
            if (instance.AllianceCatalogItems == null)
                instance.AllianceCatalogItems = new List<pbc.WishedItem>();
            if (instance.AllianceStoreItems == null)
                instance.AllianceStoreItems = new List<pco.Quantity>();
            if (instance.AllianceStats == null)
                instance.AllianceStats = new List<pco.Stat>();
            // The only way out is ReadByte returning -1, so no length is checked and a message cut
            // short inside a field shows up only in the nested or varint reader.
            while (true)
            {
                // Only the first key byte is read here. For fields 1 to 15 the key (field << 3) |
                // wiretype is below 128 and fits in that byte, so the switch can match it
                // directly; for example field 3 length-delimited is (3 << 3) | 2 = 26.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte) {
                    // When the field is already set, the new bytes merge into the existing
                    // Alliance object rather than replacing it, so a field that repeats combines
                    // with what came before.
                    case 10:
                        if(instance.UpdatedAlliance == null)
                            instance.UpdatedAlliance = global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.UpdatedAlliance);
                        continue;
                    // Key 16 here is field 2 as a varint. Field number 16 never arrives as this
                    // single byte.
                    case 16:
                        instance.DisbandedAllianceId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 26:
                        if(instance.MemberJoined == null)
                            instance.MemberJoined = global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.DeserializeLengthDelimited(stream, instance.MemberJoined);
                        continue;
                    case 34:
                        if(instance.MemberLeaved == null)
                            instance.MemberLeaved = global::Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.MemberLeaved);
                        continue;
                    case 42:
                        if(instance.MemberKicked == null)
                            instance.MemberKicked = global::Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.MemberKicked);
                        continue;
                    case 50:
                        if(instance.OldAllianceLeader == null)
                            instance.OldAllianceLeader = global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.DeserializeLengthDelimited(stream, instance.OldAllianceLeader);
                        continue;
                    case 58:
                        if(instance.UpdatedMember == null)
                            instance.UpdatedMember = global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.DeserializeLengthDelimited(stream, instance.UpdatedMember);
                        continue;
                    // Each occurrence of key 66 adds one new AllianceHelp, even if an equal one is
                    // already in the list.
                    case 66:
                        instance.Helps.Add(global::Com.Elroria.Millennium.Protobuf.Alliance.Help.AllianceHelp.DeserializeLengthDelimited(stream));
                        continue;
                    case 74:
                        if(instance.DailyFundsloyaltyHelpBar == null)
                            instance.DailyFundsloyaltyHelpBar = global::Com.Elroria.Millennium.Protobuf.Alliance.Help.DailyAllianceHelpBar.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.Help.DailyAllianceHelpBar.DeserializeLengthDelimited(stream, instance.DailyFundsloyaltyHelpBar);
                        continue;
                    case 82:
                        instance.AllianceCatalogItems.Add(global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.WishedItem.DeserializeLengthDelimited(stream));
                        continue;
                    case 90:
                        instance.AllianceStoreItems.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 98:
                        instance.AllianceStats.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    case 106:
                        if(instance.RallyCountTargetingMembers == null)
                            instance.RallyCountTargetingMembers = global::Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream, instance.RallyCountTargetingMembers);
                        continue;
                    case 114:
                        if(instance.RalliesCreated == null)
                            instance.RalliesCreated = global::Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesCreatedData.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesCreatedData.DeserializeLengthDelimited(stream, instance.RalliesCreated);
                        continue;
                    // The pb alias resolves to the same Help namespace that the fully qualified
                    // names in case 66 use.
                    case 122:
                        if(instance.SingleAllianceHelpUpdate == null)
                            instance.SingleAllianceHelpUpdate = pb.AllianceHelp.DeserializeLengthDelimited(stream);
                        else
                            pb.AllianceHelp.DeserializeLengthDelimited(stream, instance.SingleAllianceHelpUpdate);
                        continue;
                    // Any byte that is not one of the keys above lands here, including the first
                    // byte of a multi-byte key. ReadKey finishes decoding it, so bytes 128 then 1
                    // give field 16 with wire type varint.
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        // Field number 0 is never valid in protocol buffers, so meeting it means
                        // the reader is out of step with the data.
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        // Both the field number and the wire type must match. Field 16 sent with
                        // any other wire type falls through and is skipped.
                        if (field == 16 && key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                        {
                            instance.HasAllianceHelpData = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            continue;
                        }
                        // Skips the value according to its wire type, so unknown fields are passed
                        // over and the reader stays aligned on the next key.
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

          
            // Returns the same instance that was passed in, now merged.
            return instance;
        }
        /// <summary>
        /// Uses the same switch as Deserialize, but it stops at a byte limit that comes from a
        /// length prefix in the stream.
        /// </summary>
        public static AllianceUpdateNotice DeserializeLengthDelimited(Stream stream, AllianceUpdateNotice instance) {
            if (instance.Helps == null)
                instance.Helps = new List<pb.AllianceHelp>();
            if (instance.AllianceCatalogItems == null)
                instance.AllianceCatalogItems = new List<pbc.WishedItem>();
            if (instance.AllianceStoreItems == null)
                instance.AllianceStoreItems = new List<pco.Quantity>();
            if (instance.AllianceStats == null)
                instance.AllianceStats = new List<pco.Stat>();
            // For example, if a prefix byte of 5 is read at position 0, Position becomes 1 and the
            // limit becomes 6, so the body is bytes 1 to 5. Because Position is used, the stream
            // must support it.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit){
                int keyByte = stream.ReadByte();
                // Unlike the unbounded reader, reaching the end of the stream before the limit is
                // an error here.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte) {
                    case 10:
                        if(instance.UpdatedAlliance == null)
                            instance.UpdatedAlliance = global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.UpdatedAlliance);
                        continue;
                    case 16:
                        instance.DisbandedAllianceId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 26:
                        if(instance.MemberJoined == null)
                            instance.MemberJoined = global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.DeserializeLengthDelimited(stream, instance.MemberJoined);
                        continue;
                    case 34:
                        if(instance.MemberLeaved == null)
                            instance.MemberLeaved = global::Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.MemberLeaved);
                        continue;
                    case 42:
                        if(instance.MemberKicked == null)
                            instance.MemberKicked = global::Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.MemberKicked);
                        continue;
                    case 50:
                        if(instance.OldAllianceLeader == null)
                            instance.OldAllianceLeader = global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.DeserializeLengthDelimited(stream, instance.OldAllianceLeader);
                        continue;
                    case 58:
                        if(instance.UpdatedMember == null)
                            instance.UpdatedMember = global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.DeserializeLengthDelimited(stream, instance.UpdatedMember);
                        continue;
                    case 66:
                        instance.Helps.Add(global::Com.Elroria.Millennium.Protobuf.Alliance.Help.AllianceHelp.DeserializeLengthDelimited(stream));
                        continue;
                    case 74:
                        if(instance.DailyFundsloyaltyHelpBar == null)
                            instance.DailyFundsloyaltyHelpBar = global::Com.Elroria.Millennium.Protobuf.Alliance.Help.DailyAllianceHelpBar.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.Help.DailyAllianceHelpBar.DeserializeLengthDelimited(stream, instance.DailyFundsloyaltyHelpBar);
                        continue;
                    case 82:
                        instance.AllianceCatalogItems.Add(global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.WishedItem.DeserializeLengthDelimited(stream));
                        continue;
                    case 90:
                        instance.AllianceStoreItems.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 98:
                        instance.AllianceStats.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    case 106:
                        if(instance.RallyCountTargetingMembers == null)
                            instance.RallyCountTargetingMembers = global::Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream, instance.RallyCountTargetingMembers);
                        continue;
                    case 114:
                        if(instance.RalliesCreated == null)
                            instance.RalliesCreated = global::Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesCreatedData.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesCreatedData.DeserializeLengthDelimited(stream, instance.RalliesCreated);
                        continue;
                    case 122:
                        if(instance.SingleAllianceHelpUpdate == null)
                            instance.SingleAllianceHelpUpdate = pb.AllianceHelp.DeserializeLengthDelimited(stream);
                        else
                            pb.AllianceHelp.DeserializeLengthDelimited(stream, instance.SingleAllianceHelpUpdate);
                        continue;
                    // Does the same field-0 check and field-16 handling as the unbounded reader,
                    // but it stays inside the byte limit.
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        if (field == 16 && key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                        {
                            instance.HasAllianceHelpData = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            continue;
                        }
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
          
            // A nested read or a skip that ran past the limit leaves Position beyond it. A normal
            // loop exit lands exactly on the limit.
            if (stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");


            return instance;
        }
        /// <summary>
        /// Bounded in the same way as the length-delimited reader, but the byte count is an
        /// argument, so the stream must already be positioned at the first key.
        /// </summary>
        public static AllianceUpdateNotice DeserializeLength(Stream stream, int length, AllianceUpdateNotice instance) {
            if (instance.Helps == null)
                instance.Helps = new List<pb.AllianceHelp>();
            if (instance.AllianceCatalogItems == null)
                instance.AllianceCatalogItems = new List<pbc.WishedItem>();
            if (instance.AllianceStoreItems == null)
                instance.AllianceStoreItems = new List<pco.Quantity>();
            if (instance.AllianceStats == null)
                instance.AllianceStats = new List<pco.Stat>();
            // For example, a length of 10 at position 100 gives a limit of 110.
            long limit = stream.Position + length;
            while (stream.Position < limit){
                int keyByte = stream.ReadByte();
                // Running out of data before the limit is treated as an error, as in the prefixed
                // reader.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte) {
                    case 10:
                        if(instance.UpdatedAlliance == null)
                            instance.UpdatedAlliance = global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.UpdatedAlliance);
                        continue;
                    case 16:
                        instance.DisbandedAllianceId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 26:
                        if(instance.MemberJoined == null)
                            instance.MemberJoined = global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.DeserializeLengthDelimited(stream, instance.MemberJoined);
                        continue;
                    case 34:
                        if(instance.MemberLeaved == null)
                            instance.MemberLeaved = global::Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.MemberLeaved);
                        continue;
                    case 42:
                        if(instance.MemberKicked == null)
                            instance.MemberKicked = global::Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.MemberKicked);
                        continue;
                    case 50:
                        if(instance.OldAllianceLeader == null)
                            instance.OldAllianceLeader = global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.DeserializeLengthDelimited(stream, instance.OldAllianceLeader);
                        continue;
                    case 58:
                        if(instance.UpdatedMember == null)
                            instance.UpdatedMember = global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.DeserializeLengthDelimited(stream, instance.UpdatedMember);
                        continue;
                    case 66:
                        instance.Helps.Add(global::Com.Elroria.Millennium.Protobuf.Alliance.Help.AllianceHelp.DeserializeLengthDelimited(stream));
                        continue;
                    case 74:
                        if(instance.DailyFundsloyaltyHelpBar == null)
                            instance.DailyFundsloyaltyHelpBar = global::Com.Elroria.Millennium.Protobuf.Alliance.Help.DailyAllianceHelpBar.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.Help.DailyAllianceHelpBar.DeserializeLengthDelimited(stream, instance.DailyFundsloyaltyHelpBar);
                        continue;
                    case 82:
                        instance.AllianceCatalogItems.Add(global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.WishedItem.DeserializeLengthDelimited(stream));
                        continue;
                    case 90:
                        instance.AllianceStoreItems.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 98:
                        instance.AllianceStats.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    case 106:
                        if(instance.RallyCountTargetingMembers == null)
                            instance.RallyCountTargetingMembers = global::Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream, instance.RallyCountTargetingMembers);
                        continue;
                    case 114:
                        if(instance.RalliesCreated == null)
                            instance.RalliesCreated = global::Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesCreatedData.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesCreatedData.DeserializeLengthDelimited(stream, instance.RalliesCreated);
                        continue;
                    case 122:
                        if(instance.SingleAllianceHelpUpdate == null)
                            instance.SingleAllianceHelpUpdate = pb.AllianceHelp.DeserializeLengthDelimited(stream);
                        else
                            pb.AllianceHelp.DeserializeLengthDelimited(stream, instance.SingleAllianceHelpUpdate);
                        continue;
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        if (field == 16 && key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                        {
                            instance.HasAllianceHelpData = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            continue;
                        }
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
          
            // Catches an overshoot past the given length in the same way as the prefixed reader.
            if (stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");


            return instance;
        }
        /// <summary>
        /// Returns a new array each call, holding the message body without a length prefix.
        /// </summary>
        public byte[] ToBytes() {
            return SerializeToBytes(this);
        }

        /// <summary>
        /// Writes each field as key, then value; nested messages go as key, length varint, then
        /// body. The order is field number 1 through 16.
        /// </summary>
        public static void Serialize(Stream stream, AllianceUpdateNotice instance) {
            // One scratch stream is reused for every nested field, and each use clears it with
            // SetLength(0) first. It has to be pushed back at the end so the shared stack does not
            // run dry.
            var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            if(instance.UpdatedAlliance != null)
            {
                // The key goes to the output at once, but the body is built in the scratch stream
                // first, because its length varint has to come before the body bytes.
                stream.WriteByte(10);
                msField.SetLength(0);
                global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.Serialize(msField, instance.UpdatedAlliance);
                // The measured body length becomes the varint that DeserializeLengthDelimited on
                // the nested type reads back as its limit.
                uint lengthUpdatedAlliance = (uint)msField.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthUpdatedAlliance);
                msField.WriteTo(stream);
            }
            // Written without any condition, so a zero id still costs two bytes: key 16 and value
            // 0.
            stream.WriteByte(16);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.DisbandedAllianceId);
            if(instance.MemberJoined != null)
            {
                stream.WriteByte(26);
                msField.SetLength(0);
                global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.Serialize(msField, instance.MemberJoined);
                uint lengthMemberJoined = (uint)msField.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthMemberJoined);
                msField.WriteTo(stream);
            }

            if(instance.MemberLeaved != null)
            {
                stream.WriteByte(34);
                msField.SetLength(0);
                global::Com.Elroria.Millennium.Protobuf.Player.Player.Serialize(msField, instance.MemberLeaved);
                uint lengthMemberLeaved = (uint)msField.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthMemberLeaved);
                msField.WriteTo(stream);
            }

            if(instance.MemberKicked != null)
            {
                stream.WriteByte(42);
                msField.SetLength(0);
                global::Com.Elroria.Millennium.Protobuf.Player.Player.Serialize(msField, instance.MemberKicked);
                uint lengthMemberKicked = (uint)msField.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthMemberKicked);
                msField.WriteTo(stream);
            }

            if(instance.OldAllianceLeader != null)
            {
                stream.WriteByte(50);
                msField.SetLength(0);
                global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.Serialize(msField, instance.OldAllianceLeader);
                uint lengthOldAllianceLeader = (uint)msField.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthOldAllianceLeader);
                msField.WriteTo(stream);
            }

            if(instance.UpdatedMember != null)
            {
                stream.WriteByte(58);
                msField.SetLength(0);
                global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceMember.Serialize(msField, instance.UpdatedMember);
                uint lengthUpdatedMember = (uint)msField.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthUpdatedMember);
                msField.WriteTo(stream);
            }

            // A null list and an empty list both write nothing. Otherwise each element gets its
            // own key 66 record, in list order.
            if(instance.Helps != null)
            foreach(var instanceHelps in instance.Helps){
            stream.WriteByte(66);
            msField.SetLength(0);
            global::Com.Elroria.Millennium.Protobuf.Alliance.Help.AllianceHelp.Serialize(msField, instanceHelps);
            uint lengthHelps = (uint)msField.Length;
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthHelps);
            msField.WriteTo(stream);
            }

            // A nested message whose body is empty is still written as a key and a zero length,
            // and a reader then creates an empty DailyAllianceHelpBar instead of leaving the field
            // null.
            if(instance.DailyFundsloyaltyHelpBar != null)
            {
                stream.WriteByte(74);
                msField.SetLength(0);
                global::Com.Elroria.Millennium.Protobuf.Alliance.Help.DailyAllianceHelpBar.Serialize(msField, instance.DailyFundsloyaltyHelpBar);
                uint lengthDailyFundsloyaltyHelpBar = (uint)msField.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthDailyFundsloyaltyHelpBar);
                msField.WriteTo(stream);
            }

            // Handles each catalog item the same way as Helps, with key 82 per element.
            if(instance.AllianceCatalogItems != null)
            foreach(var instanceAllianceCatalogItems in instance.AllianceCatalogItems){
            stream.WriteByte(82);
            msField.SetLength(0);
            global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.WishedItem.Serialize(msField, instanceAllianceCatalogItems);
            uint lengthAllianceCatalogItems = (uint)msField.Length;
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthAllianceCatalogItems);
            msField.WriteTo(stream);
            }

            // Handles each store item the same way, with key 90 per element.
            if(instance.AllianceStoreItems != null)
            foreach(var instanceAllianceStoreItems in instance.AllianceStoreItems){
            stream.WriteByte(90);
            msField.SetLength(0);
            global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, instanceAllianceStoreItems);
            uint lengthAllianceStoreItems = (uint)msField.Length;
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthAllianceStoreItems);
            msField.WriteTo(stream);
            }

            // Handles each stat the same way, with key 98 per element.
            if(instance.AllianceStats != null)
            foreach(var instanceAllianceStats in instance.AllianceStats){
            stream.WriteByte(98);
            msField.SetLength(0);
            global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, instanceAllianceStats);
            uint lengthAllianceStats = (uint)msField.Length;
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthAllianceStats);
            msField.WriteTo(stream);
            }

            // Uses the same key, length and body layout with key 106.
            if(instance.RallyCountTargetingMembers != null)
            {
                stream.WriteByte(106);
                msField.SetLength(0);
                global::Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.Serialize(msField, instance.RallyCountTargetingMembers);
                uint lengthRallyCountTargetingMembers = (uint)msField.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthRallyCountTargetingMembers);
                msField.WriteTo(stream);
            }

            if(instance.RalliesCreated != null)
            {
                stream.WriteByte(114);
                msField.SetLength(0);
                global::Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesCreatedData.Serialize(msField, instance.RalliesCreated);
                uint lengthRalliesCreated = (uint)msField.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthRalliesCreated);
                msField.WriteTo(stream);
            }

            // Field 15 keeps the same layout, using the pb alias for the type.
            if(instance.SingleAllianceHelpUpdate != null)
            {
                stream.WriteByte(122);
                msField.SetLength(0);
                pb.AllianceHelp.Serialize(msField, instance.SingleAllianceHelpUpdate);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
                msField.WriteTo(stream);
            }

            // False is not written at all. A reader then leaves the flag at its current value,
            // which is false for a new instance.
            if(instance.HasAllianceHelpData)
            {
                // Field 16 needs a two-byte key: (16 << 3) | 0 = 128.
                stream.WriteByte(128);
                // Together with the 128 above, these are the varint bytes for 128: the first holds
                // the low seven bits, which are zero, plus the continuation bit, and the 1
                // supplies the next seven bits.
                stream.WriteByte(1);
                // The value byte follows the two-byte key.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.HasAllianceHelpData);
            }

            // Puts the scratch stream back on the shared stack so later Serialize calls can borrow
            // it.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }

        /// <summary>
        /// Serializes into a fresh MemoryStream and returns its contents, with no length prefix.
        /// </summary>
        public static byte[] SerializeToBytes(AllianceUpdateNotice instance) {
            using(var ms = new MemoryStream())
            {
                Serialize(ms, instance);
                // ToArray copies the whole stream content no matter where the stream's position
                // is.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Serializes the whole message into an array first, so its length is known before the
        /// prefix is written. DeserializeLengthDelimited reads this layout back.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, AllianceUpdateNotice instance) {
            byte[] data = SerializeToBytes(instance);
            // The prefix is a varint, so a 100-byte body takes one prefix byte and a 300-byte body
            // takes two.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }

}

#endregion

#pragma warning restore 1591, 0612, 3021
