/*
 * Encodes and decodes the reply to a description change, made of an optional ErrorMessage in field
 * 1 and an optional Alliance in field 2, both embedded messages. The two read loops share
 * ReadKnownField, which decodes those fields and returns false for any other key so the loop skips
 * it. Serialize encodes each present nested message into one pooled MemoryStream first, because
 * its byte length must be written ahead of its body. Both fields may be absent or both present;
 * nothing here makes them exclusive.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.General {
  using System.IO;
  using SilentOrbit.ProtocolBuffers;

  [System.Serializable]
  public class ChangeAllianceDescriptionResponse : IProtoBuf {
    public ErrorMessage Error;

    public global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance Alliance;

    public ChangeAllianceDescriptionResponse() {
    }

    /// <summary>
    /// Fills this object from buffer and returns it; a field absent from buffer keeps its current
    /// value.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static ChangeAllianceDescriptionResponse Deserialize(Stream stream) {
      ChangeAllianceDescriptionResponse instance = new ChangeAllianceDescriptionResponse();
      Deserialize(stream, instance);
      return instance;
    }

    public static ChangeAllianceDescriptionResponse DeserializeLengthDelimited(Stream stream) {
      ChangeAllianceDescriptionResponse instance = new ChangeAllianceDescriptionResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static ChangeAllianceDescriptionResponse DeserializeLength(Stream stream, int length) {
      ChangeAllianceDescriptionResponse instance = new ChangeAllianceDescriptionResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ChangeAllianceDescriptionResponse Deserialize(byte[] buffer) {
      ChangeAllianceDescriptionResponse instance = new ChangeAllianceDescriptionResponse();
      using (MemoryStream memoryStream = new MemoryStream(buffer)) {
        Deserialize(memoryStream, instance);
      }
      return instance;
    }

    public static ChangeAllianceDescriptionResponse Deserialize(byte[] buffer, ChangeAllianceDescriptionResponse instance) {
      using (MemoryStream memoryStream = new MemoryStream(buffer)) {
        Deserialize(memoryStream, instance);
      }
      return instance;
    }

    /// <summary>
    /// Here the end of the stream is the normal finish, unlike in ReadUntil, where it raises
    /// EndOfStreamException.
    /// </summary>
    public static ChangeAllianceDescriptionResponse Deserialize(Stream stream, ChangeAllianceDescriptionResponse instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          break;
        }
        if (ReadKnownField(stream, keyByte, instance)) {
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

    public static ChangeAllianceDescriptionResponse DeserializeLengthDelimited(Stream stream, ChangeAllianceDescriptionResponse instance) {
      // The prefix is read before Position is added, so limit points just past this message's own
      // bytes.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      return ReadUntil(stream, limit, instance);
    }

    public static ChangeAllianceDescriptionResponse DeserializeLength(Stream stream, int length, ChangeAllianceDescriptionResponse instance) {
      long limit = stream.Position + length;
      return ReadUntil(stream, limit, instance);
    }

    /// <summary>
    /// Bounding the read by limit lets this response be nested in or followed by other data; the
    /// last field must end exactly on limit, or the read throws.
    /// </summary>
    private static ChangeAllianceDescriptionResponse ReadUntil(Stream stream, long limit, ChangeAllianceDescriptionResponse instance) {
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
        if (ReadKnownField(stream, keyByte, instance)) {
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

    /// <summary>
    /// Returns true only after consuming a whole known field, leaving the stream at the next key;
    /// keys 10 and 18 are fields 1 and 2 with wire type 2, length-delimited.
    /// </summary>
    private static bool ReadKnownField(Stream stream, int keyByte, ChangeAllianceDescriptionResponse instance) {
      switch (keyByte) {
        case 10:
          // When the field appears again, the new copy is merged into the existing object rather
          // than replacing it, as protobuf does for embedded messages.
          if (instance.Error == null) {
            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
          } else {
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
          }
          return true;
        case 18:
          if (instance.Alliance == null) {
            instance.Alliance = global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
          } else {
            global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
          }
          return true;
        default:
          return false;
      }
    }

    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }

    public static void Serialize(Stream stream, ChangeAllianceDescriptionResponse instance) {
      // One scratch buffer from the parser's shared stack serves both fields, and it is pushed
      // back onto the stack at the end.
      MemoryStream buffer = ProtocolParser.Stack.Pop();
      if (instance.Error != null) {
        stream.WriteByte(10);
        // Without this reset the second field's length would also count the first field's bytes.
        buffer.SetLength(0L);
        ErrorMessage.Serialize(buffer, instance.Error);
        // The prefix is the nested size: an ErrorMessage encoding to 7 bytes is written as 10, 7,
        // then those 7 bytes.
        ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
        buffer.WriteTo(stream);
      }
      // Null fields are left out entirely, so a response with neither set serializes to zero
      // bytes.
      if (instance.Alliance != null) {
        stream.WriteByte(18);
        buffer.SetLength(0L);
        global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.Serialize(buffer, instance.Alliance);
        ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
        buffer.WriteTo(stream);
      }
      ProtocolParser.Stack.Push(buffer);
    }

    public static byte[] SerializeToBytes(ChangeAllianceDescriptionResponse instance) {
      using (MemoryStream memoryStream = new MemoryStream()) {
        Serialize(memoryStream, instance);
        return memoryStream.ToArray();
      }
    }

    public static void SerializeLengthDelimited(Stream stream, ChangeAllianceDescriptionResponse instance) {
      // The response is encoded in full before anything reaches stream, so the length prefix can
      // be written first.
      byte[] data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }
}
