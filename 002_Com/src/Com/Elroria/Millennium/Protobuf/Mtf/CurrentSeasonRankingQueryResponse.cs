/*
 * Reads and writes one page of the player ranking as protocol buffer bytes: an optional nested
 * error under field 1 and any number of player entries under field 2, each a length-prefixed
 * nested message. Three reading loops share one key dispatch and differ only in where they stop:
 * at end of stream, at a varint length prefix read first, or at a length the caller passes.
 * Overloads that take an instance fill that object in place and so merge into it, while the others
 * create a fresh one and delegate. Serialize borrows a scratch MemoryStream from
 * ProtocolParser.Stack to measure each nested message before writing its length.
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
  /// A page of the player ranking.
  /// </summary>
  [global::System.Serializable]
  public class CurrentSeasonRankingQueryResponse : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1; stays null when no error was sent, and Serialize then writes nothing for it.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    
    /// <summary>
    /// Field 2, one entry per occurrence in stream order; every deserialize overload creates it
    /// empty when null, so afterwards it is never null.
    /// </summary>
    public List<Com.Elroria.Millennium.Protobuf.Events.RankingPlayer> PlayersInRanking;
    
    #endregion
    
    #region Constructors
    
    public CurrentSeasonRankingQueryResponse() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Parses buffer into this object and returns it, so players are appended to any already in the
    /// list and an existing Error is merged into.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)CurrentSeasonRankingQueryResponse.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static CurrentSeasonRankingQueryResponse Deserialize(Stream stream) {
      var instance = new CurrentSeasonRankingQueryResponse();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static CurrentSeasonRankingQueryResponse DeserializeLengthDelimited(Stream stream) {
      var instance = new CurrentSeasonRankingQueryResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static CurrentSeasonRankingQueryResponse DeserializeLength(Stream stream, int length) {
      var instance = new CurrentSeasonRankingQueryResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static CurrentSeasonRankingQueryResponse Deserialize(byte[] buffer) {
      var instance = new CurrentSeasonRankingQueryResponse();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static CurrentSeasonRankingQueryResponse Deserialize(byte[] buffer, CurrentSeasonRankingQueryResponse instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static CurrentSeasonRankingQueryResponse Deserialize(Stream stream, CurrentSeasonRankingQueryResponse instance) {
      // Creating the list first lets case 18 add without a null check and leaves an empty list,
      // not null, when the input has no players.
      if (instance.PlayersInRanking == null)
        instance.PlayersInRanking = new List<Com.Elroria.Millennium.Protobuf.Events.RankingPlayer>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        // End of stream is the normal end here, so this loop consumes everything left in the
        // stream as part of this message.
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key byte 10 is (1 << 3) | 2, field 1 with wire type 2; a repeated field 1 merges into
          // the Error already read instead of replacing it.
          case 10:
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // Key byte 18 is (2 << 3) | 2: each occurrence is one length-prefixed player appended to
          // the list.
          case 18:
            instance.PlayersInRanking.Add(Com.Elroria.Millennium.Protobuf.Events.RankingPlayer.DeserializeLengthDelimited(stream));
            continue;
          default:
          {
            // Any other byte starts a key this switch does not know, possibly longer than one
            // byte, so it is decoded in full and its value skipped by wire type; unknown fields
            // are dropped.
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
    
    public static CurrentSeasonRankingQueryResponse DeserializeLengthDelimited(Stream stream, CurrentSeasonRankingQueryResponse instance) {
      if (instance.PlayersInRanking == null)
        instance.PlayersInRanking = new List<Com.Elroria.Millennium.Protobuf.Events.RankingPlayer>();
      // The varint prefix counts bytes after itself: a prefix of 40 that leaves Position at 3
      // gives limit 43.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Inside a length-delimited message, running out of bytes before the limit is an error
        // rather than a normal end.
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
            instance.PlayersInRanking.Add(Com.Elroria.Millennium.Protobuf.Events.RankingPlayer.DeserializeLengthDelimited(stream));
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
      // A nested read or skip can run past limit and end the loop with Position beyond it; this
      // check turns that into an error.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static CurrentSeasonRankingQueryResponse DeserializeLength(Stream stream, int length, CurrentSeasonRankingQueryResponse instance) {
      if (instance.PlayersInRanking == null)
        instance.PlayersInRanking = new List<Com.Elroria.Millennium.Protobuf.Events.RankingPlayer>();
      // The caller supplies the byte count, so no prefix is read.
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
            instance.PlayersInRanking.Add(Com.Elroria.Millennium.Protobuf.Events.RankingPlayer.DeserializeLengthDelimited(stream));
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
    
    public static void Serialize(Stream stream, CurrentSeasonRankingQueryResponse instance) {
      // One scratch stream serves all nested messages; each is written into it first so its length
      // is known before the prefix goes out.
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // Clearing it keeps bytes of the previous nested message out of this one.
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.PlayersInRanking != null)
      {
        // Each player becomes its own key 18 record with its own length; an empty list writes
        // nothing and reads back as an empty list.
        foreach (var i in instance.PlayersInRanking)
        {
          stream.WriteByte(18);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Events.RankingPlayer.Serialize(msField, i);
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      // Returned to the shared stack so later Serialize calls can borrow it again.
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(CurrentSeasonRankingQueryResponse instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, CurrentSeasonRankingQueryResponse instance) {
      // The whole message is built first because its length must be written before its bytes.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
