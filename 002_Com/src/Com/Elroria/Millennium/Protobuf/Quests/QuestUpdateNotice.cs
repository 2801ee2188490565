/*
 * Carries the quests that changed: each BaseQuest as repeated field 1 and each DailyQuest as
 * repeated field 2, with every element a length-prefixed nested message. Parsing first makes sure
 * both lists exist and then appends each element it meets. The lists are therefore never null
 * afterwards, and a reused instance grows rather than being replaced. Serialize borrows one
 * scratch MemoryStream from ProtocolParser.Stack, writes each element into it to learn its length,
 * copies it out after the key and the length, and pushes the stream back when done.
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
  /// Pushed when quests changed.
  /// </summary>
  [global::System.Serializable]
  public class QuestUpdateNotice : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Repeated field 1. Null and empty both serialize to nothing, and a parse always leaves a list
    /// here.
    /// </summary>
    public List<BaseQuest> ChangedBaseQuest;
    
    /// <summary>
    /// Repeated field 2, handled the same way as ChangedBaseQuest.
    /// </summary>
    public List<DailyQuest> ChangedDailyQuest;
    
    #endregion
    
    #region Constructors
    
    public QuestUpdateNotice() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Appends to the lists this object already holds, so calling it twice with the same buffer
    /// lists each quest twice.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)QuestUpdateNotice.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static QuestUpdateNotice Deserialize(Stream stream) {
      var instance = new QuestUpdateNotice();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static QuestUpdateNotice DeserializeLengthDelimited(Stream stream) {
      var instance = new QuestUpdateNotice();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static QuestUpdateNotice DeserializeLength(Stream stream, int length) {
      var instance = new QuestUpdateNotice();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static QuestUpdateNotice Deserialize(byte[] buffer) {
      var instance = new QuestUpdateNotice();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static QuestUpdateNotice Deserialize(byte[] buffer, QuestUpdateNotice instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static QuestUpdateNotice Deserialize(Stream stream, QuestUpdateNotice instance) {
      // The lists are created before the loop, so a message with no quests still yields two empty
      // lists rather than null.
      if (instance.ChangedBaseQuest == null)
        instance.ChangedBaseQuest = new List<BaseQuest>();
      if (instance.ChangedDailyQuest == null)
        instance.ChangedDailyQuest = new List<DailyQuest>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key 10 is field 1 with wire type 2. Each occurrence is one BaseQuest, read up to its
          // own length prefix and appended in arrival order.
          case 10:
            instance.ChangedBaseQuest.Add(BaseQuest.DeserializeLengthDelimited(stream));
            continue;
          // Key 18 is field 2 with wire type 2. Daily quests may be interleaved with base quests
          // in the input, and each list keeps its own order.
          case 18:
            instance.ChangedDailyQuest.Add(DailyQuest.DeserializeLengthDelimited(stream));
            continue;
          default:
          {
            // Unknown keys are decoded and skipped. Field number 0 is invalid and stops the parse.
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
    
    public static QuestUpdateNotice DeserializeLengthDelimited(Stream stream, QuestUpdateNotice instance) {
      if (instance.ChangedBaseQuest == null)
        instance.ChangedBaseQuest = new List<BaseQuest>();
      if (instance.ChangedDailyQuest == null)
        instance.ChangedDailyQuest = new List<DailyQuest>();
      // The outer limit bounds all the elements. Each nested read stops at its own prefix, and an
      // element that runs past this limit is caught by the check after the loop.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.ChangedBaseQuest.Add(BaseQuest.DeserializeLengthDelimited(stream));
            continue;
          case 18:
            instance.ChangedDailyQuest.Add(DailyQuest.DeserializeLengthDelimited(stream));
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
    
    public static QuestUpdateNotice DeserializeLength(Stream stream, int length, QuestUpdateNotice instance) {
      if (instance.ChangedBaseQuest == null)
        instance.ChangedBaseQuest = new List<BaseQuest>();
      if (instance.ChangedDailyQuest == null)
        instance.ChangedDailyQuest = new List<DailyQuest>();
      // The caller gives the length instead of it being read from a prefix.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.ChangedBaseQuest.Add(BaseQuest.DeserializeLengthDelimited(stream));
            continue;
          case 18:
            instance.ChangedDailyQuest.Add(DailyQuest.DeserializeLengthDelimited(stream));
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
    
    public static void Serialize(Stream stream, QuestUpdateNotice instance) {
      // One scratch stream serves every element, and it goes back on the stack at the end.
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.ChangedBaseQuest != null)
      {
        foreach (var i in instance.ChangedBaseQuest)
        {
          stream.WriteByte(10);
          // Cleared before each element so the length written next counts only this quest: a
          // BaseQuest of 4 bytes goes out as 0A 04 followed by its 4 bytes.
          msField.SetLength(0);
          BaseQuest.Serialize(msField, i);
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      
      if (instance.ChangedDailyQuest != null)
      {
        foreach (var i in instance.ChangedDailyQuest)
        {
          // All base quests are written before any daily quest, so the output is grouped by field
          // even if the parsed input was interleaved.
          stream.WriteByte(18);
          msField.SetLength(0);
          DailyQuest.Serialize(msField, i);
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(QuestUpdateNotice instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// The whole notice is built first so its total length can be written as the varint prefix
    /// ahead of it.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, QuestUpdateNotice instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
