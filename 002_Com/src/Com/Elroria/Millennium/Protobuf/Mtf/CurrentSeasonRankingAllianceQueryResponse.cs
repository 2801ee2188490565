/*
 * Encodes and decodes a protobuf response holding an optional error message and a repeated list of
 * alliance ranking entries. Each entry arrives as its own tag-18 record with a length-prefixed
 * payload and is appended in wire order, so the list keeps the sender's order. Every Deserialize
 * variant creates the list first when it is null, so a decoded object has a list even when there
 * are no entries. Serialize writes the error and each entry through a scratch MemoryStream
 * borrowed from ProtocolParser.Stack, which gives each payload's length before the payload is
 * copied out.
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
  /// A page of the alliance ranking.
  /// </summary>
  [global::System.Serializable]
  public class CurrentSeasonRankingAllianceQueryResponse : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, tag 10; null when absent and skipped by Serialize when null.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    
    /// <summary>
    /// Field 2, tag 18, repeated. Serialize writes nothing for either a null or an empty list, so
    /// both decode to an empty list.
    /// </summary>
    public List<Com.Elroria.Millennium.Protobuf.Events.RankingAlliance> AlliancesInRanking;
    
    #endregion
    
    #region Constructors
    
    public CurrentSeasonRankingAllianceQueryResponse() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Decodes into this object without clearing it. Entries from buffer are appended after any
    /// already in AlliancesInRanking, and a new Error is merged into an existing one.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)CurrentSeasonRankingAllianceQueryResponse.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static CurrentSeasonRankingAllianceQueryResponse Deserialize(Stream stream) {
      var instance = new CurrentSeasonRankingAllianceQueryResponse();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static CurrentSeasonRankingAllianceQueryResponse DeserializeLengthDelimited(Stream stream) {
      var instance = new CurrentSeasonRankingAllianceQueryResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static CurrentSeasonRankingAllianceQueryResponse DeserializeLength(Stream stream, int length) {
      var instance = new CurrentSeasonRankingAllianceQueryResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static CurrentSeasonRankingAllianceQueryResponse Deserialize(byte[] buffer) {
      var instance = new CurrentSeasonRankingAllianceQueryResponse();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static CurrentSeasonRankingAllianceQueryResponse Deserialize(byte[] buffer, CurrentSeasonRankingAllianceQueryResponse instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static CurrentSeasonRankingAllianceQueryResponse Deserialize(Stream stream, CurrentSeasonRankingAllianceQueryResponse instance) {
      // Created before reading so that a message with no entries yields an empty list, not null.
      if (instance.AlliancesInRanking == null)
        instance.AlliancesInRanking = new List<Com.Elroria.Millennium.Protobuf.Events.RankingAlliance>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          case 10:
            // A repeated Error record is merged into the first one rather than replacing it.
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // Tag 18 = (2 << 3) | 2, meaning field 2 with a length-prefixed payload. Each occurrence
          // becomes a new list item and is never merged into an earlier one.
          case 18:
            instance.AlliancesInRanking.Add(Com.Elroria.Millennium.Protobuf.Events.RankingAlliance.DeserializeLengthDelimited(stream));
            continue;
          default:
          {
            // Other keys, including multi-byte keys for field numbers of 16 and up, are decoded
            // and their values skipped.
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
    
    public static CurrentSeasonRankingAllianceQueryResponse DeserializeLengthDelimited(Stream stream, CurrentSeasonRankingAllianceQueryResponse instance) {
      if (instance.AlliancesInRanking == null)
        instance.AlliancesInRanking = new List<Com.Elroria.Millennium.Protobuf.Events.RankingAlliance>();
      // Varint byte count plus the current position gives the absolute end. For example, a prefix
      // of 40 with the stream then at 10 means decoding stops at 50.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Data ending before limit means the message was truncated.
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
          case 18:
            instance.AlliancesInRanking.Add(Com.Elroria.Millennium.Protobuf.Events.RankingAlliance.DeserializeLengthDelimited(stream));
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
      // Ending past limit means an entry's own length prefix ran beyond this message's bytes.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static CurrentSeasonRankingAllianceQueryResponse DeserializeLength(Stream stream, int length, CurrentSeasonRankingAllianceQueryResponse instance) {
      if (instance.AlliancesInRanking == null)
        instance.AlliancesInRanking = new List<Com.Elroria.Millennium.Protobuf.Events.RankingAlliance>();
      // The caller supplies the byte count here instead of a prefix in the stream.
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
          case 18:
            instance.AlliancesInRanking.Add(Com.Elroria.Millennium.Protobuf.Events.RankingAlliance.DeserializeLengthDelimited(stream));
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
    
    public static void Serialize(Stream stream, CurrentSeasonRankingAllianceQueryResponse instance) {
      // One scratch stream is reused for the error and every list entry, and is pushed back after
      // the last one.
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.AlliancesInRanking != null)
      {
        // Each entry is written as its own tag 18, varint length and payload. Three entries give
        // three such records, which decode back to three list items in the same order.
        foreach (var i in instance.AlliancesInRanking)
        {
          stream.WriteByte(18);
          // Cleared for each entry so that each length prefix counts only that entry's bytes.
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Events.RankingAlliance.Serialize(msField, i);
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(CurrentSeasonRankingAllianceQueryResponse instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// The whole message is built in memory first so its length can be written as the varint
    /// prefix.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, CurrentSeasonRankingAllianceQueryResponse instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
