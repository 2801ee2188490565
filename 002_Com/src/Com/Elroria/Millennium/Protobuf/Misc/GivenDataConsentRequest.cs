/*
 * Encodes and decodes a protocol buffer message with no fields, so Serialize writes nothing and
 * its body is always empty. The readers still walk any input key by key and skip each field they
 * find. Input with extra fields therefore parses without error, while a key with field number 0
 * raises ProtocolBufferException. SerializeLengthDelimited emits only a zero length prefix.
 */
namespace Com.Elroria.Millennium.Protobuf.Misc {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Tells the server the player agreed to data use.
  /// </summary>
  [global::System.Serializable]
  public class GivenDataConsentRequest : IProtoBuf {
    #region Fields
    
    #endregion
    
    #region Constructors
    
    public GivenDataConsentRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// No field is stored, so this only walks the buffer's keys and returns this unchanged.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)GivenDataConsentRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    /// <summary>
    /// Reads to the end of the stream and stores nothing.
    /// </summary>
    public static GivenDataConsentRequest Deserialize(Stream stream) {
      var instance = new GivenDataConsentRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static GivenDataConsentRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new GivenDataConsentRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static GivenDataConsentRequest DeserializeLength(Stream stream, int length) {
      var instance = new GivenDataConsentRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static GivenDataConsentRequest Deserialize(byte[] buffer) {
      var instance = new GivenDataConsentRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static GivenDataConsentRequest Deserialize(byte[] buffer, GivenDataConsentRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// An empty stream returns at once. Any key goes to the default branch, where it is decoded,
    /// rejected if its field number is 0, and skipped by its wire type.
    /// </summary>
    public static GivenDataConsentRequest Deserialize(Stream stream, GivenDataConsentRequest instance) {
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
    
    public static GivenDataConsentRequest DeserializeLengthDelimited(Stream stream, GivenDataConsentRequest instance) {
      // A prefix of 0 makes limit equal to the current Position, so the loop body never runs and
      // nothing more is consumed.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // A stream that ends before the declared length has been skipped counts as truncated.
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
      // This is reached when a skipped value extended past the declared end.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static GivenDataConsentRequest DeserializeLength(Stream stream, int length, GivenDataConsentRequest instance) {
      // The caller's length counts from the current Position. A length of 0 reads nothing.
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
    /// The body is empty, so SerializeToBytes returns a zero-length array.
    /// </summary>
    public static void Serialize(Stream stream, GivenDataConsentRequest instance) {
    }
    
    public static byte[] SerializeToBytes(GivenDataConsentRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Writes the single varint byte 0, which DeserializeLengthDelimited reads back as an empty
    /// message.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, GivenDataConsentRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
