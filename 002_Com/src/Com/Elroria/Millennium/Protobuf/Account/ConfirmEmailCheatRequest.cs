/*
 * Reads and writes a protocol buffer message that has no fields of its own. Every entry point
 * leads into one of three reading loops: Deserialize(stream, instance) reads to the end of the
 * stream, DeserializeLengthDelimited first reads a varint byte count, and DeserializeLength takes
 * the count from the caller. All three check each key and skip its value, so the bytes read never
 * change the instance. Writing produces no bytes, so SerializeToBytes returns an empty array and
 * SerializeLengthDelimited emits only a zero length prefix.
 */
namespace Com.Elroria.Millennium.Protobuf.Account
{
  [global::System.Serializable]
  public class ConfirmEmailCheatRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    
    public ConfirmEmailCheatRequest() {}
    
    /// <summary>
    /// Fills this instance in place from the whole buffer and returns it, so a caller holding only
    /// the IProtoBuf interface can decode without knowing the concrete type.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }

    public static Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest Deserialize(global::System.IO.Stream stream)
    {
      Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest instance = new Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest instance = new Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest DeserializeLength(global::System.IO.Stream stream, int length)
    {
      Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest instance = new Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// Wraps the buffer in a MemoryStream so the end of the array marks the end of the message; the
    /// stream is disposed once parsing stops.
    /// </summary>
    public static Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest Deserialize(byte[] buffer)
    {
      Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest instance = new Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest();
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest instance)
    {
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest Deserialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest instance)
    {
      // Runs until ReadByte reports end of stream, so all remaining bytes are taken as this one
      // message; a message nested inside another must go through one of the length-bounded readers
      // instead.
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // ReadKey combines the first byte with any continuation bytes into a field number and wire
        // type. Field number 0 is not valid in the protocol buffer format and means the stream is
        // corrupt or misaligned. With no known fields, each valid key has its value skipped
        // according to its wire type, which keeps the stream aligned on the next key.
        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }
    public static Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest instance)
    {
      // The varint prefix is a byte count measured from the position right after it; for example,
      // a prefix whose read ends at position 10 with value 3 gives limit 13. The stream must
      // support Position.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Landing exactly on the limit ends the message. Overshooting it means the last skipped
        // value ran past the declared length, and that is reported as an error rather than
        // silently eating bytes of whatever follows.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Unlike the unbounded reader, end of stream is an error here, because the prefix promised
        // more bytes than the stream holds.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
    	return instance;
    }
    
    public static Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest DeserializeLength(global::System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest instance)
    {
      // Same bounded loop as the length-delimited reader, except that the caller already knows the
      // length, so no prefix is read.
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
        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      
    	return instance;
    }
    public byte[] ToBytes() { return Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest.SerializeToBytes(this); }
    
    /// <summary>
    /// Writes nothing because the message has no fields; an empty byte sequence is the valid
    /// encoding of such a message.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest instance)
    {
      global::System.IO.MemoryStream msField;
      msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest instance)
    {
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Serializes to a separate array first because the varint length prefix must come before the
    /// body and depends on its size; for this empty message the output is one 0x00 byte and no
    /// body.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Account.ConfirmEmailCheatRequest instance)
    {
      byte[] data = SerializeToBytes(instance);
      
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
    
  }
  
}
