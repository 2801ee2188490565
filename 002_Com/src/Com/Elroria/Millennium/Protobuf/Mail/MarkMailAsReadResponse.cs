/*
 * Carries an optional ErrorMessage as protobuf field 1 to and from a stream, leaving the nested
 * message's own encoding to ErrorMessage. The Deserialize family reads until end of stream, until
 * a varint length prefix is used up, or until a caller-given length. Each wrapper creates an
 * instance or wraps a byte array before calling one of those readers. Serialize borrows a scratch
 * stream from the ProtocolParser stack to measure the nested message before it writes the length.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using pbc = global::System.Collections.Generic;
using pbd = global::System.Diagnostics;
using pbi = global::System.IO;
using pbr = global::SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Mail {
  [global::System.Serializable]
  public class MarkMailAsReadResponse : pb::IProtoBuf {
    /// <summary>
    /// Field 1; null means no error was sent, and it stays null after reading a message that lacks
    /// this field.
    /// </summary>
    public ErrorMessage Error;

    public MarkMailAsReadResponse() {}

    /// <summary>
    /// Deserializes into this object and returns it, so an Error already present is passed to
    /// ErrorMessage's reader instead of being replaced.
    /// </summary>
    public pb::IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static MarkMailAsReadResponse Deserialize(pbi::Stream stream) {
      var instance = new MarkMailAsReadResponse();
      Deserialize(stream, instance);
      return instance;
    }

    public static MarkMailAsReadResponse DeserializeLengthDelimited(pbi::Stream stream) {
      var instance = new MarkMailAsReadResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static MarkMailAsReadResponse DeserializeLength(pbi::Stream stream, int length) {
      var instance = new MarkMailAsReadResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static MarkMailAsReadResponse Deserialize(byte[] buffer) {
      var instance = new MarkMailAsReadResponse();
      using (var ms = new pbi::MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static MarkMailAsReadResponse Deserialize(byte[] buffer, MarkMailAsReadResponse instance) {
      using (var ms = new pbi::MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static MarkMailAsReadResponse Deserialize(pbi::Stream stream, MarkMailAsReadResponse instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Key 10 is field 1 with the length-delimited wire type, and the nested reader consumes
        // its own length prefix. A second field 1 in the stream reuses the same ErrorMessage
        // object rather than creating a new one.
        if (keyByte == 10) {
          if (instance.Error == null)
            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
          else
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
          continue;
        }
        // Other keys are decoded in full and their values skipped; field number 0 is never valid
        // and is treated as corrupt input.
        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        pb::ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static MarkMailAsReadResponse DeserializeLengthDelimited(pbi::Stream stream, MarkMailAsReadResponse instance) {
      // Example: a prefix of 12 read at position 3 leaves Position at 4, so the loop ends exactly
      // at 16; reaching 17 throws.
      long limit = pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true) {
        if (stream.Position >= limit) {
          if (stream.Position == limit)
            break;
          throw new pb::ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Running out of data before the limit means the prefix promised more bytes than exist.
        if (keyByte == -1)
          throw new pbi::EndOfStreamException();
        if (keyByte == 10) {
          if (instance.Error == null)
            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
          else
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
          continue;
        }
        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        pb::ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static MarkMailAsReadResponse DeserializeLength(pbi::Stream stream, int length, MarkMailAsReadResponse instance) {
      // The caller supplies the byte count, and no prefix is read.
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position >= limit) {
          if (stream.Position == limit)
            break;
          throw new pb::ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new pbi::EndOfStreamException();
        if (keyByte == 10) {
          if (instance.Error == null)
            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
          else
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
          continue;
        }
        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        pb::ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }

    public static void Serialize(pbi::Stream stream, MarkMailAsReadResponse instance) {
      var msField = pb::ProtocolParser.Stack.Pop();
      // An absent error writes nothing, so the encoded message is empty.
      if (instance.Error != null) {
        stream.WriteByte(10);
        // The scratch stream is cleared because it is reused from the shared stack and may still
        // hold bytes from an earlier use.
        msField.SetLength(0);
        ErrorMessage.Serialize(msField, instance.Error);
        // ErrorMessage is written into the scratch stream first because its length must come
        // before its bytes in the output.
        uint length = (uint)msField.Length;
        pb::ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }
      // Pushing the stream back onto the stack lets later Serialize calls reuse it.
      pb::ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(MarkMailAsReadResponse instance) {
      using (var ms = new pbi::MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Writes the varint byte count first, so a reader can stop at the end of this message within a
    /// longer stream.
    /// </summary>
    public static void SerializeLengthDelimited(pbi::Stream stream, MarkMailAsReadResponse instance) {
      var data = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }
}

#endregion
