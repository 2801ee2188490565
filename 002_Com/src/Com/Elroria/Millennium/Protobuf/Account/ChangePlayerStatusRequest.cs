/*
 * Converts a single text field, Message, between an object and protocol buffer bytes using
 * SilentOrbit's ProtocolParser. There are three readers, which differ only in where they stop: at
 * end of stream, after a varint length prefix, or within a length the caller passes. Each runs the
 * same loop that dispatches on the key byte. The writers mirror them: Serialize writes the fields,
 * SerializeToBytes captures them in a MemoryStream, and SerializeLengthDelimited puts the buffer's
 * length in front. ToObject and ToBytes expose the same paths through the IProtoBuf instance.
 */
namespace Com.Elroria.Millennium.Protobuf.Account {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Sets the status text of the player's profile.
  /// </summary>
  [global::System.Serializable]
  public class ChangePlayerStatusRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, a UTF-8 string. A null value is left out when the message is written.
    /// </summary>
    public string Message;
    
    #endregion
    
    #region Constructors
    
    public ChangePlayerStatusRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    public IProtoBuf ToObject(byte[] buffer) {
      // Decodes into this object rather than a new one, so a Message absent from the buffer keeps
      // its current value. Returns this.
      return (IProtoBuf)ChangePlayerStatusRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static ChangePlayerStatusRequest Deserialize(Stream stream) {
      var instance = new ChangePlayerStatusRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ChangePlayerStatusRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new ChangePlayerStatusRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ChangePlayerStatusRequest DeserializeLength(Stream stream, int length) {
      var instance = new ChangePlayerStatusRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static ChangePlayerStatusRequest Deserialize(byte[] buffer) {
      var instance = new ChangePlayerStatusRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ChangePlayerStatusRequest Deserialize(byte[] buffer, ChangePlayerStatusRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ChangePlayerStatusRequest Deserialize(Stream stream, ChangePlayerStatusRequest instance) {
      while(true)
      {
        // Reads until ReadByte returns -1, so the whole rest of the stream is taken as this
        // message. An empty stream returns the instance unchanged.
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key byte 10 is field 1 with wire type 2 (length-delimited): (1 << 3) | 2 = 10. If
          // field 1 appears again, the later value overwrites the earlier one, so the last one
          // wins.
          case 10:
            instance.Message = ProtocolParser.ReadString(stream);
            continue;
          default:
          {
            // Any other key, including a multi-byte key whose first byte is not 10, is parsed in
            // full and its value skipped by wire type. Unknown fields therefore do not stop the
            // read. A field number of 0 throws.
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
    
    public static ChangePlayerStatusRequest DeserializeLengthDelimited(Stream stream, ChangePlayerStatusRequest instance) {
      // The varint prefix counts only the body, so adding Position gives the absolute end; the
      // stream must report Position. Example: prefix 5, read leaving Position at 1, gives limit 6.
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
            instance.Message = ProtocolParser.ReadString(stream);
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
      // A value that ran across the limit leaves Position past it, and that is reported here
      // instead of being accepted.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static ChangePlayerStatusRequest DeserializeLength(Stream stream, int length, ChangePlayerStatusRequest instance) {
      // No prefix is read here; the caller supplies the body length.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.Message = ProtocolParser.ReadString(stream);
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
    
    public static void Serialize(Stream stream, ChangePlayerStatusRequest instance) {
      
      // A null Message writes nothing and so reads back as null. An empty string still writes key
      // 10 followed by length 0.
      if (instance.Message != null)
      {
        stream.WriteByte(10);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Message));
      }
    }
    
    public static byte[] SerializeToBytes(ChangePlayerStatusRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, ChangePlayerStatusRequest instance) {
      // The body is serialized to a buffer first because the length prefix must be known before
      // the body is written.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
