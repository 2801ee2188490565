/*
 * Reads and writes a protocol-buffer message that holds two optional nested messages: an error at
 * field 1 and an alliance at field 2. Every reading entry point ends in one of three parse loops.
 * The first reads to the end of the stream, the second reads a varint length prefix and then that
 * many bytes, and the third reads a byte count given by the caller. Each loop checks the raw key
 * byte against the keys 10 and 18, merges into any nested object already present, and skips other
 * fields. Writing puts each nested message into a pooled scratch stream, so its length can be
 * written before its bytes.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.General {
  [global::System.Serializable]
  public class ChangeAllianceHeadlineResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {

    /// <summary>
    /// Field 1. Null means absent, and Serialize then writes nothing for it.
    /// </summary>
    public ErrorMessage Error;
    public Alliance Alliance;

    /// <summary>
    /// Parses into this same instance, so fields it already holds are merged into, not cleared
    /// first.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    /// <summary>
    /// Treats the whole rest of the stream as one message, with no length prefix.
    /// </summary>
    public static ChangeAllianceHeadlineResponse Deserialize(global::System.IO.Stream stream) {
      var instance = new ChangeAllianceHeadlineResponse();
      Deserialize(stream, instance);
      return instance;
    }

    public static ChangeAllianceHeadlineResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
      var instance = new ChangeAllianceHeadlineResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static ChangeAllianceHeadlineResponse DeserializeLength(global::System.IO.Stream stream, int length) {
      var instance = new ChangeAllianceHeadlineResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ChangeAllianceHeadlineResponse Deserialize(byte[] buffer) {
      var instance = new ChangeAllianceHeadlineResponse();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static ChangeAllianceHeadlineResponse Deserialize(byte[] buffer, ChangeAllianceHeadlineResponse instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static ChangeAllianceHeadlineResponse Deserialize(global::System.IO.Stream stream, ChangeAllianceHeadlineResponse instance) {
      // The loop stops only at end of stream, so any bytes after the message would be read as more
      // fields.
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;

        switch (keyByte) {
          // 10 is (1 << 3) | 2, meaning field 1 with wire type 2 (length-delimited); 18 is (2 <<
          // 3) | 2 for field 2.
          case 10:
            // A repeated occurrence of the field merges into the object parsed earlier instead of
            // replacing it.
            if (instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if (instance.Alliance == null)
              instance.Alliance = Alliance.DeserializeLengthDelimited(stream);
            else
              Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            continue;
          default:
            // Keys that are not a single known byte go here; ReadKey reads any further varint
            // bytes of the key, starting from the byte already taken.
            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            var field = key.Field;
            // Field number 0 never appears in valid protobuf data, so it marks a corrupt or
            // misaligned stream.
            if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            // SkipKey consumes the field's payload according to its wire type, so unknown fields
            // are stepped over and not stored.
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }

      return instance;
    }

    public static ChangeAllianceHeadlineResponse DeserializeLengthDelimited(global::System.IO.Stream stream, ChangeAllianceHeadlineResponse instance) {
      // The prefix is a byte count, not an end position, so the next line turns it into an
      // absolute end. For example, if the prefix reads 7 and leaves Position at 4, the limit is
      // 11. This needs a stream that supports Position.
      long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();

        switch (keyByte) {
          case 10:
            if (instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if (instance.Alliance == null)
              instance.Alliance = Alliance.DeserializeLengthDelimited(stream);
            else
              Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            continue;
          default:
            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            var field = key.Field;
            if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      // A nested field whose declared length runs past the limit leaves Position beyond it, and
      // this check rejects that.
      if (stream.Position != limit)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

      return instance;
    }

    public static ChangeAllianceHeadlineResponse DeserializeLength(global::System.IO.Stream stream, int length, ChangeAllianceHeadlineResponse instance) {
      // Here the length is counted from the current position, and no prefix is read.
      long limit = stream.Position + length;
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();

        switch (keyByte) {
          case 10:
            if (instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if (instance.Alliance == null)
              instance.Alliance = Alliance.DeserializeLengthDelimited(stream);
            else
              Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            continue;
          default:
            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            var field = key.Field;
            if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      if (stream.Position != limit)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

      return instance;
    }

    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }

    public static void Serialize(global::System.IO.Stream stream, ChangeAllianceHeadlineResponse instance) {
      // Takes a reusable MemoryStream from the parser's shared stack. Nested Serialize calls pop
      // their own, so levels do not share a buffer.
      var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      if (instance.Error != null) {
        stream.WriteByte(0xa);

        // Clears the scratch stream so the alliance bytes do not follow the leftover error bytes.
        msField.SetLength(0);
        ErrorMessage.Serialize(msField, instance.Error);

        // The size is known only after the nested message is written, so the varint length goes
        // out before the buffered bytes are copied.
        uint refixSize = (uint)msField.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, refixSize);

        msField.WriteTo(stream);
      }
      if (instance.Alliance != null) {
        stream.WriteByte(0x12);

        msField.SetLength(0);
        Alliance.Serialize(msField, instance.Alliance);

        uint refixSize = (uint)msField.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, refixSize);

        msField.WriteTo(stream);
      }
      // Returns the scratch stream to the stack for later calls.
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(ChangeAllianceHeadlineResponse instance) {
      using (var ms = new global::System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Serializes fully first to learn the length. The varint prefix matches what
    /// DeserializeLengthDelimited reads.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ChangeAllianceHeadlineResponse instance) {
      var data = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

  }

}
