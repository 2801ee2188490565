/*
 * Stores a base id and a seconds count as two protobuf varint fields, and converts them to bytes
 * and back. All writing goes through Serialize, which the byte-array and length-prefixed writers
 * wrap. Reading goes through three loops that differ only in where they stop: at the end of the
 * stream, at a length prefix read from the stream, or at a length the caller passes. The overloads
 * that take an instance fill that object in place, so any field missing from the input keeps its
 * old value.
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
  /// Cheat: sets when a base becomes stable.
  /// </summary>
  [global::System.Serializable]
  public class ChangeBaseStabilizeTimeCheatRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, key byte 8: the field number shifted left three bits, plus wire type 0 for a
    /// varint.
    /// </summary>
    public long BaseId;
    
    /// <summary>
    /// Field 2, key byte 16. Like BaseId, it is written even when it is zero.
    /// </summary>
    public long SecondsUntilStabilized;
    
    #endregion
    
    #region Constructors
    
    public ChangeBaseStabilizeTimeCheatRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Reads the buffer into this object and returns it. Fields not found in the buffer keep their
    /// current values.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)ChangeBaseStabilizeTimeCheatRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static ChangeBaseStabilizeTimeCheatRequest Deserialize(Stream stream) {
      var instance = new ChangeBaseStabilizeTimeCheatRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ChangeBaseStabilizeTimeCheatRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new ChangeBaseStabilizeTimeCheatRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ChangeBaseStabilizeTimeCheatRequest DeserializeLength(Stream stream, int length) {
      var instance = new ChangeBaseStabilizeTimeCheatRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static ChangeBaseStabilizeTimeCheatRequest Deserialize(byte[] buffer) {
      var instance = new ChangeBaseStabilizeTimeCheatRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ChangeBaseStabilizeTimeCheatRequest Deserialize(byte[] buffer, ChangeBaseStabilizeTimeCheatRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Loops until ReadByte returns -1, so it consumes the whole stream and cannot tell where a
    /// message embedded in a larger stream ends. If a field appears twice, the later value wins.
    /// </summary>
    public static ChangeBaseStabilizeTimeCheatRequest Deserialize(Stream stream, ChangeBaseStabilizeTimeCheatRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          case 8:
            // The varint is read as unsigned and cast back to long, so a negative id comes back
            // unchanged. Serialize writes such an id as ten bytes through its ulong cast.
            instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SecondsUntilStabilized = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Decodes a full key that is not one of the single-byte keys above. Field number 0
            // never occurs in valid input and throws; any other unknown field is skipped by its
            // wire type.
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
    
    public static ChangeBaseStabilizeTimeCheatRequest DeserializeLengthDelimited(Stream stream, ChangeBaseStabilizeTimeCheatRequest instance) {
      // The limit is the position after the prefix plus the prefix value. For example, a prefix of
      // 4 that ends at position 10 stops reading at 14. The stream must support Position.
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
            instance.SecondsUntilStabilized = (long)ProtocolParser.ReadUInt64(stream);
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
      // If a value starts before the limit but runs past it, Position ends beyond the limit. That
      // case throws instead of returning a partly read message.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static ChangeBaseStabilizeTimeCheatRequest DeserializeLength(Stream stream, int length, ChangeBaseStabilizeTimeCheatRequest instance) {
      // Same loop as the length-delimited reader, except the caller gives the length and no prefix
      // is read.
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
            instance.SecondsUntilStabilized = (long)ProtocolParser.ReadUInt64(stream);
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
    /// Always writes both fields. BaseId 5 with SecondsUntilStabilized 60 produces the four bytes
    /// 08 05 10 3C.
    /// </summary>
    public static void Serialize(Stream stream, ChangeBaseStabilizeTimeCheatRequest instance) {
      
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
      
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsUntilStabilized);
    }
    
    public static byte[] SerializeToBytes(ChangeBaseStabilizeTimeCheatRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, ChangeBaseStabilizeTimeCheatRequest instance) {
      // Builds the whole body first, because its length has to be written before it. A four-byte
      // body is written as 04 followed by those bytes.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
