/*
 * Stores a single base id as protobuf field 1 and converts it to bytes and back. Serialize always
 * writes the key and the value, and the byte-array and length-prefixed writers build on it. The
 * readers loop over keys until the end of the stream, the end given by a length prefix, or a
 * length the caller passes. The overloads that take an instance fill an existing object, so an id
 * missing from the input leaves the old value in place.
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
  /// Cheat: removes the shield of a base.
  /// </summary>
  [global::System.Serializable]
  public class RemovePlayerBaseShieldCheatRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Key byte 8: field number 1 with the varint wire type. It is written even when the value is
    /// 0.
    /// </summary>
    public long BaseId;
    
    #endregion
    
    #region Constructors
    
    public RemovePlayerBaseShieldCheatRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Changes this object's BaseId only if the buffer contains field 1. Otherwise the previous
    /// value stays.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)RemovePlayerBaseShieldCheatRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static RemovePlayerBaseShieldCheatRequest Deserialize(Stream stream) {
      var instance = new RemovePlayerBaseShieldCheatRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static RemovePlayerBaseShieldCheatRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new RemovePlayerBaseShieldCheatRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static RemovePlayerBaseShieldCheatRequest DeserializeLength(Stream stream, int length) {
      var instance = new RemovePlayerBaseShieldCheatRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static RemovePlayerBaseShieldCheatRequest Deserialize(byte[] buffer) {
      var instance = new RemovePlayerBaseShieldCheatRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static RemovePlayerBaseShieldCheatRequest Deserialize(byte[] buffer, RemovePlayerBaseShieldCheatRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads to the end of the stream, so it only suits input that holds this message alone. If
    /// field 1 repeats, the last value wins.
    /// </summary>
    public static RemovePlayerBaseShieldCheatRequest Deserialize(Stream stream, RemovePlayerBaseShieldCheatRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          case 8:
            // The unsigned varint is cast back to long, so negative ids written through the ulong
            // cast in Serialize come back unchanged.
            instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Multi-byte or unexpected keys end up here. Field 0 means corrupt input and throws;
            // other unknown fields are skipped so the message still parses.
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
    
    public static RemovePlayerBaseShieldCheatRequest DeserializeLengthDelimited(Stream stream, RemovePlayerBaseShieldCheatRequest instance) {
      // The limit is the position after the prefix plus the prefix value. For example, a prefix of
      // 2 that ends at position 1 gives a limit of 3, which leaves room for 08 and a one-byte id.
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
      // Throws when the id's varint extends past the declared length, instead of returning the
      // value it read.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static RemovePlayerBaseShieldCheatRequest DeserializeLength(Stream stream, int length, RemovePlayerBaseShieldCheatRequest instance) {
      // The caller supplies the length, so no prefix is read.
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
    
    public static void Serialize(Stream stream, RemovePlayerBaseShieldCheatRequest instance) {
      
      // An id of 300 is written as 08 AC 02, because 300 needs two varint bytes.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
    }
    
    public static byte[] SerializeToBytes(RemovePlayerBaseShieldCheatRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, RemovePlayerBaseShieldCheatRequest instance) {
      // Serializes the body first so its varint length can be written ahead of it. A three-byte
      // body gets the prefix 03.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
