/*
 * Encodes and decodes a protocol buffer message whose only field is an optional ErrorMessage in
 * field 1, using the SilentOrbit ProtocolBuffers helpers. The static Deserialize overloads create
 * or fill an instance and end in one of three read loops: to the end of the stream, over a varint
 * length prefix, or over a length the caller gives. Each loop takes key byte 10 as the error field
 * and skips any other field. Serialize writes the error with a length prefix, using a scratch
 * MemoryStream borrowed from ProtocolParser.Stack, and the byte-array and length-delimited writers
 * wrap it.
 */
namespace Com.Elroria.Millennium.Protobuf.Research
{
  [global::System.Serializable]
  public class ResearchToLevelCheatResponse :global::SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Field 1 on the wire. When it is null, Serialize writes nothing, so a message with no error
    /// encodes to zero bytes.
    /// </summary>
    public ErrorMessage Error;

    public ResearchToLevelCheatResponse()
    {
    }

    /// <summary>
    /// Fills this existing instance rather than a new one, so an Error already set here is merged
    /// with the decoded one, not replaced.
    /// </summary>
    public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return ResearchToLevelCheatResponse.Deserialize(buffer, this);
    }

    /// <summary>
    /// Reads until the stream ends, so the stream must contain this one message and nothing after
    /// it.
    /// </summary>
    public static global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse Deserialize(global::System.IO.Stream stream)
    {
      global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse instance = new global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse();
      global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse.Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Reads a varint length first and stops after that many bytes, so the message can sit among
    /// other data in the stream.
    /// </summary>
    public static global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse instance = new global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse();
      global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse DeserializeLength(global::System.IO.Stream stream, int length)
    {
      global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse instance = new global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse();
      global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse.DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// The buffer is wrapped in a MemoryStream that is disposed after reading, and the whole buffer
    /// is read as one message.
    /// </summary>
    public static global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse Deserialize(byte[] buffer)
    {
      global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse instance = new global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse();
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
        global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse.Deserialize(ms, instance);
      return instance;
    }

    public static global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse Deserialize(byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse instance)
    {
      using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream(buffer))
        global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse.Deserialize((global::System.IO.Stream) memoryStream, instance);
      return instance;
    }

    /// <summary>
    /// The loop stops only when ReadByte returns -1. Bytes from a following message would therefore
    /// be read as fields of this one.
    /// </summary>
    public static global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse Deserialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse instance)
    {
      int num1;
      while ((num1 = stream.ReadByte()) != -1)
      {
        // 10 is the one-byte key for field 1 with wire type 2 (length-delimited): 1 * 8 + 2 = 10.
        if (num1 == 10)
        {
          // A repeated field 1 is merged into the existing Error rather than replacing it,
          // following protobuf merge behaviour for embedded messages.
          if (instance.Error == null)
            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
          else
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
        }
        else
        {
          // Any other first byte starts a key that may continue over more bytes, so ReadKey
          // decodes it from that byte and the stream.
          global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num1, stream);
          uint field = key.Field;
          // Field number 0 is never valid in protobuf, so seeing it means the data is corrupt or
          // the reader has lost its place.
          if (field == 0u)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          // Unknown fields are skipped according to their wire type, so a message that holds extra
          // fields still decodes.
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
      }
      return instance;
    }

    public static global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse instance)
    {
      // The end position is the varint prefix plus the current position. For example, a prefix of
      // 5 read when Position is 3 gives an end of 8.
      long num1 = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      long position1 = stream.Position;
      long num2 = num1 + position1;
      while (stream.Position < num2)
      {
        int num3 = stream.ReadByte();
        // Here the stream must not run out before the end position is reached, so an early end of
        // stream throws.
        if (num3 == -1)
          throw new global::System.IO.EndOfStreamException();
        if (num3 == 10)
        {
          if (instance.Error == null)
            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
          else
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
        }
        else
        {
          global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num3, stream);
          uint field = key.Field;
          if (field == 0u)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
      }
      // The loop stops once Position reaches the end. If a field's payload runs past the end,
      // Position ends up beyond it and the method throws instead of returning.
      long position2 = stream.Position;
      if (position2 == num2)
        return instance;
      throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
    }

    public static global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse DeserializeLength(global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse instance)
    {
      // The length is counted from the current Position, so the stream must support Position.
      long num = stream.Position + length;
      while (stream.Position < num)
      {
        int num1 = stream.ReadByte();
        if (num1 == -1)
          throw new global::System.IO.EndOfStreamException();
        if (num1 == 10)
        {
          if (instance.Error == null)
            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
          else
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
        }
        else
        {
          global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num1, stream);
          uint field = key.Field;
          if (field == 0u)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
      }
      long position = stream.Position;
      if (position == num)
        return instance;
      throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
    }

    public byte[] ToBytes()
    {
      return global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse.SerializeToBytes(this);
    }

    public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse instance)
    {
      // The scratch stream is reused, and it is returned to the shared pool at the end of the
      // method.
      global::System.IO.MemoryStream memoryStream = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      if (instance.Error != null)
      {
        stream.WriteByte((byte) 10);
        // Clearing the stream drops bytes left by its previous user, so only this Error payload
        // gets measured and copied.
        memoryStream.SetLength(0L);
        ErrorMessage.Serialize((global::System.IO.Stream) memoryStream, instance.Error);
        // The encoded size of the error must be known before the payload, because a
        // length-delimited field writes its length first.
        uint num = (uint) memoryStream.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, num);
        memoryStream.WriteTo(stream);
      }
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(memoryStream);
    }

    /// <summary>
    /// Writes into a new MemoryStream and returns a copy of its bytes, so the caller owns the
    /// array.
    /// </summary>
    public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse instance)
    {
      using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream())
      {
        global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse.Serialize((global::System.IO.Stream) memoryStream, instance);
        return memoryStream.ToArray();
      }
    }

    /// <summary>
    /// Writes the byte count as a varint before the body, matching the layout that
    /// DeserializeLengthDelimited reads.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse instance)
    {
      byte[] buffer = global::Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse.SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
}
