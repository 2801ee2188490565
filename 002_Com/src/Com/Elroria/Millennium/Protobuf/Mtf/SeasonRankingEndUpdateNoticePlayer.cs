/*
 * Reads and writes the end-of-season notice for a single player as protocol buffer bytes, with the
 * same field layout as the alliance notice except that field 2 holds a RankingPlayer, the entry
 * type used by the ranking page response. Fields 1 and 2 are single nested messages that merge
 * when repeated, while fields 3 and 4 are repeated Quantity and Stat messages appended in order.
 * The stream, length-prefixed and caller-length readers share one key dispatch, and writing emits
 * the fields in number order through a borrowed scratch stream.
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
  /// Pushed when a season ended: the player's final rank and the rewards.
  /// </summary>
  [global::System.Serializable]
  public class SeasonRankingEndUpdateNoticePlayer : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, parsed by Season.DeserializeLengthDelimited from this namespace; left null when
    /// absent.
    /// </summary>
    public Season EndedSeason;
    
    /// <summary>
    /// Field 2; a key 18 followed by a zero length still produces a non-null object here.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Events.RankingPlayer PlayerRanking;
    
    /// <summary>
    /// Field 3; one element per occurrence on the wire, order kept.
    /// </summary>
    public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> InventoryList;
    
    /// <summary>
    /// Field 4; like InventoryList, never null after a deserialize call and never deduplicated.
    /// </summary>
    public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
    
    #endregion
    
    #region Constructors
    
    public SeasonRankingEndUpdateNoticePlayer() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Parses into this object, so calling it twice with buffers that hold the same entries leaves
    /// each entry in the lists twice.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)SeasonRankingEndUpdateNoticePlayer.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static SeasonRankingEndUpdateNoticePlayer Deserialize(Stream stream) {
      var instance = new SeasonRankingEndUpdateNoticePlayer();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static SeasonRankingEndUpdateNoticePlayer DeserializeLengthDelimited(Stream stream) {
      var instance = new SeasonRankingEndUpdateNoticePlayer();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static SeasonRankingEndUpdateNoticePlayer DeserializeLength(Stream stream, int length) {
      var instance = new SeasonRankingEndUpdateNoticePlayer();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static SeasonRankingEndUpdateNoticePlayer Deserialize(byte[] buffer) {
      var instance = new SeasonRankingEndUpdateNoticePlayer();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static SeasonRankingEndUpdateNoticePlayer Deserialize(byte[] buffer, SeasonRankingEndUpdateNoticePlayer instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static SeasonRankingEndUpdateNoticePlayer Deserialize(Stream stream, SeasonRankingEndUpdateNoticePlayer instance) {
      // The lists must exist before the loop, since cases 26 and 34 add to them without checking.
      if (instance.InventoryList == null)
        instance.InventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if (instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        // End of input is the only stop here, so the caller must hand over a stream holding just
        // this message.
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key 10: field 1, wire type 2. A repeated season field is parsed into the existing
          // EndedSeason, so later values overwrite earlier ones.
          case 10:
            if (instance.EndedSeason == null)
              instance.EndedSeason = Season.DeserializeLengthDelimited(stream);
            else
              Season.DeserializeLengthDelimited(stream, instance.EndedSeason);
            continue;
          // Key 18 selects field 2; when PlayerRanking already exists, the new bytes are read into
          // it instead of into a new object.
          case 18:
            if (instance.PlayerRanking == null)
              instance.PlayerRanking = Com.Elroria.Millennium.Protobuf.Events.RankingPlayer.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Events.RankingPlayer.DeserializeLengthDelimited(stream, instance.PlayerRanking);
            continue;
          // Each key 26 adds one Quantity, as each key 34 below adds one Stat.
          case 26:
            instance.InventoryList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          default:
          {
            // Bytes outside the four known keys, including a field 1 to 4 sent with another wire
            // type such as key 8, go through ReadKey and SkipKey, so such a value is ignored
            // rather than parsed.
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            // A zero field number can only come from misaligned or corrupt bytes, so parsing stops
            // with an exception.
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static SeasonRankingEndUpdateNoticePlayer DeserializeLengthDelimited(Stream stream, SeasonRankingEndUpdateNoticePlayer instance) {
      if (instance.InventoryList == null)
        instance.InventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if (instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // The prefix is read as a 32-bit varint and widened to long before Position is added to it.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // A missing byte before limit means the message was cut short.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if (instance.EndedSeason == null)
              instance.EndedSeason = Season.DeserializeLengthDelimited(stream);
            else
              Season.DeserializeLengthDelimited(stream, instance.EndedSeason);
            continue;
          case 18:
            if (instance.PlayerRanking == null)
              instance.PlayerRanking = Com.Elroria.Millennium.Protobuf.Events.RankingPlayer.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Events.RankingPlayer.DeserializeLengthDelimited(stream, instance.PlayerRanking);
            continue;
          case 26:
            instance.InventoryList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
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
      // Position past limit after the loop shows that the last item read beyond this message's own
      // bytes.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static SeasonRankingEndUpdateNoticePlayer DeserializeLength(Stream stream, int length, SeasonRankingEndUpdateNoticePlayer instance) {
      if (instance.InventoryList == null)
        instance.InventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if (instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // For a length of 0 the loop body never runs and the instance comes back with only its lists
      // ensured.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if (instance.EndedSeason == null)
              instance.EndedSeason = Season.DeserializeLengthDelimited(stream);
            else
              Season.DeserializeLengthDelimited(stream, instance.EndedSeason);
            continue;
          case 18:
            if (instance.PlayerRanking == null)
              instance.PlayerRanking = Com.Elroria.Millennium.Protobuf.Events.RankingPlayer.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Events.RankingPlayer.DeserializeLengthDelimited(stream, instance.PlayerRanking);
            continue;
          case 26:
            instance.InventoryList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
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
    
    public static void Serialize(Stream stream, SeasonRankingEndUpdateNoticePlayer instance) {
      // Borrowed from the shared ProtocolParser.Stack; reused for each nested field, cleared
      // between uses, and pushed back after the last.
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.EndedSeason != null)
      {
        stream.WriteByte(10);
        // SetLength(0) empties the scratch stream and, since Position can't exceed Length, moves
        // Position back to 0 for the next write.
        msField.SetLength(0);
        Season.Serialize(msField, instance.EndedSeason);
        // The length is taken after serializing into scratch: for a Season holding 5, 10 and 20 it
        // is 6, so the bytes written are 10, 6 and then those six.
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        // WriteTo copies the whole scratch buffer to stream regardless of its Position.
        msField.WriteTo(stream);
      }
      
      if (instance.PlayerRanking != null)
      {
        stream.WriteByte(18);
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Events.RankingPlayer.Serialize(msField, instance.PlayerRanking);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      // Null and empty lists write nothing; the reader gives back an empty list either way.
      if (instance.InventoryList != null)
      {
        foreach (var i in instance.InventoryList)
        {
          stream.WriteByte(26);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      
      if (instance.StatList != null)
      {
        foreach (var i in instance.StatList)
        {
          // Each Stat is its own key 34 record, so a list of three writes three keys and three
          // length prefixes.
          stream.WriteByte(34);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, i);
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      // The scratch stream goes back on the shared stack for later Serialize calls.
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(SeasonRankingEndUpdateNoticePlayer instance) {
      // A fresh MemoryStream per call; ToArray returns only the written bytes.
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, SeasonRankingEndUpdateNoticePlayer instance) {
      // Builds the body first to learn its length, then writes the varint prefix and the body that
      // DeserializeLengthDelimited expects.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
