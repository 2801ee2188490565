/*
 * Carries two varint fields, BaseId (field 1) and BuildingLevelWodId (field 2), to and from the
 * protocol buffers wire format. The readers loop over keys until end of stream, until a varint
 * length prefix is used up, or until a given length is used up. Each overload that takes no
 * instance creates one before delegating. This message has no nested messages, so Serialize writes
 * straight to the output and takes no scratch stream from ProtocolParser.Stack.
 */
namespace Com.Elroria.Millennium.Protobuf.Building {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Cheat: sets a building to a level.
  /// </summary>
  [global::System.Serializable]
  public class BuildingToLevelCheatRequest : IProtoBuf {
    #region Fields
    
    public long BaseId;
    
    /// <summary>
    /// Read with ReadUInt64 and cast down to int, so a wire value above the int range keeps only
    /// its low 32 bits.
    /// </summary>
    public int BuildingLevelWodId;
    
    #endregion
    
    #region Constructors
    
    public BuildingToLevelCheatRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Decodes into this object, so values not present in the buffer stay as they were.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)BuildingToLevelCheatRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static BuildingToLevelCheatRequest Deserialize(Stream stream) {
      var instance = new BuildingToLevelCheatRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static BuildingToLevelCheatRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new BuildingToLevelCheatRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static BuildingToLevelCheatRequest DeserializeLength(Stream stream, int length) {
      var instance = new BuildingToLevelCheatRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static BuildingToLevelCheatRequest Deserialize(byte[] buffer) {
      var instance = new BuildingToLevelCheatRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static BuildingToLevelCheatRequest Deserialize(byte[] buffer, BuildingToLevelCheatRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// An empty stream returns the instance unchanged, because ReadByte gives -1 on the first pass.
    /// </summary>
    public static BuildingToLevelCheatRequest Deserialize(Stream stream, BuildingToLevelCheatRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // 8 is field 1 and 16 is field 2, both varints (field << 3 | 0); a later copy of either
          // key overwrites the earlier value.
          case 8:
            instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.BuildingLevelWodId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Unknown fields are skipped by their wire type, so extra fields from a sender are
            // tolerated; a key for field 0 means the stream is misaligned.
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
    
    public static BuildingToLevelCheatRequest DeserializeLengthDelimited(Stream stream, BuildingToLevelCheatRequest instance) {
      // The varint prefix gives this message's byte count, which becomes an absolute end offset
      // from the stream's Position.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        // Running out of bytes before limit throws here, unlike the unbounded loop, which treats
        // end of stream as a normal stop.
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.BuildingLevelWodId = (int)ProtocolParser.ReadUInt64(stream);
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
    
    public static BuildingToLevelCheatRequest DeserializeLength(Stream stream, int length, BuildingToLevelCheatRequest instance) {
      // Example: length 4 at Position 100 reads until Position 104; a field ending at 105 leaves
      // the loop and fails the check below.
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
            instance.BuildingLevelWodId = (int)ProtocolParser.ReadUInt64(stream);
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
    
    public static void Serialize(Stream stream, BuildingToLevelCheatRequest instance) {
      
      // Both fields are always written, even at 0, each widened to ulong; a negative BaseId or a
      // sign-extended negative BuildingLevelWodId takes 10 varint bytes.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
      
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.BuildingLevelWodId);
    }
    
    public static byte[] SerializeToBytes(BuildingToLevelCheatRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Writes the varint byte count before the bytes so that a reader with
    /// DeserializeLengthDelimited knows where this message ends.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, BuildingToLevelCheatRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
