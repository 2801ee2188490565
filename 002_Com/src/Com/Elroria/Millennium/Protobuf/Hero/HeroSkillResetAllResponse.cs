/*
 * Converts a hero-skill reset response between plain objects and the protocol buffer wire format
 * used with SilentOrbit.ProtocolBuffers. The message has three length-delimited fields: an
 * optional ErrorMessage (field 1), repeated Stat entries (field 2) and repeated Quantity entries
 * (field 3). Every Deserialize overload creates or takes an instance and passes it to one of three
 * readers, which differ only in where they stop: end of stream, a varint length prefix, or a
 * caller-given length. Serialize writes each nested message through a pooled scratch stream so
 * that its byte size can be written before its body.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Hero {
  [Serializable]
  public class HeroSkillResetAllResponse : IProtoBuf {
    /// <summary>
    /// Field 1; stays null when the input lacks it, and Serialize writes nothing for it while it is
    /// null.
    /// </summary>
    public ErrorMessage Error;
    /// <summary>
    /// Field 2, repeated: each occurrence in the input appends one Stat in input order, so
    /// deserializing into an instance that already holds entries keeps the old ones.
    /// </summary>
    public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
    public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> RemainingConsumable;
    /// <summary>
    /// Merges the buffer into this object rather than into a fresh one, so existing list entries
    /// remain and a present Error is updated in place.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }
    public static HeroSkillResetAllResponse Deserialize(Stream stream) {
      HeroSkillResetAllResponse instance = new HeroSkillResetAllResponse();
      Deserialize(stream, instance);
      return instance;
    }
    public static HeroSkillResetAllResponse DeserializeLengthDelimited(Stream stream) {
      HeroSkillResetAllResponse instance = new HeroSkillResetAllResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static HeroSkillResetAllResponse DeserializeLength(Stream stream, int length) {
      HeroSkillResetAllResponse instance = new HeroSkillResetAllResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    public static HeroSkillResetAllResponse Deserialize(byte[] buffer) {
      HeroSkillResetAllResponse instance = new HeroSkillResetAllResponse();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static HeroSkillResetAllResponse Deserialize(byte[] buffer, HeroSkillResetAllResponse instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// Reads key bytes until ReadByte returns -1, so it consumes the whole remaining stream; use a
    /// length-bounded reader when more data follows the message. Both lists are created first, so
    /// they are never null afterwards even for empty input.
    /// </summary>
    public static HeroSkillResetAllResponse Deserialize(Stream stream, HeroSkillResetAllResponse instance) {
      if(instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if(instance.RemainingConsumable == null)
        instance.RemainingConsumable = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          break;
        switch (keyByte)
        {
          // Key byte 10 is field 1 with wire type 2 (length-delimited), since a key is field
          // number shifted left by three OR'd with the wire type; a repeated Error field merges
          // into the object already read.
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // Byte 18 is field 2 and byte 26 is field 3, both with wire type 2, and each nested
          // message carries its own varint length prefix.
          case 18:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            instance.RemainingConsumable.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          default:
            // Unknown fields, and keys whose varint spans more than one byte, land here: ReadKey
            // finishes decoding the key, field 0 is rejected, and SkipKey skips the value
            // according to its wire type.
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
    public static HeroSkillResetAllResponse DeserializeLengthDelimited(Stream stream, HeroSkillResetAllResponse instance) {
      if(instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if(instance.RemainingConsumable == null)
        instance.RemainingConsumable = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      // The varint length counts from just after the prefix, so adding the current Position gives
      // the absolute end offset; the stream must support Position.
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
            instance.RemainingConsumable.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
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
      // A nested value that runs past the end offset leaves Position beyond limit, which is
      // reported instead of being silently accepted.
      if(stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    public static HeroSkillResetAllResponse DeserializeLength(Stream stream, int length, HeroSkillResetAllResponse instance) {
      if(instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if(instance.RemainingConsumable == null)
        instance.RemainingConsumable = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      // Same loop as the length-delimited reader, but the byte count comes from the caller instead
      // of the stream.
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
            instance.RemainingConsumable.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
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
    public static void Serialize(Stream stream, HeroSkillResetAllResponse instance) {
      // The scratch stream comes from ProtocolParser.Stack and is cleared with SetLength(0) before
      // each nested message, then returned to the stack at the end.
      var msView = ProtocolParser.Stack.Pop();
      if(instance.Error != null)
      {
        stream.WriteByte(10);
        msView.SetLength(0);
        ErrorMessage.Serialize(msView, instance.Error);
        // The nested message is written into the scratch stream first because its size must
        // precede its body: an Error serializing to 5 bytes produces byte 10, varint 5, then those
        // 5 bytes, so 7 bytes in all.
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
      if(instance.RemainingConsumable != null)
      {
        foreach(var i in instance.RemainingConsumable)
        {
          stream.WriteByte(26);
          msView.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msView, i);
          uint Size__ = (uint)msView.Length;
          ProtocolParser.WriteUInt32(stream, Size__);
          msView.WriteTo(stream);
        }
      }
      ProtocolParser.Stack.Push(msView);
    }
    public static byte[] SerializeToBytes(HeroSkillResetAllResponse instance) {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    public static void SerializeLengthDelimited(Stream stream, HeroSkillResetAllResponse instance) {
      // The whole body is built as an array first so its length is known; a 3-byte body is written
      // as a single prefix byte 3 followed by the 3 bytes.
      var bytes = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
      stream.Write(bytes, 0, bytes.Length);
    }
  }
}
