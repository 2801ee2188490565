/*
 * Holds the reply to the daily quest reset cheat: an optional nested ErrorMessage in field 1 and
 * the seconds left until the reset in field 2, with the same three parse loops and serializers as
 * the request. The nested message is length-delimited, so Serialize borrows a scratch MemoryStream
 * from ProtocolParser.Stack, writes the ErrorMessage into it to learn its length, and then copies
 * it out after the key and the length. Parsing merges into the given instance, so an ErrorMessage
 * that is already present is filled in place rather than replaced.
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
  /// The time left until the daily quests reset.
  /// </summary>
  [global::System.Serializable]
  public class ChangeDailyQuestResetTimeCheatResponse : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Null means no error was sent. Serialize then writes no field 1 at all, and a parse leaves
    /// this null unless key 10 appears.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    
    /// <summary>
    /// Field 2, a varint. It is always written, so a value of 0 comes out as 10 00.
    /// </summary>
    public long DailyQuestsSecondsRemaining;
    
    #endregion
    
    #region Constructors
    
    public ChangeDailyQuestResetTimeCheatResponse() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Merges into this object: an existing Error is updated rather than replaced, and fields
    /// missing from buffer keep their old values.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)ChangeDailyQuestResetTimeCheatResponse.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static ChangeDailyQuestResetTimeCheatResponse Deserialize(Stream stream) {
      var instance = new ChangeDailyQuestResetTimeCheatResponse();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ChangeDailyQuestResetTimeCheatResponse DeserializeLengthDelimited(Stream stream) {
      var instance = new ChangeDailyQuestResetTimeCheatResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ChangeDailyQuestResetTimeCheatResponse DeserializeLength(Stream stream, int length) {
      var instance = new ChangeDailyQuestResetTimeCheatResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static ChangeDailyQuestResetTimeCheatResponse Deserialize(byte[] buffer) {
      var instance = new ChangeDailyQuestResetTimeCheatResponse();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ChangeDailyQuestResetTimeCheatResponse Deserialize(byte[] buffer, ChangeDailyQuestResetTimeCheatResponse instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ChangeDailyQuestResetTimeCheatResponse Deserialize(Stream stream, ChangeDailyQuestResetTimeCheatResponse instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key 10 is field 1 with wire type 2, a length-prefixed ErrorMessage. When Error already
          // exists, the new bytes are merged into it, so a second field 1 adds to the first
          // instead of discarding it.
          case 10:
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // Key 16 is field 2 as a varint. The (long) cast undoes the (ulong) cast made when
          // writing, so negative counts round-trip.
          case 16:
            instance.DailyQuestsSecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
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
      
      return instance;
    }
    
    public static ChangeDailyQuestResetTimeCheatResponse DeserializeLengthDelimited(Stream stream, ChangeDailyQuestResetTimeCheatResponse instance) {
      // Limit is the prefix value plus the position after the prefix. The nested ErrorMessage read
      // below stops at its own prefix, so it does not swallow field 2.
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
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            instance.DailyQuestsSecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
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
      // Thrown when a field ends beyond limit, for instance an ErrorMessage whose own length runs
      // past the outer prefix.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static ChangeDailyQuestResetTimeCheatResponse DeserializeLength(Stream stream, int length, ChangeDailyQuestResetTimeCheatResponse instance) {
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            instance.DailyQuestsSecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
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
    
    public static void Serialize(Stream stream, ChangeDailyQuestResetTimeCheatResponse instance) {
      // The scratch stream is taken from the shared stack and pushed back at the end, so later
      // Serialize calls can reuse it.
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // Clearing the scratch stream before use keeps bytes left from an earlier use out of the
        // length written next.
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        // The length prefix comes before the body: an ErrorMessage that serializes to 5 bytes is
        // written as 0A 05 followed by those 5 bytes.
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      // Field 2 is written unconditionally and after field 1, so a reply with no error and 0
      // seconds is the two bytes 10 00.
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.DailyQuestsSecondsRemaining);
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(ChangeDailyQuestResetTimeCheatResponse instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// The body is built in full first so its byte count can lead it as a varint prefix, which is
    /// the form DeserializeLengthDelimited reads back.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, ChangeDailyQuestResetTimeCheatResponse instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
