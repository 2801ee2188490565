/*
 * Encodes and decodes a protobuf message of three int fields, RegionId, Limit and Offset, sent as
 * varints under field numbers 1, 2 and 3. Every Deserialize variant runs the same tag loop; they
 * differ only in whether the message ends at end of stream, at a varint length prefix, or at a
 * length the caller passes. Serialize writes all three fields every time, in field order, even
 * when a field is 0.
 */
namespace Com.Elroria.Millennium.Protobuf.Mtf {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Asks for a page of the player ranking of the running season.
  /// </summary>
  [global::System.Serializable]
  public class CurrentSeasonRankingQueryRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, tag 8. Stored on the wire as an unsigned varint; the (int) cast on read keeps only
    /// the low 32 bits of the decoded value.
    /// </summary>
    public int RegionId;
    
    public int Limit;
    
    public int Offset;
    
    #endregion
    
    #region Constructors
    
    public CurrentSeasonRankingQueryRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Decodes into this object in place, so any field the buffer omits keeps its current value.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)CurrentSeasonRankingQueryRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static CurrentSeasonRankingQueryRequest Deserialize(Stream stream) {
      var instance = new CurrentSeasonRankingQueryRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static CurrentSeasonRankingQueryRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new CurrentSeasonRankingQueryRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static CurrentSeasonRankingQueryRequest DeserializeLength(Stream stream, int length) {
      var instance = new CurrentSeasonRankingQueryRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static CurrentSeasonRankingQueryRequest Deserialize(byte[] buffer) {
      var instance = new CurrentSeasonRankingQueryRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static CurrentSeasonRankingQueryRequest Deserialize(byte[] buffer, CurrentSeasonRankingQueryRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Tag 8 = (1 &lt;&lt; 3) | 0, 16 = (2 &lt;&lt; 3) | 0 and 24 = (3 &lt;&lt; 3) | 0, each a
    /// varint field. A fresh instance leaves any field missing from the data at 0.
    /// </summary>
    public static CurrentSeasonRankingQueryRequest Deserialize(Stream stream, CurrentSeasonRankingQueryRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        // End of data between fields ends the message normally.
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          case 8:
            instance.RegionId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.Limit = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.Offset = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Any other key, single- or multi-byte, is decoded in full and its value skipped; a
            // field number of 0 means the data is out of step.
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
    
    public static CurrentSeasonRankingQueryRequest DeserializeLengthDelimited(Stream stream, CurrentSeasonRankingQueryRequest instance) {
      // The prefix gives the message length in bytes; adding the current position makes it an
      // absolute stop point.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Data ending before the stop point is a truncated message, so this throws.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.RegionId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.Limit = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.Offset = (int)ProtocolParser.ReadUInt64(stream);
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
      // A varint that ran past the stop point leaves Position beyond limit and is rejected.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static CurrentSeasonRankingQueryRequest DeserializeLength(Stream stream, int length, CurrentSeasonRankingQueryRequest instance) {
      // Same loop, with the length coming from the caller instead of the stream.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.RegionId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.Limit = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.Offset = (int)ProtocolParser.ReadUInt64(stream);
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
    /// For RegionId 2, Limit 50 and Offset 100 this writes 08 02 10 32 18 64. Offset 0 still costs
    /// two bytes, 18 00.
    /// </summary>
    public static void Serialize(Stream stream, CurrentSeasonRankingQueryRequest instance) {
      
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.RegionId);
      
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Limit);
      
      stream.WriteByte(24);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Offset);
    }
    
    public static byte[] SerializeToBytes(CurrentSeasonRankingQueryRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Encodes the message first so its byte count can be written as a varint before the bytes
    /// themselves.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, CurrentSeasonRankingQueryRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
