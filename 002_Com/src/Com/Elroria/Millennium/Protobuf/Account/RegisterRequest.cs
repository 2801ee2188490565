/*
 * Converts registration data between objects and protocol buffer bytes as fields 1 to 9:
 * credentials, device and tracking strings, platform, a tracking enum, timezone, language and
 * country. Strings use wire type 2 and are written only when non-null. The two enums and the
 * timezone use varint wire type 0 and are written every time, even when zero. The three readers
 * share one dispatch on key byte and differ only in framing: to end of stream, to a varint length
 * prefix, or to a caller-given length. SerializeToBytes and SerializeLengthDelimited wrap
 * Serialize, and ToObject and ToBytes expose the same paths through IProtoBuf.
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
  /// Creates an account for a device, with the same login data as LoginRequest and the player's locale.
  /// </summary>
  [global::System.Serializable]
  public class RegisterRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, a string. Null string fields are left out of the output.
    /// </summary>
    public string Email;
    
    public string Password;
    
    public string DeviceId;
    
    public string TrackingAccountHash;
    
    /// <summary>
    /// Field 5, a varint. An unset value still goes out as 0, the enum's first member.
    /// </summary>
    public ClientPlatformId PlatformId;
    
    /// <summary>
    /// Field 6, a varint carried as ClientType.
    /// </summary>
    public ClientType TrackingDeviceId;
    
    /// <summary>
    /// Field 7, a varint. Negative values come back unchanged after a write and a read, through the
    /// casts in Serialize and the readers.
    /// </summary>
    public int TrackingTimezone;
    
    /// <summary>
    /// Field 8. Country below is field 9; both are strings.
    /// </summary>
    public string Language;
    
    public string Country;
    
    #endregion
    
    #region Constructors
    
    public RegisterRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    public IProtoBuf ToObject(byte[] buffer) {
      // Decodes into this instance, so fields absent from the buffer keep their earlier values.
      // Returns this.
      return (IProtoBuf)RegisterRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static RegisterRequest Deserialize(Stream stream) {
      var instance = new RegisterRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static RegisterRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new RegisterRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static RegisterRequest DeserializeLength(Stream stream, int length) {
      var instance = new RegisterRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static RegisterRequest Deserialize(byte[] buffer) {
      var instance = new RegisterRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static RegisterRequest Deserialize(byte[] buffer, RegisterRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static RegisterRequest Deserialize(Stream stream, RegisterRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        // End of stream is the only exit. Nothing marks where the message ends, so the stream must
        // hold only this message.
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key byte = (field << 3) | wire type. So 10, 18, 26 and 34 are fields 1 to 4 as strings
          // (type 2).
          case 10:
            instance.Email = ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.Password = ProtocolParser.ReadString(stream);
            continue;
          case 26:
            instance.DeviceId = ProtocolParser.ReadString(stream);
            continue;
          case 34:
            instance.TrackingAccountHash = ProtocolParser.ReadString(stream);
            continue;
          // 40 = (5 << 3) | 0, a varint. The value is cast to ClientPlatformId without a range
          // check, so a number with no named member is kept as it is.
          case 40:
            instance.PlatformId = (ClientPlatformId)ProtocolParser.ReadUInt64(stream);
            continue;
          case 48:
            instance.TrackingDeviceId = (ClientType)ProtocolParser.ReadUInt64(stream);
            continue;
          case 56:
            // The (int) cast keeps the low 32 bits. The 64-bit encoding of a negative timezone
            // therefore comes back as the same negative int; for example, 0xFFFFFFFFFFFFFFFF
            // becomes -1.
            instance.TrackingTimezone = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          // 66 = (8 << 3) | 2 and 74 = (9 << 3) | 2, the two strings after the varints.
          case 66:
            instance.Language = ProtocolParser.ReadString(stream);
            continue;
          case 74:
            instance.Country = ProtocolParser.ReadString(stream);
            continue;
          default:
          {
            // Keys with no case here, including field numbers whose key takes more than one byte,
            // are decoded and their values skipped. Field 0 throws.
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
    
    public static RegisterRequest DeserializeLengthDelimited(Stream stream, RegisterRequest instance) {
      // The length prefix plus Position gives the absolute end of this message, so reading needs a
      // stream that reports Position.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // The prefix promised more bytes than the stream has.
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
          case 26:
            instance.DeviceId = ProtocolParser.ReadString(stream);
            continue;
          case 34:
            instance.TrackingAccountHash = ProtocolParser.ReadString(stream);
            continue;
          case 40:
            instance.PlatformId = (ClientPlatformId)ProtocolParser.ReadUInt64(stream);
            continue;
          case 48:
            instance.TrackingDeviceId = (ClientType)ProtocolParser.ReadUInt64(stream);
            continue;
          case 56:
            instance.TrackingTimezone = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 66:
            instance.Language = ProtocolParser.ReadString(stream);
            continue;
          case 74:
            instance.Country = ProtocolParser.ReadString(stream);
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
      // A value that crossed the end, such as a string longer than the bytes left, leaves Position
      // past limit and throws here.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static RegisterRequest DeserializeLength(Stream stream, int length, RegisterRequest instance) {
      // The caller passes the body length; no prefix is read.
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
          case 26:
            instance.DeviceId = ProtocolParser.ReadString(stream);
            continue;
          case 34:
            instance.TrackingAccountHash = ProtocolParser.ReadString(stream);
            continue;
          case 40:
            instance.PlatformId = (ClientPlatformId)ProtocolParser.ReadUInt64(stream);
            continue;
          case 48:
            instance.TrackingDeviceId = (ClientType)ProtocolParser.ReadUInt64(stream);
            continue;
          case 56:
            instance.TrackingTimezone = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 66:
            instance.Language = ProtocolParser.ReadString(stream);
            continue;
          case 74:
            instance.Country = ProtocolParser.ReadString(stream);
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
    
    public static void Serialize(Stream stream, RegisterRequest instance) {
      
      // Writes in field order 1 to 9, while the readers accept any order.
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
      
      if (instance.DeviceId != null)
      {
        stream.WriteByte(26);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.DeviceId));
      }
      
      if (instance.TrackingAccountHash != null)
      {
        stream.WriteByte(34);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.TrackingAccountHash));
      }
      
      // Written with no null or zero check, so even default values cost two bytes each: key 40 and
      // value 0.
      stream.WriteByte(40);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.PlatformId);
      
      stream.WriteByte(48);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.TrackingDeviceId);
      
      stream.WriteByte(56);
      // Casting an int to ulong sign-extends it, so -60 becomes a 64-bit value that takes ten
      // varint bytes. The reader's (int) cast recovers -60.
      ProtocolParser.WriteUInt64(stream, (ulong)instance.TrackingTimezone);
      
      // Language and Country follow the varints and are skipped when null.
      if (instance.Language != null)
      {
        stream.WriteByte(66);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Language));
      }
      
      if (instance.Country != null)
      {
        stream.WriteByte(74);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Country));
      }
    }
    
    public static byte[] SerializeToBytes(RegisterRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, RegisterRequest instance) {
      // The body is built first so its byte count can go ahead of it as the varint prefix.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
