/*
 * Encodes and decodes a cheat request whose single field, SecondsToAgeAccount, is a signed 32-bit
 * count carried as a varint in field 1, in the protocol buffers wire format through SilentOrbit's
 * ProtocolParser. Reading goes through three loops, which stop at the end of the stream, at a
 * length read from the stream, or at a length the caller gives. The forms that take an instance
 * update it in place. Writing happens in Serialize, which the byte-array and length-delimited
 * forms wrap.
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
  /// Cheat: moves the account's creation time back.
  /// </summary>
  [global::System.Serializable]
  public class AgeAccountCheatRequest : IProtoBuf {
    #region Fields
    
    public int SecondsToAgeAccount;
    
    #endregion
    
    #region Constructors
    
    public AgeAccountCheatRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Decodes into this object and returns it; if buffer has no field 1, the current count stays.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)AgeAccountCheatRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static AgeAccountCheatRequest Deserialize(Stream stream) {
      var instance = new AgeAccountCheatRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static AgeAccountCheatRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new AgeAccountCheatRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static AgeAccountCheatRequest DeserializeLength(Stream stream, int length) {
      var instance = new AgeAccountCheatRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static AgeAccountCheatRequest Deserialize(byte[] buffer) {
      var instance = new AgeAccountCheatRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static AgeAccountCheatRequest Deserialize(byte[] buffer, AgeAccountCheatRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Runs until a clean end of stream, so the stream must hold only this message.
    /// </summary>
    public static AgeAccountCheatRequest Deserialize(Stream stream, AgeAccountCheatRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key byte 8 is field 1 with wire type 0. The value is read as 64 bits and cut down to
          // an int, which undoes the sign extension done when writing: -1 travels as the 64-bit
          // value with all bits set and comes back as -1.
          case 8:
            instance.SecondsToAgeAccount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          // ReadKey decodes unknown keys, which may span several bytes, and SkipKey skips their
          // payloads; field number 0 is invalid and throws.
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
    /// Reads a varint length, then parses until start plus that length, so Position must be
    /// available. Reaching the end of the stream before the limit throws, and so does ending past
    /// it.
    /// </summary>
    public static AgeAccountCheatRequest DeserializeLengthDelimited(Stream stream, AgeAccountCheatRequest instance) {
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
            instance.SecondsToAgeAccount = (int)ProtocolParser.ReadUInt64(stream);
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
    /// The caller supplies the length, counted from the current position, and no prefix is read.
    /// </summary>
    public static AgeAccountCheatRequest DeserializeLength(Stream stream, int length, AgeAccountCheatRequest instance) {
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.SecondsToAgeAccount = (int)ProtocolParser.ReadUInt64(stream);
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
    /// Always writes the field, even for 0, because an int has no absent state here. The cast to
    /// ulong sign-extends negative counts, so each of them takes the ten-byte varint form. 3600
    /// encodes as 08 90 1C in hex: 3600 is 28 × 128 + 16, so the first varint byte is 16 with the
    /// continuation bit set and the second is 28.
    /// </summary>
    public static void Serialize(Stream stream, AgeAccountCheatRequest instance) {
      
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsToAgeAccount);
    }
    
    public static byte[] SerializeToBytes(AgeAccountCheatRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Writes the varint byte count, then the body built in memory.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, AgeAccountCheatRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
