/*
 * Reads and writes a protobuf message with two fields: a varint region id and an optional nested
 * TilePosition. Every Deserialize entry point ends in one of three loops. One reads until the
 * stream ends, one until a varint length prefix is used up, and one until a given byte count is
 * used up. Serialize borrows a scratch stream from ProtocolParser.Stack so it can measure the
 * nested message before writing its length, and it hands that stream back afterwards.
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
  /// A tile in a region of the world map.
  /// </summary>
  [global::System.Serializable]
  public class WorldMapPosition : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, read and written as a varint of the value cast to ulong; for example, -1 takes ten
    /// bytes and casts back to -1.
    /// </summary>
    public int RegionId;
    
    /// <summary>
    /// Field 2; when null it is left out of the output, and when present on read, incoming data is
    /// merged into the existing object.
    /// </summary>
    public TilePosition TilePosition;
    
    #endregion
    
    #region Constructors
    
    public WorldMapPosition() {
    }
    
    #endregion
    
    #region Object methods
    
    public IProtoBuf ToObject(byte[] buffer) {
      // Merges the buffer into this instance instead of creating a new one.
      return (IProtoBuf)WorldMapPosition.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static WorldMapPosition Deserialize(Stream stream) {
      var instance = new WorldMapPosition();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static WorldMapPosition DeserializeLengthDelimited(Stream stream) {
      var instance = new WorldMapPosition();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static WorldMapPosition DeserializeLength(Stream stream, int length) {
      var instance = new WorldMapPosition();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static WorldMapPosition Deserialize(byte[] buffer) {
      var instance = new WorldMapPosition();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static WorldMapPosition Deserialize(byte[] buffer, WorldMapPosition instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Treats the end of the stream as the end of the message, so this overload suits a whole
    /// buffer and not a message embedded in a longer stream.
    /// </summary>
    public static WorldMapPosition Deserialize(Stream stream, WorldMapPosition instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key byte 8 is field 1 with wire type varint.
          case 8:
            instance.RegionId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          // Key byte 18 is field 2 with wire type length-delimited.
          case 18:
            if (instance.TilePosition == null)
              instance.TilePosition = TilePosition.DeserializeLengthDelimited(stream);
            else
              TilePosition.DeserializeLengthDelimited(stream, instance.TilePosition);
            continue;
          default:
          {
            // Any other key byte may start a multi-byte key; ReadKey decodes it, and SkipKey then
            // skips unknown fields so that extra fields from a newer sender still parse.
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
    
    public static WorldMapPosition DeserializeLengthDelimited(Stream stream, WorldMapPosition instance) {
      // The limit is the prefix value plus the position just after the prefix, so the stream must
      // support Position, as a MemoryStream does.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Unlike the plain Deserialize, running out of stream before the limit is an error here.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.RegionId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            if (instance.TilePosition == null)
              instance.TilePosition = TilePosition.DeserializeLengthDelimited(stream);
            else
              TilePosition.DeserializeLengthDelimited(stream, instance.TilePosition);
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
      // A field that runs past the boundary leaves Position beyond the limit, and that is rejected
      // here.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static WorldMapPosition DeserializeLength(Stream stream, int length, WorldMapPosition instance) {
      // Same loop as the length-delimited form, but the caller supplies the length instead of
      // reading a prefix.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.RegionId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            if (instance.TilePosition == null)
              instance.TilePosition = TilePosition.DeserializeLengthDelimited(stream);
            else
              TilePosition.DeserializeLengthDelimited(stream, instance.TilePosition);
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
    
    public static void Serialize(Stream stream, WorldMapPosition instance) {
      // The popped scratch stream is reused across calls and must be pushed back before returning.
      var msField = ProtocolParser.Stack.Pop();
      
      // RegionId is written even when it is 0, giving the bytes 08 00.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.RegionId);
      
      if (instance.TilePosition != null)
      {
        stream.WriteByte(18);
        // Clears leftovers from the stream's previous use before the nested message is measured.
        msField.SetLength(0);
        TilePosition.Serialize(msField, instance.TilePosition);
        // Example: RegionId 5 with a tile that serializes to 4 bytes gives 08 05 12 04 followed by
        // those 4 bytes.
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(WorldMapPosition instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, WorldMapPosition instance) {
      // Serializes the whole message first, because its length has to be written before its bytes.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
