/*
 * Defines a protobuf message with an int duration in seconds and a long count of seconds since
 * start, as varint fields 1 and 2. The readers share one key-dispatch loop and differ only in how
 * the message end is found: end of stream, a varint length prefix, or a length supplied by the
 * caller. Reading into an existing instance overwrites only the fields present. The writer emits
 * both fields every time.
 */
namespace Com.Elroria.Millennium.Protobuf.Marches {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Length of a march leg and the time already spent on it.
  /// </summary>
  [global::System.Serializable]
  public class DurationData : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Wire field 1. It is read as a 64-bit varint and narrowed to int, so only the low 32 bits
    /// survive.
    /// </summary>
    public int SecondsDuration;
    
    /// <summary>
    /// Wire field 2, a 64-bit varint taken as signed two's complement.
    /// </summary>
    public long SecondsSinceStart;
    
    #endregion
    
    #region Constructors
    
    public DurationData() {
    }
    
    #endregion
    
    #region Object methods
    
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)DurationData.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static DurationData Deserialize(Stream stream) {
      var instance = new DurationData();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static DurationData DeserializeLengthDelimited(Stream stream) {
      var instance = new DurationData();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static DurationData DeserializeLength(Stream stream, int length) {
      var instance = new DurationData();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static DurationData Deserialize(byte[] buffer) {
      var instance = new DurationData();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static DurationData Deserialize(byte[] buffer, DurationData instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static DurationData Deserialize(Stream stream, DurationData instance) {
      // Runs until ReadByte returns -1, so the whole remaining stream is read as this message.
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          case 8:
            // Narrowing keeps only the low 32 bits. In an unchecked context, an incoming
            // 5000000000 becomes 5000000000 - 4294967296 = 705032704.
            instance.SecondsDuration = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SecondsSinceStart = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          // Unknown keys, and known fields with a wire type other than varint, are skipped and not
          // stored.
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
      
      return instance;
    }
    
    public static DurationData DeserializeLengthDelimited(Stream stream, DurationData instance) {
      // The limit marks the first byte after the message: the prefix value plus the position just
      // after the prefix.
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
            instance.SecondsDuration = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SecondsSinceStart = (long)ProtocolParser.ReadUInt64(stream);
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
      // Catches a value that crossed the declared end while being read.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static DurationData DeserializeLength(Stream stream, int length, DurationData instance) {
      // The caller-given length replaces a prefix, so the stream must already be positioned at the
      // first key.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.SecondsDuration = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SecondsSinceStart = (long)ProtocolParser.ReadUInt64(stream);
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
    
    public static void Serialize(Stream stream, DurationData instance) {
      
      stream.WriteByte(8);
      // In an unchecked context, a negative int is sign-extended, so -1 is written as
      // 0xFFFFFFFFFFFFFFFF in ten bytes. Reading it back and narrowing gives -1 again.
      ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsDuration);
      
      stream.WriteByte(16);
      // Written even when zero, like field 1.
      ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsSinceStart);
    }
    
    public static byte[] SerializeToBytes(DurationData instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, DurationData instance) {
      // The array is built first so its length can go in the varint prefix.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
