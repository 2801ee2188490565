/*
 * Carries a list of mail id strings and a Category value between a byte stream and an object,
 * using the protobuf wire format through the SilentOrbit ProtocolParser helpers. The static
 * Deserialize overloads differ only in where the message ends: at end of stream, after a varint
 * length prefix is used up, or after a length the caller gives. The other overloads create an
 * instance or wrap a byte array in a MemoryStream, then hand off to one of those readers.
 * Serialize writes each mail id as field 1 and the category as field 2, and the byte-array and
 * length-prefixed writers build on it.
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
  public class MarkMailAsReadRequest : pb::IProtoBuf {
    /// <summary>
    /// Repeated field 1; each entry is read or written as its own length-delimited UTF-8 string, in
    /// list order.
    /// </summary>
    public System.Collections.Generic.List<string> MailId;
    
    /// <summary>
    /// Field 2, sent as a varint; it is always written, so the enum's zero value still appears on
    /// the wire.
    /// </summary>
    public Category Category;

    public MarkMailAsReadRequest() {}

    /// <summary>
    /// Fills this existing object rather than a new one, so MailId entries already present are kept
    /// and the decoded ones are appended after them.
    /// </summary>
    public pb::IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static MarkMailAsReadRequest Deserialize(pbi::Stream stream) {
      var instance = new MarkMailAsReadRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static MarkMailAsReadRequest DeserializeLengthDelimited(pbi::Stream stream) {
      var instance = new MarkMailAsReadRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static MarkMailAsReadRequest DeserializeLength(pbi::Stream stream, int length) {
      var instance = new MarkMailAsReadRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static MarkMailAsReadRequest Deserialize(byte[] buffer) {
      var instance = new MarkMailAsReadRequest();
      using (var ms = new pbi::MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static MarkMailAsReadRequest Deserialize(byte[] buffer, MarkMailAsReadRequest instance) {
      using (var ms = new pbi::MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static MarkMailAsReadRequest Deserialize(pbi::Stream stream, MarkMailAsReadRequest instance) {
      // Creating the list only when it is null means that reading into a reused instance appends
      // to its ids instead of replacing them.
      if (instance.MailId == null)
        instance.MailId = new pbc::List<string>();
      while (true) {
        // The rest of the stream is one message: a clean end of stream between fields ends the
        // read, and an empty stream yields an instance with an empty list.
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Keys are (field << 3) | wire type, so 10 is field 1 length-delimited and 16 is field 2
        // varint; both fit in one byte and are matched before full key parsing.
        switch (keyByte) {
          case 10:
            instance.MailId.Add(pb::ProtocolParser.ReadString(stream));
            continue;
          case 16:
            // The varint passes through int into Category, so a negative value written as ten
            // bytes comes back with its low 32 bits, for example -1. A repeated field 2
            // overwrites, so the last one wins.
            instance.Category = (Category)(int)pb::ProtocolParser.ReadUInt64(stream);
            continue;
        }
        // Any other key, including a multi-byte one, is decoded from the byte already read plus
        // what follows, and its value is skipped, so unknown fields are tolerated.
        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        pb::ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static MarkMailAsReadRequest DeserializeLengthDelimited(pbi::Stream stream, MarkMailAsReadRequest instance) {
      if (instance.MailId == null)
        instance.MailId = new pbc::List<string>();
      // Example: a prefix of 5 read at position 0 leaves Position at 1, so limit is 6. The loop
      // must stop with Position exactly 6; overshooting means a field ran past the message, which
      // throws.
      long limit = pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true) {
        if (stream.Position >= limit) {
          if (stream.Position == limit)
            break;
          throw new pb::ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Inside a bounded message, running out of data before the limit is an error, unlike the
        // unbounded Deserialize.
        if (keyByte == -1)
          throw new pbi::EndOfStreamException();
        switch (keyByte) {
          case 10:
            instance.MailId.Add(pb::ProtocolParser.ReadString(stream));
            continue;
          case 16:
            instance.Category = (Category)(int)pb::ProtocolParser.ReadUInt64(stream);
            continue;
        }
        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        pb::ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static MarkMailAsReadRequest DeserializeLength(pbi::Stream stream, int length, MarkMailAsReadRequest instance) {
      if (instance.MailId == null)
        instance.MailId = new pbc::List<string>();
      // Same bounds check as the length-prefixed reader, but the caller supplies the length and no
      // prefix is read.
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
        switch (keyByte) {
          case 10:
            instance.MailId.Add(pb::ProtocolParser.ReadString(stream));
            continue;
          case 16:
            instance.Category = (Category)(int)pb::ProtocolParser.ReadUInt64(stream);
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

    public static void Serialize(pbi::Stream stream, MarkMailAsReadRequest instance) {
      // A scratch stream is borrowed from the shared ProtocolParser stack and pushed back at the
      // end; this message writes no nested messages, so the stream is not written to here.
      var msField = pb::ProtocolParser.Stack.Pop();
      // A null list writes nothing for field 1, and that reads back as an empty list.
      if (instance.MailId != null) {
        foreach (var mailId in instance.MailId) {
          stream.WriteByte(10);
          // Each string is encoded as UTF-8 and written with a length prefix, which matches
          // ReadString on the reading side.
          pb::ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(mailId));
        }
      }
      stream.WriteByte(16);
      pb::ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.Category);
      pb::ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(MarkMailAsReadRequest instance) {
      using (var ms = new pbi::MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// The body is serialized in full first so that its byte count can be written as the varint
    /// prefix that DeserializeLengthDelimited expects.
    /// </summary>
    public static void SerializeLengthDelimited(pbi::Stream stream, MarkMailAsReadRequest instance) {
      var data = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }
}

#endregion
