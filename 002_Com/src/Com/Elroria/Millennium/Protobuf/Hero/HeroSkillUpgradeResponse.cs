/*
 * Converts a hero-skill upgrade response between objects and the protocol buffer wire format. It
 * has an optional ErrorMessage (field 1), repeated Stat entries (field 2) and an optional
 * HeroSkill (field 3), all length-delimited. The three reader variants run the same key dispatch
 * and differ only in how they find the end of the message. Serialize sizes each nested message in
 * a pooled scratch stream before writing it with its length prefix.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Hero {
  [Serializable]
  public class HeroSkillUpgradeResponse : IProtoBuf {
    /// <summary>
    /// Field 1; null when absent, and omitted on write while null.
    /// </summary>
    public ErrorMessage Error;
    /// <summary>
    /// Field 2, repeated: each occurrence appends one Stat, so merging into an existing instance
    /// adds to its entries.
    /// </summary>
    public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
    /// <summary>
    /// Field 3; a second occurrence in the input merges into the HeroSkill read first instead of
    /// replacing it.
    /// </summary>
    public HeroSkill Skill;
    /// <summary>
    /// Deserializes into this object, so its current values act as the starting point for the
    /// merge.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }
    public static HeroSkillUpgradeResponse Deserialize(Stream stream) {
      HeroSkillUpgradeResponse instance = new HeroSkillUpgradeResponse();
      Deserialize(stream, instance);
      return instance;
    }
    public static HeroSkillUpgradeResponse DeserializeLengthDelimited(Stream stream) {
      HeroSkillUpgradeResponse instance = new HeroSkillUpgradeResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static HeroSkillUpgradeResponse DeserializeLength(Stream stream, int length) {
      HeroSkillUpgradeResponse instance = new HeroSkillUpgradeResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    public static HeroSkillUpgradeResponse Deserialize(byte[] buffer) {
      HeroSkillUpgradeResponse instance = new HeroSkillUpgradeResponse();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static HeroSkillUpgradeResponse Deserialize(byte[] buffer, HeroSkillUpgradeResponse instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// StatList is created before reading so it is never null afterwards; the loop ends only when
    /// ReadByte returns -1.
    /// </summary>
    public static HeroSkillUpgradeResponse Deserialize(Stream stream, HeroSkillUpgradeResponse instance) {
      if(instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          break;
        switch (keyByte)
        {
          // Bytes 10, 18 and 26 are fields 1, 2 and 3, each with wire type 2, so each value is a
          // nested message with its own length prefix.
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          // Like Error, Skill is merged when it occurs again, which matches protocol buffer
          // semantics for singular message fields.
          case 26:
            if(instance.Skill == null)
              instance.Skill = HeroSkill.DeserializeLengthDelimited(stream);
            else
              HeroSkill.DeserializeLengthDelimited(stream, instance.Skill);
            continue;
          default:
            // Multi-byte keys and unknown fields are decoded here; field number 0 is invalid, and
            // any other value is skipped by its wire type.
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    public static HeroSkillUpgradeResponse DeserializeLengthDelimited(Stream stream, HeroSkillUpgradeResponse instance) {
      if(instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // The varint prefix is the body length, and adding Position converts it to the absolute end
      // offset; this needs a stream with a usable Position.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit) {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            if(instance.Skill == null)
              instance.Skill = HeroSkill.DeserializeLengthDelimited(stream);
            else
              HeroSkill.DeserializeLengthDelimited(stream, instance.Skill);
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      // The loop stops once Position reaches the limit, so a different value means a nested read
      // overran the message.
      if(stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    public static HeroSkillUpgradeResponse DeserializeLength(Stream stream, int length, HeroSkillUpgradeResponse instance) {
      if(instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // The caller provides the byte count here, and no prefix is read from the stream.
      long limit = stream.Position + length;
      while(stream.Position < limit) {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            if(instance.Skill == null)
              instance.Skill = HeroSkill.DeserializeLengthDelimited(stream);
            else
              HeroSkill.DeserializeLengthDelimited(stream, instance.Skill);
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      if(stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }
    public static void Serialize(Stream stream, HeroSkillUpgradeResponse instance) {
      // The scratch stream is shared by all three fields and cleared with SetLength(0) before each
      // one, so a message's size is always measured alone.
      var msView = ProtocolParser.Stack.Pop();
      if(instance.Error != null)
      {
        stream.WriteByte(10);
        msView.SetLength(0);
        ErrorMessage.Serialize(msView, instance.Error);
        uint ErrorSize = (uint)msView.Length;
        ProtocolParser.WriteUInt32(stream, ErrorSize);
        msView.WriteTo(stream);
      }
      if(instance.StatList != null)
      {
        foreach(var i in instance.StatList)
        {
          stream.WriteByte(18);
          msView.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msView, i);
          uint Size__ = (uint)msView.Length;
          ProtocolParser.WriteUInt32(stream, Size__);
          msView.WriteTo(stream);
        }
      }
      if(instance.Skill != null)
      {
        stream.WriteByte(26);
        msView.SetLength(0);
        HeroSkill.Serialize(msView, instance.Skill);
        // Skill's size is measured from the scratch stream: a 4-byte HeroSkill body is written as
        // byte 26, varint 4, then the 4 bytes.
        uint SkillSize = (uint)msView.Length;
        ProtocolParser.WriteUInt32(stream, SkillSize);
        msView.WriteTo(stream);
      }
      // Returning the scratch stream lets later Serialize calls reuse it.
      ProtocolParser.Stack.Push(msView);
    }
    public static byte[] SerializeToBytes(HeroSkillUpgradeResponse instance) {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    /// <summary>
    /// Serializing to an array first gives the length for the varint prefix that
    /// DeserializeLengthDelimited expects to read.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, HeroSkillUpgradeResponse instance) {
      var bytes = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
      stream.Write(bytes, 0, bytes.Length);
    }
  }
}
