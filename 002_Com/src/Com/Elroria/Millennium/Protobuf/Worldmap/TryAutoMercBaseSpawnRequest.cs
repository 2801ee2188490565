/*
 * Converts a message without fields to and from the protocol buffer wire format. The Deserialize
 * overloads create or take an instance and run one of three loops: to the end of the stream, to a
 * varint length prefix, or to a length the caller gives. With no case labels, every key is read,
 * its field number is checked for 0, and its value is skipped, so nothing is stored. Serialize
 * writes no bytes, which makes SerializeToBytes return an empty array and SerializeLengthDelimited
 * write only a 0 prefix.
 */
namespace Com.Elroria.Millennium.Protobuf.Worldmap {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Cheat: lets the server try to spawn a mercenary base now.
  /// </summary>
  [global::System.Serializable]
  public class TryAutoMercBaseSpawnRequest : IProtoBuf {
    #region Fields
    
    #endregion
    
    #region Constructors
    
    public TryAutoMercBaseSpawnRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Reads the buffer into this object and returns it. Since there are no fields, only the format
    /// checks have any effect.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)TryAutoMercBaseSpawnRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static TryAutoMercBaseSpawnRequest Deserialize(Stream stream) {
      var instance = new TryAutoMercBaseSpawnRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static TryAutoMercBaseSpawnRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new TryAutoMercBaseSpawnRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static TryAutoMercBaseSpawnRequest DeserializeLength(Stream stream, int length) {
      var instance = new TryAutoMercBaseSpawnRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static TryAutoMercBaseSpawnRequest Deserialize(byte[] buffer) {
      var instance = new TryAutoMercBaseSpawnRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static TryAutoMercBaseSpawnRequest Deserialize(byte[] buffer, TryAutoMercBaseSpawnRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Loops until the stream ends. Any bytes present are treated as fields to validate and skip.
    /// </summary>
    public static TryAutoMercBaseSpawnRequest Deserialize(Stream stream, TryAutoMercBaseSpawnRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          default:
          {
            // The first key byte has already been read, so ReadKey is given it to finish reading
            // the key, which can be several bytes for large field numbers.
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            // A zero field number means the bytes do not form a valid key here, and decoding stops
            // with an exception.
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            // SkipKey moves past the value using its wire type, for example by reading a length
            // and skipping that many bytes for wire type 2.
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static TryAutoMercBaseSpawnRequest DeserializeLengthDelimited(Stream stream, TryAutoMercBaseSpawnRequest instance) {
      // The prefix written by SerializeLengthDelimited for this message is 0, which makes the
      // limit the current position.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Raised when the stream ends before the limit, which means the declared length was larger
        // than the data.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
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
      // Detects a skipped value that went past the declared end.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static TryAutoMercBaseSpawnRequest DeserializeLength(Stream stream, int length, TryAutoMercBaseSpawnRequest instance) {
      // Same as the prefixed loop, with the end taken from the caller's length.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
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
    /// Writes nothing, since there are no fields.
    /// </summary>
    public static void Serialize(Stream stream, TryAutoMercBaseSpawnRequest instance) {
    }
    
    public static byte[] SerializeToBytes(TryAutoMercBaseSpawnRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, TryAutoMercBaseSpawnRequest instance) {
      // The buffer is always empty here, so only a one-byte 0 prefix goes to the stream.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
