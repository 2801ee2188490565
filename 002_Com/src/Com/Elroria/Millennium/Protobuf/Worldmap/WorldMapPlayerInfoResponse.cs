/*
 * Carries the world map's answer about a player as a protocol buffer message: an error (field 1),
 * player data (field 2) and alliance data (field 3), each a nested message, plus a recruit flag
 * (field 4). Decoding walks the stream one key at a time and hands each nested field to that
 * type's own DeserializeLengthDelimited, which reads the field's length prefix and stops at its
 * end, so the outer loop resumes at the next key. The three read loops differ only in where the
 * whole message ends: at end of stream, at a length prefix, or at a length the caller passes.
 * Serialize writes the nested fields through one scratch MemoryStream from ProtocolParser.Stack,
 * reused for each in turn, and then the flag.
 */
namespace Com.Elroria.Millennium.Protobuf.Worldmap {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// What the map shows about a player.
  /// </summary>
  [global::System.Serializable]
  public class WorldMapPlayerInfoResponse : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1; null when the bytes contain no error, and then not written.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    
    /// <summary>
    /// Field 2; filled by WorldMapPlayerInfoData's own length-delimited reader.
    /// </summary>
    public WorldMapPlayerInfoData PlayerInfoData;
    
    /// <summary>
    /// Field 3; read and written through WorldMapAllianceInfoData.
    /// </summary>
    public WorldMapAllianceInfoData AllianceInfoData;
    
    /// <summary>
    /// Field 4, a varint boolean written on every Serialize call, so false also reaches the wire.
    /// </summary>
    public bool CanBeRecruited;
    
    #endregion
    
    #region Constructors
    
    public WorldMapPlayerInfoResponse() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Merges buffer into this response, keeping any field that buffer does not contain.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)WorldMapPlayerInfoResponse.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static WorldMapPlayerInfoResponse Deserialize(Stream stream) {
      var instance = new WorldMapPlayerInfoResponse();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static WorldMapPlayerInfoResponse DeserializeLengthDelimited(Stream stream) {
      var instance = new WorldMapPlayerInfoResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static WorldMapPlayerInfoResponse DeserializeLength(Stream stream, int length) {
      var instance = new WorldMapPlayerInfoResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static WorldMapPlayerInfoResponse Deserialize(byte[] buffer) {
      var instance = new WorldMapPlayerInfoResponse();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static WorldMapPlayerInfoResponse Deserialize(byte[] buffer, WorldMapPlayerInfoResponse instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Runs until ReadByte returns -1; each nested message is bounded by its own prefix, while this
    /// message itself is bounded only by the end of the stream.
    /// </summary>
    public static WorldMapPlayerInfoResponse Deserialize(Stream stream, WorldMapPlayerInfoResponse instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        // 10, 18 and 26 are fields 1 to 3 with the length-delimited wire type; 32 is field 4 as a
        // varint.
        switch (keyByte)
        {
          case 10:
            // If Error is already set, the incoming fields merge into it instead of replacing it;
            // the same holds for the two data fields below.
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if (instance.PlayerInfoData == null)
              instance.PlayerInfoData = WorldMapPlayerInfoData.DeserializeLengthDelimited(stream);
            else
              WorldMapPlayerInfoData.DeserializeLengthDelimited(stream, instance.PlayerInfoData);
            continue;
          case 26:
            if (instance.AllianceInfoData == null)
              instance.AllianceInfoData = WorldMapAllianceInfoData.DeserializeLengthDelimited(stream);
            else
              WorldMapAllianceInfoData.DeserializeLengthDelimited(stream, instance.AllianceInfoData);
            continue;
          case 32:
            // A repeated field 4 overwrites the earlier flag, so the last value read wins.
            instance.CanBeRecruited = ProtocolParser.ReadBool(stream);
            continue;
          default:
          {
            // Unknown or multi-byte keys are decoded here and skipped by wire type; field 0 is
            // never valid and stops the read.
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
    
    public static WorldMapPlayerInfoResponse DeserializeLengthDelimited(Stream stream, WorldMapPlayerInfoResponse instance) {
      // The prefix gives this response's body length; with the current position added, it becomes
      // the absolute offset at which the loop stops.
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
          case 18:
            if (instance.PlayerInfoData == null)
              instance.PlayerInfoData = WorldMapPlayerInfoData.DeserializeLengthDelimited(stream);
            else
              WorldMapPlayerInfoData.DeserializeLengthDelimited(stream, instance.PlayerInfoData);
            continue;
          case 26:
            if (instance.AllianceInfoData == null)
              instance.AllianceInfoData = WorldMapAllianceInfoData.DeserializeLengthDelimited(stream);
            else
              WorldMapAllianceInfoData.DeserializeLengthDelimited(stream, instance.AllianceInfoData);
            continue;
          case 32:
            instance.CanBeRecruited = ProtocolParser.ReadBool(stream);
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
      // A nested message or skipped field that read beyond limit shows up here as an exception.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static WorldMapPlayerInfoResponse DeserializeLength(Stream stream, int length, WorldMapPlayerInfoResponse instance) {
      // The caller states the body length; a length of 0 returns the instance untouched.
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
          case 18:
            if (instance.PlayerInfoData == null)
              instance.PlayerInfoData = WorldMapPlayerInfoData.DeserializeLengthDelimited(stream);
            else
              WorldMapPlayerInfoData.DeserializeLengthDelimited(stream, instance.PlayerInfoData);
            continue;
          case 26:
            if (instance.AllianceInfoData == null)
              instance.AllianceInfoData = WorldMapAllianceInfoData.DeserializeLengthDelimited(stream);
            else
              WorldMapAllianceInfoData.DeserializeLengthDelimited(stream, instance.AllianceInfoData);
            continue;
          case 32:
            instance.CanBeRecruited = ProtocolParser.ReadBool(stream);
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
    
    public static void Serialize(Stream stream, WorldMapPlayerInfoResponse instance) {
      // One scratch stream serves all three nested fields: each is serialized into it to learn its
      // length, then written out after that length, and the stream is pushed back onto
      // ProtocolParser.Stack once the flag is written.
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // Must come before each nested write, since the scratch stream may still hold the previous
        // field's bytes or those of an earlier user.
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        // Example: an error body of 12 bytes is written as key 10, length 12, then the 12 bytes.
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.PlayerInfoData != null)
      {
        stream.WriteByte(18);
        // Clears the error's bytes left over from the block above before the player data is
        // written.
        msField.SetLength(0);
        WorldMapPlayerInfoData.Serialize(msField, instance.PlayerInfoData);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.AllianceInfoData != null)
      {
        stream.WriteByte(26);
        // Clears again; otherwise the player data's bytes would be counted into the alliance
        // field's length and copied ahead of it.
        msField.SetLength(0);
        WorldMapAllianceInfoData.Serialize(msField, instance.AllianceInfoData);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      // Written unconditionally after the nested fields: true gives the bytes 32, 1 and false
      // gives 32, 0.
      stream.WriteByte(32);
      ProtocolParser.WriteBool(stream, instance.CanBeRecruited);
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(WorldMapPlayerInfoResponse instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Serializes into an array first so the body length is known for the varint prefix written
    /// before it.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, WorldMapPlayerInfoResponse instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
