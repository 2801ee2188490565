/*
 * Holds a list of AllianceInvitation records and converts it to and from protocol buffer bytes.
 * Each list entry travels as its own occurrence of field 1 (key 10), as a length-prefixed nested
 * message. The readers therefore append one element per occurrence, and the writer emits one
 * occurrence per element. The three read loops share the same field handling and differ only in
 * where they stop.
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
  /// Withdraws invitations the alliance sent.
  /// </summary>
  [global::System.Serializable]
  public class CancelAllianceSentInviteRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, repeated. Every Deserialize path leaves it non-null. Serialize writes nothing when
    /// it is null or empty, so those two cases look the same on the wire.
    /// </summary>
    public List<AllianceInvitation> InvitationParameters;
    
    #endregion
    
    #region Constructors
    
    public CancelAllianceSentInviteRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Deserializes into this instance, so entries already in InvitationParameters are kept and the
    /// parsed ones are appended after them.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)CancelAllianceSentInviteRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static CancelAllianceSentInviteRequest Deserialize(Stream stream) {
      var instance = new CancelAllianceSentInviteRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static CancelAllianceSentInviteRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new CancelAllianceSentInviteRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static CancelAllianceSentInviteRequest DeserializeLength(Stream stream, int length) {
      var instance = new CancelAllianceSentInviteRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static CancelAllianceSentInviteRequest Deserialize(byte[] buffer) {
      var instance = new CancelAllianceSentInviteRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static CancelAllianceSentInviteRequest Deserialize(byte[] buffer, CancelAllianceSentInviteRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static CancelAllianceSentInviteRequest Deserialize(Stream stream, CancelAllianceSentInviteRequest instance) {
      // Creates the list before reading, so a message with no field 1 still yields an empty list
      // rather than null.
      if (instance.InvitationParameters == null)
        instance.InvitationParameters = new List<AllianceInvitation>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          case 10:
            // Each key 10 adds a new element and is never merged into an earlier one. The order on
            // the wire is therefore the order in the list, and two occurrences give two elements.
            instance.InvitationParameters.Add(AllianceInvitation.DeserializeLengthDelimited(stream));
            continue;
          default:
          {
            // Unknown or multi-byte keys are decoded from this first byte and then skipped
            // according to their wire type.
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
    
    public static CancelAllianceSentInviteRequest DeserializeLengthDelimited(Stream stream, CancelAllianceSentInviteRequest instance) {
      if (instance.InvitationParameters == null)
        instance.InvitationParameters = new List<AllianceInvitation>();
      // The limit is the position after the prefix plus the prefix value. A prefix of 0 makes the
      // limit equal to Position, so the loop reads nothing.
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
            instance.InvitationParameters.Add(AllianceInvitation.DeserializeLengthDelimited(stream));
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
      // Overshooting the limit is reported rather than accepted. This happens, for instance, when
      // a nested element's length runs past the limit.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static CancelAllianceSentInviteRequest DeserializeLength(Stream stream, int length, CancelAllianceSentInviteRequest instance) {
      if (instance.InvitationParameters == null)
        instance.InvitationParameters = new List<AllianceInvitation>();
      // No prefix is read here. With a length of 0, the instance comes back with only the empty
      // list ensured.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.InvitationParameters.Add(AllianceInvitation.DeserializeLengthDelimited(stream));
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
    
    public static void Serialize(Stream stream, CancelAllianceSentInviteRequest instance) {
      // One scratch stream serves every element. Each iteration clears it, writes the element,
      // emits the element's length, and copies the bytes out.
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.InvitationParameters != null)
      {
        foreach (var i in instance.InvitationParameters)
        {
          stream.WriteByte(10);
          // Without this clear, each element's length and bytes would include those of the
          // elements before it.
          msField.SetLength(0);
          AllianceInvitation.Serialize(msField, i);
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      // Hands the scratch stream back to ProtocolParser.Stack for later calls.
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(CancelAllianceSentInviteRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Writes the varint byte count of the whole message and then the message itself, so
    /// DeserializeLengthDelimited can read it back.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, CancelAllianceSentInviteRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
