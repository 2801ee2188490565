/*
 * Reads and writes a two-field protobuf message: EventPoints as field 1 and EventRank as field 2,
 * both varints, using the SilentOrbit ProtocolBuffers parser. The byte-array and stream overloads
 * all lead to one of three read loops: to end of stream, to a length prefix, or to a caller-given
 * length. Each loop skips fields it does not know. Serialize always writes both fields in field
 * order, and ToBytes and SerializeLengthDelimited wrap its output.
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
  /// The player's points and rank in an event.
  /// </summary>
  [global::System.Serializable]
  public class ScheduledEventSimpleRanking : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1. The (ulong) and (long) casts are inverse, so any long value round-trips, and a
    /// negative one costs ten varint bytes.
    /// </summary>
    public long EventPoints;
    
    /// <summary>
    /// Field 2. It is sign-extended to 64 bits on write and cut to the low 32 bits on read, so -1
    /// is sent as ten bytes and read back as -1.
    /// </summary>
    public int EventRank;
    
    #endregion
    
    #region Constructors
    
    public ScheduledEventSimpleRanking() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Parses into this object; a field absent from the buffer keeps its earlier value.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)ScheduledEventSimpleRanking.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static ScheduledEventSimpleRanking Deserialize(Stream stream) {
      var instance = new ScheduledEventSimpleRanking();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ScheduledEventSimpleRanking DeserializeLengthDelimited(Stream stream) {
      var instance = new ScheduledEventSimpleRanking();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ScheduledEventSimpleRanking DeserializeLength(Stream stream, int length) {
      var instance = new ScheduledEventSimpleRanking();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static ScheduledEventSimpleRanking Deserialize(byte[] buffer) {
      var instance = new ScheduledEventSimpleRanking();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ScheduledEventSimpleRanking Deserialize(byte[] buffer, ScheduledEventSimpleRanking instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Stops when ReadByte reports end of stream. An empty stream leaves both fields unchanged, and
    /// a repeated field keeps its last value.
    /// </summary>
    public static ScheduledEventSimpleRanking Deserialize(Stream stream, ScheduledEventSimpleRanking instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // 8 is (1 << 3) | 0, field 1 as a varint.
          case 8:
            instance.EventPoints = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          // 16 is (2 << 3) | 0, field 2 as a varint.
          case 16:
            instance.EventRank = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Other first bytes are decoded as a full key and their payload skipped by wire type.
            // A key with field 0 is rejected.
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
    
    public static ScheduledEventSimpleRanking DeserializeLengthDelimited(Stream stream, ScheduledEventSimpleRanking instance) {
      // The prefix counts bytes after itself. Example: prefix 5 at Position 0 becomes limit 6 once
      // the one-byte prefix is consumed.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // End of stream inside the promised length throws rather than returning a partial message.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.EventPoints = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.EventRank = (int)ProtocolParser.ReadUInt64(stream);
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
      // Only a field that crosses the limit leaves Position past it; that case throws.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static ScheduledEventSimpleRanking DeserializeLength(Stream stream, int length, ScheduledEventSimpleRanking instance) {
      // The byte count comes from the caller instead of a prefix.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.EventPoints = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.EventRank = (int)ProtocolParser.ReadUInt64(stream);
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
    /// Zero values are written too. EventPoints 1500 and EventRank 3 give 08 DC 0B 10 03: 1500 is
    /// 92 + 11 × 128, so its varint is 0xDC (92 with the continuation bit) then 0x0B.
    /// </summary>
    public static void Serialize(Stream stream, ScheduledEventSimpleRanking instance) {
      
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.EventPoints);
      
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.EventRank);
    }
    
    public static byte[] SerializeToBytes(ScheduledEventSimpleRanking instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Prefixes the body with its varint length. The five-byte example above becomes 05 08 DC 0B 10
    /// 03.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, ScheduledEventSimpleRanking instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
