/*
 * Converts a daily quest record to and from the protocol buffer wire format. The record holds an
 * integer id, two doubles and a finished flag. The doubles use the 64-bit fixed wire type and go
 * through a BinaryReader or BinaryWriter on the same stream. The integer and flag are varints
 * handled by ProtocolParser. The three readers share one tag dispatch and differ only in how they
 * find the end: at the end of the stream, from a varint length prefix, or from a length the caller
 * gives. Serialize writes all four fields every time.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;
namespace Com.Elroria.Millennium.Protobuf.Quests
{
  [Serializable]
  public class DailyQuest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Field 1, tag byte 8, varint. Read back through a narrowing cast from the 64-bit varint
    /// value.
    /// </summary>
    public int WodId;

    /// <summary>
    /// Field 2 under tag byte 17, which is wire type 1, so it is followed by eight raw bytes.
    /// </summary>
    public double Progress;

    /// <summary>
    /// Field 3 under tag byte 25, also wire type 1 with eight raw bytes.
    /// </summary>
    public double Amount;

    /// <summary>
    /// Field 4, tag byte 32, varint encoded through WriteBool and ReadBool.
    /// </summary>
    public bool Finished;

    public IProtoBuf ToObject(byte[] buffer)
    {
      return (IProtoBuf) DailyQuest.Deserialize(buffer, this);
    }

    public static DailyQuest Deserialize(Stream stream)
    {
      DailyQuest instance = new DailyQuest();
      DailyQuest.Deserialize(stream, instance);
      return instance;
    }

    public static DailyQuest DeserializeLengthDelimited(Stream stream)
    {
      DailyQuest instance = new DailyQuest();
      DailyQuest.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static DailyQuest DeserializeLength(Stream stream, int length)
    {
      DailyQuest instance = new DailyQuest();
      DailyQuest.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static DailyQuest Deserialize(byte[] buffer)
    {
      DailyQuest instance = new DailyQuest();
      using (MemoryStream memoryStream = new MemoryStream(buffer))
        DailyQuest.Deserialize((Stream) memoryStream, instance);
      return instance;
    }

    public static DailyQuest Deserialize(byte[] buffer, DailyQuest instance)
    {
      using (MemoryStream memoryStream = new MemoryStream(buffer))
        DailyQuest.Deserialize((Stream) memoryStream, instance);
      return instance;
    }

    public static DailyQuest Deserialize(Stream stream, DailyQuest instance)
    {
      // BinaryReader reads doubles in little-endian order, which matches the byte order the wire
      // format uses for fixed 64-bit values.
      BinaryReader binaryReader = new BinaryReader(stream);
      while (true)
      {
        int num1 = stream.ReadByte();
        switch (num1)
        {
          case -1:
            return instance;
          case 8:
            // The varint is cut to 32 bits. A WodId of -1, written as ten bytes of sign-extended
            // ulong, comes back as -1.
            instance.WodId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 17:
            instance.Progress = binaryReader.ReadDouble();
            continue;
          case 25:
            instance.Amount = binaryReader.ReadDouble();
            continue;
          case 32:
            instance.Finished = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num1, stream);
            uint num2 = key.Field;
            if (num2 == 0U)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            // Unknown tags are skipped by wire type after ReadKey decodes them. Field 0 is
            // rejected because it only appears when the reader has lost its place.
            continue;
        }
      }
    }

    public static DailyQuest DeserializeLengthDelimited(Stream stream, DailyQuest instance)
    {
      BinaryReader binaryReader = new BinaryReader(stream);
      // The prefix gives the body length, and the loop stops at prefix plus the Position after it.
      // The stream must report Position.
      long num1 = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      long num2 = num1 + stream.Position;
      while (stream.Position < num2)
      {
        int num3 = stream.ReadByte();
        switch (num3)
        {
          case -1:
            // End of stream inside the declared length means the record is cut short.
            throw new EndOfStreamException();
          case 8:
            instance.WodId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 17:
            instance.Progress = binaryReader.ReadDouble();
            continue;
          case 25:
            instance.Amount = binaryReader.ReadDouble();
            continue;
          case 32:
            instance.Finished = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num3, stream);
            uint num4 = key.Field;
            if (num4 == 0U)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      // If the last field runs past the declared end, Position overshoots and the read is
      // rejected.
      if (stream.Position == num2)
        return instance;
      throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
    }

    public static DailyQuest DeserializeLength(Stream stream, int length, DailyQuest instance)
    {
      BinaryReader binaryReader = new BinaryReader(stream);
      // The caller gives the body length, so no prefix is read. The rest matches the
      // length-delimited reader.
      long num = stream.Position + (long) length;
      while (stream.Position < num)
      {
        int num1 = stream.ReadByte();
        switch (num1)
        {
          case -1:
            throw new EndOfStreamException();
          case 8:
            instance.WodId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 17:
            instance.Progress = binaryReader.ReadDouble();
            continue;
          case 25:
            instance.Amount = binaryReader.ReadDouble();
            continue;
          case 32:
            instance.Finished = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num1, stream);
            uint num2 = key.Field;
            if (num2 == 0U)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      if (stream.Position == num)
        return instance;
      throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
    }

    public byte[] ToBytes()
    {
      return DailyQuest.SerializeToBytes(this);
    }

    /// <summary>
    /// Every field is written, zeros and false included. For example, WodId 5 takes 2 bytes, each
    /// double takes 9 bytes including its tag, and Finished takes 2 bytes, for 22 bytes in all.
    /// </summary>
    public static void Serialize(Stream stream, DailyQuest instance)
    {
      BinaryWriter binaryWriter = new BinaryWriter(stream);
      MemoryStream memoryStream = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      stream.WriteByte((byte) 8);
      // A negative WodId is sign-extended by the cast to ulong, so it is written as a ten-byte
      // varint.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.WodId);
      stream.WriteByte((byte) 17);
      binaryWriter.Write(instance.Progress);
      stream.WriteByte((byte) 25);
      binaryWriter.Write(instance.Amount);
      stream.WriteByte((byte) 32);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Finished);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(memoryStream);
    }

    public static byte[] SerializeToBytes(DailyQuest instance)
    {
      using (MemoryStream memoryStream = new MemoryStream())
      {
        DailyQuest.Serialize((Stream) memoryStream, instance);
        return memoryStream.ToArray();
      }
    }

    /// <summary>
    /// Serializes to an array first so the length is known, then writes that length as a varint
    /// prefix ahead of the body.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, DailyQuest instance)
    {
      byte[] buffer = DailyQuest.SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
}
