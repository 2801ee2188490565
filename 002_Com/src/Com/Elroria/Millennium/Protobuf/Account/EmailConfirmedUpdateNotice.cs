/*
 * Carries a protocol buffer message with no fields, so it conveys meaning only by arriving. Each
 * reader consumes and discards whatever keys the data holds, then returns the instance untouched.
 * The readers stop at end of stream, at a varint length prefix, or at a length the caller gives.
 * Serialize writes nothing, so SerializeToBytes returns a zero-length array and
 * SerializeLengthDelimited emits only the length 0.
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
  /// Pushed when the player confirmed the account email.
  /// </summary>
  [global::System.Serializable]
  public class EmailConfirmedUpdateNotice : IProtoBuf {
    #region Fields
    
    #endregion
    
    #region Constructors
    
    public EmailConfirmedUpdateNotice() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Decodes into this instance and returns it. With no fields, the buffer is only checked and
    /// skipped.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)EmailConfirmedUpdateNotice.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static EmailConfirmedUpdateNotice Deserialize(Stream stream) {
      var instance = new EmailConfirmedUpdateNotice();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static EmailConfirmedUpdateNotice DeserializeLengthDelimited(Stream stream) {
      var instance = new EmailConfirmedUpdateNotice();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static EmailConfirmedUpdateNotice DeserializeLength(Stream stream, int length) {
      var instance = new EmailConfirmedUpdateNotice();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static EmailConfirmedUpdateNotice Deserialize(byte[] buffer) {
      var instance = new EmailConfirmedUpdateNotice();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static EmailConfirmedUpdateNotice Deserialize(byte[] buffer, EmailConfirmedUpdateNotice instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static EmailConfirmedUpdateNotice Deserialize(Stream stream, EmailConfirmedUpdateNotice instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // With no known fields, every key goes through ReadKey, and SkipKey moves past its value
          // by wire type. A key for field 0 marks corrupt data and throws.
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
    
    public static EmailConfirmedUpdateNotice DeserializeLengthDelimited(Stream stream, EmailConfirmedUpdateNotice instance) {
      // The length prefix plus the current Position gives the absolute end. A prefix of 0 makes
      // limit equal Position, so the loop does not run.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Reaching end of stream before the limit means the prefix promised more bytes than exist.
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
      // Position beyond limit means a skipped value crossed the message boundary.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static EmailConfirmedUpdateNotice DeserializeLength(Stream stream, int length, EmailConfirmedUpdateNotice instance) {
      // The caller states the length. For example, Position 10 and length 4 give limit 14, and
      // bytes 10 to 13 are skipped as unknown fields.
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
    /// Writes no bytes, since there is nothing to encode.
    /// </summary>
    public static void Serialize(Stream stream, EmailConfirmedUpdateNotice instance) {
    }
    
    public static byte[] SerializeToBytes(EmailConfirmedUpdateNotice instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, EmailConfirmedUpdateNotice instance) {
      byte[] buffer = SerializeToBytes(instance);
      // For this message the prefix is always the single varint 0, and no body follows.
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
