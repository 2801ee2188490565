/*
 * Encodes and decodes a two-field message, an int under field 1 and a long under field 2, both as
 * protobuf varints through SilentOrbit.ProtocolBuffers. Decoding goes through one of three stream
 * loops that share the same key switch. They differ only in how the end is found: end of stream, a
 * varint length prefix, or a length the caller gives. The byte-array, ToObject and factory
 * overloads all end in these loops, and ToBytes and SerializeLengthDelimited both build on
 * Serialize.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Commons {
  [global::System.Serializable]
  public class ActiveBuff : pb::IProtoBuf {
    /// <summary>
    /// Field 1. It is written as a varint even when zero.
    /// </summary>
    public int WodId;
    public long SecondsRemaining;

    /// <summary>
    /// Decodes into this object, overwriting any field present in the buffer and keeping the rest.
    /// </summary>
    public pb::IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static ActiveBuff Deserialize(Stream stream) {
      ActiveBuff instance = new ActiveBuff();
      Deserialize(stream, instance);
      return instance;
    }

    public static ActiveBuff DeserializeLengthDelimited(Stream stream) {
      ActiveBuff instance = new ActiveBuff();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static ActiveBuff DeserializeLength(Stream stream, int length) {
      ActiveBuff instance = new ActiveBuff();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ActiveBuff Deserialize(byte[] buffer) {
      ActiveBuff instance = new ActiveBuff();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static ActiveBuff Deserialize(byte[] buffer, ActiveBuff instance)
    {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static ActiveBuff Deserialize(Stream stream, ActiveBuff instance) {
      while (true)
      {
        // Key bytes 8 and 16 are field 1 and field 2 with wire type 0 (varint); any other key goes
        // to the default case.
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          case 8:
            // The 64-bit varint is cut to its low 32 bits, which restores a negative int written
            // as a sign-extended 64-bit value.
            instance.WodId = (int)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SecondsRemaining = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Unknown keys, including multi-byte ones, are read in full and their values skipped
            // by wire type.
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

    public static ActiveBuff DeserializeLengthDelimited(Stream stream, ActiveBuff instance) {
      // Absolute end of the body: the prefix value plus the position right after the prefix. This
      // needs a stream that reports Position.
      long limit = pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Stopping exactly at the limit is the normal end. Any overshoot means a value crossed the
        // body boundary.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new pb::ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Running out of bytes before the limit means the message was cut short.
        if (keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte) {
          case 8:
            instance.WodId = (int)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SecondsRemaining = (long)pb::ProtocolParser.ReadUInt64(stream);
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

    public static ActiveBuff DeserializeLength(Stream stream, int length, ActiveBuff instance) {
      // The caller supplies the body length, so no prefix is read here.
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
          case 8:
            instance.WodId = (int)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SecondsRemaining = (long)pb::ProtocolParser.ReadUInt64(stream);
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

    public static void Serialize(Stream stream, ActiveBuff instance)
    {
      MemoryStream memStream = pb::ProtocolParser.Stack.Pop();
      // Both fields are always written; WodId 5 and SecondsRemaining 60 encode as 08 05 10 3C.
      stream.WriteByte(8);
      // Casting an int to ulong sign-extends it, so a negative WodId takes ten varint bytes.
      pb::ProtocolParser.WriteUInt64(stream, (ulong) instance.WodId);
      stream.WriteByte(16);
      pb::ProtocolParser.WriteUInt64(stream, (ulong) instance.SecondsRemaining);
      pb::ProtocolParser.Stack.Push(memStream);
    }

    public static byte[] SerializeToBytes(ActiveBuff instance)
    {
      using (var memoryStream = new MemoryStream())
      {
        Serialize(memoryStream, instance);
        return memoryStream.ToArray();
      }
    }

    public static void SerializeLengthDelimited(Stream stream, ActiveBuff instance)
    {
      // With the 4-byte body above, the output is 04 08 05 10 3C.
      byte[] bytes = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
      stream.Write(bytes, 0, bytes.Length);
    }
  }
}

#endregion

#pragma warning restore 1591, 0612, 3021
