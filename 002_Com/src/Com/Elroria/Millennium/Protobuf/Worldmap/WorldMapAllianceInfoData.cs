/*
 * Holds an alliance's name and tag as a protocol buffer message made of two optional string
 * fields, 1 and 2. The Deserialize overloads share one field loop that stops at end of stream, at
 * a length prefix read from the stream, or at a length the caller gives, and every read fills the
 * instance passed in. Serialize writes each string as its key, a varint byte length and the UTF-8
 * bytes, skipping null strings, and needs no scratch stream because nothing is nested.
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
  /// Alliance shown with a player on the map.
  /// </summary>
  [global::System.Serializable]
  public class WorldMapAllianceInfoData : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1; null means absent and is not written, while an empty string is written as key 10
    /// and length 0.
    /// </summary>
    public string AllianceName;
    
    /// <summary>
    /// Field 2, handled the same way as AllianceName.
    /// </summary>
    public string AllianceTag;
    
    #endregion
    
    #region Constructors
    
    public WorldMapAllianceInfoData() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Reads into this object, so a field missing from buffer keeps the value this object already
    /// had.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)WorldMapAllianceInfoData.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static WorldMapAllianceInfoData Deserialize(Stream stream) {
      var instance = new WorldMapAllianceInfoData();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static WorldMapAllianceInfoData DeserializeLengthDelimited(Stream stream) {
      var instance = new WorldMapAllianceInfoData();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static WorldMapAllianceInfoData DeserializeLength(Stream stream, int length) {
      var instance = new WorldMapAllianceInfoData();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static WorldMapAllianceInfoData Deserialize(byte[] buffer) {
      var instance = new WorldMapAllianceInfoData();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static WorldMapAllianceInfoData Deserialize(byte[] buffer, WorldMapAllianceInfoData instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Stops only when ReadByte returns -1, so it consumes the whole stream; the length-delimited
    /// form is the one to use when more data follows.
    /// </summary>
    public static WorldMapAllianceInfoData Deserialize(Stream stream, WorldMapAllianceInfoData instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        // 10 and 18 are the one-byte keys for fields 1 and 2 with wire type 2, the
        // length-delimited type that strings use.
        switch (keyByte)
        {
          case 10:
            // A repeated field 1 in the input overwrites the earlier value, so the last one read
            // wins.
            instance.AllianceName = ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.AllianceTag = ProtocolParser.ReadString(stream);
            continue;
          default:
          {
            // Any other key is decoded in full and its payload skipped, so unknown fields are
            // passed over; a field number of 0 cannot occur in a valid key and aborts the read.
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
    
    public static WorldMapAllianceInfoData DeserializeLengthDelimited(Stream stream, WorldMapAllianceInfoData instance) {
      // Read as a 32-bit varint and widened to long before the current position is added, giving
      // the absolute offset where this message ends.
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
            instance.AllianceName = ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.AllianceTag = ProtocolParser.ReadString(stream);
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
      // Catches a string whose declared length carried the read past the end of the message.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static WorldMapAllianceInfoData DeserializeLength(Stream stream, int length, WorldMapAllianceInfoData instance) {
      // length counts bytes from the current position; 0 means the loop body never runs and the
      // instance comes back unchanged.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.AllianceName = ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.AllianceTag = ProtocolParser.ReadString(stream);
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
    /// Writes field 1 before field 2, in field-number order; a message with both strings null
    /// serializes to zero bytes.
    /// </summary>
    public static void Serialize(Stream stream, WorldMapAllianceInfoData instance) {
      
      if (instance.AllianceName != null)
      {
        stream.WriteByte(10);
        // WriteBytes prefixes the UTF-8 bytes with their varint count, which is the byte length,
        // not the character count, for non-ASCII names.
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.AllianceName));
      }
      
      if (instance.AllianceTag != null)
      {
        stream.WriteByte(18);
        // Example: AllianceTag "ABC" becomes the bytes 18, 3, 65, 66, 67.
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.AllianceTag));
      }
    }
    
    public static byte[] SerializeToBytes(WorldMapAllianceInfoData instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// The body is built in a separate array so its length can be written as a varint prefix ahead
    /// of it.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, WorldMapAllianceInfoData instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
