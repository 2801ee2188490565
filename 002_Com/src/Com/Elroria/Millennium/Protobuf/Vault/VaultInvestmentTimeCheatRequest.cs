/*
 * Carries one signed count of seconds as protobuf field 1 and converts it to and from wire bytes.
 * The read overloads all lead into three loops that differ only in where they stop: at the end of
 * the stream, at a varint length prefix, or at a length the caller gives. All writing runs through
 * Serialize, which the byte-array and length-prefixed writers wrap.
 */
namespace Com.Elroria.Millennium.Protobuf.Vault {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Cheat: sets the time left on the running investment.
  /// </summary>
  [global::System.Serializable]
  public class VaultInvestmentTimeCheatRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, a varint with key byte 8. A negative value goes out as a ulong and comes back
    /// unchanged from the long cast.
    /// </summary>
    public long SecondsLeft;
    
    #endregion
    
    #region Constructors
    
    public VaultInvestmentTimeCheatRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Deserializes into this object, so SecondsLeft keeps its current value if the buffer has no
    /// field 1.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)VaultInvestmentTimeCheatRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static VaultInvestmentTimeCheatRequest Deserialize(Stream stream) {
      var instance = new VaultInvestmentTimeCheatRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static VaultInvestmentTimeCheatRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new VaultInvestmentTimeCheatRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static VaultInvestmentTimeCheatRequest DeserializeLength(Stream stream, int length) {
      var instance = new VaultInvestmentTimeCheatRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static VaultInvestmentTimeCheatRequest Deserialize(byte[] buffer) {
      var instance = new VaultInvestmentTimeCheatRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static VaultInvestmentTimeCheatRequest Deserialize(byte[] buffer, VaultInvestmentTimeCheatRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Stops only at the end of the stream, and the last occurrence of field 1 wins. Any other key
    /// is decoded and skipped, and field 0 is rejected as corrupt input.
    /// </summary>
    public static VaultInvestmentTimeCheatRequest Deserialize(Stream stream, VaultInvestmentTimeCheatRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          case 8:
            instance.SecondsLeft = (long)ProtocolParser.ReadUInt64(stream);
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
      
      return instance;
    }
    
    public static VaultInvestmentTimeCheatRequest DeserializeLengthDelimited(Stream stream, VaultInvestmentTimeCheatRequest instance) {
      // Example: for bytes 03 08 90 1C at offset 0, the prefix 3 leaves Position 1. Limit is then
      // 4, and the loop reads SecondsLeft as 3600.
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
            instance.SecondsLeft = (long)ProtocolParser.ReadUInt64(stream);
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
      // Reached when a varint ran past limit, so the prefix did not match the content.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static VaultInvestmentTimeCheatRequest DeserializeLength(Stream stream, int length, VaultInvestmentTimeCheatRequest instance) {
      // The caller has already read the length, so limit is an absolute offset in the stream.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.SecondsLeft = (long)ProtocolParser.ReadUInt64(stream);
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
    
    public static void Serialize(Stream stream, VaultInvestmentTimeCheatRequest instance) {
      
      // The field is written even when it is zero. Example: 3600 gives the bytes 08 90 1C.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsLeft);
    }
    
    public static byte[] SerializeToBytes(VaultInvestmentTimeCheatRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Writes the varint byte count and then the bytes. With SecondsLeft 0 the output is 02 08 00.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, VaultInvestmentTimeCheatRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
