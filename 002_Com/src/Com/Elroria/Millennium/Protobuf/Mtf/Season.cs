/*
 * Reads and writes a season as three protocol buffer varint fields: Id as field 1,
 * SecondsSinceStart as field 2 and SecondsDuration as field 3. The three reading loops differ only
 * in where they stop, and each case overwrites its field, so a field sent twice keeps its last
 * value and a field absent from the input keeps whatever the instance already held. Serialize
 * writes all three fields on each call, zero included, so the output size depends only on the
 * magnitudes of the values.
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
  /// A season: its id, how long it runs and how far it is.
  /// </summary>
  [global::System.Serializable]
  public class Season : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Signed here but carried as an unsigned varint through casts both ways, so any long value
    /// survives a round trip.
    /// </summary>
    public long Id;
    
    public long SecondsSinceStart;
    
    public long SecondsDuration;
    
    #endregion
    
    #region Constructors
    
    public Season() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Overwrites only the fields present in buffer and returns this same object.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)Season.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static Season Deserialize(Stream stream) {
      var instance = new Season();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static Season DeserializeLengthDelimited(Stream stream) {
      var instance = new Season();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static Season DeserializeLength(Stream stream, int length) {
      var instance = new Season();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static Season Deserialize(byte[] buffer) {
      var instance = new Season();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static Season Deserialize(byte[] buffer, Season instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static Season Deserialize(Stream stream, Season instance) {
      // No lists to prepare here, since every field is a plain value.
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key byte 8 is (1 << 3) | 0, field 1 with wire type 0 (varint); likewise 16 and 24 are
          // fields 2 and 3.
          case 8:
            // Read as ulong and cast back: a value written from -1 arrives as 18446744073709551615
            // and becomes -1 again.
            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SecondsSinceStart = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.SecondsDuration = (long)ProtocolParser.ReadUInt64(stream);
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
      
      return instance;
    }
    
    public static Season DeserializeLengthDelimited(Stream stream, Season instance) {
      // Example: Id 5, SecondsSinceStart 10 and SecondsDuration 20 serialize to 6 bytes, so the
      // prefix is 6; read at Position 0 it leaves Position 1 and gives limit 7.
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
            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SecondsSinceStart = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.SecondsDuration = (long)ProtocolParser.ReadUInt64(stream);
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
      // Catches a varint or skipped value that ran across the end of this message into the bytes
      // that follow it.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static Season DeserializeLength(Stream stream, int length, Season instance) {
      // The caller's length replaces the prefix; a length of 0 reads nothing and returns the
      // instance unchanged.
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
            instance.SecondsSinceStart = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.SecondsDuration = (long)ProtocolParser.ReadUInt64(stream);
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
    
    public static void Serialize(Stream stream, Season instance) {
      
      // Written even when zero, so each serialized season carries all three keys; a value under
      // 128 takes one byte after its key.
      stream.WriteByte(8);
      // A negative Id becomes a large ulong and takes ten bytes as a varint.
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
      
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsSinceStart);
      
      stream.WriteByte(24);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsDuration);
    }
    
    /// <summary>
    /// ToArray copies out only the bytes written, not the stream's spare capacity.
    /// </summary>
    public static byte[] SerializeToBytes(Season instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, Season instance) {
      // Serializing first gives the byte count for the varint prefix that
      // DeserializeLengthDelimited reads back.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
