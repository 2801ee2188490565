/*
 * Reads and writes a protocol buffer response with two fields: an optional ErrorMessage in field 1
 * and a repeated list of BasePlacementDistanceRuleCheat entries in field 2, each embedded as a
 * length-delimited message. The three reading loops read to the end of the stream, to a length
 * prefix, or to a given length, and they share the same key dispatch. Each loop hands every
 * embedded message to that type's own DeserializeLengthDelimited, which advances the same stream.
 * Serialize encodes each embedded message into a scratch MemoryStream borrowed from
 * ProtocolParser.Stack, so the message's size can be written before its bytes, and then returns
 * that buffer to the stack.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    [global::System.Serializable]
    public class GetBasePlacementRulesCheatResponse : pb::IProtoBuf
    {
        /// <summary>
        /// Null when the field is absent. A repeated field 1 is merged into the existing
        /// ErrorMessage rather than replacing it.
        /// </summary>
        public ErrorMessage Error;
    
        /// <summary>
        /// After any read this list is non-null, so an empty list means no rules were received. On
        /// write, a null list and an empty list both produce no field 2 bytes.
        /// </summary>
        public List<BasePlacementDistanceRuleCheat> DistanceRules;

        public pb::IProtoBuf ToObject(byte[] buffer)
        {
            // Decodes into this object, so any rules already in DistanceRules are kept and the
            // decoded rules are appended after them.
            return GetBasePlacementRulesCheatResponse.Deserialize(buffer, this);
        }
        
        #region Serialization code

        public static GetBasePlacementRulesCheatResponse Deserialize(global::System.IO.Stream stream)
        {
            var instance = new GetBasePlacementRulesCheatResponse();
            GetBasePlacementRulesCheatResponse.Deserialize(stream, instance);
            return instance;
        }
        
        public static GetBasePlacementRulesCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            GetBasePlacementRulesCheatResponse instance = new GetBasePlacementRulesCheatResponse();
            GetBasePlacementRulesCheatResponse.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        public static GetBasePlacementRulesCheatResponse DeserializeLength(global::System.IO.Stream stream, int length)
        {
            GetBasePlacementRulesCheatResponse instance = new GetBasePlacementRulesCheatResponse();
            GetBasePlacementRulesCheatResponse.DeserializeLength(stream, length, instance);
            return instance;
        }
        
        public static GetBasePlacementRulesCheatResponse Deserialize(byte[] buffer)
        {
            var instance = new GetBasePlacementRulesCheatResponse();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                GetBasePlacementRulesCheatResponse.Deserialize(ms, instance);
            return instance;
        }
        
        public static GetBasePlacementRulesCheatResponse Deserialize(byte[] buffer, GetBasePlacementRulesCheatResponse instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                GetBasePlacementRulesCheatResponse.Deserialize(ms, instance);
            return instance;
        }
        
        public static GetBasePlacementRulesCheatResponse Deserialize(global::System.IO.Stream stream, GetBasePlacementRulesCheatResponse instance)
        {
            // The list is created before the loop so the field 2 case can call Add without a null
            // check, and so a message with no rules still yields an empty list.
            if ((instance.DistanceRules == null))
                instance.DistanceRules = new List<BasePlacementDistanceRuleCheat>();
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    // Key byte 10 is field 1 with wire type 2 (length-delimited), computed as (1
                    // << 3) | 2.
                    case 10:
                        if ((instance.Error == null))
                        {
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                            continue;
                        }
                        // When Error already exists it is filled in place, so a second field 1
                        // entry overwrites or adds to the first one's fields instead of discarding
                        // them.
                        ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    // Key byte 18 is field 2 with wire type 2, computed as (2 << 3) | 2. Each
                    // occurrence carries one rule, so three rules arrive as three separate entries
                    // starting with 18 and are appended in order.
                    case 18:
                        instance.DistanceRules.Add(BasePlacementDistanceRuleCheat.DeserializeLengthDelimited(stream));
                        continue;
                    default:
                        // Other keys, which may be multi-byte, are parsed starting from the byte
                        // already read and skipped according to their wire type. Field number 0
                        // marks a corrupt stream.
                        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        pb::ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }
        
        public static GetBasePlacementRulesCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream, GetBasePlacementRulesCheatResponse instance)
        {
            if ((instance.DistanceRules == null))
                instance.DistanceRules = new List<BasePlacementDistanceRuleCheat>();
            // The length prefix is measured from the position just after it. Because the embedded
            // readers advance the same stream, the check after the loop catches an embedded
            // message that ran past this message's end.
            long limit = pb::ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 10:
                        if ((instance.Error == null))
                        {
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                            continue;
                        }
                        ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        instance.DistanceRules.Add(BasePlacementDistanceRuleCheat.DeserializeLengthDelimited(stream));
                        continue;
                    default:
                        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        pb::ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            if (stream.Position != limit)
                throw new pb::ProtocolBufferException("Read past max limit");
            return instance;
        }
        
        public static GetBasePlacementRulesCheatResponse DeserializeLength(global::System.IO.Stream stream, int length, GetBasePlacementRulesCheatResponse instance)
        {
            if ((instance.DistanceRules == null))
                instance.DistanceRules = new List<BasePlacementDistanceRuleCheat>();
            // The caller gives the body length, so no prefix is read, and the stream must report
            // Position.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 10:
                        if ((instance.Error == null))
                        {
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                            continue;
                        }
                        ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        instance.DistanceRules.Add(BasePlacementDistanceRuleCheat.DeserializeLengthDelimited(stream));
                        continue;
                    default:
                        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        pb::ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            if (stream.Position != limit)
                throw new pb::ProtocolBufferException("Read past max limit");
            return instance;
        }

        public byte[] ToBytes() => SerializeToBytes(this);
        
        public static void Serialize(global::System.IO.Stream stream, GetBasePlacementRulesCheatResponse instance)
        {
            // The scratch buffer comes from a shared stack and is pushed back at the end so later
            // calls can reuse it.
            global::System.IO.MemoryStream ms = pb::ProtocolParser.Stack.Pop();
            if (instance.Error != null)
            {
                stream.WriteByte(10);
                // Clearing the scratch buffer first makes ms.Length the size of just this embedded
                // message, which is then written as a varint before the bytes are copied.
                ms.SetLength(0);
                ErrorMessage.Serialize(ms, instance.Error);
                // For an ErrorMessage that encodes to 5 bytes, the output is 0A 05 followed by
                // those 5 bytes.
                uint size = (uint)ms.Length;
                pb::ProtocolParser.WriteUInt32(stream, size);
                ms.WriteTo(stream);
            }
            if (instance.DistanceRules != null)
            {
                // Each rule is written under its own field 2 key with its own length, reusing the
                // same scratch buffer after clearing it.
                foreach (var i in instance.DistanceRules)
                {
                    stream.WriteByte(18);
                    ms.SetLength(0);
                    BasePlacementDistanceRuleCheat.Serialize(ms, i);
                    uint size = (uint)ms.Length;
                    pb::ProtocolParser.WriteUInt32(stream, size);
                    ms.WriteTo(stream);
                }
            }
            // The Pop at the start of this method is paired with this Push, so the shared stack
            // gets back the buffer it lent.
            pb::ProtocolParser.Stack.Push(ms);
        }
        
        public static byte[] SerializeToBytes(GetBasePlacementRulesCheatResponse instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, GetBasePlacementRulesCheatResponse instance)
        {
            // The whole body is built first so its total length can be written ahead of it as a
            // varint.
            byte[] buffer = GetBasePlacementRulesCheatResponse.SerializeToBytes(instance);
            pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        
        #endregion
    }
}

#endregion Designer generated code
