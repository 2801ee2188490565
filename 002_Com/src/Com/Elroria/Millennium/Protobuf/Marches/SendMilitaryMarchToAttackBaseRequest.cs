/*
 * Describes a request to send a military march from one world-map base to attack another, carrying
 * the unit list, a hero id and an aggressive flag, and converts it to and from the Protocol
 * Buffers wire format. The static Deserialize overloads create or reuse an instance and pass it to
 * one of three stream loops. The loops differ only in where they stop: at end of stream, after a
 * varint length prefix's count of bytes, or after a length the caller gives. Each loop dispatches
 * on a one-byte field key and skips fields it does not know. Serialize writes fields 1 to 5 in
 * order, using a scratch MemoryStream taken from ProtocolParser.Stack to measure nested messages,
 * and pushes it back at the end.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using global::System;
using global::System.Collections.Generic;
namespace Com.Elroria.Millennium.Protobuf.Marches
{
    /// <summary>
    /// Wire field numbers: OwningBase 1, TargetBase 2, UnitList 3 (repeated), HeroId 4,
    /// ShouldBeAggressive 5. Serialize requires both positions to be set.
    /// </summary>
    [global::System.Serializable]
    public class SendMilitaryMarchToAttackBaseRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Serialize throws ProtocolBufferException when this is null. Decoding leaves it null if
        /// field 1 never appears in the input.
        /// </summary>
        public WorldMapObjectPosition OwningBase;
        public WorldMapObjectPosition TargetBase;
        /// <summary>
        /// Each element comes from one field-3 record. The decoders create the list when it is null
        /// and then append to it, so decoding into a reused instance keeps the entries it already
        /// had.
        /// </summary>
        public List<Quantity> UnitList;
        /// <summary>
        /// Written as the unsigned varint of its 64-bit pattern, so a negative id takes ten bytes
        /// and still reads back unchanged through the long cast.
        /// </summary>
        public long HeroId;
        public bool ShouldBeAggressive;

        public SendMilitaryMarchToAttackBaseRequest()
        {
        }

        /// <summary>
        /// Decodes buffer into this same object and returns it. Fields that do not appear in buffer
        /// keep their current values.
        /// </summary>
        public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return SendMilitaryMarchToAttackBaseRequest.Deserialize(buffer, this); }

        public static SendMilitaryMarchToAttackBaseRequest Deserialize(global::System.IO.Stream stream)
        {
            SendMilitaryMarchToAttackBaseRequest instance = new SendMilitaryMarchToAttackBaseRequest();
            SendMilitaryMarchToAttackBaseRequest.Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint byte count in front of the message body; the two-argument overload does
        /// the bounded read.
        /// </summary>
        public static SendMilitaryMarchToAttackBaseRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            SendMilitaryMarchToAttackBaseRequest instance = new SendMilitaryMarchToAttackBaseRequest();
            SendMilitaryMarchToAttackBaseRequest.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static SendMilitaryMarchToAttackBaseRequest DeserializeLength(global::System.IO.Stream stream, int length)
        {
            SendMilitaryMarchToAttackBaseRequest instance = new SendMilitaryMarchToAttackBaseRequest();
            SendMilitaryMarchToAttackBaseRequest.DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// The MemoryStream covers the whole array, so the message is read until the buffer ends.
        /// </summary>
        public static SendMilitaryMarchToAttackBaseRequest Deserialize(byte[] buffer)
        {
            SendMilitaryMarchToAttackBaseRequest instance = new SendMilitaryMarchToAttackBaseRequest();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                SendMilitaryMarchToAttackBaseRequest.Deserialize(ms, instance);
            return instance;
        }

        public static SendMilitaryMarchToAttackBaseRequest Deserialize(byte[] buffer, SendMilitaryMarchToAttackBaseRequest instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                SendMilitaryMarchToAttackBaseRequest.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads keys until ReadByte returns -1, so the message must fill the rest of the stream.
        /// An empty stream gives default fields and an empty UnitList.
        /// </summary>
        public static SendMilitaryMarchToAttackBaseRequest Deserialize(global::System.IO.Stream stream, SendMilitaryMarchToAttackBaseRequest instance)
        {
            if (instance.UnitList == null)
                instance.UnitList = new List<Quantity>();
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // Each key byte is (field number << 3) | wire type. For example, 26 = 3 << 3 | 2
                // is field 3, length-delimited, and 32 = 4 << 3 | 0 is field 4, varint. Keys
                // longer than one byte fall through to default.
                switch (keyByte)
                {
                case 10:
                    // A repeated field 1 merges into the existing position object instead of
                    // replacing it.
                    if (instance.OwningBase == null)
                        instance.OwningBase = WorldMapObjectPosition.DeserializeLengthDelimited(stream);
                    else
                        WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
                    continue;
                case 18:
                    if (instance.TargetBase == null)
                        instance.TargetBase = WorldMapObjectPosition.DeserializeLengthDelimited(stream);
                    else
                        WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.TargetBase);
                    continue;
                case 26:
                    instance.UnitList.Add(Quantity.DeserializeLengthDelimited(stream));
                    continue;
                case 32:
                    instance.HeroId = (long)pb.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 40:
                    instance.ShouldBeAggressive = (bool)pb.ProtocolParser.ReadBool(stream);
                    continue;
                default:
                    // ReadKey combines this byte with any following varint bytes. Field numbers
                    // start at 1, so 0 means the reader has lost its place in the stream. Any
                    // other unknown field is skipped according to its wire type.
                    pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;
                    if (field == 0)
                        throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    pb.ProtocolParser.SkipKey(stream, key);
                    continue;
                }
            }
            return instance;
        }

        public static SendMilitaryMarchToAttackBaseRequest DeserializeLengthDelimited(global::System.IO.Stream stream, SendMilitaryMarchToAttackBaseRequest instance)
        {
            if (instance.UnitList == null)
                instance.UnitList = new List<Quantity>();
            // The prefix counts only the body bytes after it. Example: if the prefix ends at
            // position 3 and holds 7, limit is 10. Reading Position means the stream must support
            // it.
            long length = pb.ProtocolParser.ReadUInt32(stream);
            long limit = stream.Position + length;
            while (true)
            {
                // Landing exactly on limit ends the message. Being past it means a nested read
                // crossed the declared boundary.
                if (stream.Position >= limit)
                    if (stream.Position == limit)
                        break;
                    else
                        throw new pb.ProtocolBufferException("Read past max limit");
                int keyByte = stream.ReadByte();
                // Inside a declared length, running out of stream is an error, not a normal end.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                case 10:
                    if (instance.OwningBase == null)
                        instance.OwningBase = WorldMapObjectPosition.DeserializeLengthDelimited(stream);
                    else
                        WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
                    continue;
                case 18:
                    if (instance.TargetBase == null)
                        instance.TargetBase = WorldMapObjectPosition.DeserializeLengthDelimited(stream);
                    else
                        WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.TargetBase);
                    continue;
                case 26:
                    instance.UnitList.Add(Quantity.DeserializeLengthDelimited(stream));
                    continue;
                case 32:
                    instance.HeroId = (long)pb.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 40:
                    instance.ShouldBeAggressive = (bool)pb.ProtocolParser.ReadBool(stream);
                    continue;
                default:
                    pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;
                    if (field == 0)
                        throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    pb.ProtocolParser.SkipKey(stream, key);
                    continue;
                }
            }
            return instance;
        }

        public static SendMilitaryMarchToAttackBaseRequest DeserializeLength(global::System.IO.Stream stream, int length, SendMilitaryMarchToAttackBaseRequest instance)
        {
            if (instance.UnitList == null)
                instance.UnitList = new List<Quantity>();
            // Same bounded loop as DeserializeLengthDelimited, but the caller supplies the length
            // and no prefix is read.
            long limit = stream.Position + length;
            while (true)
            {
                if(stream.Position >= limit)
                    if (stream.Position == limit)
                        break;
                    else
                        throw new pb.ProtocolBufferException("Read past max limit");
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                case 10:
                    if (instance.OwningBase == null)
                        instance.OwningBase = WorldMapObjectPosition.DeserializeLengthDelimited(stream);
                    else
                        WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
                    continue;
                case 18:
                    if (instance.TargetBase == null)
                        instance.TargetBase = WorldMapObjectPosition.DeserializeLengthDelimited(stream);
                    else
                        WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.TargetBase);
                    continue;
                case 26:
                    instance.UnitList.Add(Quantity.DeserializeLengthDelimited(stream));
                    continue;
                case 32:
                    instance.HeroId = (long)pb.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 40:
                    instance.ShouldBeAggressive = (bool)pb.ProtocolParser.ReadBool(stream);
                    continue;
                default:
                    pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;
                    if (field == 0)
                        throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    pb.ProtocolParser.SkipKey(stream, key);
                    continue;
                }
            }
            return instance;
        }
        
        public byte[] ToBytes()
        {
            return SerializeToBytes(this);
        }

        public static void Serialize(global::System.IO.Stream stream, SendMilitaryMarchToAttackBaseRequest instance)
        {
            // Each nested message is written here first so its byte length is known before the
            // length prefix goes to the output.
            global::System.IO.MemoryStream ms_0 = pb.ProtocolParser.Stack.Pop();
            if (instance.OwningBase == null)
                throw new pb.ProtocolBufferException("OwningBase is required by the proto specification.");
            stream.WriteByte(10);
            // Cleared before every nested message so bytes from the previous one are not counted
            // again.
            ms_0.SetLength(0);
            WorldMapObjectPosition.Serialize(ms_0, instance.OwningBase);
            uint length_2 = (uint)ms_0.Length;
            pb.ProtocolParser.WriteUInt32(stream, length_2);
            ms_0.WriteTo(stream);
            if (instance.TargetBase == null)
                throw new pb.ProtocolBufferException("TargetBase is required by the proto specification.");
            stream.WriteByte(18);
            ms_0.SetLength(0);
            WorldMapObjectPosition.Serialize(ms_0, instance.TargetBase);
            uint length_5 = (uint)ms_0.Length;
            pb.ProtocolParser.WriteUInt32(stream, length_5);
            ms_0.WriteTo(stream);
            // A null list writes nothing, the same as an empty one. Each item gets its own key 26
            // and its own length prefix.
            if (instance.UnitList != null)
            {
                foreach (var unitList_item in instance.UnitList)
                {
                    stream.WriteByte(26);
                    ms_0.SetLength(0);
                    Quantity.Serialize(ms_0, unitList_item);
                    uint length_8 = (uint)ms_0.Length;
                    pb.ProtocolParser.WriteUInt32(stream, length_8);
                    ms_0.WriteTo(stream);
                }
            }
            // HeroId and ShouldBeAggressive are written every time, even when they are 0 or false.
            // The bool goes out as a one-byte varint.
            stream.WriteByte(32);
            pb.ProtocolParser.WriteUInt64(stream, (ulong)instance.HeroId);
            stream.WriteByte(40);
            pb.ProtocolParser.WriteBool(stream, instance.ShouldBeAggressive);
            pb.ProtocolParser.Stack.Push(ms_0);
        }
        
        public static byte[] SerializeToBytes(SendMilitaryMarchToAttackBaseRequest instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                SendMilitaryMarchToAttackBaseRequest.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Builds the whole body in memory first because the varint length has to come before it.
        /// The output is what DeserializeLengthDelimited reads.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, SendMilitaryMarchToAttackBaseRequest instance)
        {
            byte[] data = SendMilitaryMarchToAttackBaseRequest.SerializeToBytes(instance);
            pb.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    
    }
    
}

#endregion

#pragma warning restore 1591, 0612, 3021
