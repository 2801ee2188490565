/*
 * Carries an alliance id and an OpenRecruitmentOption value as two varint fields, and converts
 * them to and from protocol buffer bytes. The readers map key 8 to field 1 and key 16 to field 2,
 * and skip everything else. The writer always emits both fields, even when they are zero. There is
 * no nested message, so Serialize writes straight to the target stream without a scratch buffer.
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
  /// Sets whether the alliance takes applicants without a decision.
  /// </summary>
  [global::System.Serializable]
  public class SetAllianceOpenRecruitmentOptionRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, a varint. As a value type it stays 0 when the data does not contain it.
    /// </summary>
    public long AllianceId;
    
    /// <summary>
    /// Field 2, read as an unsigned varint and cast to OpenRecruitmentOption.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Alliance.OpenRecruitmentOption AllowAutomaticRecruitment;
    
    #endregion
    
    #region Constructors
    
    public SetAllianceOpenRecruitmentOptionRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Fields absent from buffer keep the values this instance already had.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)SetAllianceOpenRecruitmentOptionRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static SetAllianceOpenRecruitmentOptionRequest Deserialize(Stream stream) {
      var instance = new SetAllianceOpenRecruitmentOptionRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static SetAllianceOpenRecruitmentOptionRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new SetAllianceOpenRecruitmentOptionRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static SetAllianceOpenRecruitmentOptionRequest DeserializeLength(Stream stream, int length) {
      var instance = new SetAllianceOpenRecruitmentOptionRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static SetAllianceOpenRecruitmentOptionRequest Deserialize(byte[] buffer) {
      var instance = new SetAllianceOpenRecruitmentOptionRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static SetAllianceOpenRecruitmentOptionRequest Deserialize(byte[] buffer, SetAllianceOpenRecruitmentOptionRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static SetAllianceOpenRecruitmentOptionRequest Deserialize(Stream stream, SetAllianceOpenRecruitmentOptionRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key 8 = 1*8+0, field 1 as a varint. The unsigned value is reinterpreted as long, so
          // the 64-bit pattern that Serialize writes round-trips, including negative ids.
          case 8:
            instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          // Key 16 = 2*8+0. The cast has no range check, so a number the option type does not name
          // is stored unchanged.
          case 16:
            instance.AllowAutomaticRecruitment = (Com.Elroria.Millennium.Protobuf.Alliance.OpenRecruitmentOption)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Any other key, whatever its wire type, is decoded from this byte and skipped. Field
            // number 0 is rejected.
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
    
    public static SetAllianceOpenRecruitmentOptionRequest DeserializeLengthDelimited(Stream stream, SetAllianceOpenRecruitmentOptionRequest instance) {
      // The limit is the position after the varint prefix plus the prefix value. The stream must
      // support Position.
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
          case 16:
            instance.AllowAutomaticRecruitment = (Com.Elroria.Millennium.Protobuf.Alliance.OpenRecruitmentOption)ProtocolParser.ReadUInt64(stream);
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
      // Reached only when reading overshot the limit.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static SetAllianceOpenRecruitmentOptionRequest DeserializeLength(Stream stream, int length, SetAllianceOpenRecruitmentOptionRequest instance) {
      // The byte count comes from the caller, and no prefix is read.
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
            instance.AllowAutomaticRecruitment = (Com.Elroria.Millennium.Protobuf.Alliance.OpenRecruitmentOption)ProtocolParser.ReadUInt64(stream);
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
    
    public static void Serialize(Stream stream, SetAllianceOpenRecruitmentOptionRequest instance) {
      
      // Written even when AllianceId is 0, so a reader always sees field 1. For example, 300
      // encodes as 8, 0xAC, 0x02: the low seven bits 0x2C with the continuation bit set, then 2.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
      
      stream.WriteByte(16);
      // Also always written. The option value is widened to ulong and varint-encoded.
      ProtocolParser.WriteUInt64(stream, (ulong)instance.AllowAutomaticRecruitment);
    }
    
    public static byte[] SerializeToBytes(SetAllianceOpenRecruitmentOptionRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Writes the varint byte count of the body first, then the body, so DeserializeLengthDelimited
    /// can read it back.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, SetAllianceOpenRecruitmentOptionRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
