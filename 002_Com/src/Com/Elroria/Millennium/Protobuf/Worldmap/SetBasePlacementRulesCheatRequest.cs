/*
 * Reads and writes a protocol buffer message whose only field, number 1, is a repeated list of
 * BasePlacementDistanceRuleCheat entries. It has the same layout as
 * SetBasePlacementParametersCheatRequest. The Deserialize overloads feed three loops, which end at
 * end of stream, at a length prefix, or at a length the caller gives, and add one rule to
 * DistanceRules for each field 1 record. Serialize builds each rule in a pooled scratch stream so
 * it can write the rule's size ahead of its bytes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using scg = global::System.Collections.Generic;
namespace Com.Elroria.Millennium.Protobuf.Worldmap {
  #region Messages

  [global::System.Serializable]
  public class SetBasePlacementRulesCheatRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {

    /// <summary>
    /// List of distance rules to update
    /// </summary>
    public scg::List<Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementDistanceRuleCheat> DistanceRules;
    /// <summary>
    /// Appends the decoded rules to the DistanceRules list this instance already holds instead of
    /// replacing it.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return SetBasePlacementRulesCheatRequest.Deserialize(buffer, this);
    }
    public static SetBasePlacementRulesCheatRequest Deserialize(global::System.IO.Stream stream)
    {
      // The stream form reads until the stream ends, so any bytes after this message would be
      // taken as more fields.
      var instance = new SetBasePlacementRulesCheatRequest();
      SetBasePlacementRulesCheatRequest.Deserialize(stream, instance);
      return instance;
    }

    public static SetBasePlacementRulesCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      SetBasePlacementRulesCheatRequest instance = new SetBasePlacementRulesCheatRequest();
      SetBasePlacementRulesCheatRequest.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static SetBasePlacementRulesCheatRequest DeserializeLength(global::System.IO.Stream stream, int length)
    {
      SetBasePlacementRulesCheatRequest instance = new SetBasePlacementRulesCheatRequest();
      SetBasePlacementRulesCheatRequest.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static SetBasePlacementRulesCheatRequest Deserialize(byte[] buffer)
    {
      SetBasePlacementRulesCheatRequest instance = new SetBasePlacementRulesCheatRequest();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        SetBasePlacementRulesCheatRequest.Deserialize(ms, instance);
      return instance;
    }

    public static SetBasePlacementRulesCheatRequest Deserialize(byte[] buffer, SetBasePlacementRulesCheatRequest instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        SetBasePlacementRulesCheatRequest.Deserialize(ms, instance);
      return instance;
    }

    public static SetBasePlacementRulesCheatRequest Deserialize(global::System.IO.Stream stream, SetBasePlacementRulesCheatRequest instance)
    {
      // The list is created lazily and never cleared: an input with no field 1 yields an empty
      // list, and a reused instance keeps its old rules ahead of the new ones.
      if(instance.DistanceRules == null)
        instance.DistanceRules = new scg::List<Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementDistanceRuleCheat>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Key byte 10 is field 1 with wire type 2, computed as (1 << 3) | 2. Every other byte goes
        // to the generic key reader.
        switch (keyByte) {
          default:
            //Id 0 is invalid and should never occour
            //Default unknown field handler
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            // A field number of 0 cannot occur in a valid message, so the stream is treated as
            // corrupt.
            if (key.Field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            // Unknown fields are skipped by their wire type, so messages with fields this class
            // lacks still decode.
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
          case 10:
            // Each rule carries its own length prefix and is decoded by
            // BasePlacementDistanceRuleCheat, so repeated records keep their wire order.
            instance.DistanceRules.Add(Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementDistanceRuleCheat.DeserializeLengthDelimited(stream));
            continue;
        }
      }
      
      return instance;
    }

    public static SetBasePlacementRulesCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream, SetBasePlacementRulesCheatRequest instance)
    {
      if(instance.DistanceRules == null)
        instance.DistanceRules = new scg::List<Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementDistanceRuleCheat>();
      // The limit is the prefix value plus the position after the prefix: reading a 1-byte prefix
      // of 7 at position 10 leaves Position at 11, so the limit is 18.
      long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // End of stream inside the declared length means the message was cut short, so it throws
        // instead of returning a partial list.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte) {
          default:
            //Id 0 is invalid and should never occour
            //Default unknown field handler
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
          case 10:
            instance.DistanceRules.Add(Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementDistanceRuleCheat.DeserializeLengthDelimited(stream));
            continue;
        }
      }
      // Reaching past the limit means a nested rule claimed more bytes than the outer length
      // allows.
      if (stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

      
      return instance;
    }

    public static SetBasePlacementRulesCheatRequest DeserializeLength(global::System.IO.Stream stream, int length, SetBasePlacementRulesCheatRequest instance)
    {
      if(instance.DistanceRules == null)
        instance.DistanceRules = new scg::List<Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementDistanceRuleCheat>();
      // The caller passes the byte count, for framing kept outside this stream. Otherwise the
      // checks match the prefixed form.
      long limit = stream.Position + length;
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte) {
          default:
            //Id 0 is invalid and should never occour
            //Default unknown field handler
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
          case 10:
            instance.DistanceRules.Add(Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementDistanceRuleCheat.DeserializeLengthDelimited(stream));
            continue;
        }
      }
      if (stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

      
      return instance;
    }

    public byte[] ToBytes()
    {
      return SetBasePlacementRulesCheatRequest.SerializeToBytes(this);
    }

    public static void Serialize(global::System.IO.Stream stream, SetBasePlacementRulesCheatRequest instance)
    {
      // The scratch stream comes from ProtocolParser.Stack and is pushed back after the loop.
      var msDistanceRules = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      if (instance.DistanceRules != null) {
        foreach (var temp in instance.DistanceRules)
        {
          //Key, VarInt ((FieldId << 3) | type)
          stream.WriteByte(0x0A);
          // Clearing before each rule keeps the size from counting earlier rules.
          msDistanceRules.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementDistanceRuleCheat.Serialize(msDistanceRules, temp);
          uint sizeDistanceRules = (uint)msDistanceRules.Length;
          // The rule's byte count is written as a varint before its body, so a reader can skip or
          // bound it.
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, sizeDistanceRules);
          msDistanceRules.WriteTo(stream);
        }
      }
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msDistanceRules);
    }

    public static byte[] SerializeToBytes(SetBasePlacementRulesCheatRequest instance)
    {
      // Serializes into a fresh memory stream and returns a copy of its bytes, with no length
      // prefix.
      using (var ms = new global::System.IO.MemoryStream())
      {
        SetBasePlacementRulesCheatRequest.Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, SetBasePlacementRulesCheatRequest instance)
    {
      // The whole message is built first so its total length can be written ahead of it.
      byte[] buffer = SetBasePlacementRulesCheatRequest.SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }

  }

  #endregion

}

#endregion Designer generated code
