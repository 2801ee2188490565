/*
 * Encodes and decodes a request that carries no fields, in the protocol buffers wire format
 * through SilentOrbit's ProtocolParser. Its encoding is always empty, and reading only checks that
 * the input is well formed, skipping any field it finds. The three reading loops stop at the end
 * of the stream, at a length read from the stream, or at a length the caller gives. Serialize is
 * the one writer that the other output forms wrap.
 */
namespace Com.Elroria.Millennium.Protobuf.Account {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Tells the server that the app went to the background.
  /// </summary>
  [global::System.Serializable]
  public class ApplicationDidEnterBackgroundRequest : IProtoBuf {
    #region Fields
    
    #endregion
    
    #region Constructors
    
    public ApplicationDidEnterBackgroundRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Returns this object with its content unchanged, since no field can be read into it.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)ApplicationDidEnterBackgroundRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static ApplicationDidEnterBackgroundRequest Deserialize(Stream stream) {
      var instance = new ApplicationDidEnterBackgroundRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ApplicationDidEnterBackgroundRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new ApplicationDidEnterBackgroundRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ApplicationDidEnterBackgroundRequest DeserializeLength(Stream stream, int length) {
      var instance = new ApplicationDidEnterBackgroundRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static ApplicationDidEnterBackgroundRequest Deserialize(byte[] buffer) {
      var instance = new ApplicationDidEnterBackgroundRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ApplicationDidEnterBackgroundRequest Deserialize(byte[] buffer, ApplicationDidEnterBackgroundRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Every key read here is unknown and skipped, so input that contains fields still parses; the
    /// loop ends only at the end of the stream.
    /// </summary>
    public static ApplicationDidEnterBackgroundRequest Deserialize(Stream stream, ApplicationDidEnterBackgroundRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // ReadKey completes keys that span several bytes; field number 0 marks a broken stream
          // and throws instead of being skipped.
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
    
    /// <summary>
    /// Reads a varint length and consumes exactly that many bytes past the prefix, so the stream
    /// must report Position. A prefix of 0 returns at once.
    /// </summary>
    public static ApplicationDidEnterBackgroundRequest DeserializeLengthDelimited(Stream stream, ApplicationDidEnterBackgroundRequest instance) {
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
      // A skipped field that overran the limit leaves the position past it, and that is rejected.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    /// <summary>
    /// Consumes a number of bytes given by the caller, counted from the current position, with no
    /// prefix; a length of 0 returns at once.
    /// </summary>
    public static ApplicationDidEnterBackgroundRequest DeserializeLength(Stream stream, int length, ApplicationDidEnterBackgroundRequest instance) {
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
    /// Writes nothing, as the message has no fields.
    /// </summary>
    public static void Serialize(Stream stream, ApplicationDidEnterBackgroundRequest instance) {
    }
    
    /// <summary>
    /// Always returns an empty array.
    /// </summary>
    public static byte[] SerializeToBytes(ApplicationDidEnterBackgroundRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// The length prefix is 0, so this writes the single byte 0.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, ApplicationDidEnterBackgroundRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
