/*
 * Reads and writes a rally's marches in protocol buffer wire form, as a repeated field 1 whose
 * entries are each a length-prefixed MarchData. The Deserialize overloads differ only in where the
 * message ends: at the end of the stream, after a length prefix read first, or after a length the
 * caller gives. Serialize borrows a scratch stream from ProtocolParser.Stack so that each march's
 * length can be written ahead of its bytes.
 */
namespace Com.Elroria.Millennium.Protobuf.Marches {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// The marches that joined a rally.
  /// </summary>
  [global::System.Serializable]
  public class RallyData : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Reading only appends to this list, so entries already in it before a read stay ahead of the
    /// decoded ones.
    /// </summary>
    public List<MarchData> Marches;
    
    #endregion
    
    #region Constructors
    
    public RallyData() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Decodes into this object rather than a new one, so existing marches are kept and the
    /// buffer's marches are added after them.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)RallyData.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static RallyData Deserialize(Stream stream) {
      var instance = new RallyData();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static RallyData DeserializeLengthDelimited(Stream stream) {
      var instance = new RallyData();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static RallyData DeserializeLength(Stream stream, int length) {
      var instance = new RallyData();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static RallyData Deserialize(byte[] buffer) {
      var instance = new RallyData();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static RallyData Deserialize(byte[] buffer, RallyData instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static RallyData Deserialize(Stream stream, RallyData instance) {
      // The list is created before any byte is read, so an empty stream yields an empty list
      // rather than null.
      if (instance.Marches == null)
        instance.Marches = new List<MarchData>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key byte 10 is (1 << 3) | 2, field 1 with wire type 2, and each occurrence adds one
          // march read through its own length prefix.
          case 10:
            instance.Marches.Add(MarchData.DeserializeLengthDelimited(stream));
            continue;
          default:
          {
            // Any other byte starts a key of one or more bytes; its value is skipped so that
            // unknown fields don't stop the read, and field 0 never occurs in valid data.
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
    
    public static RallyData DeserializeLengthDelimited(Stream stream, RallyData instance) {
      if (instance.Marches == null)
        instance.Marches = new List<MarchData>();
      // The prefix counts the bytes after itself. With the prefix ending at position 10 and a
      // value of 5, the loop runs while the position is below 15. The stream must support
      // Position.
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
            instance.Marches.Add(MarchData.DeserializeLengthDelimited(stream));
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
      // A march whose own length ran past the outer limit leaves the position beyond it, and that
      // is caught here.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static RallyData DeserializeLength(Stream stream, int length, RallyData instance) {
      if (instance.Marches == null)
        instance.Marches = new List<MarchData>();
      // No prefix is read here. A length of 0 reads nothing and returns the list as it was.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.Marches.Add(MarchData.DeserializeLengthDelimited(stream));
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
    
    public static void Serialize(Stream stream, RallyData instance) {
      // Each march is first written into this scratch stream so its byte count can precede it.
      // SetLength(0) drops the previous march's bytes so that lengths don't add up across entries.
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.Marches != null)
      {
        foreach (var i in instance.Marches)
        {
          stream.WriteByte(10);
          msField.SetLength(0);
          MarchData.Serialize(msField, i);
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(RallyData instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Serializes the whole message first to learn its length, then writes that length as a varint
    /// followed by the bytes, which DeserializeLengthDelimited reads back. A null list gives a
    /// prefix of 0 and no body.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, RallyData instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
