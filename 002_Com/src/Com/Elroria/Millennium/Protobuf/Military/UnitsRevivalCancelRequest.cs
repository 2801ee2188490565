/*
 * Encodes and decodes a protocol buffers message whose only field is BaseId, a 64-bit integer sent
 * as field 1 in varint form. The decoders that return a new object create an instance and pass it
 * to the matching instance-filling overload. The byte-array versions wrap the buffer in a
 * MemoryStream. The three decoding loops differ only in where they stop: at end of stream, at a
 * length read from the stream, or at a length the caller gives. On the write side, Serialize emits
 * the field, SerializeToBytes buffers that output, and SerializeLengthDelimited puts a length
 * prefix in front of those bytes.
 */
namespace Com.Elroria.Millennium.Protobuf.Military {
  [global::System.Serializable]
  public class UnitsRevivalCancelRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Written through a cast to ulong and read back through a cast to long, so the bits are kept:
    /// -1 goes out as 18446744073709551615 and comes back as -1.
    /// </summary>
    public long BaseId;

    public UnitsRevivalCancelRequest() {}

    /// <summary>
    /// Fills this same object instead of a new one and returns it, so the caller can keep using
    /// either reference.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest.Deserialize(buffer, this);
    }

    /// <summary>
    /// Reads until the stream ends, so the stream must hold exactly this message with nothing after
    /// it.
    /// </summary>
    public static global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest Deserialize(global::System.IO.Stream stream) {
      global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest instance = new global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest();
      global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest.Deserialize(stream, instance);
      return instance;
    }
    /// <summary>
    /// Expects a varint byte count first, as SerializeLengthDelimited writes it.
    /// </summary>
    public static global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest DeserializeLengthDelimited(global::System.IO.Stream stream) {
      global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest instance = new global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest();
      global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    /// <summary>
    /// The caller supplies the byte count, so no prefix is read; the stream must report Position.
    /// </summary>
    public static global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest DeserializeLength(global::System.IO.Stream stream, int length) {
      global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest instance = new global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest();
      global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest.DeserializeLength(stream, length, instance);
      return instance;
    }
    /// <summary>
    /// The whole array is treated as one message body.
    /// </summary>
    public static global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest Deserialize(byte[] buffer) {
      global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest instance = new global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest.Deserialize(ms, instance);
      return instance;
    }
    public static global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        return global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest.Deserialize(ms, instance);
    }

    /// <summary>
    /// Only fields found in the stream are assigned, so an absent BaseId keeps whatever value the
    /// instance already had.
    /// </summary>
    public static global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest Deserialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        // End of stream is accepted only here, between fields; a stream that ends inside a value
        // is left to ProtocolParser to report.
        if (keyByte == -1)
          break;
        switch (keyByte) {
          // Key byte 8 is field 1 with wire type 0 (1 << 3 | 0). Because it fits in one byte, it
          // is matched before any general key parsing.
          case 8:
            // If BaseId appears more than once, each occurrence overwrites the last, so the final
            // one wins.
            instance.BaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            // Any other byte may be the first of a multi-byte key, so ReadKey reads the rest from
            // the stream.
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            switch (key.Field) {
              case 0:
                // Field number 0 is not valid in protocol buffers and usually means the reader
                // lost its place in the stream.
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              default:
                // Unknown fields are skipped according to their wire type, so a message with extra
                // fields still decodes.
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
            }
        }
      }
      return instance;
    }
    public static global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest DeserializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest instance) {
      long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      // Turns the length into an absolute end position. For example, prefix 2 read with Position
      // then at 5 gives limit 7; the bytes 08 2A set BaseId to 42 and leave Position at 7, which
      // ends the loop.
      limit += stream.Position;
      while (true) {
        if (stream.Position >= limit) {
          // Landing exactly on the limit is the normal end. Going past it means a value ran over
          // the declared length, so decoding fails.
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte) {
          case 8:
            instance.BaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            switch (key.Field) {
              case 0:
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              default:
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
            }
        }
      }
      return instance;
    }
    public static global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest DeserializeLength(global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest instance) {
      // The same bounded loop as DeserializeLengthDelimited, with the length taken from the
      // argument.
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position >= limit) {
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte) {
          case 8:
            instance.BaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            switch (key.Field) {
              case 0:
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              default:
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
            }
        }
      }
      return instance;
    }
    public byte[] ToBytes() {
      // Gives the bare body with no length prefix. Deserialize(byte[]) reads that form back.
      return global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest.SerializeToBytes(this);
    }
    public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest instance) {
      var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // BaseId is always written, even when it is zero, so a zero value produces the two bytes 08
      // 00.
      stream.WriteByte((byte)8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest instance) {
      // A fresh MemoryStream collects the body, so ToArray returns only this message's bytes.
      using (var ms = new global::System.IO.MemoryStream()) {
        global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest.Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest instance) {
      // The body is serialized to an array first so that its length is known before the prefix.
      // For example, BaseId 42 gives the body 08 2A and the output 02 08 2A.
      byte[] buffer = global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelRequest.SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
  
}
