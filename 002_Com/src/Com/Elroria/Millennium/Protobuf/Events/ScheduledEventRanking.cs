/*
 * Reads and writes a protobuf message made of two repeated nested fields: players as field 1 and
 * alliances as field 2. Each entry is its own length-delimited record. All deserialize paths first
 * make sure both lists exist, then append each entry in stream order through the entry type's
 * length-delimited reader. They stop at end of stream, at a length prefix, or at a caller-given
 * length. Serialize borrows a buffer stream from ProtocolParser.Stack and reuses it for every
 * entry to measure its length before writing it out. It returns the buffer when done.
 */
namespace Com.Elroria.Millennium.Protobuf.Events {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Ranking tables of an event.
  /// </summary>
  [global::System.Serializable]
  public class ScheduledEventRanking : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Repeated field 1. Serialize skips it if null, and an empty list writes nothing, so both read
    /// back as an empty list.
    /// </summary>
    public List<RankingPlayer> PlayersInRanking;
    
    /// <summary>
    /// Repeated field 2, handled the same way as PlayersInRanking.
    /// </summary>
    public List<RankingAlliance> AlliancesInRanking;
    
    #endregion
    
    #region Constructors
    
    public ScheduledEventRanking() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Parses into this object. Entries are appended, so reusing an instance that already holds
    /// entries keeps the old entries ahead of the new ones.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)ScheduledEventRanking.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static ScheduledEventRanking Deserialize(Stream stream) {
      var instance = new ScheduledEventRanking();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ScheduledEventRanking DeserializeLengthDelimited(Stream stream) {
      var instance = new ScheduledEventRanking();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ScheduledEventRanking DeserializeLength(Stream stream, int length) {
      var instance = new ScheduledEventRanking();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static ScheduledEventRanking Deserialize(byte[] buffer) {
      var instance = new ScheduledEventRanking();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ScheduledEventRanking Deserialize(byte[] buffer, ScheduledEventRanking instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ScheduledEventRanking Deserialize(Stream stream, ScheduledEventRanking instance) {
      // Creating the lists before the loop means a parsed message never has null lists, even when
      // it had no entries.
      if (instance.PlayersInRanking == null)
        instance.PlayersInRanking = new List<RankingPlayer>();
      if (instance.AlliancesInRanking == null)
        instance.AlliancesInRanking = new List<RankingAlliance>();
      while(true)
      {
        // Reads until end of stream; entries of both fields may come in any order and interleave.
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // 10 is (1 << 3) | 2, field 1 length-delimited; each occurrence adds one player.
          case 10:
            instance.PlayersInRanking.Add(RankingPlayer.DeserializeLengthDelimited(stream));
            continue;
          // 18 is (2 << 3) | 2, field 2 length-delimited; each occurrence adds one alliance.
          case 18:
            instance.AlliancesInRanking.Add(RankingAlliance.DeserializeLengthDelimited(stream));
            continue;
          default:
          {
            // Unrecognized keys are decoded in full and their payloads skipped; field 0 is
            // rejected as corrupt.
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
    
    public static ScheduledEventRanking DeserializeLengthDelimited(Stream stream, ScheduledEventRanking instance) {
      // The lists are ensured here too, so they exist even when the prefix is 0 and the loop never
      // runs.
      if (instance.PlayersInRanking == null)
        instance.PlayersInRanking = new List<RankingPlayer>();
      if (instance.AlliancesInRanking == null)
        instance.AlliancesInRanking = new List<RankingAlliance>();
      long limit = ProtocolParser.ReadUInt32(stream);
      // The limit counts from the position after the prefix is read.
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // End of stream before the limit means the prefix overstated the bytes available.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.PlayersInRanking.Add(RankingPlayer.DeserializeLengthDelimited(stream));
            continue;
          case 18:
            instance.AlliancesInRanking.Add(RankingAlliance.DeserializeLengthDelimited(stream));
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
      // Throws if the last entry ran past the boundary.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static ScheduledEventRanking DeserializeLength(Stream stream, int length, ScheduledEventRanking instance) {
      if (instance.PlayersInRanking == null)
        instance.PlayersInRanking = new List<RankingPlayer>();
      if (instance.AlliancesInRanking == null)
        instance.AlliancesInRanking = new List<RankingAlliance>();
      // The caller supplies the byte count; no prefix is read.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.PlayersInRanking.Add(RankingPlayer.DeserializeLengthDelimited(stream));
            continue;
          case 18:
            instance.AlliancesInRanking.Add(RankingAlliance.DeserializeLengthDelimited(stream));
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
    
    public static void Serialize(Stream stream, ScheduledEventRanking instance) {
      // One buffer stream is borrowed and reused for all entries of both lists.
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.PlayersInRanking != null)
      {
        foreach (var i in instance.PlayersInRanking)
        {
          stream.WriteByte(10);
          // Reset per entry; otherwise each length would include the entries written before it.
          msField.SetLength(0);
          RankingPlayer.Serialize(msField, i);
          // Each entry goes out as tag, varint length, body. Two players and one alliance give
          // three such records, players first.
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      
      if (instance.AlliancesInRanking != null)
      {
        foreach (var i in instance.AlliancesInRanking)
        {
          stream.WriteByte(18);
          msField.SetLength(0);
          RankingAlliance.Serialize(msField, i);
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      // Returns the buffer to the shared stack.
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(ScheduledEventRanking instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// With both lists null or empty this writes a single 00 length byte.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, ScheduledEventRanking instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
