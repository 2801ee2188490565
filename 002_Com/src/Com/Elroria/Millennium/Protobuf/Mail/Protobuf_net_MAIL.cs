/*
 * Defines a request and response pair of protocol buffer messages on the SilentOrbit
 * ProtocolParser helpers, sharing one read flow. Overloads pass each key to a per-field reader,
 * stopping at end of stream or at a ReadUntil byte limit. The request has no fields, so reading
 * only skips keys and writing emits no bytes. The response carries one optional embedded
 * ErrorMessage as field 1. Serialize builds it in a pooled MemoryStream from ProtocolParser.Stack
 * so its length prefix can precede its body.
 */
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
  /// <summary>
  /// Carries no data: every instance serializes to the same empty payload, and reading accepts any
  /// well-formed payload without changing the instance.
  /// </summary>
  [global::System.Serializable]
  public class CreateAllSystemMailsCheatRequest : IProtoBuf
  {
    public CreateAllSystemMailsCheatRequest() {}

    public IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }

    public static CreateAllSystemMailsCheatRequest Deserialize(Stream stream)
    {
      var result = new CreateAllSystemMailsCheatRequest();
      Deserialize(stream, result);
      return result;
    }

    public static CreateAllSystemMailsCheatRequest DeserializeLengthDelimited(Stream stream)
    {
      var result = new CreateAllSystemMailsCheatRequest();
      DeserializeLengthDelimited(stream, result);
      return result;
    }

    public static CreateAllSystemMailsCheatRequest DeserializeLength(Stream stream, int length)
    {
      var result = new CreateAllSystemMailsCheatRequest();
      DeserializeLength(stream, length, result);
      return result;
    }

    public static CreateAllSystemMailsCheatRequest Deserialize(byte[] buffer)
    {
      var result = new CreateAllSystemMailsCheatRequest();
      using (var memory = new MemoryStream(buffer))
      {
        Deserialize(memory, result);
      }
      return result;
    }

    public static CreateAllSystemMailsCheatRequest Deserialize(byte[] buffer, CreateAllSystemMailsCheatRequest instance)
    {
      using (var memory = new MemoryStream(buffer))
      {
        Deserialize(memory, instance);
      }
      return instance;
    }

    /// <summary>
    /// With no known fields, every key goes to SkipField, and an empty stream is a valid message.
    /// </summary>
    public static CreateAllSystemMailsCheatRequest Deserialize(Stream stream, CreateAllSystemMailsCheatRequest instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        SkipField(stream, keyByte);
      }
      return instance;
    }

    public static CreateAllSystemMailsCheatRequest DeserializeLengthDelimited(Stream stream, CreateAllSystemMailsCheatRequest instance)
    {
      // A prefix of 0 makes the limit equal the current Position, so ReadUntil reads nothing and
      // returns at once.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      return ReadUntil(stream, limit, instance);
    }

    public static CreateAllSystemMailsCheatRequest DeserializeLength(Stream stream, int length, CreateAllSystemMailsCheatRequest instance)
    {
      long limit = stream.Position + length;
      return ReadUntil(stream, limit, instance);
    }

    private static CreateAllSystemMailsCheatRequest ReadUntil(Stream stream, long limit, CreateAllSystemMailsCheatRequest instance)
    {
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new EndOfStreamException();
        SkipField(stream, keyByte);
      }
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }

    /// <summary>
    /// Decodes the full key from the first byte already read and rejects field number 0, which
    /// protobuf never uses. SkipKey then consumes the value by its wire type.
    /// </summary>
    private static void SkipField(Stream stream, int keyByte)
    {
      Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
      if (key.Field == 0)
        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
      ProtocolParser.SkipKey(stream, key);
    }

    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }

    public static void Serialize(Stream stream, CreateAllSystemMailsCheatRequest instance)
    {
      MemoryStream buffer = ProtocolParser.Stack.Pop();
      ProtocolParser.Stack.Push(buffer);
    }

    public static byte[] SerializeToBytes(CreateAllSystemMailsCheatRequest instance)
    {
      using (var memory = new MemoryStream())
      {
        Serialize(memory, instance);
        return memory.ToArray();
      }
    }

    /// <summary>
    /// The body is always empty, so only a zero length prefix, the single byte 00, reaches the
    /// stream.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, CreateAllSystemMailsCheatRequest instance)
    {
      byte[] data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }

  /// <summary>
  /// Wraps one optional ErrorMessage, and a null Error means field 1 is absent on the wire.
  /// </summary>
  [global::System.Serializable]
  public class CreateAllSystemMailsCheatResponse : IProtoBuf
  {
    public ErrorMessage Error;

    public CreateAllSystemMailsCheatResponse() {}

    public IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }

    public static CreateAllSystemMailsCheatResponse Deserialize(Stream stream)
    {
      var result = new CreateAllSystemMailsCheatResponse();
      Deserialize(stream, result);
      return result;
    }

    public static CreateAllSystemMailsCheatResponse DeserializeLengthDelimited(Stream stream)
    {
      var result = new CreateAllSystemMailsCheatResponse();
      DeserializeLengthDelimited(stream, result);
      return result;
    }

    public static CreateAllSystemMailsCheatResponse DeserializeLength(Stream stream, int length)
    {
      var result = new CreateAllSystemMailsCheatResponse();
      DeserializeLength(stream, length, result);
      return result;
    }

    public static CreateAllSystemMailsCheatResponse Deserialize(byte[] buffer)
    {
      var result = new CreateAllSystemMailsCheatResponse();
      using (var memory = new MemoryStream(buffer))
      {
        Deserialize(memory, result);
      }
      return result;
    }

    public static CreateAllSystemMailsCheatResponse Deserialize(byte[] buffer, CreateAllSystemMailsCheatResponse instance)
    {
      using (var memory = new MemoryStream(buffer))
      {
        Deserialize(memory, instance);
      }
      return instance;
    }

    public static CreateAllSystemMailsCheatResponse Deserialize(Stream stream, CreateAllSystemMailsCheatResponse instance)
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

    public static CreateAllSystemMailsCheatResponse DeserializeLengthDelimited(Stream stream, CreateAllSystemMailsCheatResponse instance)
    {
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      return ReadUntil(stream, limit, instance);
    }

    public static CreateAllSystemMailsCheatResponse DeserializeLength(Stream stream, int length, CreateAllSystemMailsCheatResponse instance)
    {
      long limit = stream.Position + length;
      return ReadUntil(stream, limit, instance);
    }

    /// <summary>
    /// Reading stops exactly at limit, an early end of stream throws, and a field that overruns the
    /// limit is rejected.
    /// </summary>
    private static CreateAllSystemMailsCheatResponse ReadUntil(Stream stream, long limit, CreateAllSystemMailsCheatResponse instance)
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

    private static void ReadField(Stream stream, int keyByte, CreateAllSystemMailsCheatResponse instance)
    {
      // Key 10 is field 1 with the length-delimited wire type. The first occurrence allocates an
      // Error, and any later one merges into it rather than replacing it, as protobuf does for
      // embedded messages.
      if (keyByte == 10)
      {
        if (instance.Error == null)
          instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
        else
          ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
        return;
      }
      // Unknown keys are skipped by wire type after field 0 is rejected, so extra fields do not
      // stop reading.
      Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
      if (key.Field == 0)
        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
      ProtocolParser.SkipKey(stream, key);
    }

    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }

    public static void Serialize(Stream stream, CreateAllSystemMailsCheatResponse instance)
    {
      // The pooled MemoryStream serves as scratch space for the nested message, and it goes back
      // to the pool at the end whether or not Error is null.
      MemoryStream buffer = ProtocolParser.Stack.Pop();
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // Clears bytes left by the pool's previous user, so only this ErrorMessage is measured and
        // copied.
        buffer.SetLength(0);
        ErrorMessage.Serialize(buffer, instance.Error);
        // The nested length is known only after serializing, so it is written as a varint before
        // the body; a 3-byte ErrorMessage gives 0A 03 and then those 3 bytes.
        ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
        buffer.WriteTo(stream);
      }
      ProtocolParser.Stack.Push(buffer);
    }

    public static byte[] SerializeToBytes(CreateAllSystemMailsCheatResponse instance)
    {
      using (var memory = new MemoryStream())
      {
        Serialize(memory, instance);
        return memory.ToArray();
      }
    }

    /// <summary>
    /// Serializes to an array to learn the length; with a null Error the body is empty and only 00
    /// is written.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, CreateAllSystemMailsCheatResponse instance)
    {
      byte[] data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }
}
