/*
 * Converts a response message to and from the protocol buffer wire format. It holds an optional
 * error, an optional alliance, a rank id, a list of stats and an optional rally count, mapped to
 * fields 1, 2, 3, 5 and 6. Nested messages are handled by their own types' Serialize and
 * DeserializeLengthDelimited methods, so each nested body is framed by a varint length. The three
 * deserializers share one key-dispatch switch and differ only in where they stop: end of stream, a
 * read prefix, or a length the caller gives. Serialize reuses one MemoryStream taken from
 * ProtocolParser.Stack to measure each nested body before writing it.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment {
  [global::System.Serializable]
  public class JoinAllianceResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Field 1, length-delimited. It stays null on a new instance when the stream does not contain
    /// it, and nothing is written for it when it is null.
    /// </summary>
    public ErrorMessage Error;
    /// <summary>
    /// Field 2. If it is already set before decoding, the incoming data is merged into the existing
    /// object instead of replacing it.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Alliance.Alliance Alliance;
    /// <summary>
    /// Field 3, always written. It is stored as int but sent as a 64-bit varint: -1 casts to ulong
    /// 0xFFFFFFFFFFFFFFFF and takes ten bytes, and reading truncates back to int, which gives -1
    /// again.
    /// </summary>
    public int AllianceRankWodId;
    /// <summary>
    /// Field 5, repeated: each Stat gets one key byte 42 and its own length prefix. Decoding
    /// appends to this list.
    /// </summary>
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
    /// <summary>
    /// Field 6, merged the same way as Alliance when it is already present.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers RallyCountTargetingMembers;
    public JoinAllianceResponse() {}
    /// <summary>
    /// Decodes into this object, so existing nested objects are merged and existing stats are kept,
    /// with the decoded stats appended after them.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }
    public static JoinAllianceResponse Deserialize(global::System.IO.Stream stream)
    {
      JoinAllianceResponse instance = new JoinAllianceResponse();
      Deserialize(stream, instance);
      return instance;
    }
    public static JoinAllianceResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      JoinAllianceResponse instance = new JoinAllianceResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static JoinAllianceResponse DeserializeLength(global::System.IO.Stream stream, int length)
    {
      JoinAllianceResponse instance = new JoinAllianceResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    public static JoinAllianceResponse Deserialize(byte[] buffer)
    {
      JoinAllianceResponse instance = new JoinAllianceResponse();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static JoinAllianceResponse Deserialize(byte[] buffer, JoinAllianceResponse instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// Loops until end of stream, so the stream must hold exactly this message. Each nested message
    /// is bounded by its own length prefix and stops there.
    /// </summary>
    public static JoinAllianceResponse Deserialize(global::System.IO.Stream stream, JoinAllianceResponse instance)
    {
      if(instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // Key 10 is field 1 with wire type 2 (length-delimited), computed as 1 << 3 | 2. A
          // second occurrence merges into the Error already decoded rather than replacing it.
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if(instance.Alliance == null)
              instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            continue;
          // Key 24 is field 3 as a varint. The cast to int keeps only the low 32 bits.
          case 24:
            instance.AllianceRankWodId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          // Key 42 is field 5, length-delimited. Every occurrence creates a new Stat, which is
          // never merged with earlier ones.
          case 42:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          // Key 50 is field 6, length-delimited.
          case 50:
            if(instance.RallyCountTargetingMembers == null)
              instance.RallyCountTargetingMembers = Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream, instance.RallyCountTargetingMembers);
            continue;
          // Unknown keys are skipped after the key is fully decoded, and this includes known
          // fields that arrive with another wire type. Field 0 throws.
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    
    /// <summary>
    /// Reads a varint size and treats Position plus that size as the end, so the stream must report
    /// Position. Reaching end of stream before that point throws.
    /// </summary>
    public static JoinAllianceResponse DeserializeLengthDelimited(global::System.IO.Stream stream, JoinAllianceResponse instance)
    {
      if(instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if(instance.Alliance == null)
              instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            continue;
          case 24:
            instance.AllianceRankWodId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 42:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 50:
            if(instance.RallyCountTargetingMembers == null)
              instance.RallyCountTargetingMembers = Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream, instance.RallyCountTargetingMembers);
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
      // Catches a nested read or a skip that ran past the declared end.
      if (stream.Position != limit)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    /// <summary>
    /// Uses the same bounds logic with a length the caller supplies, and reads no prefix.
    /// </summary>
    public static JoinAllianceResponse DeserializeLength(global::System.IO.Stream stream, int length, JoinAllianceResponse instance)
    {
      if(instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      long limit = stream.Position + length;
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if(instance.Alliance == null)
              instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            continue;
          case 24:
            instance.AllianceRankWodId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 42:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 50:
            if(instance.RallyCountTargetingMembers == null)
              instance.RallyCountTargetingMembers = Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream, instance.RallyCountTargetingMembers);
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
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }
    
    /// <summary>
    /// Each nested message is first written into the msField buffer, because its byte length has to
    /// come before it on the wire. The buffer is pushed back onto the stack at the end.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, JoinAllianceResponse instance)
    {
      var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        msField.SetLength(0);
        ErrorMessage.Serialize(msField, instance.Error);
        // Example: a 3-byte error body is written as 0A 03 followed by those 3 bytes. Sizes of 128
        // or more take a multi-byte varint.
        uint keyFieldSize = (uint)msField.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, keyFieldSize);
        msField.WriteTo(stream);
      }
      if (instance.Alliance != null)
      {
        stream.WriteByte(18);
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Alliance.Alliance.Serialize(msField, instance.Alliance);
        uint keyFieldSize = (uint)msField.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, keyFieldSize);
        msField.WriteTo(stream);
      }
      // Written even when zero, unlike the message fields, which are checked for null.
      stream.WriteByte(24);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceRankWodId);
      // A null list and an empty list both write nothing, and both read back as an empty list.
      if (instance.StatList != null)
      {
        foreach (var entry in instance.StatList)
        {
          stream.WriteByte(42);
          // Reset for each entry; without it, each Stat's bytes would also contain the entries
          // written before it.
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, entry);
          uint keyFieldSize = (uint)msField.Length;
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, keyFieldSize);
          msField.WriteTo(stream);
        }
      }
      if (instance.RallyCountTargetingMembers != null)
      {
        stream.WriteByte(50);
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.Serialize(msField, instance.RallyCountTargetingMembers);
        uint keyFieldSize = (uint)msField.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, keyFieldSize);
        msField.WriteTo(stream);
      }
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(JoinAllianceResponse instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    /// <summary>
    /// Serializes into a separate array to learn the total size, then writes the varint size
    /// followed by the body. This is the framing that DeserializeLengthDelimited expects.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, JoinAllianceResponse instance)
    {
      byte[] buffer = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  
  }
  
}
