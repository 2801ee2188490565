/*
 * Holds a language and a country as two optional strings and turns them into protocol buffer bytes
 * and back. Serialize is the single writer; SerializeToBytes, ToBytes and SerializeLengthDelimited
 * are built on it. The three reading loops differ only in what ends them: the end of the stream, a
 * varint length prefix, or a length passed by the caller. Every overload funnels into a loop that
 * fills an instance it is given.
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
  /// Sets the language and country of the player.
  /// </summary>
  [global::System.Serializable]
  public class ChangeLanguageRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1. It is null until it is read, and it is omitted from the output while null.
    /// </summary>
    public string Language;
    
    /// <summary>
    /// Field 2, with the same null handling as Language.
    /// </summary>
    public string Country;
    
    #endregion
    
    #region Constructors
    
    public ChangeLanguageRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    public IProtoBuf ToObject(byte[] buffer) {
      // Fills this instance in place. Values already set survive unless the buffer carries those
      // fields.
      return (IProtoBuf)ChangeLanguageRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static ChangeLanguageRequest Deserialize(Stream stream) {
      var instance = new ChangeLanguageRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ChangeLanguageRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new ChangeLanguageRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ChangeLanguageRequest DeserializeLength(Stream stream, int length) {
      var instance = new ChangeLanguageRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static ChangeLanguageRequest Deserialize(byte[] buffer) {
      var instance = new ChangeLanguageRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ChangeLanguageRequest Deserialize(byte[] buffer, ChangeLanguageRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads until ReadByte returns -1, so nothing may follow the message in the stream. A repeated
    /// field keeps only its last value.
    /// </summary>
    public static ChangeLanguageRequest Deserialize(Stream stream, ChangeLanguageRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // 10 = field 1 << 3 | wire type 2, the length-delimited type used for strings.
          case 10:
            instance.Language = ProtocolParser.ReadString(stream);
            continue;
          // 18 = field 2 << 3 | wire type 2.
          case 18:
            instance.Country = ProtocolParser.ReadString(stream);
            continue;
          default:
          {
            // Keys that are not one of the two expected bytes are decoded as full varint keys.
            // Their values are skipped, so unknown fields do not stop the read.
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            // A field number of 0 can only come from misaligned or corrupt input.
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static ChangeLanguageRequest DeserializeLengthDelimited(Stream stream, ChangeLanguageRequest instance) {
      // The limit is absolute: the prefix value plus Position after the prefix. For example,
      // prefix 8 read up to Position 3 means the message ends at 11.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Inside a bounded message, hitting the end of the stream early is treated as truncation.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.Language = ProtocolParser.ReadString(stream);
            continue;
          case 18:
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
      // A string that runs over the declared end leaves Position past the limit, and that case is
      // rejected.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static ChangeLanguageRequest DeserializeLength(Stream stream, int length, ChangeLanguageRequest instance) {
      // The caller supplies the byte count, presumably because it has already read the prefix.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.Language = ProtocolParser.ReadString(stream);
            continue;
          case 18:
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
    
    public static void Serialize(Stream stream, ChangeLanguageRequest instance) {
      
      // A null string writes nothing. An empty string still writes key 10 so that it reads back as
      // "".
      if (instance.Language != null)
      {
        stream.WriteByte(10);
        // The string is encoded as UTF-8, so the value's length is counted in bytes.
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Language));
      }
      
      if (instance.Country != null)
      {
        stream.WriteByte(18);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Country));
      }
    }
    
    public static byte[] SerializeToBytes(ChangeLanguageRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// The body is serialized to an array first so that its byte length can go out as the prefix
    /// before it.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, ChangeLanguageRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
