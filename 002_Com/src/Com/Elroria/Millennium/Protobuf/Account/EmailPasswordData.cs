/*
 * Converts an email and password pair between objects and protocol buffer bytes, as fields 1 and
 * 2, both UTF-8 strings. The three readers differ only in where they stop: at end of stream, at a
 * limit from a varint length prefix, or at a limit from the caller's length. Each loops over key
 * bytes, assigns known fields and skips the rest. Serialize writes the non-null fields in field
 * order, and the two byte-level writers build on it. ToObject and ToBytes route the IProtoBuf
 * interface to the same static methods.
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
  /// An email address with its password.
  /// </summary>
  [global::System.Serializable]
  public class EmailPasswordData : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1. A null value leaves it out of the written bytes.
    /// </summary>
    public string Email;
    
    /// <summary>
    /// Field 2, encoded as plain UTF-8 text like Email, with no other transformation in this class.
    /// </summary>
    public string Password;
    
    #endregion
    
    #region Constructors
    
    public EmailPasswordData() {
    }
    
    #endregion
    
    #region Object methods
    
    public IProtoBuf ToObject(byte[] buffer) {
      // Fills this existing instance, so fields missing from the buffer keep their earlier values.
      return (IProtoBuf)EmailPasswordData.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static EmailPasswordData Deserialize(Stream stream) {
      var instance = new EmailPasswordData();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static EmailPasswordData DeserializeLengthDelimited(Stream stream) {
      var instance = new EmailPasswordData();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static EmailPasswordData DeserializeLength(Stream stream, int length) {
      var instance = new EmailPasswordData();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static EmailPasswordData Deserialize(byte[] buffer) {
      var instance = new EmailPasswordData();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static EmailPasswordData Deserialize(byte[] buffer, EmailPasswordData instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static EmailPasswordData Deserialize(Stream stream, EmailPasswordData instance) {
      while(true)
      {
        // End of stream is the only normal exit, so this reader must be given a stream holding
        // exactly one message.
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // 10 = (1 << 3) | 2, field 1 as a length-delimited string. Likewise 18 = (2 << 3) | 2,
          // field 2. Order in the data does not matter, and a repeat overwrites the earlier value.
          case 10:
            instance.Email = ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.Password = ProtocolParser.ReadString(stream);
            continue;
          default:
          {
            // Unknown keys are fully decoded, possibly over several bytes, and their values
            // skipped. Field number 0 is invalid and throws.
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
    
    public static EmailPasswordData DeserializeLengthDelimited(Stream stream, EmailPasswordData instance) {
      // Reads the body length and turns it into an absolute end position. For example, prefix 12,
      // read leaving Position at 1, gives limit 13.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.Email = ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.Password = ProtocolParser.ReadString(stream);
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
      // Catches a string whose length ran past the end of the message.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static EmailPasswordData DeserializeLength(Stream stream, int length, EmailPasswordData instance) {
      // Same loop as the prefixed reader, but the caller provides the length, so nothing is read
      // before the body.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.Email = ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.Password = ProtocolParser.ReadString(stream);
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
    
    public static void Serialize(Stream stream, EmailPasswordData instance) {
      
      // Null fields are left out and read back as null. An empty string is still written, as key
      // 10 with length 0.
      if (instance.Email != null)
      {
        stream.WriteByte(10);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Email));
      }
      
      if (instance.Password != null)
      {
        stream.WriteByte(18);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Password));
      }
    }
    
    public static byte[] SerializeToBytes(EmailPasswordData instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, EmailPasswordData instance) {
      // The body goes to a buffer first so its length can be written as the prefix ahead of it.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
