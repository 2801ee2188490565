/*
 * Converts a player ranking entry (a position, a point total and a nested player message) to and
 * from the protocol buffer wire format, using the SilentOrbit parser helpers. Every public
 * Deserialize overload ends up in one of three readers, which differ only in where they stop: at
 * end of stream, at a varint length prefix, or at a length the caller gives. Serialize writes
 * fields 1 and 2 as varints and field 3 as a length-prefixed nested message, using a scratch
 * MemoryStream borrowed from the parser's shared stack. Reading merges into an existing instance,
 * so a repeated scalar field overwrites the earlier value and a repeated field 3 merges into the
 * Alliance already present.
 */
namespace Com.Elroria.Millennium.Protobuf.Events
{

  [global::System.Serializable]
  public class RankingAlliance : global::SilentOrbit.ProtocolBuffers.IProtoBuf
  {

    /// <summary>
    /// Field 1, stored as a varint. A negative value is sign-extended to 64 bits on write, which
    /// takes ten bytes, and is truncated back to int on read.
    /// </summary>
    public int Position;
    /// <summary>
    /// Field 2, stored as a varint. The casts to ulong and back keep the two's-complement bits, so
    /// negative totals round-trip.
    /// </summary>
    public long TotalPoints;
    /// <summary>
    /// Field 3. Serialize requires it, but after reading it stays null if the input never contained
    /// key 26.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Alliance.Alliance Alliance;

    #region IProtoBuf members

    public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      // Fills this object rather than a new one, so any field missing from buffer keeps its
      // current value.
      return RankingAlliance.Deserialize(buffer, this);
    }

    public static RankingAlliance Deserialize(global::System.IO.Stream stream)
    {
      var instance = new RankingAlliance();
      Deserialize(stream, instance);
      return instance;
    }

    public static RankingAlliance DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      var instance = new RankingAlliance();
      RankingAlliance.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static RankingAlliance DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new RankingAlliance();
      RankingAlliance.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static RankingAlliance Deserialize(byte[] buffer)
    {
      var instance = new RankingAlliance();
      // The MemoryStream gives the end-of-stream reader a definite end, so the whole buffer is
      // read as one message.
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static RankingAlliance Deserialize(byte[] buffer, RankingAlliance instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static RankingAlliance Deserialize(global::System.IO.Stream stream, RankingAlliance instance)
    {
      // Reads keys until the stream runs out, so the stream must hold exactly this message; any
      // trailing bytes would be parsed as more fields.
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // A key byte is the field number shifted left three bits, OR'd with the wire type: 8 is
          // field 1 varint, 16 is field 2 varint, and 26 = 3<<3|2 is field 3 length-delimited.
          case 8:
            instance.Position = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.TotalPoints = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            // A second occurrence of field 3 merges into the existing Alliance instead of
            // replacing it.
            if (instance.Alliance == null)
            {
              instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
              continue;
            }
            Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            continue;
          default:
            // Any other key is decoded in full, since it may span several bytes, and its value is
            // skipped, so unknown fields are ignored rather than failing the read.
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            // Valid protobuf data never uses field number 0, so this means the stream is
            // misaligned or corrupt.
            if (field == 0U)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    public static RankingAlliance DeserializeLengthDelimited(global::System.IO.Stream stream, RankingAlliance instance)
    {
      // The varint prefix gives the body size. If the prefix reads 5 and Position is then 10, the
      // loop stops at 15. The stream must support Position.
      long num = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      long position = stream.Position;
      long length = num + position;
      while (true)
      {
        // Reaching the end exactly stops the loop; going past it means a field crossed the
        // boundary, and that throws.
        if (stream.Position >= length)
        {
          if (stream.Position == length)
            break;
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Unlike the end-of-stream reader, running out of bytes before the declared end is an
        // error here.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.Position = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.TotalPoints = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            if (instance.Alliance == null)
            {
              instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
              continue;
            }
            Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0U)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    public static RankingAlliance DeserializeLength(global::System.IO.Stream stream, int length, RankingAlliance instance)
    {
      // Same bounded loop as the length-delimited reader, but the caller supplies the length and
      // no prefix is read.
      long num1 = stream.Position + (long) length;
      while (true)
      {
        if (stream.Position >= num1)
        {
          if (stream.Position == num1)
            break;
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.Position = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.TotalPoints = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            if (instance.Alliance == null)
            {
              instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
              continue;
            }
            Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0U)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    public byte[] ToBytes()
    {
      return RankingAlliance.SerializeToBytes(this);
    }

    public static void Serialize(global::System.IO.Stream stream, RankingAlliance instance)
    {
      // Scratch buffer borrowed to measure the nested message before it is written; it goes back
      // on the stack at the end.
      global::System.IO.MemoryStream stack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // Fields 1 and 2 are always written, even when zero.
      stream.WriteByte((byte) 8);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Position);
      stream.WriteByte((byte) 16);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.TotalPoints);
      // This check runs after fields 1 and 2 are already in stream, so a throw leaves those bytes
      // there.
      if (instance.Alliance == null)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Alliance is required by the proto specification.");
      stream.WriteByte((byte) 26);
      // Clears anything a previous user left in the pooled buffer, so the measured length covers
      // only this Alliance.
      stack.SetLength(0L);
      Com.Elroria.Millennium.Protobuf.Alliance.Alliance.Serialize(stack, instance.Alliance);
      // The length prefix must come before the nested bytes, which is why the Alliance is
      // serialized into the scratch buffer first.
      uint length = (uint) stack.Length;
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
      stack.WriteTo(stream);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(stack);
    }

    public static byte[] SerializeToBytes(RankingAlliance instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        // ToArray copies only the written bytes, not the MemoryStream's spare capacity.
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, RankingAlliance instance)
    {
      // Serializes to a temporary array first so the byte count is known for the varint prefix.
      byte[] buffer = RankingAlliance.SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }

    #endregion

  }

}
