/*
 * Reads and writes a reply made of one optional ErrorMessage in protobuf field 1 and nothing else.
 * The construction overloads funnel into three parsing loops that share the same field handling
 * and differ in their end condition: end of stream, a varint length prefix, or a byte count the
 * caller gives. Serialize measures the nested error in a scratch MemoryStream taken from the
 * shared ProtocolParser.Stack and returned afterwards, then writes tag, length and bytes.
 */
namespace Com.Elroria.Millennium.Protobuf.Leaderboard {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Answer to PlayTestTopPlayersOfSeasonQueryRequest.
  /// </summary>
  [global::System.Serializable]
  public class PlayTestTopPlayersOfSeasonQueryResponse : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Left null when no error is present; a null Error serializes to zero bytes, and zero bytes
    /// parse back to null.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    
    #endregion
    
    #region Constructors
    
    public PlayTestTopPlayersOfSeasonQueryResponse() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Fills this instance from the buffer and returns it; an existing Error is merged with the
    /// incoming one, not replaced.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)PlayTestTopPlayersOfSeasonQueryResponse.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static PlayTestTopPlayersOfSeasonQueryResponse Deserialize(Stream stream) {
      var instance = new PlayTestTopPlayersOfSeasonQueryResponse();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static PlayTestTopPlayersOfSeasonQueryResponse DeserializeLengthDelimited(Stream stream) {
      var instance = new PlayTestTopPlayersOfSeasonQueryResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static PlayTestTopPlayersOfSeasonQueryResponse DeserializeLength(Stream stream, int length) {
      var instance = new PlayTestTopPlayersOfSeasonQueryResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static PlayTestTopPlayersOfSeasonQueryResponse Deserialize(byte[] buffer) {
      var instance = new PlayTestTopPlayersOfSeasonQueryResponse();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static PlayTestTopPlayersOfSeasonQueryResponse Deserialize(byte[] buffer, PlayTestTopPlayersOfSeasonQueryResponse instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Runs until ReadByte returns -1, so every byte left in the stream is taken as part of this
    /// message.
    /// </summary>
    public static PlayTestTopPlayersOfSeasonQueryResponse Deserialize(Stream stream, PlayTestTopPlayersOfSeasonQueryResponse instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key 10 is field 1 (1 << 3) with wire type 2, a nested message preceded by its length.
          case 10:
            // A repeated field 1 merges into the ErrorMessage already held instead of creating a
            // new one.
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          default:
          {
            // Unknown tags are read as full varint keys and their values skipped, which lets
            // parsing go past fields this class does not know; field number 0 is rejected as
            // corrupt.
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
    
    /// <summary>
    /// The varint prefix plus the Position after it gives limit; for example, a prefix of 5 read
    /// ending at Position 20 gives limit 25. Input that ends early throws EndOfStreamException, and
    /// a nested read past limit throws ProtocolBufferException. The stream must support Position.
    /// </summary>
    public static PlayTestTopPlayersOfSeasonQueryResponse DeserializeLengthDelimited(Stream stream, PlayTestTopPlayersOfSeasonQueryResponse instance) {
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
    
    /// <summary>
    /// Same loop as above, with the caller's length used in place of a prefix read from the stream.
    /// </summary>
    public static PlayTestTopPlayersOfSeasonQueryResponse DeserializeLength(Stream stream, int length, PlayTestTopPlayersOfSeasonQueryResponse instance) {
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
    
    /// <summary>
    /// The scratch stream popped here has to be pushed back at the end so that other serializers
    /// can reuse it.
    /// </summary>
    public static void Serialize(Stream stream, PlayTestTopPlayersOfSeasonQueryResponse instance) {
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // Emptied before use so the length written next counts only this ErrorMessage and nothing
        // left in the stream from earlier.
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(PlayTestTopPlayersOfSeasonQueryResponse instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// The body is built as an array first because its length has to be written before it.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, PlayTestTopPlayersOfSeasonQueryResponse instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
