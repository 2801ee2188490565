/*
 * Converts a message holding one 64-bit integer field to and from the protocol buffer wire format.
 * Every Deserialize overload ends in one of three loops. The first reads to the end of the stream,
 * the second reads up to a varint length prefix, and the third reads up to a length the caller
 * gives. Each loop matches key byte 8 and skips any other field. Serialize writes the single
 * field, SerializeToBytes collects that output from a MemoryStream, and SerializeLengthDelimited
 * puts the byte count in front. The loops overwrite the fields they find and leave the rest alone,
 * so passing an existing instance merges into it.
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
  /// Who owns an encampment on the map.
  /// </summary>
  [global::System.Serializable]
  public class EncampmentData : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Serialize writes this field every time, even when it is zero, so the encoded message is
    /// never empty. A negative value goes out as its two's-complement ulong, which takes ten varint
    /// bytes.
    /// </summary>
    public long OwnerId;
    
    #endregion
    
    #region Constructors
    
    public EncampmentData() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Decodes the buffer into this same object instead of a new one, so any field the buffer lacks
    /// keeps its current value.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)EncampmentData.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static EncampmentData Deserialize(Stream stream) {
      var instance = new EncampmentData();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static EncampmentData DeserializeLengthDelimited(Stream stream) {
      var instance = new EncampmentData();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static EncampmentData DeserializeLength(Stream stream, int length) {
      var instance = new EncampmentData();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static EncampmentData Deserialize(byte[] buffer) {
      var instance = new EncampmentData();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static EncampmentData Deserialize(byte[] buffer, EncampmentData instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads until ReadByte returns -1, so the stream must hold only this message. Bytes of a
    /// following message would be read as more fields.
    /// </summary>
    public static EncampmentData Deserialize(Stream stream, EncampmentData instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key byte 8 is field 1 with wire type 0 (1 << 3 | 0). The varint is read as a ulong and
          // cast back, which restores negative ids.
          case 8:
            instance.OwnerId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Any other byte is the first byte of a key varint. ReadKey reads the rest of a
            // multi-byte key, and SkipKey passes over the value by its wire type, so unknown
            // fields do not stop decoding.
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            // Field number 0 cannot appear in a valid key, so it means the reader is out of step
            // with the data.
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static EncampmentData DeserializeLengthDelimited(Stream stream, EncampmentData instance) {
      // The limit is an absolute position. If the prefix is 3 and the stream is at position 10
      // after reading it, decoding stops at 13.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Inside a bounded message, running out of bytes before the limit means the data is
        // truncated, unlike the unbounded loop above.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.OwnerId = (long)ProtocolParser.ReadUInt64(stream);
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
      // A value that crosses the limit leaves the position past it, and the while condition alone
      // would not report that.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static EncampmentData DeserializeLength(Stream stream, int length, EncampmentData instance) {
      // Same bounded loop as the prefixed version, but the caller supplies the byte count and must
      // already have read any prefix.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.OwnerId = (long)ProtocolParser.ReadUInt64(stream);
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
    
    public static void Serialize(Stream stream, EncampmentData instance) {
      
      // Example: OwnerId 300 is written as the bytes 08 AC 02.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.OwnerId);
    }
    
    public static byte[] SerializeToBytes(EncampmentData instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, EncampmentData instance) {
      // The message is built in its own buffer first because its length has to be written before
      // its bytes.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
