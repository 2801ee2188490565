/*
 * Encodes and decodes a protocol buffer message with one optional string, Msg, stored as field 1
 * under key byte 10. All the Deserialize overloads and ToObject reach one of three readers, which
 * end at end of stream, at a varint length prefix read first, or at a caller-supplied length.
 * Serialize writes the string as UTF-8 bytes preceded by their count.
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
  /// The text of the EchoRequest.
  /// </summary>
  [global::System.Serializable]
  public class EchoResponse : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// A null value is treated as absent and nothing is serialized for it. An empty string
    /// serializes to the two bytes 10 and 0.
    /// </summary>
    public string Msg;
    
    #endregion
    
    #region Constructors
    
    public EchoResponse() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Decodes into this object and returns it. A Msg already set survives if the buffer has no
    /// field 1.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)EchoResponse.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    /// <summary>
    /// Consumes everything up to end of stream, so the stream must contain exactly one message.
    /// </summary>
    public static EchoResponse Deserialize(Stream stream) {
      var instance = new EchoResponse();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static EchoResponse DeserializeLengthDelimited(Stream stream) {
      var instance = new EchoResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static EchoResponse DeserializeLength(Stream stream, int length) {
      var instance = new EchoResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static EchoResponse Deserialize(byte[] buffer) {
      var instance = new EchoResponse();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static EchoResponse Deserialize(byte[] buffer, EchoResponse instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// The loop stops when ReadByte reports -1. With repeated occurrences of key 10, the final one
    /// sets Msg.
    /// </summary>
    public static EchoResponse Deserialize(Stream stream, EchoResponse instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // The key byte combines field 1 with wire type 2: 1<<3 | 2 = 10.
          case 10:
            instance.Msg = ProtocolParser.ReadString(stream);
            continue;
          // Keys that are unknown or longer than one byte are decoded in full, rejected if their
          // field number is 0, and otherwise skipped, so their contents are lost.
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
    
    public static EchoResponse DeserializeLengthDelimited(Stream stream, EchoResponse instance) {
      // Example: after a prefix byte of 4 is read at offset 0, Position is 1 and limit is 5.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Data ending inside the declared length raises an error instead of returning a partial
        // message.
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
      // Position passes limit only when a field's value ran beyond the declared length.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static EchoResponse DeserializeLength(Stream stream, int length, EchoResponse instance) {
      // No prefix is read here. The limit is the caller's length added to the current Position.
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
    /// For Msg = "ok" the output is 10, 2 and then the two UTF-8 bytes.
    /// </summary>
    public static void Serialize(Stream stream, EchoResponse instance) {
      
      if (instance.Msg != null)
      {
        stream.WriteByte(10);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Msg));
      }
    }
    
    public static byte[] SerializeToBytes(EchoResponse instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Writes the varint byte count, then the body. A null Msg gives the single byte 0.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, EchoResponse instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
