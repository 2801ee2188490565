/*
 * Converts a request carrying an email and a password between protobuf wire bytes and an object.
 * Deserializing runs one of three loops, which stop at end of stream, at a length prefix read from
 * the stream, or at a length the caller gives. Each loop fills the two string fields by key byte
 * and skips any other field. Serializing writes both strings as length-prefixed UTF-8 and throws
 * when either is null. The byte-array and length-delimited helpers both go through that single
 * Serialize.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using st = global::System;

namespace Com.Elroria.Millennium.Protobuf.Misc {
  #region Messages
  [global::System.Serializable]
  public class CreateCustomerServiceAccountCheatRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>Default constructor</summary>
    public CreateCustomerServiceAccountCheatRequest() {}

    /// <summary>
    /// Parses into this object: fields absent from buffer keep their current values, and any field
    /// present overwrites.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return CreateCustomerServiceAccountCheatRequest.Deserialize(buffer,this);
    }
    #region Embedded Messages
    #endregion
    #region Fields
    #region Field Email

    /// <summary>
    /// Field 1, key byte 10 (field 1, wire type 2). Required when serializing.
    /// </summary>
    public string Email;
    #endregion
    #region Field Password

    /// <summary>
    /// Field 2, key byte 18. Required when serializing.
    /// </summary>
    public string Password;
    #endregion
    #endregion

    #region StaticSerializerAndDeserializerMessages
      
    public static CreateCustomerServiceAccountCheatRequest Deserialize(st::IO.Stream stream) {
      var instance = new CreateCustomerServiceAccountCheatRequest();
      CreateCustomerServiceAccountCheatRequest.Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Expects a varint byte count first and stops exactly after that many bytes.
    /// </summary>
    public static CreateCustomerServiceAccountCheatRequest DeserializeLengthDelimited(st::IO.Stream stream) {
      var instance = new CreateCustomerServiceAccountCheatRequest();
      CreateCustomerServiceAccountCheatRequest.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static CreateCustomerServiceAccountCheatRequest DeserializeLength(st::IO.Stream stream, int length) {
      var instance = new CreateCustomerServiceAccountCheatRequest();
      CreateCustomerServiceAccountCheatRequest.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static CreateCustomerServiceAccountCheatRequest Deserialize(byte[] buffer) {
      var instance = new CreateCustomerServiceAccountCheatRequest();
      using (var ms = new st::IO.MemoryStream(buffer))
        CreateCustomerServiceAccountCheatRequest.Deserialize(ms, instance);
      return instance;
    }

    public static CreateCustomerServiceAccountCheatRequest Deserialize(byte[] buffer, CreateCustomerServiceAccountCheatRequest instance) {
      using (var ms = new st::IO.MemoryStream(buffer))
        CreateCustomerServiceAccountCheatRequest.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Parsing does not enforce the required fields: bytes without key 10 leave Email as it was,
    /// null for a new instance. A repeated key overwrites, so the last occurrence wins.
    /// </summary>
    public static CreateCustomerServiceAccountCheatRequest Deserialize(st::IO.Stream stream, CreateCustomerServiceAccountCheatRequest instance)
    {
      while (true)
      {
        var key = stream.ReadByte();
        switch (key)
        {
          case -1:
            return instance;
          case 10:
          {
            // ReadString reads a varint length, then that many bytes as the string.
            instance.Email = pb::ProtocolParser.ReadString(stream);break;
          }
          case 18:
          {
            instance.Password = pb::ProtocolParser.ReadString(stream);break;
          }
          default:
          {
            // Unknown keys, including multi-byte ones, are decoded in full so that their values
            // can be skipped by wire type.
            pb::Key key2 = pb::ProtocolParser.ReadKey((byte)key, stream);
            // Field number 0 never occurs in valid protobuf, so it signals that reading is out of
            // step with the bytes.
            if(key2.Field == 0)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            
            switch(key2.Field)
            {
              default:
                pb::ProtocolParser.SkipKey(stream, key2);
              break;
            }
            break;
          }
        }
      }
    }
    public static CreateCustomerServiceAccountCheatRequest DeserializeLengthDelimited(st::IO.Stream stream, CreateCustomerServiceAccountCheatRequest instance)
    {
      // The end is computed as an absolute position, the prefix plus the current Position, which
      // needs a stream that reports Position.
      long limit = pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Stopping exactly on the limit is the normal exit; any overshoot means a value crossed
        // the declared length.
        if(stream.Position >= limit) {
          if (stream.Position == limit)
            return instance;
            
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }

        var key = stream.ReadByte();
        switch (key)
        {
          case -1:
            // Input that ends before the limit is an error here, not a normal end.
            throw new global::System.IO.EndOfStreamException();
          case 10:
          {
            instance.Email = pb::ProtocolParser.ReadString(stream);break;
          }
          case 18:
          {
            instance.Password = pb::ProtocolParser.ReadString(stream);break;
          }
          default:
          {
            pb::Key key2 = pb::ProtocolParser.ReadKey((byte)key, stream);
            if(key2.Field == 0)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            
            switch(key2.Field)
            {
              default:
                pb::ProtocolParser.SkipKey(stream, key2);
              break;
            }
            break;
          }
        }
      }
    }

    public static CreateCustomerServiceAccountCheatRequest DeserializeLength(st::IO.Stream stream, int length, CreateCustomerServiceAccountCheatRequest instance)
    {
      // Same bound logic as the length-delimited form, with the caller's length.
      long limit = stream.Position + length;
      while (true)
      {
        if(stream.Position >= limit) {
          if (stream.Position == limit)
            return instance;
            
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }

        var key = stream.ReadByte();
        switch (key)
        {
          case -1:
            throw new global::System.IO.EndOfStreamException();
          case 10:
          {
            instance.Email = pb::ProtocolParser.ReadString(stream);break;
          }
          case 18:
          {
            instance.Password = pb::ProtocolParser.ReadString(stream);break;
          }
          default:
          {
            pb::Key key2 = pb::ProtocolParser.ReadKey((byte)key, stream);
            if(key2.Field == 0)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            
            switch(key2.Field)
            {
              default:
                pb::ProtocolParser.SkipKey(stream, key2);
              break;
            }
            break;
          }
        }
      }
    }
    public byte[] ToBytes() { return CreateCustomerServiceAccountCheatRequest.SerializeToBytes(this); }
      
    public static void Serialize(st::IO.Stream stream, CreateCustomerServiceAccountCheatRequest instance)
    {
      var msField = pb::ProtocolParser.Stack.Pop();
      #region Field Email
      // Each field is checked only as it is written, so a null Password throws after the Email
      // field has already gone to the stream; SerializeToBytes returns nothing in that case.
      if (instance.Email == null)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Email is required by the proto specification.");
      stream.WriteByte(10);
      // Example: Email "a@b" becomes 10, 3, then its three UTF-8 bytes. Characters beyond ASCII
      // take more than one byte each, and the prefix counts bytes, not characters.
      pb::ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Email));
      #endregion
      #region Field Password
      if (instance.Password == null)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Password is required by the proto specification.");
      stream.WriteByte(18);
      pb::ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Password));
      #endregion
      pb::ProtocolParser.Stack.Push(msField);
    }
      



    public static byte[] SerializeToBytes(CreateCustomerServiceAccountCheatRequest instance)
    {
      using (var ms = new st::IO.MemoryStream())
      {
        CreateCustomerServiceAccountCheatRequest.Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(st::IO.Stream stream, CreateCustomerServiceAccountCheatRequest instance)
    {
      // The message is serialized in full first, since its byte count must come before it.
      byte[] buffer = CreateCustomerServiceAccountCheatRequest.SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion

  }
  #endregion
}
#endregion
#pragma warning restore 1591, 0612, 3021
