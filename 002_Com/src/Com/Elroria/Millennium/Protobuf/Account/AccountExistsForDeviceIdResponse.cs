/*
 * Encodes and decodes a reply that carries an optional nested ErrorMessage as field 1 and a bool
 * Exists as field 2, in the protocol buffers wire format through SilentOrbit's ProtocolParser.
 * Three reading loops share the same field handling and differ only in where they stop: at the end
 * of the stream, at a length prefix read from the stream, or at a length the caller gives. The
 * nested error is always read as its own length-delimited message. It is written through a pooled
 * MemoryStream so that its length can be placed before it. Serialize is the single writer that the
 * other output forms wrap.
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
  /// Whether an account is bound to the device.
  /// </summary>
  [global::System.Serializable]
  public class AccountExistsForDeviceIdResponse : IProtoBuf {
    #region Fields
    
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    
    public bool Exists;
    
    #endregion
    
    #region Constructors
    
    public AccountExistsForDeviceIdResponse() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Decodes into this object and returns it, so fields absent from buffer keep their current
    /// values.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)AccountExistsForDeviceIdResponse.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static AccountExistsForDeviceIdResponse Deserialize(Stream stream) {
      var instance = new AccountExistsForDeviceIdResponse();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static AccountExistsForDeviceIdResponse DeserializeLengthDelimited(Stream stream) {
      var instance = new AccountExistsForDeviceIdResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static AccountExistsForDeviceIdResponse DeserializeLength(Stream stream, int length) {
      var instance = new AccountExistsForDeviceIdResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static AccountExistsForDeviceIdResponse Deserialize(byte[] buffer) {
      var instance = new AccountExistsForDeviceIdResponse();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static AccountExistsForDeviceIdResponse Deserialize(byte[] buffer, AccountExistsForDeviceIdResponse instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Parses until a clean end of stream, so the stream must end where the message does.
    /// </summary>
    public static AccountExistsForDeviceIdResponse Deserialize(Stream stream, AccountExistsForDeviceIdResponse instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key byte 10 is field 1 with wire type 2, so the error arrives as its own
          // length-prefixed message. If an Error already exists, a second occurrence is merged
          // into it instead of replacing it.
          case 10:
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // Key byte 16 is field 2 with wire type 0, a varint read as a bool; a later occurrence
          // overwrites an earlier one.
          case 16:
            instance.Exists = ProtocolParser.ReadBool(stream);
            continue;
          // Other bytes begin the keys of unknown fields, and those keys may be several bytes
          // long. Such fields are skipped, except field 0, which is invalid and aborts the read.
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
    /// Reads a varint length and stops parsing at start plus that length, so the stream must
    /// support Position. Reaching the end of the stream before the limit throws, and finishing past
    /// it because a field ran over throws as well.
    /// </summary>
    public static AccountExistsForDeviceIdResponse DeserializeLengthDelimited(Stream stream, AccountExistsForDeviceIdResponse instance) {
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
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            instance.Exists = ProtocolParser.ReadBool(stream);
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
    
    /// <summary>
    /// Same as the length-delimited loop, but the length is supplied by the caller and counted from
    /// the current position.
    /// </summary>
    public static AccountExistsForDeviceIdResponse DeserializeLength(Stream stream, int length, AccountExistsForDeviceIdResponse instance) {
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            instance.Exists = ProtocolParser.ReadBool(stream);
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
    /// Borrows a reusable MemoryStream from ProtocolParser.Stack and must push it back at the end.
    /// The nested error is written into that stream first because its byte length has to come
    /// before it in the output.
    /// </summary>
    public static void Serialize(Stream stream, AccountExistsForDeviceIdResponse instance) {
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // Clears whatever bytes a previous user of the pooled stream left in it.
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      // Exists is written even when false, so every encoding carries at least these two bytes;
      // Exists set to true with no error gives 10 01 in hex.
      stream.WriteByte(16);
      ProtocolParser.WriteBool(stream, instance.Exists);
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(AccountExistsForDeviceIdResponse instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Builds the body first because its length must be known before the prefix is written.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, AccountExistsForDeviceIdResponse instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
