/*
 * Encodes and decodes a member's help request in the protocol buffers wire format. It holds a
 * member id, three optional nested task messages, an optional help bar and an optional name. The
 * three Deserialize loops share one switch on the key byte. Varint and string fields are assigned,
 * nested messages are created or merged through their own DeserializeLengthDelimited, and unknown
 * keys are skipped. Serialize writes each nested message into a scratch stream borrowed from
 * ProtocolParser.Stack to learn its length, then writes the prefix and the body, and hands the
 * scratch stream back at the end.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.Help {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// A member's request for alliance help on one running task, with the help it has received.
  /// </summary>
  [global::System.Serializable]
  public class AllianceHelp : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1 is always written, even when it is zero. A negative id takes ten varint bytes.
    /// </summary>
    public long AllianceMemberId;
    
    /// <summary>
    /// Fields 2 to 4 are each written only when they are non-null. Nothing in this class requires
    /// that only one of them is set.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Building.BuildingTask BuildingTask;
    
    public Com.Elroria.Millennium.Protobuf.Research.ResearchTask ResearchTask;
    
    public Com.Elroria.Millennium.Protobuf.Military.HospitalsTask HospitalsTask;
    
    /// <summary>
    /// Field 5 is written only when it is non-null.
    /// </summary>
    public HelpBar HelpBar;
    
    /// <summary>
    /// Field 6 is a UTF-8 string. A null name leaves the field out, while an empty string is still
    /// written as key 50 followed by length 0.
    /// </summary>
    public string AllianceMemberName;
    
    #endregion
    
    #region Constructors
    
    public AllianceHelp() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Decodes into this object. Scalars missing from the buffer keep their old values, and nested
    /// messages already present are merged into rather than replaced.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)AllianceHelp.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static AllianceHelp Deserialize(Stream stream) {
      var instance = new AllianceHelp();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static AllianceHelp DeserializeLengthDelimited(Stream stream) {
      var instance = new AllianceHelp();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static AllianceHelp DeserializeLength(Stream stream, int length) {
      var instance = new AllianceHelp();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static AllianceHelp Deserialize(byte[] buffer) {
      var instance = new AllianceHelp();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static AllianceHelp Deserialize(byte[] buffer, AllianceHelp instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads until ReadByte reports the end of the stream, so that is the only normal exit.
    /// </summary>
    public static AllianceHelp Deserialize(Stream stream, AllianceHelp instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key 8 is field 1 as a varint. Casting from ulong to long returns a negative id written
          // by Serialize unchanged.
          case 8:
            instance.AllianceMemberId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          // Key 18 is (2 << 3) | 2, which is field 2, length-delimited. A null field gets a fresh
          // BuildingTask. An existing one is passed in, so the new bytes merge into it and a
          // repeated field 2 adds to the object instead of replacing it.
          case 18:
            if (instance.BuildingTask == null)
              instance.BuildingTask = Com.Elroria.Millennium.Protobuf.Building.BuildingTask.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Building.BuildingTask.DeserializeLengthDelimited(stream, instance.BuildingTask);
            continue;
          // Keys 26, 34 and 42 follow the same create-or-merge pattern for fields 3, 4 and 5.
          case 26:
            if (instance.ResearchTask == null)
              instance.ResearchTask = Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream, instance.ResearchTask);
            continue;
          case 34:
            if (instance.HospitalsTask == null)
              instance.HospitalsTask = Com.Elroria.Millennium.Protobuf.Military.HospitalsTask.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Military.HospitalsTask.DeserializeLengthDelimited(stream, instance.HospitalsTask);
            continue;
          case 42:
            if (instance.HelpBar == null)
              instance.HelpBar = HelpBar.DeserializeLengthDelimited(stream);
            else
              HelpBar.DeserializeLengthDelimited(stream, instance.HelpBar);
            continue;
          // Key 50 is field 6, length-delimited. ReadString takes the length prefix and decodes
          // that many bytes, and a repeated field 6 overwrites the earlier name.
          case 50:
            instance.AllianceMemberName = ProtocolParser.ReadString(stream);
            continue;
          default:
          {
            // Any other key, including the multi-byte keys of larger field numbers, is parsed in
            // full and its value skipped.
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
    
    public static AllianceHelp DeserializeLengthDelimited(Stream stream, AllianceHelp instance) {
      // The varint prefix gives the body length, and adding Position makes it an absolute end
      // offset. This needs a stream that reports Position.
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
            instance.AllianceMemberId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          // Each nested reader is handed the stream at its own length prefix, so it reads that
          // prefix itself.
          case 18:
            if (instance.BuildingTask == null)
              instance.BuildingTask = Com.Elroria.Millennium.Protobuf.Building.BuildingTask.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Building.BuildingTask.DeserializeLengthDelimited(stream, instance.BuildingTask);
            continue;
          case 26:
            if (instance.ResearchTask == null)
              instance.ResearchTask = Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream, instance.ResearchTask);
            continue;
          case 34:
            if (instance.HospitalsTask == null)
              instance.HospitalsTask = Com.Elroria.Millennium.Protobuf.Military.HospitalsTask.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Military.HospitalsTask.DeserializeLengthDelimited(stream, instance.HospitalsTask);
            continue;
          case 42:
            if (instance.HelpBar == null)
              instance.HelpBar = HelpBar.DeserializeLengthDelimited(stream);
            else
              HelpBar.DeserializeLengthDelimited(stream, instance.HelpBar);
            continue;
          case 50:
            instance.AllianceMemberName = ProtocolParser.ReadString(stream);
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
      // A field that ran past the limit is reported here rather than letting the reader carry on
      // into the next message.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static AllianceHelp DeserializeLength(Stream stream, int length, AllianceHelp instance) {
      // Uses the same bounds check as the length-delimited reader, but the caller gives the length
      // and no prefix is read.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.AllianceMemberId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            if (instance.BuildingTask == null)
              instance.BuildingTask = Com.Elroria.Millennium.Protobuf.Building.BuildingTask.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Building.BuildingTask.DeserializeLengthDelimited(stream, instance.BuildingTask);
            continue;
          case 26:
            if (instance.ResearchTask == null)
              instance.ResearchTask = Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream, instance.ResearchTask);
            continue;
          case 34:
            if (instance.HospitalsTask == null)
              instance.HospitalsTask = Com.Elroria.Millennium.Protobuf.Military.HospitalsTask.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Military.HospitalsTask.DeserializeLengthDelimited(stream, instance.HospitalsTask);
            continue;
          case 42:
            if (instance.HelpBar == null)
              instance.HelpBar = HelpBar.DeserializeLengthDelimited(stream);
            else
              HelpBar.DeserializeLengthDelimited(stream, instance.HelpBar);
            continue;
          case 50:
            instance.AllianceMemberName = ProtocolParser.ReadString(stream);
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
    
    public static void Serialize(Stream stream, AllianceHelp instance) {
      // Borrows a reusable MemoryStream to stage nested messages. It is pushed back only after
      // every field has been written.
      var msField = ProtocolParser.Stack.Pop();
      
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceMemberId);
      
      if (instance.BuildingTask != null)
      {
        stream.WriteByte(18);
        // Empties the scratch stream so that bytes from an earlier nested field are neither
        // counted nor copied.
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Building.BuildingTask.Serialize(msField, instance.BuildingTask);
        // The length prefix has to come before the body, which is why the body is staged first. A
        // BuildingTask that serializes to 5 bytes gives 12 05 followed by those five bytes.
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        // Copies the whole content of the scratch stream, whatever its Position is.
        msField.WriteTo(stream);
      }
      
      if (instance.ResearchTask != null)
      {
        stream.WriteByte(26);
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Research.ResearchTask.Serialize(msField, instance.ResearchTask);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.HospitalsTask != null)
      {
        stream.WriteByte(34);
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Military.HospitalsTask.Serialize(msField, instance.HospitalsTask);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.HelpBar != null)
      {
        stream.WriteByte(42);
        msField.SetLength(0);
        // The help bar is staged the same way, in the same scratch stream.
        HelpBar.Serialize(msField, instance.HelpBar);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.AllianceMemberName != null)
      {
        stream.WriteByte(50);
        // WriteBytes writes the byte count and then the bytes. The count is the UTF-8 length, so a
        // name with non-ASCII letters is longer in bytes than in characters.
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.AllianceMemberName));
      }
      // Handing the scratch stream back lets the next Serialize call reuse it.
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(AllianceHelp instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Builds the whole body first so that its length can be written as the varint prefix.
    /// DeserializeLengthDelimited reads back exactly this layout.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, AllianceHelp instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
