/*
 * Encodes and decodes a request carrying an alliance id and a new description as a two-field
 * protobuf message: field 1 is a varint from AllianceId and field 2 a length-prefixed UTF-8 string
 * from NewDescription. The read paths end in one of two loops. Deserialize(Stream, instance) reads
 * until the stream ends, while ReadUntil stops at a computed byte position so the message can sit
 * inside a larger stream. SerializeLengthDelimited writes a byte count first, which is what
 * DeserializeLengthDelimited expects to find.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.General {
  using System.IO;
  using System.Text;
  using SilentOrbit.ProtocolBuffers;

  [System.Serializable]
  public class ChangeAllianceDescriptionRequest : IProtoBuf {
    /// <summary>
    /// Always written, even when 0; it goes through a ulong cast, so a negative id becomes a
    /// ten-byte varint and reads back as the same long.
    /// </summary>
    public long AllianceId;

    public string NewDescription;

    public ChangeAllianceDescriptionRequest() {
    }

    /// <summary>
    /// Decodes into this object itself, so fields missing from buffer keep whatever values they
    /// already had.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static ChangeAllianceDescriptionRequest Deserialize(Stream stream) {
      ChangeAllianceDescriptionRequest instance = new ChangeAllianceDescriptionRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static ChangeAllianceDescriptionRequest DeserializeLengthDelimited(Stream stream) {
      ChangeAllianceDescriptionRequest instance = new ChangeAllianceDescriptionRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static ChangeAllianceDescriptionRequest DeserializeLength(Stream stream, int length) {
      ChangeAllianceDescriptionRequest instance = new ChangeAllianceDescriptionRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ChangeAllianceDescriptionRequest Deserialize(byte[] buffer) {
      ChangeAllianceDescriptionRequest instance = new ChangeAllianceDescriptionRequest();
      using (MemoryStream memoryStream = new MemoryStream(buffer)) {
        Deserialize(memoryStream, instance);
      }
      return instance;
    }

    public static ChangeAllianceDescriptionRequest Deserialize(byte[] buffer, ChangeAllianceDescriptionRequest instance) {
      using (MemoryStream memoryStream = new MemoryStream(buffer)) {
        Deserialize(memoryStream, instance);
      }
      return instance;
    }

    /// <summary>
    /// Keys are read until ReadByte returns -1, so everything left in the stream is treated as this
    /// one message.
    /// </summary>
    public static ChangeAllianceDescriptionRequest Deserialize(Stream stream, ChangeAllianceDescriptionRequest instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          break;
        }
        // A one-byte key is (field << 3) | wire type: 8 is field 1 as a varint, 18 is field 2
        // length-delimited; a repeated field just overwrites the earlier value.
        switch (keyByte) {
          case 8:
            instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.NewDescription = ProtocolParser.ReadString(stream);
            continue;
        }
        // Any other key, including multi-byte keys for large field numbers, is decoded in full and
        // its value skipped, so unknown fields do not stop the read.
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0) {
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static ChangeAllianceDescriptionRequest DeserializeLengthDelimited(Stream stream, ChangeAllianceDescriptionRequest instance) {
      // The length prefix is consumed before Position is added, so a prefix of 12 read from offset
      // 0 leaves Position at 1 and gives limit 13.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      return ReadUntil(stream, limit, instance);
    }

    public static ChangeAllianceDescriptionRequest DeserializeLength(Stream stream, int length, ChangeAllianceDescriptionRequest instance) {
      long limit = stream.Position + length;
      return ReadUntil(stream, limit, instance);
    }

    /// <summary>
    /// Needs a stream whose Position can be read; landing exactly on limit ends the message,
    /// overshooting means a field ran past the declared length, and the stream ending early is also
    /// an error.
    /// </summary>
    private static ChangeAllianceDescriptionRequest ReadUntil(Stream stream, long limit, ChangeAllianceDescriptionRequest instance) {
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
            instance.NewDescription = ProtocolParser.ReadString(stream);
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

    public static void Serialize(Stream stream, ChangeAllianceDescriptionRequest instance) {
      MemoryStream pooled = ProtocolParser.Stack.Pop();
      try {
        // Key 8 followed by the id as a varint; for example AllianceId 300 is written as bytes 8,
        // 172, 2.
        stream.WriteByte(8);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
        // The id field is already on stream when this throws, so those bytes stay written.
        if (instance.NewDescription == null) {
          throw new ProtocolBufferException("NewDescription is required by the proto specification.");
        }
        stream.WriteByte(18);
        // WriteBytes puts the UTF-8 byte count ahead of the bytes, so "Hi" goes out as 18, 2, then
        // its two bytes.
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.NewDescription));
      } finally {
        ProtocolParser.Stack.Push(pooled);
      }
    }

    public static byte[] SerializeToBytes(ChangeAllianceDescriptionRequest instance) {
      using (MemoryStream memoryStream = new MemoryStream()) {
        Serialize(memoryStream, instance);
        return memoryStream.ToArray();
      }
    }

    public static void SerializeLengthDelimited(Stream stream, ChangeAllianceDescriptionRequest instance) {
      // Encoding into an array first is how the length becomes known before the prefix is written.
      byte[] data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }
}
