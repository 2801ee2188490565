/*
 * Encodes and decodes a message with one optional nested error, two 64-bit varint counts and two
 * repeated nested messages, using the protobuf wire format through SilentOrbit.ProtocolBuffers.
 * The three stream decoders share one key-byte switch and differ only in where they stop.
 * Deserialize(Stream) reads to end of stream, DeserializeLengthDelimited first reads a varint
 * length prefix, and DeserializeLength takes the length from the caller. The byte-array and
 * factory overloads all lead into these. Decoding into an existing instance merges: scalars are
 * overwritten, list items are appended and an existing Error is decoded into in place.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Base {
  [global::System.Serializable]
  public class ActivatePeaceShieldResponse : pb::IProtoBuf {
    /// <summary>
    /// Field 1. It is left out of the output when null, and it is decoded into in place rather than
    /// replaced when already set.
    /// </summary>
    public ErrorMessage Error;
    /// <summary>
    /// Field 2, carried as a varint. It is always written, even when zero, so a decoder cannot tell
    /// zero from absent.
    /// </summary>
    public long ShieldSecondsRemaining;
    /// <summary>
    /// Field 3, repeated. Each item goes on the wire as its own length-delimited entry under key
    /// byte 26.
    /// </summary>
    public List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity> CurrentInventory;
    public long ShieldDurationSeconds;
    /// <summary>
    /// Field 5, repeated in the same way as CurrentInventory, under key byte 42.
    /// </summary>
    public List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;

    /// <summary>
    /// Decodes the buffer into this same object, so list items already present stay and new ones
    /// are appended after them.
    /// </summary>
    public pb::IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static ActivatePeaceShieldResponse Deserialize(Stream stream) {
      ActivatePeaceShieldResponse instance = new ActivatePeaceShieldResponse();
      Deserialize(stream, instance);
      return instance;
    }

    public static ActivatePeaceShieldResponse DeserializeLengthDelimited(Stream stream) {
      ActivatePeaceShieldResponse instance = new ActivatePeaceShieldResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static ActivatePeaceShieldResponse DeserializeLength(Stream stream, int length) {
      ActivatePeaceShieldResponse instance = new ActivatePeaceShieldResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ActivatePeaceShieldResponse Deserialize(byte[] buffer) {
      ActivatePeaceShieldResponse instance = new ActivatePeaceShieldResponse();
      // The whole array is treated as one message with no length prefix, read until the
      // MemoryStream runs out.
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static ActivatePeaceShieldResponse Deserialize(byte[] buffer, ActivatePeaceShieldResponse instance)
    {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static ActivatePeaceShieldResponse Deserialize(Stream stream, ActivatePeaceShieldResponse instance) {
      // Null lists are created up front so the Add calls below never hit null. After any decode
      // both lists are non-null, even when the input had no items.
      if((object)instance.CurrentInventory == null)
        instance.CurrentInventory = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if((object)instance.StatList == null)
        instance.StatList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      while (true)
      {
        // A key byte is (field number << 3) | wire type. Keys for fields 1 to 15 fit in one byte,
        // so the cases below match whole keys; for example 26 is field 3 with wire type 2
        // (length-delimited).
        int keyByte = stream.ReadByte();
        // End of stream is the normal finish for an unbounded message, so it ends the loop instead
        // of throwing.
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          case 10:
            if (instance.Error == null)
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            // The varint is read as unsigned and cast back. For example, 300 arrives as bytes AC
            // 02 after key 16, and a negative value written as a ten-byte varint comes back with
            // its sign intact.
            instance.ShieldSecondsRemaining = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            // Each occurrence of field 3 adds one new item, so items are never merged into one
            // another.
            instance.CurrentInventory.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 32:
            instance.ShieldDurationSeconds = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 42:
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          default:
          {
            // Any other key, including the multi-byte keys of fields above 15, is read in full
            // here and its value is skipped by wire type, so unknown fields do not stop the read.
            pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            // Protobuf field numbers start at 1, so 0 signals a corrupt or misaligned stream.
            if (field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      return instance;
    }

    public static ActivatePeaceShieldResponse DeserializeLengthDelimited(Stream stream, ActivatePeaceShieldResponse instance) {
      if((object)instance.CurrentInventory == null)
        instance.CurrentInventory = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if((object)instance.StatList == null)
        instance.StatList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // The prefix gives the body length in bytes, and adding the position just after the prefix
      // gives the absolute end. For example, a prefix of 5 that ends at position 1 gives a limit
      // of 6. The stream must support Position.
      long limit = pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Landing exactly on the limit ends the message. Overshooting means a field ran past the
        // declared body, and it is reported as an error.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new pb::ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Here, running out of bytes before the limit means a truncated message, so it throws.
        if (keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte) {
          case 10:
            if (instance.Error == null)
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            instance.ShieldSecondsRemaining = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            instance.CurrentInventory.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 32:
            instance.ShieldDurationSeconds = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 42:
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          default:
          {
            pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      return instance;
    }

    public static ActivatePeaceShieldResponse DeserializeLength(Stream stream, int length, ActivatePeaceShieldResponse instance) {
      if((object)instance.CurrentInventory == null)
        instance.CurrentInventory = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if((object)instance.StatList == null)
        instance.StatList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // Same bounded loop as DeserializeLengthDelimited, but the caller has already consumed any
      // prefix and passes the length.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new pb::ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte) {
          case 10:
            if (instance.Error == null)
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            instance.ShieldSecondsRemaining = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            instance.CurrentInventory.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 32:
            instance.ShieldDurationSeconds = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 42:
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          default:
          {
            pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      return instance;
    }
    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }

    public static void Serialize(Stream stream, ActivatePeaceShieldResponse instance)
    {
      // Scratch stream taken from the shared pool. It is pushed back at the end of this method for
      // later Serialize calls.
      MemoryStream memStream = pb::ProtocolParser.Stack.Pop();
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // Clearing the scratch stream before each nested message keeps the previous message's
        // bytes out of this one's length and body.
        memStream.SetLength(0L);
        global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(memStream, instance.Error);
        // The nested body is built first so its byte length can be written as the varint prefix
        // ahead of the body itself.
        uint num = (uint) memStream.Length;
        pb::ProtocolParser.WriteUInt32(stream, num);
        memStream.WriteTo(stream);
      }
      // Scalar fields are written unconditionally; a value of 300 becomes 10 AC 02.
      stream.WriteByte(16);
      // A negative long becomes a large unsigned value, which takes ten varint bytes.
      pb::ProtocolParser.WriteUInt64(stream, (ulong) instance.ShieldSecondsRemaining);
      if (instance.CurrentInventory != null)
      {
        // An empty list writes nothing, the same as a null one.
        foreach (global::Com.Elroria.Millennium.Protobuf.Commons.Quantity currentInventory in instance.CurrentInventory)
        {
          stream.WriteByte(26);
          memStream.SetLength(0L);
          global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(memStream, currentInventory);
          uint num = (uint) memStream.Length;
          pb::ProtocolParser.WriteUInt32(stream, num);
          memStream.WriteTo(stream);
        }
      }
      stream.WriteByte(32);
      pb::ProtocolParser.WriteUInt64(stream, (ulong) instance.ShieldDurationSeconds);
      if (instance.StatList != null)
      {
        foreach (global::Com.Elroria.Millennium.Protobuf.Commons.Stat stat in instance.StatList)
        {
          stream.WriteByte(42);
          memStream.SetLength(0L);
          global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(memStream, stat);
          uint num = (uint) memStream.Length;
          pb::ProtocolParser.WriteUInt32(stream, num);
          memStream.WriteTo(stream);
        }
      }
      pb::ProtocolParser.Stack.Push(memStream);
    }

    public static byte[] SerializeToBytes(ActivatePeaceShieldResponse instance)
    {
      using (var memoryStream = new MemoryStream())
      {
        Serialize(memoryStream, instance);
        // ToArray copies only the bytes written, not the stream's unused capacity.
        return memoryStream.ToArray();
      }
    }

    public static void SerializeLengthDelimited(Stream stream, ActivatePeaceShieldResponse instance)
    {
      // The message is fully encoded first so its length is known for the prefix that
      // DeserializeLengthDelimited reads back.
      byte[] bytes = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
      stream.Write(bytes, 0, bytes.Length);
    }
  }
}

#endregion

#pragma warning restore 1591, 0612, 3021
