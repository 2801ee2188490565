/*
 * Encodes and decodes a request carrying an alliance id and a new headline as a two-field protobuf
 * message: field 1 is a varint from AllianceId and field 2 a length-prefixed UTF-8 string from
 * NewHeadline. Decoding either consumes the rest of a stream or, through ReadUntil, stops at a
 * byte limit taken from an explicit length or a varint prefix. Serialize writes both fields in
 * field order, and the byte-array and length-delimited helpers build on it.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.General {
  using System.IO;
  using System.Text;
  using SilentOrbit.ProtocolBuffers;

  [System.Serializable]
  public class ChangeAllianceHeadlineRequest : IProtoBuf {
    /// <summary>
    /// Sent on every serialize, including 0; a negative value travels as a ten-byte varint and is
    /// cast back unchanged.
    /// </summary>
    public long AllianceId;

    /// <summary>
    /// Serialize throws if this is null; an empty string is allowed and encodes as a zero-length
    /// field.
    /// </summary>
    public string NewHeadline;

    public ChangeAllianceHeadlineRequest() {
    }

    public IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static ChangeAllianceHeadlineRequest Deserialize(Stream stream) {
      ChangeAllianceHeadlineRequest instance = new ChangeAllianceHeadlineRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static ChangeAllianceHeadlineRequest DeserializeLengthDelimited(Stream stream) {
      ChangeAllianceHeadlineRequest instance = new ChangeAllianceHeadlineRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static ChangeAllianceHeadlineRequest DeserializeLength(Stream stream, int length) {
      ChangeAllianceHeadlineRequest instance = new ChangeAllianceHeadlineRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ChangeAllianceHeadlineRequest Deserialize(byte[] buffer) {
      ChangeAllianceHeadlineRequest instance = new ChangeAllianceHeadlineRequest();
      using (MemoryStream memoryStream = new MemoryStream(buffer)) {
        Deserialize(memoryStream, instance);
      }
      return instance;
    }

    public static ChangeAllianceHeadlineRequest Deserialize(byte[] buffer, ChangeAllianceHeadlineRequest instance) {
      using (MemoryStream memoryStream = new MemoryStream(buffer)) {
        Deserialize(memoryStream, instance);
      }
      return instance;
    }

    /// <summary>
    /// The end of the stream ends the message, so nothing may follow it in the same stream.
    /// </summary>
    public static ChangeAllianceHeadlineRequest Deserialize(Stream stream, ChangeAllianceHeadlineRequest instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          break;
        }
        // Key 8 is field 1 as a varint and 18 is field 2 length-delimited, each fitting in one
        // byte; a second occurrence of a field replaces the first.
        switch (keyByte) {
          case 8:
            instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.NewHeadline = ProtocolParser.ReadString(stream);
            continue;
        }
        // Other keys are read in full, multi-byte ones included, and their payloads skipped; field
        // number 0 never appears in valid protobuf, so it is treated as corruption.
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0) {
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static ChangeAllianceHeadlineRequest DeserializeLengthDelimited(Stream stream, ChangeAllianceHeadlineRequest instance) {
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      return ReadUntil(stream, limit, instance);
    }

    public static ChangeAllianceHeadlineRequest DeserializeLength(Stream stream, int length, ChangeAllianceHeadlineRequest instance) {
      // For example, Position 40 with length 10 gives limit 50, and the loop must land exactly on
      // byte 50.
      long limit = stream.Position + length;
      return ReadUntil(stream, limit, instance);
    }

    /// <summary>
    /// An EndOfStreamException here means the stream ran out before the declared length was
    /// reached.
    /// </summary>
    private static ChangeAllianceHeadlineRequest ReadUntil(Stream stream, long limit, ChangeAllianceHeadlineRequest instance) {
      while (true) {
        if (stream.Position >= limit) {
          if (stream.Position == limit) {
            break;
          }
          throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          throw new EndOfStreamException();
        }
        switch (keyByte) {
          case 8:
            instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.NewHeadline = ProtocolParser.ReadString(stream);
            continue;
        }
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0) {
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }

    public static void Serialize(Stream stream, ChangeAllianceHeadlineRequest instance) {
      MemoryStream pooled = ProtocolParser.Stack.Pop();
      // Writes key 8 and the id varint before checking the headline, so a null headline throws
      // with those bytes already written.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
      if (instance.NewHeadline == null) {
        throw new ProtocolBufferException("NewHeadline is required by the proto specification.");
      }
      stream.WriteByte(18);
      // The UTF-8 bytes are prefixed with their count, which can exceed the character count for
      // non-ASCII text.
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.NewHeadline));
      ProtocolParser.Stack.Push(pooled);
    }

    public static byte[] SerializeToBytes(ChangeAllianceHeadlineRequest instance) {
      using (MemoryStream memoryStream = new MemoryStream()) {
        Serialize(memoryStream, instance);
        return memoryStream.ToArray();
      }
    }

    public static void SerializeLengthDelimited(Stream stream, ChangeAllianceHeadlineRequest instance) {
      // The body is built first so its length is known before the varint prefix goes out.
      byte[] data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }
}
