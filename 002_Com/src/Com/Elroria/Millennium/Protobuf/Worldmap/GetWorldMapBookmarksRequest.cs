/*
 * Converts a message that has no fields to and from the protocol buffer wire format. Its
 * Deserialize overloads use the same three loops as the other messages here: to the end of the
 * stream, to a varint length prefix, and to a length the caller gives. Every key goes to the
 * default branch, so decoding only checks and skips whatever fields arrive. Serialize writes
 * nothing, so SerializeToBytes returns an empty array and SerializeLengthDelimited writes a single
 * length byte of 0.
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
  /// Asks for the player's bookmarks.
  /// </summary>
  [global::System.Serializable]
  public class GetWorldMapBookmarksRequest : IProtoBuf {
    #region Fields
    
    #endregion
    
    #region Constructors
    
    public GetWorldMapBookmarksRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Reads the buffer into this object and returns it. With no fields, nothing on the object
    /// changes.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)GetWorldMapBookmarksRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    /// <summary>
    /// Reads to the end of the stream, so an empty stream gives a valid, empty request.
    /// </summary>
    public static GetWorldMapBookmarksRequest Deserialize(Stream stream) {
      var instance = new GetWorldMapBookmarksRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static GetWorldMapBookmarksRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new GetWorldMapBookmarksRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static GetWorldMapBookmarksRequest DeserializeLength(Stream stream, int length) {
      var instance = new GetWorldMapBookmarksRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static GetWorldMapBookmarksRequest Deserialize(byte[] buffer) {
      var instance = new GetWorldMapBookmarksRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static GetWorldMapBookmarksRequest Deserialize(byte[] buffer, GetWorldMapBookmarksRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads key after key until the stream ends. Each key is checked and its value skipped, and
    /// nothing is stored.
    /// </summary>
    public static GetWorldMapBookmarksRequest Deserialize(Stream stream, GetWorldMapBookmarksRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          default:
          {
            // ReadKey takes the byte already read and reads any further key bytes. A key for a
            // field number above 15 needs more than one byte.
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            // A zero field number shows that the position has drifted off a key boundary or that
            // the data is corrupt.
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static GetWorldMapBookmarksRequest DeserializeLengthDelimited(Stream stream, GetWorldMapBookmarksRequest instance) {
      // A request written by SerializeLengthDelimited has prefix 0. The limit then equals the
      // current position, and the loop body never runs.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Bytes missing before the limit mean a truncated message and raise EndOfStreamException.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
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
      // Catches a skipped value whose length ran past the limit.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static GetWorldMapBookmarksRequest DeserializeLength(Stream stream, int length, GetWorldMapBookmarksRequest instance) {
      // A length of 0 makes the limit the current position, so the method returns at once without
      // reading.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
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
    /// No fields means no output, so an empty request encodes as zero bytes.
    /// </summary>
    public static void Serialize(Stream stream, GetWorldMapBookmarksRequest instance) {
    }
    
    public static byte[] SerializeToBytes(GetWorldMapBookmarksRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, GetWorldMapBookmarksRequest instance) {
      // For this message the buffer is always empty, so the only byte written is the prefix 0.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
