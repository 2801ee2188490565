/*
 * Protocol buffer message holding a nested error record, two text versions and two integers, read
 * and written by hand-unrolled code. Each reader matches the one-byte keys of fields 1 to 5
 * directly and skips anything else, so unknown fields are tolerated. The three readers differ only
 * in where they stop: the end of the stream, a varint length prefix, or a length from the caller.
 * The writer emits fields in number order and borrows a scratch MemoryStream from
 * ProtocolParser.Stack to size the nested error before writing it. Reading into an existing
 * instance merges, so fields absent from the input keep their old values.
 */
namespace Com.Elroria.Millennium.Protobuf.Misc {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Versions of the server, compared with the client's at start.
  /// </summary>
  [global::System.Serializable]
  public class VersionCheckResponse : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, a nested message. It stays null when absent from the input, and a null value is
    /// left out on write.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    
    /// <summary>
    /// Field 2. Null means the field is not written, while an empty string is still written as a
    /// key followed by a zero length.
    /// </summary>
    public string ProtoVersion;
    
    public string BalancingVersion;
    
    /// <summary>
    /// Field 4, written on every serialization, even when it is 0.
    /// </summary>
    public int ServerInstance;
    
    public int ZoneId;
    
    #endregion
    
    #region Constructors
    
    public VersionCheckResponse() {
    }
    
    #endregion
    
    #region Object methods
    
    public IProtoBuf ToObject(byte[] buffer) {
      // Decodes into this object, so fields missing from the buffer keep their current values and
      // an incoming Error is merged into the existing one.
      return (IProtoBuf)VersionCheckResponse.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static VersionCheckResponse Deserialize(Stream stream) {
      var instance = new VersionCheckResponse();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static VersionCheckResponse DeserializeLengthDelimited(Stream stream) {
      var instance = new VersionCheckResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static VersionCheckResponse DeserializeLength(Stream stream, int length) {
      var instance = new VersionCheckResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static VersionCheckResponse Deserialize(byte[] buffer) {
      var instance = new VersionCheckResponse();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static VersionCheckResponse Deserialize(byte[] buffer, VersionCheckResponse instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static VersionCheckResponse Deserialize(Stream stream, VersionCheckResponse instance) {
      // Loops until ReadByte reports the end of the stream. A repeated scalar field overwrites the
      // earlier value, while a repeated Error is merged.
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // A key byte is the field number shifted left by 3, plus the wire type. So 10 is field 1
          // with wire type 2 (length-delimited), and the nested message is read with its own
          // length prefix.
          case 10:
            // An Error is created only when null, so a second field-1 entry merges into the first
            // rather than replacing it.
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // 18 and 26 are fields 2 and 3 with wire type 2, and ReadString reads a length prefix
          // and then the text.
          case 18:
            instance.ProtoVersion = ProtocolParser.ReadString(stream);
            continue;
          case 26:
            instance.BalancingVersion = ProtocolParser.ReadString(stream);
            continue;
          // 32 and 40 are fields 4 and 5 with wire type 0 (varint). Only the low 32 bits are kept,
          // so -1 sent as 0xFFFFFFFFFFFFFFFF comes back as -1.
          case 32:
            instance.ServerInstance = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 40:
            instance.ZoneId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Keys other than the five matched bytes land here and are skipped whole. These
            // include fields above 15, whose keys take two varint bytes, and fields 1 to 5 sent
            // with a different wire type, such as 34 for field 4.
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
    
    public static VersionCheckResponse DeserializeLengthDelimited(Stream stream, VersionCheckResponse instance) {
      // Adding the prefix value to the position after the prefix gives the absolute end of this
      // message.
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
          case 18:
            instance.ProtoVersion = ProtocolParser.ReadString(stream);
            continue;
          case 26:
            instance.BalancingVersion = ProtocolParser.ReadString(stream);
            continue;
          case 32:
            instance.ServerInstance = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 40:
            instance.ZoneId = (int)ProtocolParser.ReadUInt64(stream);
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
      // Catches a field whose body ran past the declared end.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static VersionCheckResponse DeserializeLength(Stream stream, int length, VersionCheckResponse instance) {
      // Works like the length-delimited reader, but the byte count comes from the caller.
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
          case 18:
            instance.ProtoVersion = ProtocolParser.ReadString(stream);
            continue;
          case 26:
            instance.BalancingVersion = ProtocolParser.ReadString(stream);
            continue;
          case 32:
            instance.ServerInstance = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 40:
            instance.ZoneId = (int)ProtocolParser.ReadUInt64(stream);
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
    
    public static void Serialize(Stream stream, VersionCheckResponse instance) {
      // Borrows a buffer from a shared stack. It is pushed back at the end so later serializations
      // can reuse it.
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // Clears whatever an earlier user left in the reused buffer before the nested message is
        // written into it.
        msField.SetLength(0);
        // The nested message is written to the buffer first because its length has to go on the
        // wire before its bytes.
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.ProtoVersion != null)
      {
        stream.WriteByte(18);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.ProtoVersion));
      }
      
      if (instance.BalancingVersion != null)
      {
        stream.WriteByte(26);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.BalancingVersion));
      }
      
      // Both integers are written on every call. A negative value cast to ulong takes ten varint
      // bytes, e.g. -1 becomes 0xFFFFFFFFFFFFFFFF.
      stream.WriteByte(32);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.ServerInstance);
      
      stream.WriteByte(40);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.ZoneId);
      // Returns the scratch buffer to the stack for the next serializer.
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(VersionCheckResponse instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, VersionCheckResponse instance) {
      byte[] buffer = SerializeToBytes(instance);
      // The prefix is the byte count of the serialized body, written as a varint before the body.
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
