/*
 * Carries a refusal code and its text to and from the protocol buffer wire format, as field 1
 * (varint) and field 2 (UTF-8 string). The Deserialize overloads share one key switch and differ
 * only in where they stop: at the end of the stream, after a varint length prefix, or after a
 * length the caller passes. The byte-array overloads wrap a MemoryStream. Serialize writes
 * straight to the target stream, with no scratch stream, since neither field is a nested message.
 * SerializeToBytes, SerializeLengthDelimited and ToBytes build on it.
 */
namespace Com.Elroria.Millennium.Protobuf {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Error a response carries when the server refused the request: the code and a readable text.
  /// </summary>
  [global::System.Serializable]
  public class ErrorMessage : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Any number read is cast to the enum, so a value with no named member is kept as that number.
    /// </summary>
    public ErrorCodes Code;
    
    /// <summary>
    /// This is null when field 2 was absent, and Serialize leaves it out in that case.
    /// </summary>
    public string Message;
    
    #endregion
    
    #region Constructors
    
    public ErrorMessage() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Parses into this instance, so fields absent from the buffer keep their current values.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)ErrorMessage.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static ErrorMessage Deserialize(Stream stream) {
      var instance = new ErrorMessage();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ErrorMessage DeserializeLengthDelimited(Stream stream) {
      var instance = new ErrorMessage();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ErrorMessage DeserializeLength(Stream stream, int length) {
      var instance = new ErrorMessage();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static ErrorMessage Deserialize(byte[] buffer) {
      var instance = new ErrorMessage();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ErrorMessage Deserialize(byte[] buffer, ErrorMessage instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// The end of the stream is taken as the end of the message, so this form suits a buffer
    /// holding exactly one ErrorMessage.
    /// </summary>
    public static ErrorMessage Deserialize(Stream stream, ErrorMessage instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          case 8:
            // Key 8 is field 1 with varint wire type. A repeated occurrence overwrites the earlier
            // Code.
            instance.Code = (ErrorCodes)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            // Key 18 is field 2 with length-delimited wire type. ReadString reads the length and
            // the UTF-8 bytes, and the last occurrence wins.
            instance.Message = ProtocolParser.ReadString(stream);
            continue;
          default:
          {
            // Unlisted keys, including field 1 or 2 sent with another wire type, are decoded and
            // their values skipped. Field 0 marks a corrupt stream.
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
    
    public static ErrorMessage DeserializeLengthDelimited(Stream stream, ErrorMessage instance) {
      // The limit is set just after the prefix. A prefix of 6 read at position 10 moves Position
      // to 11 and sets limit to 17.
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
            instance.Code = (ErrorCodes)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.Message = ProtocolParser.ReadString(stream);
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
      // Ending beyond limit means the last field overran the declared length.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static ErrorMessage DeserializeLength(Stream stream, int length, ErrorMessage instance) {
      // The caller supplies the length, so no prefix is read, but the same end checks apply.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.Code = (ErrorCodes)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.Message = ProtocolParser.ReadString(stream);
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
    
    public static void Serialize(Stream stream, ErrorMessage instance) {
      
      stream.WriteByte(8);
      // Code is always written, so UNKNOWN still costs two bytes: 8, then 0.
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Code);
      
      if (instance.Message != null)
      {
        stream.WriteByte(18);
        // WriteBytes puts the byte count before the bytes. For example, "ok" becomes 18, 2, then
        // its two UTF-8 bytes.
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Message));
      }
    }
    
    /// <summary>
    /// The message is serialized into a fresh MemoryStream, and only the written bytes are
    /// returned.
    /// </summary>
    public static byte[] SerializeToBytes(ErrorMessage instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, ErrorMessage instance) {
      // The message is serialized in full first so that its length can go before it, matching what
      // DeserializeLengthDelimited reads.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
