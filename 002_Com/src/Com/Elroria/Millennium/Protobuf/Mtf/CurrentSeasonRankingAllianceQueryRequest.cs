/*
 * Encodes and decodes a protobuf message of three int fields, RegionId, Limit and Offset, stored
 * as varints under field numbers 1, 2 and 3. The Deserialize variants share one tag loop and
 * differ only in how the end of the message is found. Serialize always writes all three fields,
 * zeros included. It needs no scratch buffer, since varint fields carry no length prefix.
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
  /// Asks for a page of the alliance ranking of the running season.
  /// </summary>
  [global::System.Serializable]
  public class CurrentSeasonRankingAllianceQueryRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, tag 8, read and written as an unsigned varint. A negative value cast to ulong
    /// becomes a 10-byte varint. In C#'s default unchecked context it reads back as the same int,
    /// because the (int) cast keeps the low 32 bits.
    /// </summary>
    public int RegionId;
    
    public int Limit;
    
    public int Offset;
    
    #endregion
    
    #region Constructors
    
    public CurrentSeasonRankingAllianceQueryRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Fills this object in place, so fields missing from buffer keep their current values instead
    /// of resetting to 0.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)CurrentSeasonRankingAllianceQueryRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static CurrentSeasonRankingAllianceQueryRequest Deserialize(Stream stream) {
      var instance = new CurrentSeasonRankingAllianceQueryRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static CurrentSeasonRankingAllianceQueryRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new CurrentSeasonRankingAllianceQueryRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static CurrentSeasonRankingAllianceQueryRequest DeserializeLength(Stream stream, int length) {
      var instance = new CurrentSeasonRankingAllianceQueryRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static CurrentSeasonRankingAllianceQueryRequest Deserialize(byte[] buffer) {
      var instance = new CurrentSeasonRankingAllianceQueryRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static CurrentSeasonRankingAllianceQueryRequest Deserialize(byte[] buffer, CurrentSeasonRankingAllianceQueryRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Tags 8, 16 and 24 are fields 1, 2 and 3 with wire type 0 (varint): (1 &lt;&lt; 3) | 0 = 8,
    /// (2 &lt;&lt; 3) | 0 = 16 and (3 &lt;&lt; 3) | 0 = 24. If a field is sent twice, the last
    /// value wins.
    /// </summary>
    public static CurrentSeasonRankingAllianceQueryRequest Deserialize(Stream stream, CurrentSeasonRankingAllianceQueryRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        // End of data is the normal end of the message here.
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
            // Other keys are fully decoded and skipped, including these three field numbers sent
            // with a non-varint wire type.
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
    
    public static CurrentSeasonRankingAllianceQueryRequest DeserializeLengthDelimited(Stream stream, CurrentSeasonRankingAllianceQueryRequest instance) {
      // The varint length prefix is turned into an absolute end position, so the stream must
      // support Position.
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
      // A position past limit means the last value's varint crossed this message's end.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static CurrentSeasonRankingAllianceQueryRequest DeserializeLength(Stream stream, int length, CurrentSeasonRankingAllianceQueryRequest instance) {
      // Same loop as above, but the caller supplies the byte count instead of a prefix in the
      // stream.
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
    /// Fields are written even when 0, so the output is never empty. For RegionId 5, Limit 20 and
    /// Offset 40 the bytes are 08 05 10 14 18 28; a value of 300 would take two bytes, AC 02.
    /// </summary>
    public static void Serialize(Stream stream, CurrentSeasonRankingAllianceQueryRequest instance) {
      
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.RegionId);
      
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Limit);
      
      stream.WriteByte(24);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Offset);
    }
    
    public static byte[] SerializeToBytes(CurrentSeasonRankingAllianceQueryRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Prefixes the encoded bytes with their count as a varint, the form DeserializeLengthDelimited
    /// reads back.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, CurrentSeasonRankingAllianceQueryRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
