/*
 * Describes one saved world-map bookmark as a protocol buffer message: id (field 1), position as a
 * nested message (field 2), name (field 3) and type (field 4). These field numbers differ from
 * those in UpdateWorldMapBookmarkRequest, so the two messages' bytes are not interchangeable even
 * though they hold the same values. Three read loops, ending at end of stream, at a length prefix
 * read from the stream or at a given length, decode into a supplied instance and merge the nested
 * position in place when one already exists. Serialize writes fields 1 to 4 in order and borrows a
 * scratch MemoryStream from ProtocolParser.Stack to measure the nested position.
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
  /// A named map position the player saved.
  /// </summary>
  [global::System.Serializable]
  public class WorldMapBookmark : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, a varint; always written, so an id of 0 is still present on the wire.
    /// </summary>
    public long Id;
    
    /// <summary>
    /// Field 2; left null when the bytes carry no position, and skipped on write when null.
    /// </summary>
    public WorldMapPosition WorldMapPosition;
    
    public string Name;
    
    /// <summary>
    /// Field 4; any number read is cast to the enum without a range check.
    /// </summary>
    public WorldMapBookmarkType Type;
    
    #endregion
    
    #region Constructors
    
    public WorldMapBookmark() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Decodes buffer on top of this object's current values instead of into a new instance.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)WorldMapBookmark.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static WorldMapBookmark Deserialize(Stream stream) {
      var instance = new WorldMapBookmark();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static WorldMapBookmark DeserializeLengthDelimited(Stream stream) {
      var instance = new WorldMapBookmark();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static WorldMapBookmark DeserializeLength(Stream stream, int length) {
      var instance = new WorldMapBookmark();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static WorldMapBookmark Deserialize(byte[] buffer) {
      var instance = new WorldMapBookmark();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static WorldMapBookmark Deserialize(byte[] buffer, WorldMapBookmark instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Consumes to the end of the stream; the nested position is the only part bounded by its own
    /// length prefix.
    /// </summary>
    public static WorldMapBookmark Deserialize(Stream stream, WorldMapBookmark instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        // Here 8 is field 1 varint, 18 is field 2 length-delimited, 26 is field 3 length-delimited
        // and 32 is field 4 varint; any other byte falls to the default branch.
        switch (keyByte)
        {
          case 8:
            // The unsigned varint is reinterpreted as signed, so 0xFFFFFFFFFFFFFFFF reads back as
            // -1.
            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            // An existing position object is updated in place, so a second field 2 in the input
            // merges into the first rather than replacing it.
            if (instance.WorldMapPosition == null)
              instance.WorldMapPosition = WorldMapPosition.DeserializeLengthDelimited(stream);
            else
              WorldMapPosition.DeserializeLengthDelimited(stream, instance.WorldMapPosition);
            continue;
          case 26:
            instance.Name = ProtocolParser.ReadString(stream);
            continue;
          case 32:
            instance.Type = (WorldMapBookmarkType)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Decodes the full key, which may span several bytes, and skips that field's payload
            // according to its wire type.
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
    
    public static WorldMapBookmark DeserializeLengthDelimited(Stream stream, WorldMapBookmark instance) {
      // The body length is read first; limit becomes the stream offset where this bookmark ends.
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
            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            if (instance.WorldMapPosition == null)
              instance.WorldMapPosition = WorldMapPosition.DeserializeLengthDelimited(stream);
            else
              WorldMapPosition.DeserializeLengthDelimited(stream, instance.WorldMapPosition);
            continue;
          case 26:
            instance.Name = ProtocolParser.ReadString(stream);
            continue;
          case 32:
            instance.Type = (WorldMapBookmarkType)ProtocolParser.ReadUInt64(stream);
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
      // Being past the limit means a field overran the declared body, and that throws rather than
      // returning a partly read bookmark.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static WorldMapBookmark DeserializeLength(Stream stream, int length, WorldMapBookmark instance) {
      // The body length comes from the caller instead of a prefix; the loop is otherwise the same
      // as the prefixed one.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            if (instance.WorldMapPosition == null)
              instance.WorldMapPosition = WorldMapPosition.DeserializeLengthDelimited(stream);
            else
              WorldMapPosition.DeserializeLengthDelimited(stream, instance.WorldMapPosition);
            continue;
          case 26:
            instance.Name = ProtocolParser.ReadString(stream);
            continue;
          case 32:
            instance.Type = (WorldMapBookmarkType)ProtocolParser.ReadUInt64(stream);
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
    
    public static void Serialize(Stream stream, WorldMapBookmark instance) {
      // Borrowed scratch stream for the nested position; it goes back onto ProtocolParser.Stack as
      // the method's last step.
      var msField = ProtocolParser.Stack.Pop();
      
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
      
      if (instance.WorldMapPosition != null)
      {
        stream.WriteByte(18);
        // Truncates leftovers from the stream's previous user so the length written next covers
        // only this position.
        msField.SetLength(0);
        WorldMapPosition.Serialize(msField, instance.WorldMapPosition);
        // The nested message's byte count becomes its varint length prefix before its bytes are
        // copied in.
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.Name != null)
      {
        stream.WriteByte(26);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Name));
      }
      
      // Type is written even when it is 0, giving the two bytes 32, 0.
      stream.WriteByte(32);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Type);
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(WorldMapBookmark instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Example: a body of 200 bytes gets the two-byte prefix 0xC8 0x01 ahead of it.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, WorldMapBookmark instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
