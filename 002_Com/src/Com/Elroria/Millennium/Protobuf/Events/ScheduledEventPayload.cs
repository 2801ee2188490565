/*
 * Reads and writes a protobuf message whose only field is a nested MtxPayload, carried as field 1
 * with a length prefix. Deserialization runs one of three loops: to end of stream, to a length
 * prefix, or to a length the caller gives. The nested body goes through MtxPayload's
 * length-delimited reader. Serialize borrows a buffer stream from ProtocolParser.Stack. It writes
 * the nested message into that buffer to learn its length, then copies length and body to the
 * output, and pushes the buffer back at the end. Unknown fields are skipped.
 */
namespace Com.Elroria.Millennium.Protobuf.Events {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Event data that depends on the kind of event.
  /// </summary>
  [global::System.Serializable]
  public class ScheduledEventPayload : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Null means the field is absent. Serialize then writes nothing, and the whole message is zero
    /// bytes.
    /// </summary>
    public MtxPayload Mtx;
    
    #endregion
    
    #region Constructors
    
    public ScheduledEventPayload() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Parses into this object. If Mtx is already set, the parsed data merges into it instead of
    /// replacing it.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)ScheduledEventPayload.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static ScheduledEventPayload Deserialize(Stream stream) {
      var instance = new ScheduledEventPayload();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ScheduledEventPayload DeserializeLengthDelimited(Stream stream) {
      var instance = new ScheduledEventPayload();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ScheduledEventPayload DeserializeLength(Stream stream, int length) {
      var instance = new ScheduledEventPayload();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static ScheduledEventPayload Deserialize(byte[] buffer) {
      var instance = new ScheduledEventPayload();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ScheduledEventPayload Deserialize(byte[] buffer, ScheduledEventPayload instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads until ReadByte reports end of stream; an empty stream leaves Mtx as it was.
    /// </summary>
    public static ScheduledEventPayload Deserialize(Stream stream, ScheduledEventPayload instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // 10 is (1 << 3) | 2, field 1 with the length-delimited wire type. A second occurrence
          // merges into the Mtx built from the first, as protobuf does for repeated message
          // fields.
          case 10:
            if (instance.Mtx == null)
              instance.Mtx = MtxPayload.DeserializeLengthDelimited(stream);
            else
              MtxPayload.DeserializeLengthDelimited(stream, instance.Mtx);
            continue;
          default:
          {
            // Other keys are decoded in full and their payloads skipped; field 0 is rejected as
            // corrupt input.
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
    
    public static ScheduledEventPayload DeserializeLengthDelimited(Stream stream, ScheduledEventPayload instance) {
      // The limit counts from the position after the prefix. Example: prefix 12 read at Position
      // 40 leaves Position 41, giving limit 53.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Hitting end of stream before the limit means the prefix promised more bytes than exist.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if (instance.Mtx == null)
              instance.Mtx = MtxPayload.DeserializeLengthDelimited(stream);
            else
              MtxPayload.DeserializeLengthDelimited(stream, instance.Mtx);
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
      // Throws if the nested Mtx body ran past the outer boundary.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static ScheduledEventPayload DeserializeLength(Stream stream, int length, ScheduledEventPayload instance) {
      // The caller gives the byte count directly; no prefix is read.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if (instance.Mtx == null)
              instance.Mtx = MtxPayload.DeserializeLengthDelimited(stream);
            else
              MtxPayload.DeserializeLengthDelimited(stream, instance.Mtx);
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
    
    public static void Serialize(Stream stream, ScheduledEventPayload instance) {
      // The nested length must precede its body, so the body is first built in this borrowed
      // buffer stream.
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.Mtx != null)
      {
        stream.WriteByte(10);
        // Clears whatever the borrowed buffer held before, so only this body is measured and
        // copied.
        msField.SetLength(0);
        MtxPayload.Serialize(msField, instance.Mtx);
        // Writes the varint length of the buffered body, then copies the body itself to the
        // output.
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      // Hands the buffer back to the shared stack for later Serialize calls.
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(ScheduledEventPayload instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// With Mtx null the body is empty, so this writes the single length byte 00.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, ScheduledEventPayload instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
