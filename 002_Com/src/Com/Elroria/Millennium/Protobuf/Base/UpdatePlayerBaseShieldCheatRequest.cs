/*
 * Stores a base id and a shield duration in seconds as two protobuf varint fields, and converts
 * them to bytes and back. Serialize always writes both fields, and the byte-array and
 * length-prefixed writers wrap it. The three reading loops stop at the end of the stream, at a
 * length prefix, or at a caller-given length. Overloads that receive an instance update it in
 * place, so fields absent from the input keep earlier values.
 */
namespace Com.Elroria.Millennium.Protobuf.Base {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Cheat: shields a base for a time.
  /// </summary>
  [global::System.Serializable]
  public class UpdatePlayerBaseShieldCheatRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, key byte 8, a varint. It is written even when 0.
    /// </summary>
    public long BaseId;
    
    /// <summary>
    /// Field 2, key byte 16. It is an int, but it travels as a 64-bit varint.
    /// </summary>
    public int TimeInSecondsShielded;
    
    #endregion
    
    #region Constructors
    
    public UpdatePlayerBaseShieldCheatRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Reads the buffer into this object and returns it. Fields the buffer lacks are left as they
    /// were.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)UpdatePlayerBaseShieldCheatRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static UpdatePlayerBaseShieldCheatRequest Deserialize(Stream stream) {
      var instance = new UpdatePlayerBaseShieldCheatRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static UpdatePlayerBaseShieldCheatRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new UpdatePlayerBaseShieldCheatRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static UpdatePlayerBaseShieldCheatRequest DeserializeLength(Stream stream, int length) {
      var instance = new UpdatePlayerBaseShieldCheatRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static UpdatePlayerBaseShieldCheatRequest Deserialize(byte[] buffer) {
      var instance = new UpdatePlayerBaseShieldCheatRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static UpdatePlayerBaseShieldCheatRequest Deserialize(byte[] buffer, UpdatePlayerBaseShieldCheatRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads until the stream is exhausted, so the stream must contain only this message. A
    /// repeated field keeps its last value.
    /// </summary>
    public static UpdatePlayerBaseShieldCheatRequest Deserialize(Stream stream, UpdatePlayerBaseShieldCheatRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          case 8:
            instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            // The (int) cast keeps the low 32 bits. Serialize sign-extends a negative int, so -1
            // is written as a ten-byte varint and read back as -1. A value beyond int range, such
            // as 4294967296, reads as 0.
            instance.TimeInSecondsShielded = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Decodes keys that are not single-byte matches. Field 0 throws; other unknown fields
            // are skipped by wire type.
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
    
    public static UpdatePlayerBaseShieldCheatRequest DeserializeLengthDelimited(Stream stream, UpdatePlayerBaseShieldCheatRequest instance) {
      // The limit is the position after the prefix plus the prefix value. For example, a prefix of
      // 5 that ends at position 2 stops reading at 7.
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
            instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.TimeInSecondsShielded = (int)ProtocolParser.ReadUInt64(stream);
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
      // Throws if the last value read crossed the declared length, instead of returning it.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static UpdatePlayerBaseShieldCheatRequest DeserializeLength(Stream stream, int length, UpdatePlayerBaseShieldCheatRequest instance) {
      // The length comes from the caller, so no prefix is read.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.TimeInSecondsShielded = (int)ProtocolParser.ReadUInt64(stream);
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
    
    public static void Serialize(Stream stream, UpdatePlayerBaseShieldCheatRequest instance) {
      
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
      
      stream.WriteByte(16);
      // Converting int to ulong sign-extends negatives, which the read path undoes. A duration of
      // 3600 is written as 10 90 1C.
      ProtocolParser.WriteUInt64(stream, (ulong)instance.TimeInSecondsShielded);
    }
    
    public static byte[] SerializeToBytes(UpdatePlayerBaseShieldCheatRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, UpdatePlayerBaseShieldCheatRequest instance) {
      // Builds the body first, because its varint length must come before it. A five-byte body
      // gets the prefix 05.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
