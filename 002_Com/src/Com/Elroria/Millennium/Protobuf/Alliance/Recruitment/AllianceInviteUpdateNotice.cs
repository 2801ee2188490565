/*
 * Holds one AllianceInvitation record and an alliance name, and converts them to and from protocol
 * buffer bytes through the SilentOrbit ProtocolParser helpers. Reading runs one of three loops,
 * which differ only in where they stop: at the end of the stream, at a varint length prefix, or at
 * a length the caller gives. The other Deserialize overloads either create a fresh instance or
 * wrap a byte array in a MemoryStream and then call one of these loops. Writing goes through
 * Serialize, and the byte-array and length-prefixed writers both call it.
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
  /// Pushed when an invitation to or an application for an alliance arrives.
  /// </summary>
  [global::System.Serializable]
  public class AllianceInviteUpdateNotice : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1 on the wire. When it is null, Serialize writes nothing for it.
    /// </summary>
    public AllianceInvitation InvitationParameters;
    
    /// <summary>
    /// Field 2 on the wire, encoded as UTF-8. A null name is omitted on write. An empty string is
    /// still written, as key 18 followed by length 0.
    /// </summary>
    public string AllianceName;
    
    #endregion
    
    #region Constructors
    
    public AllianceInviteUpdateNotice() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Parses into this instance rather than a new one. Fields missing from buffer keep their
    /// current values, and a present InvitationParameters is merged into the existing object.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)AllianceInviteUpdateNotice.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static AllianceInviteUpdateNotice Deserialize(Stream stream) {
      var instance = new AllianceInviteUpdateNotice();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static AllianceInviteUpdateNotice DeserializeLengthDelimited(Stream stream) {
      var instance = new AllianceInviteUpdateNotice();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static AllianceInviteUpdateNotice DeserializeLength(Stream stream, int length) {
      var instance = new AllianceInviteUpdateNotice();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static AllianceInviteUpdateNotice Deserialize(byte[] buffer) {
      var instance = new AllianceInviteUpdateNotice();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static AllianceInviteUpdateNotice Deserialize(byte[] buffer, AllianceInviteUpdateNotice instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads keys until ReadByte reports the end of the stream, so it consumes everything that
    /// remains. A message embedded in other data needs DeserializeLengthDelimited or
    /// DeserializeLength instead.
    /// </summary>
    public static AllianceInviteUpdateNotice Deserialize(Stream stream, AllianceInviteUpdateNotice instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // A key is the field number shifted left by three plus the wire type, so key 10 = 1*8+2:
          // field 1, length-delimited. A second occurrence merges into the object already present.
          case 10:
            if (instance.InvitationParameters == null)
              instance.InvitationParameters = AllianceInvitation.DeserializeLengthDelimited(stream);
            else
              AllianceInvitation.DeserializeLengthDelimited(stream, instance.InvitationParameters);
            continue;
          case 18:
            instance.AllianceName = ProtocolParser.ReadString(stream);
            continue;
          default:
          {
            // Any other key is decoded fully, starting from the byte already read, and then
            // skipped. This covers fields above 15, whose keys need more than one byte, so unknown
            // fields do not stop parsing.
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            // Field number 0 is never valid in protocol buffers, so it signals a misaligned or
            // corrupt stream.
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static AllianceInviteUpdateNotice DeserializeLengthDelimited(Stream stream, AllianceInviteUpdateNotice instance) {
      // The varint prefix becomes an absolute end position. For example, a prefix of 5 read at
      // position 0 leaves Position at 1 and limit at 6. The stream must support Position.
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
            if (instance.InvitationParameters == null)
              instance.InvitationParameters = AllianceInvitation.DeserializeLengthDelimited(stream);
            else
              AllianceInvitation.DeserializeLengthDelimited(stream, instance.InvitationParameters);
            continue;
          case 18:
            instance.AllianceName = ProtocolParser.ReadString(stream);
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
      // If a nested read or skip runs past the limit, Position ends up beyond it, and this is
      // reported as an error rather than accepted.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static AllianceInviteUpdateNotice DeserializeLength(Stream stream, int length, AllianceInviteUpdateNotice instance) {
      // The same as the prefixed read, except the byte count comes from the caller, so nothing is
      // read before the first key.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if (instance.InvitationParameters == null)
              instance.InvitationParameters = AllianceInvitation.DeserializeLengthDelimited(stream);
            else
              AllianceInvitation.DeserializeLengthDelimited(stream, instance.InvitationParameters);
            continue;
          case 18:
            instance.AllianceName = ProtocolParser.ReadString(stream);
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
    
    public static void Serialize(Stream stream, AllianceInviteUpdateNotice instance) {
      // Takes a scratch MemoryStream from ProtocolParser.Stack. The nested message is written
      // there first, because its byte length must come before its bytes on the wire. The stream is
      // pushed back at the end.
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.InvitationParameters != null)
      {
        stream.WriteByte(10);
        msField.SetLength(0);
        AllianceInvitation.Serialize(msField, instance.InvitationParameters);
        // The varint length is written, then the buffered body is copied out, giving key 10, then
        // the length, then the body.
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.AllianceName != null)
      {
        stream.WriteByte(18);
        // For example, "Ab" becomes the bytes 18, 2, 0x41, 0x42. WriteBytes supplies the length
        // prefix.
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.AllianceName));
      }
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(AllianceInviteUpdateNotice instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Serializes into an array first, because the varint length prefix must be known before the
    /// body is written.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, AllianceInviteUpdateNotice instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
