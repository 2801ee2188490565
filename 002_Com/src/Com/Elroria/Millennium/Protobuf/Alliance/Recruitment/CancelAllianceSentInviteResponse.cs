/*
 * Carries an optional ErrorMessage and a list of canceled player ids, and converts them to and
 * from protocol buffer bytes. The error is a nested message under field 1 (key 10). Each id is a
 * separate varint under field 2 (key 16, wire type 0). Reading runs one of three loops, which stop
 * at the end of the stream, at a varint length prefix, or at a caller-given length. Writing goes
 * through Serialize, which needs its scratch stream only for the nested error.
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
  /// The players whose invitation was withdrawn.
  /// </summary>
  [global::System.Serializable]
  public class CancelAllianceSentInviteResponse : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1. Null means no error is present, and Serialize then omits the field.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    
    /// <summary>
    /// Field 2, repeated, with one varint per id. The readers make it non-null and append to it.
    /// </summary>
    public List<long> CanceledPlayerIds;
    
    #endregion
    
    #region Constructors
    
    public CancelAllianceSentInviteResponse() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Parses into this object. New ids are appended after the existing ones, and an existing Error
    /// is merged into rather than replaced.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)CancelAllianceSentInviteResponse.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static CancelAllianceSentInviteResponse Deserialize(Stream stream) {
      var instance = new CancelAllianceSentInviteResponse();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static CancelAllianceSentInviteResponse DeserializeLengthDelimited(Stream stream) {
      var instance = new CancelAllianceSentInviteResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static CancelAllianceSentInviteResponse DeserializeLength(Stream stream, int length) {
      var instance = new CancelAllianceSentInviteResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static CancelAllianceSentInviteResponse Deserialize(byte[] buffer) {
      var instance = new CancelAllianceSentInviteResponse();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static CancelAllianceSentInviteResponse Deserialize(byte[] buffer, CancelAllianceSentInviteResponse instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static CancelAllianceSentInviteResponse Deserialize(Stream stream, CancelAllianceSentInviteResponse instance) {
      // Ensures the list exists before any key is read, so a response without ids still has an
      // empty list.
      if (instance.CanceledPlayerIds == null)
        instance.CanceledPlayerIds = new List<long>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          case 10:
            // A second error field merges into the first ErrorMessage object instead of replacing
            // it.
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // Key 16 = 2*8+0, field 2 as a varint. The 64-bit value is cast to long bit for bit, so
          // an id written as -1 reads back as -1.
          case 16:
            instance.CanceledPlayerIds.Add((long)ProtocolParser.ReadUInt64(stream));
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
      
      return instance;
    }
    
    public static CancelAllianceSentInviteResponse DeserializeLengthDelimited(Stream stream, CancelAllianceSentInviteResponse instance) {
      if (instance.CanceledPlayerIds == null)
        instance.CanceledPlayerIds = new List<long>();
      // The limit counts from the position just after the prefix. For example, a prefix of 12 read
      // at position 3 leaves Position at 4 and limit at 16.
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
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            instance.CanceledPlayerIds.Add((long)ProtocolParser.ReadUInt64(stream));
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
      // Only an overshoot can get here, because an early end of stream already throws inside the
      // loop.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static CancelAllianceSentInviteResponse DeserializeLength(Stream stream, int length, CancelAllianceSentInviteResponse instance) {
      if (instance.CanceledPlayerIds == null)
        instance.CanceledPlayerIds = new List<long>();
      // Stops at the caller's byte count, so any bytes that follow are left unread for the caller.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            instance.CanceledPlayerIds.Add((long)ProtocolParser.ReadUInt64(stream));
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
    
    public static void Serialize(Stream stream, CancelAllianceSentInviteResponse instance) {
      // Popped before either field is written, even when Error is null and the scratch stream goes
      // unused.
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        // The error's length must come before its bytes, which is why the error is buffered in
        // msField first.
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.CanceledPlayerIds != null)
      {
        // Ids are written unpacked, one key byte per id, in list order. An empty list writes
        // nothing.
        foreach (var i in instance.CanceledPlayerIds)
        {
          stream.WriteByte(16);
          // The long is reinterpreted as unsigned and varint-encoded with 7 bits per byte. Small
          // positive ids take one or two bytes, but any negative id takes ten: -1 becomes
          // 0xFFFFFFFFFFFFFFFF, which needs ten 7-bit groups.
          ProtocolParser.WriteUInt64(stream, (ulong)i);
        }
      }
      // Returns the scratch stream to ProtocolParser.Stack.
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(CancelAllianceSentInviteResponse instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// The body is built in full first, because its length must be written before it.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, CancelAllianceSentInviteResponse instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
