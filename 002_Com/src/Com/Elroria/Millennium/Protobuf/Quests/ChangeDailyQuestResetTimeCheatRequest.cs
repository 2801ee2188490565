/*
 * Carries the single value of a cheat that moves the daily quest reset, and converts it to and
 * from protobuf wire bytes with the SilentOrbit ProtocolParser. Each Deserialize overload ends in
 * one of three loops, and they differ only in where they stop: the end of the stream, a varint
 * length prefix, or a length the caller passes. Serialize writes field 1 as a varint, and
 * SerializeToBytes and SerializeLengthDelimited wrap it in a MemoryStream and an optional length
 * prefix. A parse writes into a given instance, so a field missing from the input keeps the value
 * that instance already held.
 */
namespace Com.Elroria.Millennium.Protobuf.Quests {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Cheat: sets when the daily quests reset.
  /// </summary>
  [global::System.Serializable]
  public class ChangeDailyQuestResetTimeCheatRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1 on the wire, as a varint. Negative values survive a round trip: -1 is cast to
    /// ulong.MaxValue, written as ten bytes, and the (long) cast reads it back as -1.
    /// </summary>
    public long SecondFromNow;
    
    #endregion
    
    #region Constructors
    
    public ChangeDailyQuestResetTimeCheatRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Parses buffer into this object, not a new one, so a buffer without field 1 leaves
    /// SecondFromNow unchanged.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)ChangeDailyQuestResetTimeCheatRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    /// <summary>
    /// Reads until ReadByte returns -1, so the stream must hold this message and nothing after it,
    /// because any later bytes are parsed as more fields.
    /// </summary>
    public static ChangeDailyQuestResetTimeCheatRequest Deserialize(Stream stream) {
      var instance = new ChangeDailyQuestResetTimeCheatRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ChangeDailyQuestResetTimeCheatRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new ChangeDailyQuestResetTimeCheatRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ChangeDailyQuestResetTimeCheatRequest DeserializeLength(Stream stream, int length) {
      var instance = new ChangeDailyQuestResetTimeCheatRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static ChangeDailyQuestResetTimeCheatRequest Deserialize(byte[] buffer) {
      var instance = new ChangeDailyQuestResetTimeCheatRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ChangeDailyQuestResetTimeCheatRequest Deserialize(byte[] buffer, ChangeDailyQuestResetTimeCheatRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ChangeDailyQuestResetTimeCheatRequest Deserialize(Stream stream, ChangeDailyQuestResetTimeCheatRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key byte 8 is field 1 with wire type 0 (varint), the only field this message knows. A
          // repeated field 1 overwrites the earlier value.
          case 8:
            instance.SecondFromNow = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Any other key, including a multi-byte one, is decoded in full and its value skipped,
            // so unknown fields are ignored. Field number 0 is not valid protobuf and ends the
            // parse.
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static ChangeDailyQuestResetTimeCheatRequest DeserializeLengthDelimited(Stream stream, ChangeDailyQuestResetTimeCheatRequest instance) {
      // The prefix counts bytes from the position just after it, so the stream must report
      // Position, and the loop stops at limit even if more data follows.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.SecondFromNow = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      // Reached when the last field read ran past limit, for example a prefix of 2 in front of the
      // three-byte field 08 AC 02.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static ChangeDailyQuestResetTimeCheatRequest DeserializeLength(Stream stream, int length, ChangeDailyQuestResetTimeCheatRequest instance) {
      // The caller supplies the body length, and no prefix is read.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.SecondFromNow = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    #endregion
    
    
    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }
    #region Serialize
    
    public static void Serialize(Stream stream, ChangeDailyQuestResetTimeCheatRequest instance) {
      
      // Field 1 is written even when it is 0, which gives the two bytes 08 00. A value of 300
      // gives 08 AC 02.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondFromNow);
    }
    
    public static byte[] SerializeToBytes(ChangeDailyQuestResetTimeCheatRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// The body is built first so its length is known. For 300 the three-byte body goes out as 03
    /// 08 AC 02.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, ChangeDailyQuestResetTimeCheatRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
