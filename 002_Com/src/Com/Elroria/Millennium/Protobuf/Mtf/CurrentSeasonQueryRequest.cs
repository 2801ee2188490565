/*
 * Protocol buffer message with a single integer as field 1, read in three framings and written by
 * one method. Each reader turns key byte 8 into RegionId and skips any other key. The readers
 * differ only in their stopping point: the end of the stream, a varint length prefix, or a count
 * from the caller. The writer puts out the key and value on every call, even when RegionId is 0.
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
  /// Asks for the running season of a region.
  /// </summary>
  [global::System.Serializable]
  public class CurrentSeasonQueryRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, a varint. It keeps its default of 0 when the input lacks it, and a repeated entry
    /// overwrites the earlier one.
    /// </summary>
    public int RegionId;
    
    #endregion
    
    #region Constructors
    
    public CurrentSeasonQueryRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    public IProtoBuf ToObject(byte[] buffer) {
      // Fills this object from the buffer and returns it, leaving RegionId unchanged if field 1 is
      // absent.
      return (IProtoBuf)CurrentSeasonQueryRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static CurrentSeasonQueryRequest Deserialize(Stream stream) {
      var instance = new CurrentSeasonQueryRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static CurrentSeasonQueryRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new CurrentSeasonQueryRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static CurrentSeasonQueryRequest DeserializeLength(Stream stream, int length) {
      var instance = new CurrentSeasonQueryRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static CurrentSeasonQueryRequest Deserialize(byte[] buffer) {
      var instance = new CurrentSeasonQueryRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static CurrentSeasonQueryRequest Deserialize(byte[] buffer, CurrentSeasonQueryRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static CurrentSeasonQueryRequest Deserialize(Stream stream, CurrentSeasonQueryRequest instance) {
      // No length is known here, so reading ends only when the stream runs out.
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key byte 8 means field 1 with wire type 0, since (1 << 3) | 0 = 8.
          case 8:
            // The cast keeps the low 32 bits, so a 64-bit encoding of -1 reads back as -1.
            instance.RegionId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Any key not matched above, including one with two or more varint bytes, is decoded
            // and its value skipped. Field 0 is rejected as corrupt input.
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
    
    public static CurrentSeasonQueryRequest DeserializeLengthDelimited(Stream stream, CurrentSeasonQueryRequest instance) {
      // Converts the varint byte count into an end position. Example: a body of 08 05 gets prefix
      // 2, so the limit is two bytes past the prefix.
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
      // A field that ran past the declared end leaves Position beyond the limit, and this throws.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static CurrentSeasonQueryRequest DeserializeLength(Stream stream, int length, CurrentSeasonQueryRequest instance) {
      // The end position comes from the caller's length instead of a prefix.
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
    
    public static void Serialize(Stream stream, CurrentSeasonQueryRequest instance) {
      
      // Written unconditionally, so RegionId 0 still encodes as 08 00.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.RegionId);
    }
    
    public static byte[] SerializeToBytes(CurrentSeasonQueryRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, CurrentSeasonQueryRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      // The body follows its varint length, e.g. 02 08 05 for RegionId 5.
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
