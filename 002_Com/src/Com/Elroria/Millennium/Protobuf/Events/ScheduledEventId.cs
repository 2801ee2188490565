/*
 * Reads and writes a two-field protobuf message with the SilentOrbit ProtocolBuffers parser. Field
 * 1 is Id and field 2 is EventCharacteristicWodId, both as varints. Every byte-array and stream
 * entry point funnels into one of three loops: read to end of stream, read a length prefix and
 * stop there, or stop after a length the caller gives. Serialize writes the fields in a fixed
 * order, and the ToBytes and length-delimited forms wrap it. Unknown fields are skipped, so a
 * message that carries extra fields still parses.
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
  /// Identifies one run of a scheduled event.
  /// </summary>
  [global::System.Serializable]
  public class ScheduledEventId : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1. The (ulong) cast on write and the (long) cast on read are inverse, so a negative Id
    /// survives the round trip, but it takes ten varint bytes on the wire.
    /// </summary>
    public long Id;
    
    /// <summary>
    /// Field 2. Writing sign-extends the int to 64 bits and reading keeps the low 32 bits, so -1
    /// goes out as a ten-byte varint and comes back as -1.
    /// </summary>
    public int EventCharacteristicWodId;
    
    #endregion
    
    #region Constructors
    
    public ScheduledEventId() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Parses into this object, not a new one, so any field missing from the buffer keeps the value
    /// it had before.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)ScheduledEventId.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static ScheduledEventId Deserialize(Stream stream) {
      var instance = new ScheduledEventId();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ScheduledEventId DeserializeLengthDelimited(Stream stream) {
      var instance = new ScheduledEventId();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ScheduledEventId DeserializeLength(Stream stream, int length) {
      var instance = new ScheduledEventId();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static ScheduledEventId Deserialize(byte[] buffer) {
      var instance = new ScheduledEventId();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ScheduledEventId Deserialize(byte[] buffer, ScheduledEventId instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads until ReadByte reports end of stream. An empty stream returns the instance untouched,
    /// and a field that appears twice ends with its last value.
    /// </summary>
    public static ScheduledEventId Deserialize(Stream stream, ScheduledEventId instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // 8 is the key for field 1 with wire type 0 (varint): (1 << 3) | 0.
          case 8:
            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          // 16 is (2 << 3) | 0, the key for field 2 as a varint.
          case 16:
            instance.EventCharacteristicWodId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Any other first byte may begin a longer key or a different wire type, so the full
            // key is decoded before SkipKey drops its payload by wire type. A zero byte decodes to
            // field 0, which protobuf forbids.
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
    
    public static ScheduledEventId DeserializeLengthDelimited(Stream stream, ScheduledEventId instance) {
      // The prefix counts bytes after itself, so the limit is taken from the position after the
      // prefix is read. Example: prefix 5 read at position 0 leaves Position 1, giving limit 6.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Running out before the limit means the prefix promised more bytes than the stream holds.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.EventCharacteristicWodId = (int)ProtocolParser.ReadUInt64(stream);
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
      // Position can only pass the limit when the last field ran over the boundary; that case
      // throws.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static ScheduledEventId DeserializeLength(Stream stream, int length, ScheduledEventId instance) {
      // Same as the prefixed reader, but the caller supplies the byte count and no prefix is read.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.EventCharacteristicWodId = (int)ProtocolParser.ReadUInt64(stream);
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
    /// Both fields are always written, zeros included. Id 300 and EventCharacteristicWodId 0 give
    /// 08 AC 02 10 00, five bytes.
    /// </summary>
    public static void Serialize(Stream stream, ScheduledEventId instance) {
      
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
      
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.EventCharacteristicWodId);
    }
    
    public static byte[] SerializeToBytes(ScheduledEventId instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Builds the body first so its length is known. The five-byte example above goes out as 05 08
    /// AC 02 10 00.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, ScheduledEventId instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
