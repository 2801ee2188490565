/*
 * Encodes and decodes a protobuf message with up to four embedded messages: an error, a season, a
 * player ranking entry and an alliance ranking entry. Each is left null when absent. The
 * Deserialize variants share one tag loop and differ only in how the end of the message is found:
 * end of stream, a varint length prefix, or a length given by the caller. Each embedded field goes
 * to its own type's length-delimited reader. Serialize writes each non-null field as tag, varint
 * length and payload. It borrows a scratch MemoryStream from ProtocolParser.Stack to learn each
 * payload's length first, then returns it.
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
  /// The running season with the player's and the alliance's rank.
  /// </summary>
  [global::System.Serializable]
  public class CurrentSeasonQueryResponse : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, tag byte 10. Null when the field was not on the wire; Serialize writes it only when
    /// non-null, as it does for the three fields below.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    
    public Season Season;
    
    public Com.Elroria.Millennium.Protobuf.Events.RankingPlayer PlayerRanking;
    
    public Com.Elroria.Millennium.Protobuf.Events.RankingAlliance AllianceRanking;
    
    #endregion
    
    #region Constructors
    
    public CurrentSeasonQueryResponse() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Decodes buffer into this existing object rather than a new one. Fields already set stay
    /// unless the buffer carries them, and a field present in both is merged by the nested type's
    /// reader.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)CurrentSeasonQueryResponse.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    /// <summary>
    /// Reads until the stream reports end of data, so the stream must hold this one message and
    /// nothing after it. Use DeserializeLengthDelimited when messages are packed back to back.
    /// </summary>
    public static CurrentSeasonQueryResponse Deserialize(Stream stream) {
      var instance = new CurrentSeasonQueryResponse();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static CurrentSeasonQueryResponse DeserializeLengthDelimited(Stream stream) {
      var instance = new CurrentSeasonQueryResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static CurrentSeasonQueryResponse DeserializeLength(Stream stream, int length) {
      var instance = new CurrentSeasonQueryResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static CurrentSeasonQueryResponse Deserialize(byte[] buffer) {
      var instance = new CurrentSeasonQueryResponse();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static CurrentSeasonQueryResponse Deserialize(byte[] buffer, CurrentSeasonQueryResponse instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Each tag byte packs the field number and wire type as (field &lt;&lt; 3) | wireType. For
    /// example, 18 = (2 &lt;&lt; 3) | 2 is field 2 with wire type 2, a length-prefixed payload.
    /// Only the single-byte tags 10, 18, 26 and 34 for fields 1 to 4 have fast cases.
    /// </summary>
    public static CurrentSeasonQueryResponse Deserialize(Stream stream, CurrentSeasonQueryResponse instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        // Running out of data between fields is the normal finish here, unlike the bounded readers
        // below, where it throws.
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          case 10:
            // A second occurrence of field 1 is merged into the object already read instead of
            // replacing it; the other three fields are handled the same way.
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if (instance.Season == null)
              instance.Season = Season.DeserializeLengthDelimited(stream);
            else
              Season.DeserializeLengthDelimited(stream, instance.Season);
            continue;
          case 26:
            if (instance.PlayerRanking == null)
              instance.PlayerRanking = Com.Elroria.Millennium.Protobuf.Events.RankingPlayer.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Events.RankingPlayer.DeserializeLengthDelimited(stream, instance.PlayerRanking);
            continue;
          case 34:
            if (instance.AllianceRanking == null)
              instance.AllianceRanking = Com.Elroria.Millennium.Protobuf.Events.RankingAlliance.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Events.RankingAlliance.DeserializeLengthDelimited(stream, instance.AllianceRanking);
            continue;
          // Any other byte is the first byte of a key. ReadKey finishes decoding it, which covers
          // field numbers of 16 and up (whose keys take more than one byte) and fields 1 to 4 sent
          // with another wire type. SkipKey then discards the value, so unknown fields do not stop
          // decoding.
          default:
          {
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            // Field number 0 is not valid protobuf, so it means the reader has lost its place in
            // the data.
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static CurrentSeasonQueryResponse DeserializeLengthDelimited(Stream stream, CurrentSeasonQueryResponse instance) {
      // The message is preceded by a varint byte count, which is turned into an absolute end
      // position; this needs a stream that reports Position. For example, a prefix of 12, with the
      // stream at position 100 after it, gives a limit of 112.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Data ending before limit is a truncated message, so this throws instead of returning a
        // partial object.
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
            if (instance.Season == null)
              instance.Season = Season.DeserializeLengthDelimited(stream);
            else
              Season.DeserializeLengthDelimited(stream, instance.Season);
            continue;
          case 26:
            if (instance.PlayerRanking == null)
              instance.PlayerRanking = Com.Elroria.Millennium.Protobuf.Events.RankingPlayer.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Events.RankingPlayer.DeserializeLengthDelimited(stream, instance.PlayerRanking);
            continue;
          case 34:
            if (instance.AllianceRanking == null)
              instance.AllianceRanking = Com.Elroria.Millennium.Protobuf.Events.RankingAlliance.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Events.RankingAlliance.DeserializeLengthDelimited(stream, instance.AllianceRanking);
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
      // The loop stops once Position reaches or passes limit. Ending beyond it means a nested
      // field's length ran over this message's boundary.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static CurrentSeasonQueryResponse DeserializeLength(Stream stream, int length, CurrentSeasonQueryResponse instance) {
      // Works like DeserializeLengthDelimited, except the byte count comes from the caller instead
      // of a prefix in the stream.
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
            if (instance.Season == null)
              instance.Season = Season.DeserializeLengthDelimited(stream);
            else
              Season.DeserializeLengthDelimited(stream, instance.Season);
            continue;
          case 26:
            if (instance.PlayerRanking == null)
              instance.PlayerRanking = Com.Elroria.Millennium.Protobuf.Events.RankingPlayer.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Events.RankingPlayer.DeserializeLengthDelimited(stream, instance.PlayerRanking);
            continue;
          case 34:
            if (instance.AllianceRanking == null)
              instance.AllianceRanking = Com.Elroria.Millennium.Protobuf.Events.RankingAlliance.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Events.RankingAlliance.DeserializeLengthDelimited(stream, instance.AllianceRanking);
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
    
    
    /// <summary>
    /// Returns the bare message without a length prefix; read it back with Deserialize(byte[]), not
    /// the length-delimited readers.
    /// </summary>
    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }
    #region Serialize
    
    public static void Serialize(Stream stream, CurrentSeasonQueryResponse instance) {
      // One scratch stream is taken here and reused for all four fields. It is pushed back at the
      // end so later calls can use it again.
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.Error != null)
      {
        // The payload goes into the scratch stream first because its varint length has to be
        // written before it.
        stream.WriteByte(10);
        // Clears what the previous field or call left behind, so each length covers only this
        // field's payload.
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.Season != null)
      {
        stream.WriteByte(18);
        msField.SetLength(0);
        Season.Serialize(msField, instance.Season);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.PlayerRanking != null)
      {
        stream.WriteByte(26);
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Events.RankingPlayer.Serialize(msField, instance.PlayerRanking);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.AllianceRanking != null)
      {
        stream.WriteByte(34);
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Events.RankingAlliance.Serialize(msField, instance.AllianceRanking);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(CurrentSeasonQueryResponse instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Serializes to a byte array first because the varint length prefix must be known before any
    /// payload byte is written.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, CurrentSeasonQueryResponse instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
