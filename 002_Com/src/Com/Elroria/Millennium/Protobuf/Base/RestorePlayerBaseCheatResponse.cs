/*
 * Holds an optional ErrorMessage as field 1 and an optional WorldMapObject as field 2, each a
 * nested length-delimited protobuf message, and reads and writes them with the SilentOrbit
 * ProtocolBuffers parser. The Deserialize overloads feed three read loops that differ only in
 * where they stop: at the end of the stream, at a varint length prefix, or at a length the caller
 * gives. Each nested part goes to its own type's DeserializeLengthDelimited, which consumes that
 * part's length prefix. Serialize builds each nested message in a pooled MemoryStream so that its
 * length is known before the body is written.
 */
using System;
using System.IO;
using Com.Elroria.Millennium.Protobuf.Worldmap;

namespace Com.Elroria.Millennium.Protobuf.Base
{
  [global::System.Serializable]
  public class RestorePlayerBaseCheatResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Stays null when field 1 is absent, and Serialize then omits the field entirely.
    /// </summary>
    public ErrorMessage Error;
    /// <summary>
    /// Stays null when field 2 is absent, and Serialize then omits the field entirely.
    /// </summary>
    public WorldMapObject HiddenBase;

    public RestorePlayerBaseCheatResponse()
    {
    }

    /// <summary>
    /// Merges the buffer into this object: a nested message already present is updated in place
    /// rather than replaced.
    /// </summary>
    public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return RestorePlayerBaseCheatResponse.Deserialize(buffer, this);
    }

    public static RestorePlayerBaseCheatResponse Deserialize(Stream stream)
    {
      RestorePlayerBaseCheatResponse cheatResponse = new RestorePlayerBaseCheatResponse();
      RestorePlayerBaseCheatResponse.Deserialize(stream, cheatResponse);
      return cheatResponse;
    }

    public static RestorePlayerBaseCheatResponse DeserializeLengthDelimited(Stream stream)
    {
      RestorePlayerBaseCheatResponse cheatResponse = new RestorePlayerBaseCheatResponse();
      RestorePlayerBaseCheatResponse.DeserializeLengthDelimited(stream, cheatResponse);
      return cheatResponse;
    }

    public static RestorePlayerBaseCheatResponse DeserializeLength(Stream stream, int length)
    {
      RestorePlayerBaseCheatResponse cheatResponse = new RestorePlayerBaseCheatResponse();
      RestorePlayerBaseCheatResponse.DeserializeLength(stream, length, cheatResponse);
      return cheatResponse;
    }

    public static RestorePlayerBaseCheatResponse Deserialize(byte[] buffer)
    {
      RestorePlayerBaseCheatResponse cheatResponse = new RestorePlayerBaseCheatResponse();
      using (MemoryStream memoryStream = new MemoryStream(buffer))
        RestorePlayerBaseCheatResponse.Deserialize(memoryStream, cheatResponse);
      return cheatResponse;
    }

    public static RestorePlayerBaseCheatResponse Deserialize(byte[] buffer, RestorePlayerBaseCheatResponse instance)
    {
      using (MemoryStream memoryStream = new MemoryStream(buffer))
        RestorePlayerBaseCheatResponse.Deserialize(memoryStream, instance);
      return instance;
    }

    /// <summary>
    /// Reads until ReadByte returns -1, so the stream must end where this message ends.
    /// </summary>
    public static RestorePlayerBaseCheatResponse Deserialize(Stream stream, RestorePlayerBaseCheatResponse instance)
    {
      while (true)
      {
        int num = stream.ReadByte();
        if (num != -1)
        {
          switch (num)
          {
            // Byte 10 is field 1 with wire type 2 (length-delimited). Byte 18 is field 2 with the
            // same wire type.
            case 10:
              // A repeated field 1 merges into the existing ErrorMessage rather than replacing it,
              // following protobuf's rule for repeated embedded messages, so only the first
              // occurrence allocates.
              if (instance.Error == null)
              {
                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                continue;
              }
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
              continue;
            case 18:
              // Same merge rule as Error: a second field 2 updates the HiddenBase already read.
              if (instance.HiddenBase == null)
              {
                instance.HiddenBase = WorldMapObject.DeserializeLengthDelimited(stream);
                continue;
              }
              WorldMapObject.DeserializeLengthDelimited(stream, instance.HiddenBase);
              continue;
            default:
              // Any other byte is decoded as a full key, which may span several bytes. Unknown
              // fields are skipped, and field number 0 raises an error.
              global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num, stream);
              if (key.Field != 0)
              {
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
              }
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          }
        }
        else
          break;
      }
      return instance;
    }

    public static RestorePlayerBaseCheatResponse DeserializeLengthDelimited(Stream stream, RestorePlayerBaseCheatResponse instance)
    {
      // The end is measured from just after the prefix. For example, a prefix of 20 read from
      // position 0 as one byte gives maxPosition 21.
      long maxPosition = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      maxPosition += stream.Position;
      while (true)
      {
        // Ending past maxPosition means a nested message overran the declared length, and this is
        // reported rather than read into the next data.
        if (stream.Position >= maxPosition)
        {
          if (stream.Position == maxPosition)
            break;
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int num2 = stream.ReadByte();
        // A stream that ends before maxPosition is an error in this bounded loop.
        if (num2 == -1)
          throw new EndOfStreamException();
        switch (num2)
        {
          case 10:
            if (instance.Error == null)
            {
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              continue;
            }
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if (instance.HiddenBase == null)
            {
              instance.HiddenBase = WorldMapObject.DeserializeLengthDelimited(stream);
              continue;
            }
            WorldMapObject.DeserializeLengthDelimited(stream, instance.HiddenBase);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num2, stream);
            if (key.Field != 0)
            {
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
            }
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
      }
      return instance;
    }

    public static RestorePlayerBaseCheatResponse DeserializeLength(Stream stream, int length, RestorePlayerBaseCheatResponse instance)
    {
      // Same as the length-prefixed loop, except that the caller supplies the length so no prefix
      // is read.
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
        switch (num)
        {
          case 10:
            if (instance.Error == null)
            {
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              continue;
            }
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if (instance.HiddenBase == null)
            {
              instance.HiddenBase = WorldMapObject.DeserializeLengthDelimited(stream);
              continue;
            }
            WorldMapObject.DeserializeLengthDelimited(stream, instance.HiddenBase);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num, stream);
            if (key.Field != 0)
            {
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
            }
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
      }
      return instance;
    }

    public byte[] ToBytes()
    {
      return RestorePlayerBaseCheatResponse.SerializeToBytes(this);
    }

    /// <summary>
    /// Both fields are optional, so a response with neither set serializes to zero bytes, and
    /// reading that back leaves both null.
    /// </summary>
    public static void Serialize(Stream stream, RestorePlayerBaseCheatResponse instance)
    {
      MemoryStream instance1 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      if (instance.Error != null)
      {
        stream.WriteByte((byte) 10);
        // The scratch stream is shared by both fields. Clearing it stops Error's bytes from being
        // counted into HiddenBase's length prefix.
        instance1.SetLength(0L);
        ErrorMessage.Serialize(instance1, instance.Error);
        // The length is taken only after the nested message is fully written, so the prefix equals
        // the body exactly.
        uint num = (uint) instance1.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, num);
        instance1.WriteTo(stream);
      }
      if (instance.HiddenBase != null)
      {
        stream.WriteByte((byte) 18);
        instance1.SetLength(0L);
        WorldMapObject.Serialize(instance1, instance.HiddenBase);
        uint num = (uint) instance1.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, num);
        instance1.WriteTo(stream);
      }
      // Returns the scratch stream to the parser's pool for later Serialize calls.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(instance1);
    }

    public static byte[] SerializeToBytes(RestorePlayerBaseCheatResponse instance)
    {
      using (MemoryStream memoryStream = new MemoryStream())
      {
        RestorePlayerBaseCheatResponse.Serialize(memoryStream, instance);
        return memoryStream.ToArray();
      }
    }

    /// <summary>
    /// Serializes the body fully first, because the varint length must come before it.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, RestorePlayerBaseCheatResponse instance)
    {
      byte[] bytes = RestorePlayerBaseCheatResponse.SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) bytes.Length);
      stream.Write(bytes, 0, bytes.Length);
    }
  }
}
