/*
 * Encodes and decodes a pair of ids in the protocol buffers wire format, with the alliance id as
 * field 1 and the player id as field 2, both as varints. Decoding uses three loops that differ
 * only in where they stop: at the end of the stream, at a varint length prefix, or at a length the
 * caller gives. All three skip unknown fields. Serialize always writes both fields, and the
 * byte-array and length-delimited writers build on it.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// An invitation or application between an alliance and a player.
  /// </summary>
  [global::System.Serializable]
  public class AllianceInvitation : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, key 8. It is always written, so 0 becomes the bytes 08 00.
    /// </summary>
    public long AllianceId;
    
    /// <summary>
    /// Field 2, key 16 = (2 &lt;&lt; 3) | 0. It is always written.
    /// </summary>
    public long PlayerId;
    
    #endregion
    
    #region Constructors
    
    public AllianceInvitation() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Decodes into this object and returns it, so an id missing from the buffer keeps its previous
    /// value.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)AllianceInvitation.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static AllianceInvitation Deserialize(Stream stream) {
      var instance = new AllianceInvitation();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static AllianceInvitation DeserializeLengthDelimited(Stream stream) {
      var instance = new AllianceInvitation();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static AllianceInvitation DeserializeLength(Stream stream, int length) {
      var instance = new AllianceInvitation();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static AllianceInvitation Deserialize(byte[] buffer) {
      var instance = new AllianceInvitation();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static AllianceInvitation Deserialize(byte[] buffer, AllianceInvitation instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// The two fields may arrive in either order, and a repeated key overwrites the earlier value.
    /// A missing field stays 0 on a fresh instance.
    /// </summary>
    public static AllianceInvitation Deserialize(Stream stream, AllianceInvitation instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          case 8:
            // Casting the 64-bit varint back to long restores a negative id written by Serialize
            // exactly.
            instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Keys other than 8 and 16 are parsed in full and skipped. Field 0 is rejected because
            // the format never uses it.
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
    
    public static AllianceInvitation DeserializeLengthDelimited(Stream stream, AllianceInvitation instance) {
      // The varint prefix plus the current Position gives the absolute end of the body. This needs
      // a stream that reports Position.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Reaching the end of the stream before the limit means the body was cut short.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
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
      // Reports a field that ran past the limit rather than letting the reader carry on into the
      // next message.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static AllianceInvitation DeserializeLength(Stream stream, int length, AllianceInvitation instance) {
      // The caller gives the body length, and no prefix is read.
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
          case 16:
            instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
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
    
    public static void Serialize(Stream stream, AllianceInvitation instance) {
      
      stream.WriteByte(8);
      // A negative id is cast to ulong and takes ten varint bytes.
      ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
      
      // With AllianceId 1 and PlayerId 2, the message is 08 01 10 02.
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
    }
    
    public static byte[] SerializeToBytes(AllianceInvitation instance) {
      // ToArray returns only the written bytes, so the array is exactly the message.
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Builds the body first to know its length. For ids 1 and 2 the result is 04 08 01 10 02,
    /// which DeserializeLengthDelimited reads back.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, AllianceInvitation instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
