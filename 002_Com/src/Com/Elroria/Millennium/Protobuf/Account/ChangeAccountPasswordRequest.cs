/*
 * Carries an old and a new password as two optional strings and converts them to and from the
 * protocol buffer wire format. All writing goes through Serialize, which the byte-array and
 * length-prefixed writers wrap. Reading uses three loops that differ only in where they stop: at
 * the end of the stream, at a length read from the stream, or at a length the caller passes. Each
 * loop fills an instance it is handed, so the overloads that create a new object and ToObject,
 * which refills this one, share the same field matching.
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
  /// Changes the account password.
  /// </summary>
  [global::System.Serializable]
  public class ChangeAccountPasswordRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1 on the wire. It stays null when the field is absent, and Serialize leaves it out
    /// while it is null.
    /// </summary>
    public string OldPassword;
    
    /// <summary>
    /// Field 2 on the wire, with the same null handling as OldPassword.
    /// </summary>
    public string NewPassword;
    
    #endregion
    
    #region Constructors
    
    public ChangeAccountPasswordRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    public IProtoBuf ToObject(byte[] buffer) {
      // Refills this object rather than a new one, so a field missing from buffer keeps whatever
      // value it held before the call.
      return (IProtoBuf)ChangeAccountPasswordRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static ChangeAccountPasswordRequest Deserialize(Stream stream) {
      var instance = new ChangeAccountPasswordRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ChangeAccountPasswordRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new ChangeAccountPasswordRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ChangeAccountPasswordRequest DeserializeLength(Stream stream, int length) {
      var instance = new ChangeAccountPasswordRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static ChangeAccountPasswordRequest Deserialize(byte[] buffer) {
      var instance = new ChangeAccountPasswordRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ChangeAccountPasswordRequest Deserialize(byte[] buffer, ChangeAccountPasswordRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Stops only when ReadByte returns -1, so the message must be the last thing in the stream. A
    /// field that appears twice overwrites the earlier value.
    /// </summary>
    public static ChangeAccountPasswordRequest Deserialize(Stream stream, ChangeAccountPasswordRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // 10 is field 1 with wire type 2, because 1 << 3 | 2 = 10. It is matched as one raw
          // byte, so the known keys need no varint decoding.
          case 10:
            instance.OldPassword = ProtocolParser.ReadString(stream);
            continue;
          // 18 is field 2 with wire type 2: 2 << 3 | 2 = 18.
          case 18:
            instance.NewPassword = ProtocolParser.ReadString(stream);
            continue;
          default:
          {
            // Any other byte begins a key that may span several bytes. It is decoded in full and
            // its value is skipped, so fields this class does not know are passed over instead of
            // failing.
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            // Field number 0 is never valid, so getting it means the reader has lost its place in
            // the stream.
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static ChangeAccountPasswordRequest DeserializeLengthDelimited(Stream stream, ChangeAccountPasswordRequest instance) {
      // The varint prefix counts bytes from the position just after it. For example, a prefix of
      // 12 that ends at Position 5 gives a limit of 17. The stream therefore has to report
      // Position.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Running out of bytes before the limit is an error here, unlike the unbounded reader,
        // which just stops.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.OldPassword = ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.NewPassword = ProtocolParser.ReadString(stream);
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
      // A string whose length runs past the limit leaves Position beyond it, and that case is
      // rejected.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static ChangeAccountPasswordRequest DeserializeLength(Stream stream, int length, ChangeAccountPasswordRequest instance) {
      // Works like the length-delimited reader, except that the caller supplies the byte count
      // instead of a prefix being read from the stream.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.OldPassword = ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.NewPassword = ProtocolParser.ReadString(stream);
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
    
    public static void Serialize(Stream stream, ChangeAccountPasswordRequest instance) {
      
      // A null field is skipped entirely. An empty string is still written with its key, so the
      // reader gets "" rather than null.
      if (instance.OldPassword != null)
      {
        stream.WriteByte(10);
        // The length that ReadString later relies on is the UTF-8 byte count, not the character
        // count, so non-ASCII characters make the payload longer.
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.OldPassword));
      }
      
      if (instance.NewPassword != null)
      {
        stream.WriteByte(18);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.NewPassword));
      }
    }
    
    public static byte[] SerializeToBytes(ChangeAccountPasswordRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Builds the whole body in a temporary array first, because its length has to be written
    /// before the body.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, ChangeAccountPasswordRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
