/*
 * Encodes and decodes a two-field request, an int under field 1 and a long score under field 2, as
 * protobuf varints through SilentOrbit.ProtocolBuffers. Every decode path ends in one of three
 * loops with the same key switch. One reads to end of stream, one reads a varint length prefix and
 * stops after that many bytes, and one stops at a length the caller gives. Serialize writes both
 * fields every time, so the encoded form never leaves out a zero value. ToBytes and
 * SerializeLengthDelimited wrap Serialize.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Events {
  [global::System.Serializable]
  public class AddEventScoreCheatRequest : pb::IProtoBuf {
    public int EventCharacteristicWodId;
    /// <summary>
    /// Field 2. A negative score is carried as a ten-byte varint and restored by the long cast when
    /// decoded.
    /// </summary>
    public long ScoreToAdd;

    /// <summary>
    /// Decodes into this same object, so fields missing from the buffer keep their current values.
    /// </summary>
    public pb::IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static AddEventScoreCheatRequest Deserialize(Stream stream) {
      AddEventScoreCheatRequest instance = new AddEventScoreCheatRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static AddEventScoreCheatRequest DeserializeLengthDelimited(Stream stream) {
      AddEventScoreCheatRequest instance = new AddEventScoreCheatRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static AddEventScoreCheatRequest DeserializeLength(Stream stream, int length) {
      AddEventScoreCheatRequest instance = new AddEventScoreCheatRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// The whole array is one message with no length prefix.
    /// </summary>
    public static AddEventScoreCheatRequest Deserialize(byte[] buffer) {
      AddEventScoreCheatRequest instance = new AddEventScoreCheatRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static AddEventScoreCheatRequest Deserialize(byte[] buffer, AddEventScoreCheatRequest instance)
    {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static AddEventScoreCheatRequest Deserialize(Stream stream, AddEventScoreCheatRequest instance) {
      while (true)
      {
        // Key 8 is field 1 and key 16 is field 2, both wire type 0 (varint).
        int keyByte = stream.ReadByte();
        // End of stream is how an unbounded message ends, so it breaks rather than throws.
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          case 8:
            // The cast keeps the low 32 bits of the varint, undoing the sign extension used when a
            // negative int was written.
            instance.EventCharacteristicWodId = (int)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ScoreToAdd = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            // Protobuf field numbers start at 1, so 0 means the stream is misaligned or corrupt.
            if (field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      return instance;
    }

    public static AddEventScoreCheatRequest DeserializeLengthDelimited(Stream stream, AddEventScoreCheatRequest instance) {
      // For example, a prefix of 4 that leaves the stream at position 10 gives a limit of 14.
      long limit = pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        if (stream.Position >= limit)
        {
          // Stopping exactly at the limit is a clean end. Going past it means the last value
          // crossed the declared length.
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
            instance.EventCharacteristicWodId = (int)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ScoreToAdd = (long)pb::ProtocolParser.ReadUInt64(stream);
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

    public static AddEventScoreCheatRequest DeserializeLength(Stream stream, int length, AddEventScoreCheatRequest instance) {
      // Same bounded loop, with the length supplied by the caller instead of read from a prefix.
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
            instance.EventCharacteristicWodId = (int)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ScoreToAdd = (long)pb::ProtocolParser.ReadUInt64(stream);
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

    public static void Serialize(Stream stream, AddEventScoreCheatRequest instance)
    {
      MemoryStream memStream = pb::ProtocolParser.Stack.Pop();
      // EventCharacteristicWodId 7 and ScoreToAdd 100 encode as 08 07 10 64. A ScoreToAdd of -1
      // becomes 10 followed by nine FF bytes and 01.
      stream.WriteByte(8);
      pb::ProtocolParser.WriteUInt64(stream, (ulong) instance.EventCharacteristicWodId);
      stream.WriteByte(16);
      pb::ProtocolParser.WriteUInt64(stream, (ulong) instance.ScoreToAdd);
      pb::ProtocolParser.Stack.Push(memStream);
    }

    public static byte[] SerializeToBytes(AddEventScoreCheatRequest instance)
    {
      using (var memoryStream = new MemoryStream())
      {
        Serialize(memoryStream, instance);
        return memoryStream.ToArray();
      }
    }

    public static void SerializeLengthDelimited(Stream stream, AddEventScoreCheatRequest instance)
    {
      // Writes the body's length as a varint prefix, then the body; the 4-byte example above
      // becomes 04 08 07 10 64.
      byte[] bytes = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
      stream.Write(bytes, 0, bytes.Length);
    }
  }
}

#endregion

#pragma warning restore 1591, 0612, 3021
