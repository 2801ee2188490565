/*
 * Defines a protobuf message holding an optional error and a repeated list of per-base deployment
 * entries, with hand-written readers and writers for the protobuf wire format. The readers all
 * share one key-dispatch loop and differ only in where they stop: at end of stream, at a varint
 * length prefix read from the stream, or at a length given by the caller. The writers encode each
 * nested message into a pooled MemoryStream first, so its byte length can be written ahead of its
 * content. The length-delimited reader and writer form a matching pair.
 */
namespace Com.Elroria.Millennium.Protobuf.Marches {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Deployment stats of a base.
  /// </summary>
  [global::System.Serializable]
  public class DeploymentInfoResponse : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Wire field 1, a nested message. Null means the field is absent, and the writer then omits
    /// it. If the field appears more than once, later copies are merged into the object already
    /// held, not swapped in.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    
    /// <summary>
    /// Wire field 2, repeated. Every reader creates the list when it is null, so after any read it
    /// is non-null and possibly empty. Reading into an instance that already has entries appends to
    /// them.
    /// </summary>
    public List<DeploymentData> Stats;
    
    #endregion
    
    #region Constructors
    
    public DeploymentInfoResponse() {
    }
    
    #endregion
    
    #region Object methods
    
    public IProtoBuf ToObject(byte[] buffer) {
      // Reads into this instance rather than a new one, so repeated entries are appended and
      // fields absent from the buffer keep their current values.
      return (IProtoBuf)DeploymentInfoResponse.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static DeploymentInfoResponse Deserialize(Stream stream) {
      var instance = new DeploymentInfoResponse();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static DeploymentInfoResponse DeserializeLengthDelimited(Stream stream) {
      var instance = new DeploymentInfoResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static DeploymentInfoResponse DeserializeLength(Stream stream, int length) {
      var instance = new DeploymentInfoResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static DeploymentInfoResponse Deserialize(byte[] buffer) {
      var instance = new DeploymentInfoResponse();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static DeploymentInfoResponse Deserialize(byte[] buffer, DeploymentInfoResponse instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static DeploymentInfoResponse Deserialize(Stream stream, DeploymentInfoResponse instance) {
      // The list must exist before the loop, because case 18 adds to it unconditionally.
      if (instance.Stats == null)
        instance.Stats = new List<DeploymentData>();
      while(true)
      {
        // A return of -1 ends the message, so the rest of the stream is read as one message with
        // no length check.
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // 10 is (field 1 << 3) | wire type 2, the single-byte protobuf key for a
          // length-delimited field 1.
          case 10:
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // 18 is field 2 with wire type 2. Each occurrence adds one element, keeping stream
          // order.
          case 18:
            instance.Stats.Add(DeploymentData.DeserializeLengthDelimited(stream));
            continue;
          default:
          {
            // Any other first byte is decoded as a full key, which may run past one byte, and its
            // value is skipped and dropped. This also covers fields 1 and 2 when they arrive with
            // a wire type other than 2.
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
    
    public static DeploymentInfoResponse DeserializeLengthDelimited(Stream stream, DeploymentInfoResponse instance) {
      if (instance.Stats == null)
        instance.Stats = new List<DeploymentData>();
      // The varint prefix counts the bytes after itself. For example, a prefix of 5 read from
      // position 2 leaves the position at 3, so the limit is 8.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Running out of data inside the declared length is an error here, unlike the unbounded
        // reader, which treats end of stream as normal.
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
            instance.Stats.Add(DeploymentData.DeserializeLengthDelimited(stream));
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
      // A nested field's own length can carry the position past the limit. The loop would then
      // stop without noticing, so overrun is caught here.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static DeploymentInfoResponse DeserializeLength(Stream stream, int length, DeploymentInfoResponse instance) {
      if (instance.Stats == null)
        instance.Stats = new List<DeploymentData>();
      // The caller supplies the length, so no prefix is read. The stream must support Position.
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
            instance.Stats.Add(DeploymentData.DeserializeLengthDelimited(stream));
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
    
    public static void Serialize(Stream stream, DeploymentInfoResponse instance) {
      // A scratch MemoryStream borrowed from a shared pool. It must be pushed back at the end so
      // later calls can reuse it.
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // Cleared before each nested message, because the same buffer is reused for every field
        // and list element.
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        // The byte count is known only after the nested message is fully written, which is why the
        // buffer is used before copying.
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.Stats != null)
      {
        foreach (var i in instance.Stats)
        {
          stream.WriteByte(18);
          msField.SetLength(0);
          DeploymentData.Serialize(msField, i);
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(DeploymentInfoResponse instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, DeploymentInfoResponse instance) {
      // The message is fully encoded into an array first so its length can be written as the
      // prefix that DeserializeLengthDelimited expects.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
