/*
 * Carries one 64-bit BaseId as a protobuf message, with field 1 encoded as a varint, and converts
 * it to and from bytes using the SilentOrbit ProtocolBuffers parser. Every Deserialize overload
 * funnels into one of three read loops, which differ only in where they stop: at the end of the
 * stream, at a varint length prefix, or at a length the caller gives. Serialize writes the tag and
 * value. SerializeToBytes and SerializeLengthDelimited build on Serialize, so the prefix they
 * write matches what DeserializeLengthDelimited reads.
 */
using System;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Base
{
  [global::System.Serializable]
  public class RestorePlayerBaseCheatRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Travels as an unsigned varint. A negative value becomes a ten-byte varint and, in an
    /// unchecked context, reads back unchanged through the (long) cast.
    /// </summary>
    public long BaseId;

    public RestorePlayerBaseCheatRequest()
    {
    }

    /// <summary>
    /// Reads into this same object rather than a new one, so fields absent from the buffer keep
    /// their current values, and it returns this.
    /// </summary>
    public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return RestorePlayerBaseCheatRequest.Deserialize(buffer, this);
    }

    public static RestorePlayerBaseCheatRequest Deserialize(Stream stream)
    {
      RestorePlayerBaseCheatRequest cheatRequest = new RestorePlayerBaseCheatRequest();
      RestorePlayerBaseCheatRequest.Deserialize(stream, cheatRequest);
      return cheatRequest;
    }

    public static RestorePlayerBaseCheatRequest DeserializeLengthDelimited(Stream stream)
    {
      RestorePlayerBaseCheatRequest cheatRequest = new RestorePlayerBaseCheatRequest();
      RestorePlayerBaseCheatRequest.DeserializeLengthDelimited(stream, cheatRequest);
      return cheatRequest;
    }

    public static RestorePlayerBaseCheatRequest DeserializeLength(Stream stream, int length)
    {
      RestorePlayerBaseCheatRequest cheatRequest = new RestorePlayerBaseCheatRequest();
      RestorePlayerBaseCheatRequest.DeserializeLength(stream, length, cheatRequest);
      return cheatRequest;
    }

    /// <summary>
    /// The whole array must be one message with no length prefix, because reading stops only at the
    /// end of the buffer.
    /// </summary>
    public static RestorePlayerBaseCheatRequest Deserialize(byte[] buffer)
    {
      RestorePlayerBaseCheatRequest cheatRequest = new RestorePlayerBaseCheatRequest();
      using (MemoryStream memoryStream = new MemoryStream(buffer))
        RestorePlayerBaseCheatRequest.Deserialize(memoryStream, cheatRequest);
      return cheatRequest;
    }

    public static RestorePlayerBaseCheatRequest Deserialize(byte[] buffer, RestorePlayerBaseCheatRequest instance)
    {
      using (MemoryStream memoryStream = new MemoryStream(buffer))
        RestorePlayerBaseCheatRequest.Deserialize(memoryStream, instance);
      return instance;
    }

    /// <summary>
    /// Stops only when ReadByte returns -1, so any bytes after the message would be read as more
    /// fields. If BaseId appears more than once, the last value wins.
    /// </summary>
    public static RestorePlayerBaseCheatRequest Deserialize(Stream stream, RestorePlayerBaseCheatRequest instance)
    {
      while (true)
      {
        int num = stream.ReadByte();
        if (num != -1)
        {
          // Byte 8 is field 1 with wire type 0 (varint), the only field this type knows. Any other
          // byte is decoded as a full key, which may span several bytes.
          if (num != 8)
          {
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num, stream);
            // Unknown fields are skipped so that extra fields from a sender do not stop the read.
            // Field number 0 is invalid in protobuf.
            if (key.Field != 0)
            {
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
            }
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          }
          instance.BaseId = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
        }
        else
          break;
      }
      return instance;
    }

    public static RestorePlayerBaseCheatRequest DeserializeLengthDelimited(Stream stream, RestorePlayerBaseCheatRequest instance)
    {
      // The limit is measured from just after the prefix. For example, a one-byte prefix of 5 read
      // at position 10 leaves Position at 11, so maxPosition is 16.
      long maxPosition = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      maxPosition += stream.Position;
      while (true)
      {
        // Stopping at maxPosition lets several messages share one stream. Ending past it means a
        // field overran the declared length.
        if (stream.Position >= maxPosition)
        {
          if (stream.Position == maxPosition)
            break;
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int num2 = stream.ReadByte();
        // Data that runs out before the declared length is an error here, whereas in the unbounded
        // loop -1 just ends the message.
        if (num2 == -1)
          throw new EndOfStreamException();
        if (num2 != 8)
        {
          global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num2, stream);
          if (key.Field != 0)
          {
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
          }
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
        instance.BaseId = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
      }
      return instance;
    }

    public static RestorePlayerBaseCheatRequest DeserializeLength(Stream stream, int length, RestorePlayerBaseCheatRequest instance)
    {
      // Works like DeserializeLengthDelimited, except that the caller supplies the length instead
      // of reading a prefix.
      long maxPosition = stream.Position + length;
      while (true)
      {
        if (stream.Position >= maxPosition)
        {
          if (stream.Position == maxPosition)
            break;
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int num = stream.ReadByte();
        if (num == -1)
          throw new EndOfStreamException();
        if (num != 8)
        {
          global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num, stream);
          if (key.Field != 0)
          {
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
          }
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
        instance.BaseId = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
      }
      return instance;
    }

    public byte[] ToBytes()
    {
      return RestorePlayerBaseCheatRequest.SerializeToBytes(this);
    }

    public static void Serialize(Stream stream, RestorePlayerBaseCheatRequest instance)
    {
      MemoryStream instance1 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // BaseId is written even when it is zero, so the output is never empty: a zero value encodes
      // as the bytes 8, 0.
      stream.WriteByte((byte) 8);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.BaseId);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(instance1);
    }

    public static byte[] SerializeToBytes(RestorePlayerBaseCheatRequest instance)
    {
      using (MemoryStream memoryStream = new MemoryStream())
      {
        RestorePlayerBaseCheatRequest.Serialize(memoryStream, instance);
        return memoryStream.ToArray();
      }
    }

    /// <summary>
    /// Serializes the body fully first, because the varint length must come before it and counts
    /// only the body bytes.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, RestorePlayerBaseCheatRequest instance)
    {
      byte[] bytes = RestorePlayerBaseCheatRequest.SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) bytes.Length);
      stream.Write(bytes, 0, bytes.Length);
    }
  }
}
