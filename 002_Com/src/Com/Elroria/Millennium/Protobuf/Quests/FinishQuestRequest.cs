/*
 * Carries the one number of a finish-quest request, QuestWodId as protobuf field 1, and moves it
 * to and from wire bytes. The Deserialize overloads differ only in where the loop stops: the end
 * of the stream, a varint length prefix, or a length the caller gives. Each writes into one
 * instance and returns it. Serialize always emits the field, and the byte-array and
 * length-delimited forms wrap that output.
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
  /// Collects a finished quest.
  /// </summary>
  [global::System.Serializable]
  public class FinishQuestRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1 as a varint. The (ulong) cast sign-extends a negative id to 64 bits, so it takes ten
    /// bytes. When it is read back, the (int) cast keeps the low 32 bits, so -1 returns as -1.
    /// </summary>
    public int QuestWodId;
    
    #endregion
    
    #region Constructors
    
    public FinishQuestRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Fills this object from buffer. If buffer has no field 1, QuestWodId keeps its earlier value.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)FinishQuestRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static FinishQuestRequest Deserialize(Stream stream) {
      var instance = new FinishQuestRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static FinishQuestRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new FinishQuestRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static FinishQuestRequest DeserializeLength(Stream stream, int length) {
      var instance = new FinishQuestRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static FinishQuestRequest Deserialize(byte[] buffer) {
      var instance = new FinishQuestRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static FinishQuestRequest Deserialize(byte[] buffer, FinishQuestRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static FinishQuestRequest Deserialize(Stream stream, FinishQuestRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key 8 is field 1 with wire type 0. A value wider than 32 bits is not rejected: the
          // (int) cast keeps the low 32 bits, so 4294967297 reads as 1.
          case 8:
            instance.QuestWodId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Other keys are decoded and their values skipped, so unknown fields are ignored.
            // Field number 0 is not valid protobuf and aborts the parse.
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
    
    public static FinishQuestRequest DeserializeLengthDelimited(Stream stream, FinishQuestRequest instance) {
      // Reads the varint body length and turns it into an absolute end position, so the stream
      // must support Position.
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
            instance.QuestWodId = (int)ProtocolParser.ReadUInt64(stream);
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
      // Only reached when the last field read crossed the boundary set by the prefix.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static FinishQuestRequest DeserializeLength(Stream stream, int length, FinishQuestRequest instance) {
      // Works like DeserializeLengthDelimited, but the caller supplies the body length and no
      // prefix is read.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.QuestWodId = (int)ProtocolParser.ReadUInt64(stream);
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
    
    public static void Serialize(Stream stream, FinishQuestRequest instance) {
      
      // Written even for 0, so id 0 is 08 00 and id 150 is 08 96 01.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.QuestWodId);
    }
    
    public static byte[] SerializeToBytes(FinishQuestRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// A body of 08 96 01 goes out as 03 08 96 01.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, FinishQuestRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
