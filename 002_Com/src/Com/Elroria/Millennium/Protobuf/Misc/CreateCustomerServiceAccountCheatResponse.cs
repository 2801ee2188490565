/*
 * Converts a reply that holds at most one error message between protobuf wire bytes and an object.
 * Three deserialize loops differ in where they stop: at end of stream, at a length prefix read
 * from the stream, or at a length the caller gives. All three merge field 1 into any ErrorMessage
 * already on the instance. Serialize writes the error only when it is present, measuring it in a
 * pooled scratch stream to produce its length prefix. With no error, the message has no bytes at
 * all.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using st = global::System;

namespace Com.Elroria.Millennium.Protobuf.Misc {
  #region Messages
  [global::System.Serializable]
  public class CreateCustomerServiceAccountCheatResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>Default constructor</summary>
    public CreateCustomerServiceAccountCheatResponse() {}

    /// <summary>
    /// Parses into this object; an existing Error is merged into rather than replaced.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return CreateCustomerServiceAccountCheatResponse.Deserialize(buffer,this);
    }
    #region Embedded Messages
    #endregion
    #region Fields
    #region Field Error

    /// <summary>
    /// Field 1, key byte 10 (field 1, wire type 2, a length-prefixed nested message). Null means no
    /// error was sent, and the field is then left out when serializing.
    /// </summary>
    public ErrorMessage Error;
    #endregion
    #endregion

    #region StaticSerializerAndDeserializerMessages
      
    public static CreateCustomerServiceAccountCheatResponse Deserialize(st::IO.Stream stream) {
      var instance = new CreateCustomerServiceAccountCheatResponse();
      CreateCustomerServiceAccountCheatResponse.Deserialize(stream, instance);
      return instance;
    }

    public static CreateCustomerServiceAccountCheatResponse DeserializeLengthDelimited(st::IO.Stream stream) {
      var instance = new CreateCustomerServiceAccountCheatResponse();
      CreateCustomerServiceAccountCheatResponse.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static CreateCustomerServiceAccountCheatResponse DeserializeLength(st::IO.Stream stream, int length) {
      var instance = new CreateCustomerServiceAccountCheatResponse();
      CreateCustomerServiceAccountCheatResponse.DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// An empty buffer is a valid message here: it yields an instance whose Error is null.
    /// </summary>
    public static CreateCustomerServiceAccountCheatResponse Deserialize(byte[] buffer) {
      var instance = new CreateCustomerServiceAccountCheatResponse();
      using (var ms = new st::IO.MemoryStream(buffer))
        CreateCustomerServiceAccountCheatResponse.Deserialize(ms, instance);
      return instance;
    }

    public static CreateCustomerServiceAccountCheatResponse Deserialize(byte[] buffer, CreateCustomerServiceAccountCheatResponse instance) {
      using (var ms = new st::IO.MemoryStream(buffer))
        CreateCustomerServiceAccountCheatResponse.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Unbounded loop: ReadByte returning -1 is the normal end of the message.
    /// </summary>
    public static CreateCustomerServiceAccountCheatResponse Deserialize(st::IO.Stream stream, CreateCustomerServiceAccountCheatResponse instance)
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
              
            // Repeated field-1 entries merge into one ErrorMessage instead of the last one
            // replacing the rest.
            if (instance.Error == null) {
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            }

            break;
          }
          default:
          {
            // Keys not handled here, possibly several bytes long, are decoded so that their values
            // can be skipped by wire type.
            pb::Key key2 = pb::ProtocolParser.ReadKey((byte)key, stream);
            // Field 0 is never valid, so reaching it means the reader is out of step with the
            // bytes.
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
    public static CreateCustomerServiceAccountCheatResponse DeserializeLengthDelimited(st::IO.Stream stream, CreateCustomerServiceAccountCheatResponse instance)
    {
      // Example: a prefix of 0 read at Position 7 gives limit 7, so the check below returns at
      // once with Error untouched.
      long limit = pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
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
            // Inside a bounded message, running out of input before the limit is an error.
            throw new global::System.IO.EndOfStreamException();
          case 10:
          {
              
            if (instance.Error == null) {
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            }

            break;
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

    public static CreateCustomerServiceAccountCheatResponse DeserializeLength(st::IO.Stream stream, int length, CreateCustomerServiceAccountCheatResponse instance)
    {
      // Same bounds as the length-delimited form, with the length taken from the argument; a
      // length of 0 returns immediately.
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
              
            if (instance.Error == null) {
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            }

            break;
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
    public byte[] ToBytes() { return CreateCustomerServiceAccountCheatResponse.SerializeToBytes(this); }
      
    public static void Serialize(st::IO.Stream stream, CreateCustomerServiceAccountCheatResponse instance)
    {
      // Borrows a scratch stream from the parser's pool; it is pushed back at the end.
      var msField = pb::ProtocolParser.Stack.Pop();
      #region Field Error
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // Cleared first so that the measured length covers only this error's bytes, which is what
        // the prefix written next must state.
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        var length = (uint)msField.Length;
        pb::ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }
      #endregion
      pb::ProtocolParser.Stack.Push(msField);
    }
      



    public static byte[] SerializeToBytes(CreateCustomerServiceAccountCheatResponse instance)
    {
      using (var ms = new st::IO.MemoryStream())
      {
        CreateCustomerServiceAccountCheatResponse.Serialize(ms, instance);
        // With Error null nothing is written, so this returns an empty array.
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(st::IO.Stream stream, CreateCustomerServiceAccountCheatResponse instance)
    {
      // The message is serialized whole first because its byte count comes before the body; with
      // no error this writes the single byte 0.
      byte[] buffer = CreateCustomerServiceAccountCheatResponse.SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion

  }
  #endregion
}

#endregion
#pragma warning restore 1591, 0612, 3021
