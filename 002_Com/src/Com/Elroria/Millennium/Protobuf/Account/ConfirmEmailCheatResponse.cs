/*
 * Reads and writes a protocol buffer message whose only field is an optional nested ErrorMessage,
 * stored as field 1 with length-delimited encoding. The three reading loops differ only in where
 * they stop: at end of stream, at a varint length read from the stream, or at a caller-given
 * length. Each loop dispatches on the key byte, hands field 1 to ErrorMessage's length-delimited
 * reader and skips other fields. Writing pops a MemoryStream from ProtocolParser.Stack, encodes
 * Error into it to learn its length, writes key, length and body, then pushes the stream back.
 */
namespace Com.Elroria.Millennium.Protobuf.Account
{
  [global::System.Serializable]
  public class ConfirmEmailCheatResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    
    /// <summary>
    /// Null means there is no error entry; Serialize then writes nothing for it, and reading a
    /// field 1 entry either creates the object or fills the one already present.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    
    public ConfirmEmailCheatResponse() {}
    
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }

    public static Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse Deserialize(global::System.IO.Stream stream)
    {
      Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse instance = new Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse();
      Deserialize(stream, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse instance = new Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse DeserializeLength(global::System.IO.Stream stream, int length)
    {
      Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse instance = new Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse Deserialize(byte[] buffer)
    {
      Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse instance = new Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse();
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse instance)
    {
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Reads until end of stream, so it treats all remaining bytes as one message.
    /// </summary>
    public static Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse Deserialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        
        // Matching the raw first byte is a shortcut for keys that fit in one byte. Byte 10 is
        // field 1 with wire type 2, length-delimited ((1 << 3) | 2 = 10). Any other byte,
        // including field 1 with another wire type, falls to the generic key path.
        switch (keyByte)
        {
          case 10:
            // When Error already exists it is passed in, so a second field 1 entry, or a ToObject
            // call on a filled instance, is read into that same object rather than a new one.
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          default:
            // Unknown fields are skipped by their wire type so input with extra fields still
            // parses; field number 0 cannot occur in valid data and means the stream is
            // misaligned.
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    public static Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse instance)
    {
      // The limit is the byte count plus the position after the prefix; for example, prefix 4
      // ending at position 20 gives limit 24.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Stopping exactly at the limit ends the message; a position past it means the nested
        // Error or a skipped value overran the declared length.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // End of stream before the limit is an error here, since the prefix promised more bytes.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        
        switch (keyByte)
        {
          case 10:
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
    	return instance;
    }
    
    public static Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse DeserializeLength(global::System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse instance)
    {
      // The caller supplies the byte count, so no prefix is read; otherwise the loop is the same
      // as the length-delimited reader.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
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
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
    	return instance;
    }
    public byte[] ToBytes() { return Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse.SerializeToBytes(this); }
    
    public static void Serialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse instance)
    {
      global::System.IO.MemoryStream msField;
      // The popped stream is scratch space for the nested message, whose length has to be written
      // before its bytes.
      msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // Clearing the scratch stream drops bytes left from an earlier use, so the length counts
        // only this ErrorMessage.
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        uint length = (uint)msField.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);

        // Copies the scratch body after its prefix; for example, a 5-byte ErrorMessage yields
        // 0x0A, 0x05 and then the five bytes.
        msField.WriteTo(stream);
      }
      
      // Pushing the stream back lets later Serialize calls reuse it, so every Pop here is matched
      // by this Push.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse instance)
    {
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Serializes to an array first so the total length is known for the varint prefix written
    /// before the body.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatResponse instance)
    {
      byte[] data = SerializeToBytes(instance);
      
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
    
  }
  
}
