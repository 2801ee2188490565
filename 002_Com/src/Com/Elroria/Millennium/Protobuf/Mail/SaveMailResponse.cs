/*
 * Reads and writes a protocol buffer message whose one field, number 1, holds a nested
 * ErrorMessage. Every Deserialize overload creates or takes an instance and ends in one of three
 * parse loops. The loops differ only in where they stop: at end of stream, at a length read from a
 * varint prefix, or at a length the caller gives. Serialize writes the nested message through a
 * pooled MemoryStream so its byte count can be written before it, and the byte-array and
 * length-delimited writers wrap that method.
 */
namespace Com.Elroria.Millennium.Protobuf.Mail {
  [global::System.Serializable]
  public class SaveMailResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Null means the field is absent. Serialize then writes nothing, so an instance with no error
    /// serializes to zero bytes.
    /// </summary>
    public ErrorMessage Error;
    public SaveMailResponse(){}
    /// <summary>
    /// Parses into this existing object rather than a fresh one, so a nested Error already present
    /// is merged into, not replaced.
    /// </summary>
    public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }
    public static SaveMailResponse Deserialize(global::System.IO.Stream stream){
      var instance = new SaveMailResponse();
      Deserialize(stream, instance);
      return instance;
    }
    public static SaveMailResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      var instance = new SaveMailResponse();
      SaveMailResponse.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static SaveMailResponse DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new SaveMailResponse();
      SaveMailResponse.DeserializeLength(stream, length, instance);
      return instance;
    }
    public static SaveMailResponse Deserialize(byte[] buffer)
    {
      var instance = new SaveMailResponse();
      using(var ms = new global::System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }
    public static SaveMailResponse Deserialize(byte[] buffer, SaveMailResponse instance)
    {
      using(var ms = new global::System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// Reads until ReadByte returns -1, so the whole remaining stream is taken as one message; a
    /// clean end of stream is the normal exit here, not an error.
    /// </summary>
    public static SaveMailResponse Deserialize(global::System.IO.Stream stream, SaveMailResponse instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // Key byte 10 is field 1 with wire type 2 (1 << 3 | 2), a length-prefixed nested
          // message. A repeated occurrence is merged into the existing Error, as protocol buffers
          // do for message fields.
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
        }
          // Any other key is decoded in full here, since keys for field numbers 16 and above span
          // more than one byte. Its value is then skipped, so unknown fields do not stop the
          // parse.
          SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          // Field 0 is never valid on the wire, so reaching it means the input is corrupt or out
          // of step.
          if (field == 0)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
          continue;
      }
      return instance;
    }
    public static SaveMailResponse DeserializeLengthDelimited(global::System.IO.Stream stream, SaveMailResponse instance)
    {
      // The prefix gives the body length, and adding the current Position turns it into an
      // absolute end offset, so the stream must support Position. For example, a prefix of 5 read
      // when Position becomes 20 gives a limit of 25.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        if(stream.Position >= limit)
        {
          // Landing exactly on the limit ends the message; landing past it means a nested field
          // ran beyond the declared length.
          if(stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Running out of input before the limit is an error here, unlike in the unbounded loop
        // above.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
        }
          SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if (field == 0)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
          continue;
      }
      return instance;
    }
    public static SaveMailResponse DeserializeLength(global::System.IO.Stream stream, int length, SaveMailResponse instance)
    {
      // Works like the length-delimited loop, except the caller supplies the length, so no prefix
      // is read.
      long limit = stream.Position + length;
      while (true)
      {
        if(stream.Position >= limit)
        {
          if(stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
        }
          SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if (field == 0)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
          continue;
      }
      return instance;
    }
    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }
    public static void Serialize(global::System.IO.Stream stream, SaveMailResponse instance)
    {
      // The pooled scratch stream holds the nested message so its length is known before it is
      // written. It is pushed back at the end for reuse.
      var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      if(instance.Error != null)
      {
        stream.WriteByte(0xa);
        // Clearing the scratch stream first keeps bytes left by an earlier user out of this field.
        ms.SetLength(0);
        ErrorMessage.Serialize(ms, instance.Error);
        uint length = (uint)ms.Length;
        // For example, an ErrorMessage that serializes to 3 bytes is written as 0x0A, 0x03 and
        // then those 3 bytes.
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        ms.WriteTo(stream);
      }
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
    }
    public static byte[] SerializeToBytes(SaveMailResponse instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, SaveMailResponse instance)
    {
      // Serializing to an array first gives the exact length for the varint prefix before any body
      // byte is written.
      byte[] protobuf = SaveMailResponse.SerializeToBytes(instance);
      uint length = (uint)protobuf.Length;
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
      stream.Write(protobuf, 0, protobuf.Length);
    }
  }
}
