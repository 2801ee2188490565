/*
 * Converts a two-field message, an int id and a long seconds value, to and from protocol buffer
 * wire bytes. Deserialize overloads feed ReadField key by key, ending at end of stream or at a
 * ReadUntil limit. Serialize always writes both fields.
 */
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Commons
{
  [global::System.Serializable]
  public class Countdown : IProtoBuf
  {
    public int WodId;
    public long SecondsRemaining;

    public Countdown() {}

    /// <summary>
    /// Reads into this instance, not a new one, so a field missing from buffer keeps its earlier
    /// value instead of resetting to zero.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }

    public static Countdown Deserialize(Stream stream)
    {
      var result = new Countdown();
      Deserialize(stream, result);
      return result;
    }

    public static Countdown DeserializeLengthDelimited(Stream stream)
    {
      var result = new Countdown();
      DeserializeLengthDelimited(stream, result);
      return result;
    }

    public static Countdown DeserializeLength(Stream stream, int length)
    {
      var result = new Countdown();
      DeserializeLength(stream, length, result);
      return result;
    }

    public static Countdown Deserialize(byte[] buffer)
    {
      var result = new Countdown();
      using (var memory = new MemoryStream(buffer))
      {
        Deserialize(memory, result);
      }
      return result;
    }

    public static Countdown Deserialize(byte[] buffer, Countdown instance)
    {
      using (var memory = new MemoryStream(buffer))
      {
        Deserialize(memory, instance);
      }
      return instance;
    }

    public static Countdown Deserialize(Stream stream, Countdown instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        ReadField(stream, keyByte, instance);
      }
      return instance;
    }

    public static Countdown DeserializeLengthDelimited(Stream stream, Countdown instance)
    {
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      return ReadUntil(stream, limit, instance);
    }

    public static Countdown DeserializeLength(Stream stream, int length, Countdown instance)
    {
      // The caller supplies the body length instead of a prefix being read, and the limit is
      // counted from the current Position.
      long limit = stream.Position + length;
      return ReadUntil(stream, limit, instance);
    }

    private static Countdown ReadUntil(Stream stream, long limit, Countdown instance)
    {
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new EndOfStreamException();
        ReadField(stream, keyByte, instance);
      }
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }

    private static void ReadField(Stream stream, int keyByte, Countdown instance)
    {
      switch (keyByte)
      {
        // 8 and 16 are the keys for fields 1 and 2 with the varint wire type. A negative
        // SecondsRemaining survives the round trip through sign extension to ulong on write and
        // the (long) cast on read.
        case 8:
          instance.WodId = (int)ProtocolParser.ReadUInt64(stream);
          return;
        case 16:
          instance.SecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
          return;
      }
      Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
      if (key.Field == 0)
        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
      ProtocolParser.SkipKey(stream, key);
    }

    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }

    public static void Serialize(Stream stream, Countdown instance)
    {
      MemoryStream buffer = ProtocolParser.Stack.Pop();
      // Both fields go out even when zero, so the smallest body is four bytes: 08 00 10 00.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.WodId);
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsRemaining);
      ProtocolParser.Stack.Push(buffer);
    }

    public static byte[] SerializeToBytes(Countdown instance)
    {
      using (var memory = new MemoryStream())
      {
        Serialize(memory, instance);
        return memory.ToArray();
      }
    }

    /// <summary>
    /// Serializes to an array first so the length prefix is known before the body. For WodId 5 and
    /// SecondsRemaining 60 the body is 08 05 10 3C, so the stream gets 04 08 05 10 3C.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, Countdown instance)
    {
      byte[] data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }
}
