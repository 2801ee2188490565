/*
 * Encodes and decodes a request message with one optional string field, DeviceId, in the protocol
 * buffers wire format through SilentOrbit's ProtocolParser. Every reading entry point funnels into
 * one of three loops that differ only in where they stop: at the end of the stream, at a length
 * prefix read from the stream, or at a length the caller gives. The static forms that take no
 * instance build a fresh object; the forms that take an instance fill that object in place, so
 * fields absent from the input keep their old values. Writing goes through Serialize, which the
 * byte-array and length-delimited forms wrap.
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
  /// Asks whether an account is bound to a device.
  /// </summary>
  [global::System.Serializable]
  public class AccountExistsForDeviceIdRequest : IProtoBuf {
    #region Fields
    
    public string DeviceId;
    
    #endregion
    
    #region Constructors
    
    public AccountExistsForDeviceIdRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Fills this object rather than a new one and returns it, so a DeviceId missing from buffer
    /// leaves the current value in place.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)AccountExistsForDeviceIdRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static AccountExistsForDeviceIdRequest Deserialize(Stream stream) {
      var instance = new AccountExistsForDeviceIdRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static AccountExistsForDeviceIdRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new AccountExistsForDeviceIdRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static AccountExistsForDeviceIdRequest DeserializeLength(Stream stream, int length) {
      var instance = new AccountExistsForDeviceIdRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static AccountExistsForDeviceIdRequest Deserialize(byte[] buffer) {
      var instance = new AccountExistsForDeviceIdRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static AccountExistsForDeviceIdRequest Deserialize(byte[] buffer, AccountExistsForDeviceIdRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads key bytes until ReadByte returns -1, and that clean end of stream is the only normal
    /// exit, so the stream must hold exactly one message. Each key byte is (field number &lt;&lt;
    /// 3) | wire type; 10 is field 1 with wire type 2, a length-prefixed string. A repeated field 1
    /// overwrites the earlier value.
    /// </summary>
    public static AccountExistsForDeviceIdRequest Deserialize(Stream stream, AccountExistsForDeviceIdRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          case 10:
            instance.DeviceId = ProtocolParser.ReadString(stream);
            continue;
          // Any other byte starts the key of a field this message does not know, and that key may
          // run over several bytes for field numbers above 15, so ReadKey finishes decoding it and
          // SkipKey steps over its payload. Field number 0 never occurs in a valid message and
          // ends the read with an exception.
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
    /// Reads a varint length, then parses until the position reaches start plus that length; with a
    /// prefix of 5 read at position 0, the prefix takes one byte and the limit is 6. The stream
    /// must report Position, and reaching the end of the stream before the limit is an error.
    /// </summary>
    public static AccountExistsForDeviceIdRequest DeserializeLengthDelimited(Stream stream, AccountExistsForDeviceIdRequest instance) {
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
            instance.DeviceId = ProtocolParser.ReadString(stream);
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
      // A field whose payload ran over the limit leaves the position past it, and that is rejected
      // here.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    /// <summary>
    /// Same loop as the length-delimited form, but the byte count comes from the caller and is
    /// counted from the current position, with no prefix read.
    /// </summary>
    public static AccountExistsForDeviceIdRequest DeserializeLength(Stream stream, int length, AccountExistsForDeviceIdRequest instance) {
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.DeviceId = ProtocolParser.ReadString(stream);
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
    /// A null DeviceId writes nothing, so an empty request encodes to zero bytes; a DeviceId of
    /// "ab" encodes as 0A 02 61 62 in hex, that is the key, the length, then the UTF-8 bytes.
    /// </summary>
    public static void Serialize(Stream stream, AccountExistsForDeviceIdRequest instance) {
      
      if (instance.DeviceId != null)
      {
        stream.WriteByte(10);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.DeviceId));
      }
    }
    
    public static byte[] SerializeToBytes(AccountExistsForDeviceIdRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Serializes into a buffer first because the varint length prefix must come before the body;
    /// DeserializeLengthDelimited reads this form back.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, AccountExistsForDeviceIdRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
