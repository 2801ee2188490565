/*
 * Converts an alliance help request holding two 64-bit identifiers to and from the protobuf wire
 * format, as varint fields 1 and 2. The static Deserialize overloads differ only in where decoding
 * stops: at end of stream, at a varint length prefix, or at a byte count the caller gives.
 * Overloads that take an instance fill it in place, and the rest create a fresh one and pass it
 * along. ToBytes and ToObject let callers go through the IProtoBuf interface.
 * SerializeLengthDelimited buffers the whole message first so its length can be written ahead of
 * it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Alliance.Help {
  [global::System.Serializable]
  public class SeekForAllianceHelpRequest : IProtoBuf {
    public long AllianceId;
    public long TaskId;

    /// <summary>
    /// Decodes the buffer into this object rather than a new one, so fields absent from the buffer
    /// keep their current values, and returns this.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return SeekForAllianceHelpRequest.Deserialize(buffer, this);
    }

    public static SeekForAllianceHelpRequest Deserialize(Stream stream)  {
      SeekForAllianceHelpRequest instance = new SeekForAllianceHelpRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static SeekForAllianceHelpRequest DeserializeLengthDelimited(Stream stream)  {
      SeekForAllianceHelpRequest instance = new SeekForAllianceHelpRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static SeekForAllianceHelpRequest DeserializeLength(Stream stream, int length)  {
      SeekForAllianceHelpRequest instance = new SeekForAllianceHelpRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static SeekForAllianceHelpRequest Deserialize(byte[] buffer)  {
      SeekForAllianceHelpRequest instance = new SeekForAllianceHelpRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static SeekForAllianceHelpRequest Deserialize(byte[] buffer, SeekForAllianceHelpRequest instance)  {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Reads keys until ReadByte reports end of stream, so the stream must hold only this message;
    /// a repeated key overwrites the earlier value.
    /// </summary>
    public static SeekForAllianceHelpRequest Deserialize(Stream stream, SeekForAllianceHelpRequest instance)  {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // Key byte 8 is (1 << 3) | 0, field 1 as a varint, and 16 below is (2 << 3) | 0. The
          // varint is read as unsigned and cast back, so a negative id written as ten bytes
          // returns as the same long.
          case 8:
            instance.AllianceId = (long) ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.TaskId = (long) ProtocolParser.ReadUInt64(stream);
            continue;
          // Any other byte is decoded as a full key and its value skipped by wire type, including
          // a known field sent with another wire type, such as key 10; a field number of 0 cannot
          // occur in valid data.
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

    public static SeekForAllianceHelpRequest DeserializeLengthDelimited(Stream stream, SeekForAllianceHelpRequest instance)  {
      // The varint length prefix is turned into an absolute end position, so the stream must
      // support Position; a prefix of 4 that leaves the stream at offset 1 gives an end of 5.
      long num = (long) ProtocolParser.ReadUInt32(stream);
      num += stream.Position;
      while (true)
      {
        // Reaching the end exactly is the normal exit; a field whose value runs past it throws
        // instead of being accepted.
        if (stream.Position >= num)
        {
          if (stream.Position == num)
            break;
          throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Running out of data before the end position is an error here, unlike the unbounded
        // Deserialize, which treats end of stream as completion.
        if (keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.AllianceId = (long) ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.TaskId = (long) ProtocolParser.ReadUInt64(stream);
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

    public static SeekForAllianceHelpRequest DeserializeLength(Stream stream, int length, SeekForAllianceHelpRequest instance)  {
      // Same bounded loop as the length-delimited form, but the byte count comes from the caller
      // instead of the stream.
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
            instance.AllianceId = (long) ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.TaskId = (long) ProtocolParser.ReadUInt64(stream);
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
      return SeekForAllianceHelpRequest.SerializeToBytes(this);
    }

    /// <summary>
    /// Writes both fields on every call, zeros included, in field-number order.
    /// </summary>
    public static void Serialize(Stream stream, SeekForAllianceHelpRequest instance)  {
      MemoryStream memoryStream = ProtocolParser.Stack.Pop();
      stream.WriteByte((byte) 8);
      ProtocolParser.WriteUInt64(stream, (ulong) instance.AllianceId);
      stream.WriteByte((byte) 16);
      ProtocolParser.WriteUInt64(stream, (ulong) instance.TaskId);
      ProtocolParser.Stack.Push(memoryStream);
    }

    public static byte[] SerializeToBytes(SeekForAllianceHelpRequest instance)  {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Example: AllianceId 5 and TaskId 7 serialize to 08 05 10 07, four bytes, so this writes 04
    /// 08 05 10 07.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, SeekForAllianceHelpRequest instance)  {
      byte[] buffer = SeekForAllianceHelpRequest.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
}
