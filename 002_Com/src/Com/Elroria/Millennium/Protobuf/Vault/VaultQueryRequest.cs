/*
 * Carries no fields and converts an empty protobuf message to and from bytes. The read overloads
 * still walk the input and skip every key, so any fields a sender includes are consumed and
 * dropped. Writing produces no bytes at all. The three loops differ only in where they stop: at
 * the end of the stream, at a varint length prefix, or at a length the caller gives.
 */
namespace Com.Elroria.Millennium.Protobuf.Vault {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Asks for the vault level and the running investment.
  /// </summary>
  [global::System.Serializable]
  public class VaultQueryRequest : IProtoBuf {
    #region Fields
    
    #endregion
    
    #region Constructors
    
    public VaultQueryRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Has nothing to fill, so it only checks that buffer parses as keys and values.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)VaultQueryRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static VaultQueryRequest Deserialize(Stream stream) {
      var instance = new VaultQueryRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static VaultQueryRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new VaultQueryRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static VaultQueryRequest DeserializeLength(Stream stream, int length) {
      var instance = new VaultQueryRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static VaultQueryRequest Deserialize(byte[] buffer) {
      var instance = new VaultQueryRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static VaultQueryRequest Deserialize(byte[] buffer, VaultQueryRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Every key lands in default. ReadKey decodes it, field 0 throws, and SkipKey passes over its
    /// value. An empty stream returns at once.
    /// </summary>
    public static VaultQueryRequest Deserialize(Stream stream, VaultQueryRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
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
      
      return instance;
    }
    
    public static VaultQueryRequest DeserializeLengthDelimited(Stream stream, VaultQueryRequest instance) {
      // A prefix of 0, which is what SerializeLengthDelimited writes, makes limit equal to
      // Position, so the loop never runs.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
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
      // Reached only when a skipped value ran past limit.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static VaultQueryRequest DeserializeLength(Stream stream, int length, VaultQueryRequest instance) {
      // The caller has already read the length, so limit is an absolute offset in the stream.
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
    /// There are no fields, so nothing is written and SerializeToBytes returns an empty array.
    /// </summary>
    public static void Serialize(Stream stream, VaultQueryRequest instance) {
    }
    
    public static byte[] SerializeToBytes(VaultQueryRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Writes a lone varint 0 as the length, followed by no bytes.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, VaultQueryRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
