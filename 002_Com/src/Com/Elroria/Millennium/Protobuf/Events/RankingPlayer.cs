/*
 * Reads and writes one player ranking row as protobuf: a varint position (field 1), a varint point
 * total (field 2) and a required nested player message (field 3). The reading overloads wrap byte
 * arrays in MemoryStreams, or create an empty instance, and then call one of three loops: read to
 * end of stream, read up to a varint length prefix, or read up to a length the caller gives.
 * Writing serializes the nested player into a pooled MemoryStream, so its size can be written as a
 * prefix before its bytes are copied out. Reads update the target instance in place and never
 * clear it first.
 */
namespace Com.Elroria.Millennium.Protobuf.Events
{

  [global::System.Serializable]
  public class RankingPlayer : global::SilentOrbit.ProtocolBuffers.IProtoBuf
  {

    /// <summary>
    /// Field 1 varint. The int is sign-extended to ulong on write, so negatives cost ten bytes, and
    /// it is truncated back to int on read.
    /// </summary>
    public int Position;
    /// <summary>
    /// Field 2 varint. The cast through ulong keeps the bit pattern, so any long round-trips.
    /// </summary>
    public long TotalPoints;
    /// <summary>
    /// Field 3, length-delimited. It must be non-null to serialize, but stays null after a read
    /// whose input lacked key 26.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Player.Player Player;

    #region IProtoBuf members

    public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      // Merges buffer into this object; values not present in buffer are left untouched.
      return RankingPlayer.Deserialize(buffer, this);
    }

    public static RankingPlayer Deserialize(global::System.IO.Stream stream)
    {
      var instance = new RankingPlayer();
      Deserialize(stream, instance);
      return instance;
    }

    public static RankingPlayer DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      var instance = new RankingPlayer();
      RankingPlayer.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static RankingPlayer DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new RankingPlayer();
      RankingPlayer.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static RankingPlayer Deserialize(byte[] buffer)
    {
      var instance = new RankingPlayer();
      // The whole buffer is treated as one message, because the reader stops only when the
      // MemoryStream is exhausted.
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static RankingPlayer Deserialize(byte[] buffer, RankingPlayer instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static RankingPlayer Deserialize(global::System.IO.Stream stream, RankingPlayer instance)
    {
      // With no length limit, the loop ends only at end of stream; a stream with more data after
      // this message would have that data read as extra fields.
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // Key bytes combine field number and wire type as (field<<3)|type, so 8 and 16 are
          // fields 1 and 2 as varints and 26 is field 3 length-delimited.
          case 8:
            instance.Position = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.TotalPoints = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            // A repeated field 3 is merged into the Player already held, not swapped for a new
            // object.
            if (instance.Player == null)
            {
              instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
              continue;
            }
            Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
            continue;
          default:
            // Unrecognised keys are fully decoded, since they can be multi-byte, and their payload
            // skipped according to wire type.
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            // A field number of 0 is never valid, so reaching it means the reader has lost its
            // place in the stream.
            if (field == 0U)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    public static RankingPlayer DeserializeLengthDelimited(global::System.IO.Stream stream, RankingPlayer instance)
    {
      // The length prefix plus the current Position gives the absolute end offset. For example, a
      // prefix of 12 read when Position becomes 40 gives an end of 52. This needs a stream whose
      // Position can be read.
      long num = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      long position = stream.Position;
      long length = num + position;
      while (true)
      {
        // Stopping exactly at the end offset is normal; being past it means the last field overran
        // the declared length, which is rejected.
        if (stream.Position >= length)
        {
          if (stream.Position == length)
            break;
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Inside a declared length, hitting end of stream early is an error rather than a normal
        // stop.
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
            if (instance.Player == null)
            {
              instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
              continue;
            }
            Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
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

    public static RankingPlayer DeserializeLength(global::System.IO.Stream stream, int length, RankingPlayer instance)
    {
      // The end offset comes from the caller's length instead of a prefix read from the stream;
      // the rest matches the length-delimited reader.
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
            if (instance.Player == null)
            {
              instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
              continue;
            }
            Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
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
      return RankingPlayer.SerializeToBytes(this);
    }

    public static void Serialize(global::System.IO.Stream stream, RankingPlayer instance)
    {
      // Pooled MemoryStream used to serialize the nested Player first, so its byte length is
      // known; pushed back after copying.
      global::System.IO.MemoryStream stack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // Both scalar fields are emitted unconditionally, zero included.
      stream.WriteByte((byte) 8);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Position);
      stream.WriteByte((byte) 16);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.TotalPoints);
      // By this point fields 1 and 2 have already gone to stream, so the exception leaves a
      // partial message there.
      if (instance.Player == null)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Player is required by the proto specification.");
      stream.WriteByte((byte) 26);
      // Resets the borrowed buffer, which may still hold another message's bytes, so the length
      // prefix is correct.
      stack.SetLength(0L);
      Com.Elroria.Millennium.Protobuf.Player.Player.Serialize(stack, instance.Player);
      // Because the nested size is written as a varint before the body, the body is built first
      // and measured here.
      uint length = (uint) stack.Length;
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
      stack.WriteTo(stream);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(stack);
    }

    public static byte[] SerializeToBytes(RankingPlayer instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        // ToArray returns a copy of just the used bytes.
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, RankingPlayer instance)
    {
      // Builds the message into an array first so its length can be written ahead of it.
      byte[] buffer = RankingPlayer.SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }

    #endregion

  }

}
