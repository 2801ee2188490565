/*
 * Reads and writes a message that carries no fields, using the SilentOrbit protocol-buffer parser.
 * The Deserialize entry points differ only in framing: to the end of the stream, after a varint
 * length prefix, or within a byte count the caller gives. Each one reads key after key and skips
 * them all, so the parsed object is always empty. Serialize writes nothing, so the
 * length-delimited form writes the single byte 0.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Account {
  [global::System.Serializable]
  public class KickUpdateNotice : SilentOrbit.ProtocolBuffers.IProtoBuf {

    public KickUpdateNotice() {
    }

    /// <summary>
    /// Fills this object from the buffer and returns it, as IProtoBuf requires; since no field is
    /// read, the object comes back unchanged.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }

    static public KickUpdateNotice Deserialize(global::System.IO.Stream stream)
    {
      var instance = new KickUpdateNotice();
      Deserialize(stream, instance);
      return instance;
    }

    
    static public KickUpdateNotice DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      KickUpdateNotice instance = new KickUpdateNotice();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    static public KickUpdateNotice DeserializeLength(global::System.IO.Stream stream, int length)
    {
      KickUpdateNotice instance = new KickUpdateNotice();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static KickUpdateNotice Deserialize(byte[] buffer)
    {
      var instance = new KickUpdateNotice();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static KickUpdateNotice Deserialize(byte[] buffer, KickUpdateNotice instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;  
    }

    /// <summary>
    /// Reads until ReadByte returns -1, so it consumes the whole rest of the stream; an empty
    /// stream yields the instance untouched.
    /// </summary>
    public static KickUpdateNotice Deserialize(global::System.IO.Stream stream, KickUpdateNotice instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
        // A key with field number 0 is invalid in protocol buffers, so the bytes are either not a
        // message of this kind or are misaligned.
        if (key.Field == 0)
          throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        // Every field is unknown here, so each one is skipped according to its wire type and
        // nothing is stored.
        pb.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static KickUpdateNotice DeserializeLengthDelimited(global::System.IO.Stream stream, KickUpdateNotice instance)
    {
      // The prefix holds the body length, and adding the current position turns it into an
      // absolute end offset. For example, a one-byte prefix of 3 read from position 0 gives a
      // limit of 4. The stream must support Position.
      long limit = pb.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
        if(key.Field == 0)
          throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        pb.ProtocolParser.SkipKey(stream, key);
      }
      // A skipped field whose bytes extend past the limit leaves the position beyond it; this is
      // reported here instead of silently reading into the next message.
      if (stream.Position != limit)
        throw new pb.ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    public static KickUpdateNotice DeserializeLength(global::System.IO.Stream stream, int length, KickUpdateNotice instance)
    {
      // Same loop as the length-delimited form, but the caller supplies the byte count instead of
      // it being read from the stream.
      long limit = stream.Position + length;
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
        if(key.Field == 0)
          throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        pb.ProtocolParser.SkipKey(stream, key);
      }
      if (stream.Position != limit)
        throw new pb.ProtocolBufferException("Read past max limit");
      return instance;
    }


    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }

    public static void Serialize(global::System.IO.Stream stream, KickUpdateNotice instance)
    {
      // Borrows a scratch buffer from the parser's shared stack and returns it below. With no
      // fields the buffer goes unused, but the pop and push must stay paired so the stack keeps
      // its size.
      var msField_width_height = pb.ProtocolParser.Stack.Pop();
      
      pb.ProtocolParser.Stack.Push(msField_width_height);
    }

    public static byte[] SerializeToBytes(KickUpdateNotice instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }   
    }
    
    /// <summary>
    /// Serializes to a temporary array first so the length is known before the varint prefix is
    /// written; here the array is empty, so the output is the one byte 0.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, KickUpdateNotice instance)
    {
      var data = SerializeToBytes(instance);
      pb.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

  }
  
}

#endregion
#pragma warning restore 1591, 0612
