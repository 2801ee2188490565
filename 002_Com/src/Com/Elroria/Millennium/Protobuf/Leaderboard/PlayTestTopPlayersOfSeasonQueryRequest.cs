/*
 * Reads and writes a request that carries one signed 64-bit SeasonId as protobuf field 1, encoded
 * as a varint. The byte-array and stream overloads create or fill an instance and pass it to one
 * of three parsing loops. These stop at end of stream, at the end given by a varint length prefix,
 * or after a byte count the caller gives, and they skip unknown fields. Serialize always writes
 * the field, so the output is never empty.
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
  /// Asks for the best players of a season.
  /// </summary>
  [global::System.Serializable]
  public class PlayTestTopPlayersOfSeasonQueryRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Written even when 0. A negative value is cast to ulong and takes ten varint bytes; the cast
    /// back to long on reading restores it.
    /// </summary>
    public long SeasonId;
    
    #endregion
    
    #region Constructors
    
    public PlayTestTopPlayersOfSeasonQueryRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Parses into this instance and returns it; if the buffer lacks field 1, SeasonId keeps its
    /// current value.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)PlayTestTopPlayersOfSeasonQueryRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static PlayTestTopPlayersOfSeasonQueryRequest Deserialize(Stream stream) {
      var instance = new PlayTestTopPlayersOfSeasonQueryRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static PlayTestTopPlayersOfSeasonQueryRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new PlayTestTopPlayersOfSeasonQueryRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static PlayTestTopPlayersOfSeasonQueryRequest DeserializeLength(Stream stream, int length) {
      var instance = new PlayTestTopPlayersOfSeasonQueryRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static PlayTestTopPlayersOfSeasonQueryRequest Deserialize(byte[] buffer) {
      var instance = new PlayTestTopPlayersOfSeasonQueryRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static PlayTestTopPlayersOfSeasonQueryRequest Deserialize(byte[] buffer, PlayTestTopPlayersOfSeasonQueryRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Stops only when ReadByte returns -1, so the stream must end with this message.
    /// </summary>
    public static PlayTestTopPlayersOfSeasonQueryRequest Deserialize(Stream stream, PlayTestTopPlayersOfSeasonQueryRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // 8 is field 1 with wire type 0 (1 << 3 | 0), a varint. If the field appears more than
          // once, the last value wins.
          case 8:
            instance.SeasonId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Other tags are read as full keys from this first byte and then skipped; field 0
            // means corrupt input.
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
    /// Reads a varint byte count and parses until Position reaches the start Position plus that
    /// count, so the stream must support Position. Bytes running out first throws
    /// EndOfStreamException, and a varint that crosses the end leaves Position past limit, which
    /// throws.
    /// </summary>
    public static PlayTestTopPlayersOfSeasonQueryRequest DeserializeLengthDelimited(Stream stream, PlayTestTopPlayersOfSeasonQueryRequest instance) {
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
            instance.SeasonId = (long)ProtocolParser.ReadUInt64(stream);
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
    /// Works like the length-prefixed loop, but takes the length from the caller instead of from
    /// the stream.
    /// </summary>
    public static PlayTestTopPlayersOfSeasonQueryRequest DeserializeLength(Stream stream, int length, PlayTestTopPlayersOfSeasonQueryRequest instance) {
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.SeasonId = (long)ProtocolParser.ReadUInt64(stream);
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
    
    public static void Serialize(Stream stream, PlayTestTopPlayersOfSeasonQueryRequest instance) {
      
      // No scratch stream is needed because the only field is a varint. For example, SeasonId 300
      // is written as 08 AC 02: the tag, then 300 in 7-bit groups, low group first, with the high
      // bit set on every byte except the last.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.SeasonId);
    }
    
    public static byte[] SerializeToBytes(PlayTestTopPlayersOfSeasonQueryRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Writes the body length as a varint ahead of the body so that DeserializeLengthDelimited can
    /// read it; for example, SeasonId 5 becomes 02 08 05.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, PlayTestTopPlayersOfSeasonQueryRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
