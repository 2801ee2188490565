/*
 * Encodes and decodes a protocol buffer message that holds one optional string, Msg, as field 1
 * with key byte 10. The public Deserialize overloads and ToObject hand off to one of three
 * readers, which stop at end of stream, at a varint length prefix read first, or at a length the
 * caller passes. Serialize writes Msg directly as a length-prefixed UTF-8 value and needs no
 * scratch buffer, because the message has nothing nested.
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
  /// Keeps the connection alive; the server sends the text back.
  /// </summary>
  [global::System.Serializable]
  public class EchoRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// A null value means absent: Serialize writes nothing for it. An empty string is still
    /// written, as key 10 followed by length 0.
    /// </summary>
    public string Msg;
    
    #endregion
    
    #region Constructors
    
    public EchoRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Reads into this instance and returns it. A buffer without field 1 leaves the previous Msg in
    /// place.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)EchoRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    /// <summary>
    /// Reads to the end of the stream, so the stream must contain this message and nothing after
    /// it.
    /// </summary>
    public static EchoRequest Deserialize(Stream stream) {
      var instance = new EchoRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static EchoRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new EchoRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static EchoRequest DeserializeLength(Stream stream, int length) {
      var instance = new EchoRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static EchoRequest Deserialize(byte[] buffer) {
      var instance = new EchoRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static EchoRequest Deserialize(byte[] buffer, EchoRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// The loop ends only when ReadByte returns -1. If field 1 appears more than once, the last
    /// string read is kept.
    /// </summary>
    public static EchoRequest Deserialize(Stream stream, EchoRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // 10 = 1<<3 | 2: field 1, length-delimited.
          case 10:
            instance.Msg = ProtocolParser.ReadString(stream);
            continue;
          // This branch takes any other key, including multi-byte keys for fields above 15. The
          // field is decoded and skipped by its wire type, so unknown fields are not kept.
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
    
    public static EchoRequest DeserializeLengthDelimited(Stream stream, EchoRequest instance) {
      // Example: a prefix byte of 7 at offset 0 leaves Position at 1, so reading continues up to
      // offset 8.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Running out of data before the declared length is reached means the input was cut short.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.Msg = ProtocolParser.ReadString(stream);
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
      // A string whose length ran past the declared end is reported here instead of being
      // accepted.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static EchoRequest DeserializeLength(Stream stream, int length, EchoRequest instance) {
      // The caller's length counts from the current Position. No prefix is read.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.Msg = ProtocolParser.ReadString(stream);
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
    /// For Msg = "Hi" this writes 10, then the length 2, then the two UTF-8 bytes. A null Msg
    /// produces zero bytes.
    /// </summary>
    public static void Serialize(Stream stream, EchoRequest instance) {
      
      if (instance.Msg != null)
      {
        stream.WriteByte(10);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Msg));
      }
    }
    
    public static byte[] SerializeToBytes(EchoRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// An instance with a null Msg yields just the single length byte 0.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, EchoRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
