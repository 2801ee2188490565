/*
 * Encodes and decodes a disband request, which carries one value: the alliance id as varint field
 * 1. The stream and byte-array readers feed three loops that stop at end of stream, at a varint
 * length prefix, or at a length the caller gives. Each loop skips unknown fields. Serialize always
 * writes the id, and SerializeToBytes and SerializeLengthDelimited wrap it.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.General {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Disbands the alliance.
  /// </summary>
  [global::System.Serializable]
  public class DisbandAllianceRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1. It is cast to ulong on write and back to long on read, so any long value
    /// round-trips, and a negative one takes 10 varint bytes.
    /// </summary>
    public long AllianceId;
    
    #endregion
    
    #region Constructors
    
    public DisbandAllianceRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Reads the buffer into this instance and returns it. Without a key 8 in the buffer, the id
    /// keeps its current value.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)DisbandAllianceRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static DisbandAllianceRequest Deserialize(Stream stream) {
      var instance = new DisbandAllianceRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static DisbandAllianceRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new DisbandAllianceRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static DisbandAllianceRequest DeserializeLength(Stream stream, int length) {
      var instance = new DisbandAllianceRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static DisbandAllianceRequest Deserialize(byte[] buffer) {
      var instance = new DisbandAllianceRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static DisbandAllianceRequest Deserialize(byte[] buffer, DisbandAllianceRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Stops only when ReadByte returns -1, so the stream must end where the message ends.
    /// </summary>
    public static DisbandAllianceRequest Deserialize(Stream stream, DisbandAllianceRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          case 8:
            // A repeated key 8 overwrites the id, so the last one wins.
            instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // An unknown key is decoded in full and its value skipped by wire type. Field number 0
            // is invalid and stops the parse.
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
    
    public static DisbandAllianceRequest DeserializeLengthDelimited(Stream stream, DisbandAllianceRequest instance) {
      // The prefix plus the current Position gives the absolute end. Example: prefix 03 read at
      // position 0 leaves Position at 1, so limit is 4.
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
            instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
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
      // A value that crosses the stated end leaves Position past limit and is rejected here.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static DisbandAllianceRequest DeserializeLength(Stream stream, int length, DisbandAllianceRequest instance) {
      // The end is taken from the caller's length rather than from a prefix in the stream.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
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
    /// The id is written even when it is 0. For example, id 300 becomes 08 AC 02, with the varint
    /// spreading 300 over two 7-bit groups.
    /// </summary>
    public static void Serialize(Stream stream, DisbandAllianceRequest instance) {
      
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
    }
    
    public static byte[] SerializeToBytes(DisbandAllianceRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// The body is built first so its size can lead. With id 300 the body is 3 bytes, so the output
    /// is 03 08 AC 02.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, DisbandAllianceRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
