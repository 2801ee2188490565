/*
 * Carries one optional text pattern for an alliance name and converts it to and from protocol
 * buffer bytes. The only field it knows is field 1 (key 10), a length-prefixed UTF-8 string; every
 * other key is skipped. The three read loops differ only in where they stop. Serialize needs no
 * scratch stream, because the string's length is known from its encoded bytes.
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
  /// Lists the alliances a player could join.
  /// </summary>
  [global::System.Serializable]
  public class GetAllianceCandidatesForPlayerRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1. A null value is omitted on write and stays null after reading a message without the
    /// field. An empty string is written as the two bytes 10, 0 and reads back as empty.
    /// </summary>
    public string AllianceNamePattern;
    
    #endregion
    
    #region Constructors
    
    public GetAllianceCandidatesForPlayerRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Overwrites AllianceNamePattern on this instance only if buffer contains field 1. Otherwise
    /// the old value remains.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)GetAllianceCandidatesForPlayerRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static GetAllianceCandidatesForPlayerRequest Deserialize(Stream stream) {
      var instance = new GetAllianceCandidatesForPlayerRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static GetAllianceCandidatesForPlayerRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new GetAllianceCandidatesForPlayerRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static GetAllianceCandidatesForPlayerRequest DeserializeLength(Stream stream, int length) {
      var instance = new GetAllianceCandidatesForPlayerRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static GetAllianceCandidatesForPlayerRequest Deserialize(byte[] buffer) {
      var instance = new GetAllianceCandidatesForPlayerRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static GetAllianceCandidatesForPlayerRequest Deserialize(byte[] buffer, GetAllianceCandidatesForPlayerRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Stops only at the end of the stream, so every remaining byte counts as part of this message.
    /// </summary>
    public static GetAllianceCandidatesForPlayerRequest Deserialize(Stream stream, GetAllianceCandidatesForPlayerRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key 10 = 1*8+2, field 1 as a length-delimited string. If the field appears twice, the
          // last value wins.
          case 10:
            instance.AllianceNamePattern = ProtocolParser.ReadString(stream);
            continue;
          default:
          {
            // Any other key is decoded from this first byte and skipped. A field number of 0 is
            // rejected because protocol buffers never use it.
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
    
    public static GetAllianceCandidatesForPlayerRequest DeserializeLengthDelimited(Stream stream, GetAllianceCandidatesForPlayerRequest instance) {
      // Reads the varint byte count, then converts it to an end position measured from just after
      // the prefix.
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
            instance.AllianceNamePattern = ProtocolParser.ReadString(stream);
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
      // Reached only when a read went past the limit, because running out of stream throws inside
      // the loop.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static GetAllianceCandidatesForPlayerRequest DeserializeLength(Stream stream, int length, GetAllianceCandidatesForPlayerRequest instance) {
      // The caller supplies the length, so the loop starts directly at the first key.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.AllianceNamePattern = ProtocolParser.ReadString(stream);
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
    
    public static void Serialize(Stream stream, GetAllianceCandidatesForPlayerRequest instance) {
      
      // For example, the pattern "ab" is written as 10, 2, 0x61, 0x62: key, byte count, then the
      // UTF-8 bytes.
      if (instance.AllianceNamePattern != null)
      {
        stream.WriteByte(10);
        // The length prefix counts UTF-8 bytes, not characters, so a non-ASCII character adds more
        // than one to it.
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.AllianceNamePattern));
      }
    }
    
    public static byte[] SerializeToBytes(GetAllianceCandidatesForPlayerRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Prefixes the whole message with its varint length, so DeserializeLengthDelimited can find
    /// where it ends.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, GetAllianceCandidatesForPlayerRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
