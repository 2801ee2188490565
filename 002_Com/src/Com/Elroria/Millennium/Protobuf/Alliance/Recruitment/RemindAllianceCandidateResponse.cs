/*
 * Carries a reminder result as a protocol buffer message: an optional nested ErrorMessage in field
 * 1 and a repeated list of AlliancePlayerCandidate in field 2. Deserializing creates the list if
 * it is missing, merges field 1 into any existing Error, and appends each field-2 element. It
 * stops at end of stream, at a varint length prefix, or at a length the caller passes in.
 * Serialize writes the error and then each candidate, staging each nested body in one pooled
 * scratch MemoryStream to learn its length before writing it.
 */
#pragma warning disable CS1591, CS0612, CS0618, CS3021
namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment
{
 
[global::System.Serializable]
  public class RemindAllianceCandidateResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Field 1 is written only when non-null, and a second occurrence on read merges into the
    /// existing object.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    /// <summary>
    /// Field 2, repeated. An empty or null list writes nothing, and reading always leaves it
    /// non-null.
    /// </summary>
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AlliancePlayerCandidate> PlayersWereReminded;

  #region IProtoBuf Members
  /// <summary>
  /// Merges into this object: Error is merged and candidates are appended after the ones already
  /// present.
  /// </summary>
  public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

  /// <summary>
  /// Consumes the stream to its end, treating everything as part of this one message.
  /// </summary>
  public static RemindAllianceCandidateResponse Deserialize(System.IO.Stream stream)
  {
    var instance = new RemindAllianceCandidateResponse();
    Deserialize(stream, instance);
    return instance;
  }

  public static RemindAllianceCandidateResponse DeserializeLengthDelimited(System.IO.Stream stream)
  {
    var instance = new RemindAllianceCandidateResponse();
    DeserializeLengthDelimited(stream, instance);
    return instance;
  }

  public static RemindAllianceCandidateResponse DeserializeLength(System.IO.Stream stream, int length)
  {
    var instance = new RemindAllianceCandidateResponse();
    DeserializeLength(stream, length, instance);
    return instance;
  }

  public static RemindAllianceCandidateResponse Deserialize(byte[] buffer)
  {
    var instance = new RemindAllianceCandidateResponse();
    using (var ms = new System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
    return instance;
  }

  public static RemindAllianceCandidateResponse Deserialize(byte[] buffer, RemindAllianceCandidateResponse instance)
  {
    using (var ms = new System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
    return instance;
  }
  public static RemindAllianceCandidateResponse Deserialize(System.IO.Stream stream, RemindAllianceCandidateResponse instance)
  {
    // Created before reading so that key 18 can always append. An existing list keeps its items.
    if(instance.PlayersWereReminded == null)
      instance.PlayersWereReminded = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AlliancePlayerCandidate>();
    while (true)
    {
      int keyByte = stream.ReadByte();
      if (keyByte == -1)
        break;
      switch (keyByte)
      {
        case 10:
          // Merging instead of replacing follows protobuf rules for an embedded message that
          // appears twice.
          if(instance.Error == null)
            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
          else
            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
          continue;
        case 18:
          // Key 18 is (2<<3)|2, meaning field 2, length-delimited, with one candidate per
          // occurrence.
          instance.PlayersWereReminded.Add(Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AlliancePlayerCandidate.DeserializeLengthDelimited(stream));
          continue;
        default:
          // Any other key is decoded, including multi-byte keys, and its value is skipped by wire
          // type.
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint fieldId = key.Field;
            // Field number 0 never occurs in valid protobuf, so it signals that the reader has
            // lost its place.
            if (fieldId == 0)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
      }
    }
  return instance;
  }

  public static RemindAllianceCandidateResponse DeserializeLengthDelimited(System.IO.Stream stream, RemindAllianceCandidateResponse instance)
  {
    if(instance.PlayersWereReminded == null)
      instance.PlayersWereReminded = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AlliancePlayerCandidate>();
    // For example, a prefix of 30 read ending at position 2 lets the loop run until position 32.
    long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
    limit += stream.Position;
    while (stream.Position < limit)
    {
      int keyByte = stream.ReadByte();
      if (keyByte == -1)
        throw new System.IO.EndOfStreamException();
      switch(keyByte)
      {
        case 10:
          if(instance.Error == null)
            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
          else
            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
          continue;
        case 18:
          instance.PlayersWereReminded.Add(Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AlliancePlayerCandidate.DeserializeLengthDelimited(stream));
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
  
    // Catches a nested element whose length carried reading past this message's end.
    if (stream.Position != limit)
      throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
    return instance;
  }

  public static RemindAllianceCandidateResponse DeserializeLength(System.IO.Stream stream, int length, RemindAllianceCandidateResponse instance)
  {
    if(instance.PlayersWereReminded == null)
      instance.PlayersWereReminded = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AlliancePlayerCandidate>();
    // The length comes from the caller rather than the stream.
    long limit = stream.Position + length;
    while (stream.Position < limit)
    {
      int keyByte = stream.ReadByte();
      if (keyByte == -1)
        throw new System.IO.EndOfStreamException();
      switch(keyByte)
      {
        case 10:
          if(instance.Error == null)
            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
          else
            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
          continue;
        case 18:
          instance.PlayersWereReminded.Add(Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AlliancePlayerCandidate.DeserializeLengthDelimited(stream));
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

  public static void Serialize(System.IO.Stream stream, RemindAllianceCandidateResponse instance)
  {
    // A pooled scratch stream, pushed back once both fields are written.
    var ms = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

    if(instance.Error != null)
    {
      stream.WriteByte(10);
      // Cleared because the pooled stream may still hold earlier bytes.
      ms.SetLength(0);
      Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(ms, instance.Error);
      var __len = (uint)ms.Length;
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, __len);
      ms.WriteTo(stream);
    }
    if(instance.PlayersWereReminded != null)
    {
      foreach(var element_playersWereReminded in instance.PlayersWereReminded)
      {
        stream.WriteByte(18);
        // Reset per candidate because the same scratch stream is reused for each one.
        ms.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AlliancePlayerCandidate.Serialize(ms, element_playersWereReminded);
        // The candidate's length is known only after it has been written to scratch, and it must
        // come before the body on the wire.
        var __len = (uint)ms.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, __len);
        ms.WriteTo(stream);
      }
    }

    SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
  }

  /// <summary>
  /// Output has no length prefix; pair it with Deserialize, not DeserializeLengthDelimited.
  /// </summary>
  public static byte[] SerializeToBytes(RemindAllianceCandidateResponse instance)
  {
    using (var ms = new System.IO.MemoryStream())
    {
      Serialize(ms, instance);
      return ms.ToArray();
    }
  }

  /// <summary>
  /// Writes the byte count and then the body, matching what DeserializeLengthDelimited reads.
  /// </summary>
  public static void SerializeLengthDelimited(System.IO.Stream stream, RemindAllianceCandidateResponse instance)
  {
    var bytes = SerializeToBytes (instance);
    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32 (stream, (uint)bytes.Length);
    stream.Write (bytes, 0, bytes.Length);
  }
  #endregion

}
}
#pragma warning restore CS1591, CS0612, CS0618, CS3021
