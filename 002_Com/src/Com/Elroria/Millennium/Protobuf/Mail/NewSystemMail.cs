/*
 * Reads and writes a message made of one optional SystemMailHeader in protobuf field 1. The
 * byte-array and stream overloads create or accept an instance and pass it to one of three parsing
 * loops. These stop at end of stream, at the end given by a varint length prefix, or after a byte
 * count the caller gives. Serialize measures the header in a scratch MemoryStream borrowed from
 * ProtocolParser.Stack, then writes tag, length and header bytes.
 */
namespace Com.Elroria.Millennium.Protobuf.Mail {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Pushed when a system mail arrives.
  /// </summary>
  [global::System.Serializable]
  public class NewSystemMail : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Null when no header is held; Serialize then writes nothing, and an empty input leaves this
    /// null.
    /// </summary>
    public SystemMailHeader SystemMail;
    
    #endregion
    
    #region Constructors
    
    public NewSystemMail() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Parses into this instance and returns it, merging into a SystemMail already present.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)NewSystemMail.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static NewSystemMail Deserialize(Stream stream) {
      var instance = new NewSystemMail();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static NewSystemMail DeserializeLengthDelimited(Stream stream) {
      var instance = new NewSystemMail();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static NewSystemMail DeserializeLength(Stream stream, int length) {
      var instance = new NewSystemMail();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static NewSystemMail Deserialize(byte[] buffer) {
      var instance = new NewSystemMail();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static NewSystemMail Deserialize(byte[] buffer, NewSystemMail instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads until ReadByte returns -1, so nothing may follow this message in the stream.
    /// </summary>
    public static NewSystemMail Deserialize(Stream stream, NewSystemMail instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // 10 is field 1 with wire type 2, a length-prefixed nested message.
          case 10:
            // A second occurrence merges into the existing header instead of replacing it.
            if (instance.SystemMail == null)
              instance.SystemMail = SystemMailHeader.DeserializeLengthDelimited(stream);
            else
              SystemMailHeader.DeserializeLengthDelimited(stream, instance.SystemMail);
            continue;
          default:
          {
            // Unrecognised tags are decoded as full keys and their values skipped; field 0 can
            // only come from corrupt input and throws.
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
    
    /// <summary>
    /// The limit is the varint length plus the Position after it, so the stream must support
    /// Position. Input ending before limit throws EndOfStreamException, and a nested read past
    /// limit throws ProtocolBufferException.
    /// </summary>
    public static NewSystemMail DeserializeLengthDelimited(Stream stream, NewSystemMail instance) {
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
            if (instance.SystemMail == null)
              instance.SystemMail = SystemMailHeader.DeserializeLengthDelimited(stream);
            else
              SystemMailHeader.DeserializeLengthDelimited(stream, instance.SystemMail);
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
    
    /// <summary>
    /// Uses the caller's length in place of a prefix; otherwise the same as the length-prefixed
    /// loop.
    /// </summary>
    public static NewSystemMail DeserializeLength(Stream stream, int length, NewSystemMail instance) {
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if (instance.SystemMail == null)
              instance.SystemMail = SystemMailHeader.DeserializeLengthDelimited(stream);
            else
              SystemMailHeader.DeserializeLengthDelimited(stream, instance.SystemMail);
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
    
    /// <summary>
    /// Borrows a scratch stream from the shared ProtocolParser.Stack and returns it at the end.
    /// </summary>
    public static void Serialize(Stream stream, NewSystemMail instance) {
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.SystemMail != null)
      {
        stream.WriteByte(10);
        // Cleared so that msField.Length is exactly the size of this header. For example, a
        // 12-byte header is written as 10, 12, then the twelve bytes.
        msField.SetLength(0);
        SystemMailHeader.Serialize(msField, instance.SystemMail);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(NewSystemMail instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Serializes to an array first because the length prefix must come before the body;
    /// DeserializeLengthDelimited reads the result back.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, NewSystemMail instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
