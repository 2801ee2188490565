/*
 * Converts a pair of 32-bit second counts, a duration and an offset from a start, to and from
 * protobuf bytes as varint fields 1 and 2. Decoding runs through one loop per stopping rule: end
 * of stream, a leading varint length, or an explicit byte count. The byte-array and instance-less
 * overloads wrap those loops. Encoding always emits both fields, and the length-delimited writer
 * serializes to a byte array first so the prefix is known before the body.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Events {
  [global::System.Serializable]
  public class ScheduledEventTiming : IProtoBuf {
    /// <summary>
    /// Field 1 on the wire, key byte 8.
    /// </summary>
    public int SecondsDuration;
    /// <summary>
    /// Field 2 on the wire, key byte 16; a negative value is encoded as a ten-byte varint.
    /// </summary>
    public int SecondsRelativeToStart;

    /// <summary>
    /// Merges the buffer into this instance and returns it, so values not present in the buffer are
    /// left as they were.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return ScheduledEventTiming.Deserialize(buffer, this);
    }

    public static ScheduledEventTiming Deserialize(Stream stream)  {
      ScheduledEventTiming instance = new ScheduledEventTiming();
      Deserialize(stream, instance);
      return instance;
    }

    public static ScheduledEventTiming DeserializeLengthDelimited(Stream stream)  {
      ScheduledEventTiming instance = new ScheduledEventTiming();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static ScheduledEventTiming DeserializeLength(Stream stream, int length)  {
      ScheduledEventTiming instance = new ScheduledEventTiming();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ScheduledEventTiming Deserialize(byte[] buffer)  {
      ScheduledEventTiming instance = new ScheduledEventTiming();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static ScheduledEventTiming Deserialize(byte[] buffer, ScheduledEventTiming instance)  {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Loops until the stream is exhausted; an empty stream leaves the instance untouched.
    /// </summary>
    public static ScheduledEventTiming Deserialize(Stream stream, ScheduledEventTiming instance)  {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          case 8:
            // The 64-bit varint is truncated to its low 32 bits: -5, written as
            // 18446744073709551611, reads back as -5, while a value above the int range wraps.
            instance.SecondsDuration = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SecondsRelativeToStart = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          // Unrecognised keys are read as possibly multi-byte varints and skipped by wire type, so
          // fields this type does not list do not stop decoding; a zero field number means the
          // bytes are out of step.
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0U)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    public static ScheduledEventTiming DeserializeLengthDelimited(Stream stream, ScheduledEventTiming instance)  {
      // The prefix counts bytes after itself, so adding Position gives the absolute offset where
      // this message must end.
      long num = (long) ProtocolParser.ReadUInt32(stream);
      num += stream.Position;
      while (true)
      {
        if (stream.Position >= num)
        {
          // Position exactly at the limit ends the message; beyond it, a field overran the
          // declared size and the loop throws.
          if (stream.Position == num)
            break;
          throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.SecondsDuration = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SecondsRelativeToStart = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0U)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    public static ScheduledEventTiming DeserializeLength(Stream stream, int length, ScheduledEventTiming instance)  {
      // With length 0 the loop exits at once and nothing is read.
      long num = stream.Position + (long) length;
      while (true)
      {
        if (stream.Position >= num)
        {
          if (stream.Position == num)
            break;
          throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.SecondsDuration = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SecondsRelativeToStart = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0U)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    public byte[] ToBytes() {
      return ScheduledEventTiming.SerializeToBytes(this);
    }

    /// <summary>
    /// Each value is cast to ulong before writing; for a negative int the sign extension gives the
    /// ten-byte varint that the reader's int cast undoes.
    /// </summary>
    public static void Serialize(Stream stream, ScheduledEventTiming instance)  {
      MemoryStream memoryStream = ProtocolParser.Stack.Pop();
      stream.WriteByte((byte) 8);
      ProtocolParser.WriteUInt64(stream, (ulong) instance.SecondsDuration);
      stream.WriteByte((byte) 16);
      ProtocolParser.WriteUInt64(stream, (ulong) instance.SecondsRelativeToStart);
      ProtocolParser.Stack.Push(memoryStream);
    }

    public static byte[] SerializeToBytes(ScheduledEventTiming instance)  {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Example: SecondsDuration 60 and SecondsRelativeToStart 0 become 08 3C 10 00, four bytes, so
    /// the output is 04 08 3C 10 00.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, ScheduledEventTiming instance)  {
      byte[] buffer = ScheduledEventTiming.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
}
