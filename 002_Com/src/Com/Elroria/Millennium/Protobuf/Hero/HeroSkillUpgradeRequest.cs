/*
 * Converts a hero-skill upgrade request, which has a single int field, to and from the protocol
 * buffer wire format. The Deserialize overloads share one reading loop, which stops at end of
 * stream, after a varint length prefix's worth of bytes, or after a caller-given length. Serialize
 * always writes the field, and SerializeLengthDelimited puts the body's byte count in front of it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Hero {
  [Serializable]
  public class HeroSkillUpgradeRequest : IProtoBuf {
    /// <summary>
    /// Field 1, encoded as a varint with wire type 0; it keeps its previous value when the input
    /// lacks it.
    /// </summary>
    public int CharacteristicWodId;
    public IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }
    public static HeroSkillUpgradeRequest Deserialize(Stream stream) {
      HeroSkillUpgradeRequest instance = new HeroSkillUpgradeRequest();
      Deserialize(stream, instance);
      return instance;
    }
    public static HeroSkillUpgradeRequest DeserializeLengthDelimited(Stream stream) {
      HeroSkillUpgradeRequest instance = new HeroSkillUpgradeRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static HeroSkillUpgradeRequest DeserializeLength(Stream stream, int length) {
      HeroSkillUpgradeRequest instance = new HeroSkillUpgradeRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    public static HeroSkillUpgradeRequest Deserialize(byte[] buffer) {
      HeroSkillUpgradeRequest instance = new HeroSkillUpgradeRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static HeroSkillUpgradeRequest Deserialize(byte[] buffer, HeroSkillUpgradeRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// Reads until end of stream, so any bytes following this message in the same stream would be
    /// read as part of it.
    /// </summary>
    public static HeroSkillUpgradeRequest Deserialize(Stream stream, HeroSkillUpgradeRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          break;
        switch (keyByte)
        {
          // Key byte 8 is field 1 with wire type 0 (varint).
          case 8:
            // The varint is read as 64 bits and truncated to int, which undoes the sign extension
            // done on write: -1 travels as ulong 0xFFFFFFFFFFFFFFFF (a 10-byte varint) and
            // truncates back to -1.
            instance.CharacteristicWodId = (int)ProtocolParser.ReadUInt64(stream);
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
      return instance;
    }
    public static HeroSkillUpgradeRequest DeserializeLengthDelimited(Stream stream, HeroSkillUpgradeRequest instance) {
      // The prefix gives the body length, and adding Position gives the absolute offset where
      // reading must stop.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit) {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.CharacteristicWodId = (int)ProtocolParser.ReadUInt64(stream);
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
      // If the last value ran past the limit, the mismatch is reported as an error.
      if(stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    public static HeroSkillUpgradeRequest DeserializeLength(Stream stream, int length, HeroSkillUpgradeRequest instance) {
      // The end offset comes from the caller's length, with no prefix read from the stream.
      long limit = stream.Position + length;
      while(stream.Position < limit) {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.CharacteristicWodId = (int)ProtocolParser.ReadUInt64(stream);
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
    public static void Serialize(Stream stream, HeroSkillUpgradeRequest instance) {
      var msView = ProtocolParser.Stack.Pop();
      // No default-value check is made, so the field is always present; a value of 0 serializes as
      // the two bytes 8 and 0.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.CharacteristicWodId);
      ProtocolParser.Stack.Push(msView);
    }
    public static byte[] SerializeToBytes(HeroSkillUpgradeRequest instance) {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    /// <summary>
    /// A 2-byte body such as [8, 5] is written as the prefix byte 2 followed by those two bytes.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, HeroSkillUpgradeRequest instance) {
      var bytes = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
      stream.Write(bytes, 0, bytes.Length);
    }
  }
}
