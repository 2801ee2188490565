/*
 * Converts an alliance-creation request between five fields and protocol buffer wire bytes using
 * the SilentOrbit ProtocolParser helpers. Every Deserialize overload hands one key byte at a time
 * to ReadField. Reading stops either at end of stream or, for the length-bounded forms, at the
 * byte limit ReadUntil enforces. Serialize writes the fields in field-number order, and
 * SerializeToBytes and SerializeLengthDelimited build on it.
 */
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Alliance.General
{
  [global::System.Serializable]
  public class CreateAllianceRequest : IProtoBuf
  {
    /// <summary>
    /// Required only when writing: Serialize throws if this or Tag is null, but reading never
    /// checks, so a message lacking field 1 leaves Name unchanged.
    /// </summary>
    public string Name;
    public string Tag;
    /// <summary>
    /// Written as a varint after sign extension to 64 bits, so -1 takes ten bytes; on read the
    /// (int) cast keeps the low 32 bits and gives -1 back in the default unchecked context.
    /// IconWodId works the same way.
    /// </summary>
    public int LanguageWodId;
    public int IconWodId;
    public string Description;

    public CreateAllianceRequest() {}

    public IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }

    public static CreateAllianceRequest Deserialize(Stream stream)
    {
      var result = new CreateAllianceRequest();
      Deserialize(stream, result);
      return result;
    }

    public static CreateAllianceRequest DeserializeLengthDelimited(Stream stream)
    {
      var result = new CreateAllianceRequest();
      DeserializeLengthDelimited(stream, result);
      return result;
    }

    public static CreateAllianceRequest DeserializeLength(Stream stream, int length)
    {
      var result = new CreateAllianceRequest();
      DeserializeLength(stream, length, result);
      return result;
    }

    public static CreateAllianceRequest Deserialize(byte[] buffer)
    {
      var result = new CreateAllianceRequest();
      using (var memory = new MemoryStream(buffer))
      {
        Deserialize(memory, result);
      }
      return result;
    }

    public static CreateAllianceRequest Deserialize(byte[] buffer, CreateAllianceRequest instance)
    {
      using (var memory = new MemoryStream(buffer))
      {
        Deserialize(memory, instance);
      }
      return instance;
    }

    /// <summary>
    /// End of stream is taken as the normal end of the message, so the stream must hold this
    /// message alone.
    /// </summary>
    public static CreateAllianceRequest Deserialize(Stream stream, CreateAllianceRequest instance)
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

    public static CreateAllianceRequest DeserializeLengthDelimited(Stream stream, CreateAllianceRequest instance)
    {
      // The prefix counts bytes after itself, so adding Position gives the absolute end offset;
      // this needs a stream that reports Position.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      return ReadUntil(stream, limit, instance);
    }

    public static CreateAllianceRequest DeserializeLength(Stream stream, int length, CreateAllianceRequest instance)
    {
      long limit = stream.Position + length;
      return ReadUntil(stream, limit, instance);
    }

    private static CreateAllianceRequest ReadUntil(Stream stream, long limit, CreateAllianceRequest instance)
    {
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new EndOfStreamException();
        ReadField(stream, keyByte, instance);
      }
      // A field whose value runs past the limit leaves Position beyond it, and it is rejected here
      // instead of eating the next message's bytes.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }

    private static void ReadField(Stream stream, int keyByte, CreateAllianceRequest instance)
    {
      // Each case is a whole key byte, (field << 3) | wire type: 10, 18 and 42 are fields 1, 2 and
      // 5 as length-delimited strings, and 24 and 32 are fields 3 and 4 as varints.
      switch (keyByte)
      {
        case 10:
          instance.Name = ProtocolParser.ReadString(stream);
          return;
        case 18:
          instance.Tag = ProtocolParser.ReadString(stream);
          return;
        case 24:
          instance.LanguageWodId = (int)ProtocolParser.ReadUInt64(stream);
          return;
        case 32:
          instance.IconWodId = (int)ProtocolParser.ReadUInt64(stream);
          return;
        case 42:
          instance.Description = ProtocolParser.ReadString(stream);
          return;
      }
      // Any other byte begins an unknown key that may span several bytes. ReadKey decodes it,
      // field 0 is invalid in protobuf, and SkipKey drops the value by its wire type.
      Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
      if (key.Field == 0)
        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
      ProtocolParser.SkipKey(stream, key);
    }

    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }

    public static void Serialize(Stream stream, CreateAllianceRequest instance)
    {
      MemoryStream buffer = ProtocolParser.Stack.Pop();
      if (instance.Name == null)
        throw new ProtocolBufferException("Name is required by the proto specification.");
      stream.WriteByte(10);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Name));
      if (instance.Tag == null)
        throw new ProtocolBufferException("Tag is required by the proto specification.");
      stream.WriteByte(18);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Tag));
      stream.WriteByte(24);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.LanguageWodId);
      stream.WriteByte(32);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.IconWodId);
      // Description is optional and null writes nothing, while both ints are written even when
      // zero.
      if (instance.Description != null)
      {
        stream.WriteByte(42);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Description));
      }
      ProtocolParser.Stack.Push(buffer);
    }

    public static byte[] SerializeToBytes(CreateAllianceRequest instance)
    {
      using (var memory = new MemoryStream())
      {
        Serialize(memory, instance);
        return memory.ToArray();
      }
    }

    public static void SerializeLengthDelimited(Stream stream, CreateAllianceRequest instance)
    {
      byte[] data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }
}
