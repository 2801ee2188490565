/*
 * Carries one repeated field of AllianceInvitation messages as a protocol buffer message. Each
 * deserializer first makes sure InvitationParameters is a list. It then appends one element for
 * every key byte 10, reading each through AllianceInvitation.DeserializeLengthDelimited. The three
 * loops stop at end of stream, at a varint length prefix, or at a length the caller passes in.
 * Serialize writes each list element as its own field-1 entry. It sizes each element through a
 * scratch MemoryStream borrowed from ProtocolParser.Stack and returns that stream at the end.
 */
#pragma warning disable CS1591, CS0612, CS0618, CS3021
namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment
{
 
[global::System.Serializable]
  public class RemindAllianceCandidateRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Field 1, repeated. Null and empty lists both serialize to zero bytes, and every deserializer
    /// leaves a non-null list, so a round trip turns null into an empty list.
    /// </summary>
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AllianceInvitation> InvitationParameters;

  #region IProtoBuf Members
  /// <summary>
  /// Deserializing into this object appends to its existing list, so calling this twice with the
  /// same buffer doubles the elements.
  /// </summary>
  public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

  /// <summary>
  /// An empty stream yields an object whose list is empty.
  /// </summary>
  public static RemindAllianceCandidateRequest Deserialize(System.IO.Stream stream)
  {
    var instance = new RemindAllianceCandidateRequest();
    Deserialize(stream, instance);
    return instance;
  }

  public static RemindAllianceCandidateRequest DeserializeLengthDelimited(System.IO.Stream stream)
  {
    var instance = new RemindAllianceCandidateRequest();
    DeserializeLengthDelimited(stream, instance);
    return instance;
  }

  public static RemindAllianceCandidateRequest DeserializeLength(System.IO.Stream stream, int length)
  {
    var instance = new RemindAllianceCandidateRequest();
    DeserializeLength(stream, length, instance);
    return instance;
  }

  public static RemindAllianceCandidateRequest Deserialize(byte[] buffer)
  {
    var instance = new RemindAllianceCandidateRequest();
    using (var ms = new System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
    return instance;
  }

  public static RemindAllianceCandidateRequest Deserialize(byte[] buffer, RemindAllianceCandidateRequest instance)
  {
    using (var ms = new System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
    return instance;
  }
  public static RemindAllianceCandidateRequest Deserialize(System.IO.Stream stream, RemindAllianceCandidateRequest instance)
  {
    // The list is created before the loop so that Add never sees null. A list that already exists
    // is kept and extended.
    if(instance.InvitationParameters == null)
      instance.InvitationParameters = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AllianceInvitation>();
    while (true)
    {
      int keyByte = stream.ReadByte();
      if (keyByte == -1)
        break;
      switch (keyByte)
      {
        // Key 10 is (1<<3)|2, meaning field 1, length-delimited. Each occurrence holds one
        // element, so the elements keep their order on the wire.
        case 10:
          instance.InvitationParameters.Add(Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AllianceInvitation.DeserializeLengthDelimited(stream));
          continue;
        default:
          // Unknown fields are read in full and skipped, so a message carrying extra fields still
          // parses.
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint fieldId = key.Field;
            if (fieldId == 0)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
      }
    }
  return instance;
  }

  public static RemindAllianceCandidateRequest DeserializeLengthDelimited(System.IO.Stream stream, RemindAllianceCandidateRequest instance)
  {
    if(instance.InvitationParameters == null)
      instance.InvitationParameters = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AllianceInvitation>();
    // The limit becomes absolute: the prefix value plus the position just after the prefix.
    long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
    limit += stream.Position;
    while (stream.Position < limit)
    {
      int keyByte = stream.ReadByte();
      // Running out of bytes inside the declared length is an error, unlike in the unbounded loop
      // above.
      if (keyByte == -1)
        throw new System.IO.EndOfStreamException();
      switch(keyByte)
      {
        case 10:
          instance.InvitationParameters.Add(Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AllianceInvitation.DeserializeLengthDelimited(stream));
          continue;
        default:
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
          continue;
      }
    }
  
    // Position past the limit means an element's own length ran beyond this message's bytes.
    if (stream.Position != limit)
      throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
    return instance;
  }

  public static RemindAllianceCandidateRequest DeserializeLength(System.IO.Stream stream, int length, RemindAllianceCandidateRequest instance)
  {
    if(instance.InvitationParameters == null)
      instance.InvitationParameters = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AllianceInvitation>();
    // No prefix is read here, and the stream must support Position. For example, starting at 40
    // with length 10 stops at 50.
    long limit = stream.Position + length;
    while (stream.Position < limit)
    {
      int keyByte = stream.ReadByte();
      if (keyByte == -1)
        throw new System.IO.EndOfStreamException();
      switch(keyByte)
      {
        case 10:
          instance.InvitationParameters.Add(Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AllianceInvitation.DeserializeLengthDelimited(stream));
          continue;
        default:
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
          continue;
      }
    }
  
    if (stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

    return instance;
  }

  public byte[] ToBytes()
        {
            return SerializeToBytes(this);
        }

  public static void Serialize(System.IO.Stream stream, RemindAllianceCandidateRequest instance)
  {
    // Takes a scratch stream from the shared pool. It is pushed back after the loop.
    var ms = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

    if(instance.InvitationParameters != null)
    {
      foreach(var element_invitationParameters in instance.InvitationParameters)
      {
        stream.WriteByte(10);
        // Cleared for each element because one scratch stream serves the whole loop; otherwise
        // each length would include the earlier elements.
        ms.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AllianceInvitation.Serialize(ms, element_invitationParameters);
        // Each element goes out as key, then varint length, then body. That order is why the body
        // is built in scratch first.
        var __len = (uint)ms.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, __len);
        ms.WriteTo(stream);
      }
    }

    SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
  }

  public static byte[] SerializeToBytes(RemindAllianceCandidateRequest instance)
  {
    using (var ms = new System.IO.MemoryStream())
    {
      Serialize(ms, instance);
      return ms.ToArray();
    }
  }

  /// <summary>
  /// The prefix is the size of the whole message, which is known only after serializing to an
  /// array.
  /// </summary>
  public static void SerializeLengthDelimited(System.IO.Stream stream, RemindAllianceCandidateRequest instance)
  {
    var bytes = SerializeToBytes (instance);
    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32 (stream, (uint)bytes.Length);
    stream.Write (bytes, 0, bytes.Length);
  }
  #endregion

}
}
#pragma warning restore CS1591, CS0612, CS0618, CS3021
