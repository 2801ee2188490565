/*
 * Carries an optional ErrorMessage as protobuf field 1 and converts it to and from wire bytes. The
 * three deserializing loops stop at end of stream, after a varint length prefix's worth of bytes,
 * or after a caller-given length; each reads tag 10 into Error and skips any other field.
 * Serialize writes nothing when Error is null, otherwise tag, length and the nested message
 * measured in a scratch MemoryStream from ProtocolParser.Stack.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;

#pragma warning disable 1591, 0612, 3021
namespace Com.Elroria.Millennium.Protobuf.Mail
{
  [global::System.Serializable]
  public class ReplyAllianceMailResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Field 1 (tag 10 = 1 × 8 + wire type 2); null means the field is absent, which Serialize
    /// encodes as zero bytes.
    /// </summary>
    public ErrorMessage Error;
    public ReplyAllianceMailResponse()
    {
    }

    /// <summary>
    /// Fills this instance; an Error already set is merged with the parsed one rather than
    /// replaced.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer)
    {
      return ReplyAllianceMailResponse.Deserialize(buffer, this);
    }

    public static ReplyAllianceMailResponse Deserialize(Stream stream)
    {
      var instance = new ReplyAllianceMailResponse();
      Deserialize(stream, instance);
      return instance;
    }

    public static ReplyAllianceMailResponse DeserializeLengthDelimited(Stream stream)
    {
      var instance = new ReplyAllianceMailResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static ReplyAllianceMailResponse DeserializeLength(Stream stream, int length)
    {
      var instance = new ReplyAllianceMailResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ReplyAllianceMailResponse Deserialize(byte[] buffer)
    {
      var instance = new ReplyAllianceMailResponse();
      using(var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static ReplyAllianceMailResponse Deserialize(byte[] buffer, ReplyAllianceMailResponse instance)
    {
      using(var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Ends only when ReadByte returns -1, so the stream must contain just this message.
    /// </summary>
    public static ReplyAllianceMailResponse Deserialize(Stream stream, ReplyAllianceMailResponse instance)
    {
      while (true)
      {
        int num = stream.ReadByte();
        if (num == -1)
          break;
        // Bytes other than 10 start a key to skip, with field 0 rejected as corrupt; tag 10
        // creates Error on first sight and merges any later occurrence into the same object.
        if (num != 10)
        {
          Key key = ProtocolParser.ReadKey((byte) num, stream);
          uint field = key.Field;
          if (field == 0U)
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          ProtocolParser.SkipKey(stream, key);
        }
        else if (instance.Error == null)
          instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
        else
          ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
      }
      return instance;
    }

    /// <summary>
    /// Reads a varint length and stops at the position after it plus that length, e.g. a prefix
    /// ending at 2 with value 15 stops at 17; overrunning throws, and a stream ending short throws
    /// EndOfStreamException.
    /// </summary>
    public static ReplyAllianceMailResponse DeserializeLengthDelimited(Stream stream, ReplyAllianceMailResponse instance)
    {
      long num1 = (long) ProtocolParser.ReadUInt32(stream);
      long num2 = num1 + stream.Position;
      while (true)
      {
        if (stream.Position >= num2)
        {
          if (stream.Position == num2)
            break;
          throw new ProtocolBufferException("Read past max limit");
        }
        int num3 = stream.ReadByte();
        if (num3 == -1)
          throw new EndOfStreamException();
        switch (num3)
        {
          case 10:
            // Repeated field-1 records merge into one Error via the instance overload instead of
            // the last one replacing it.
            if (instance.Error == null)
            {
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              continue;
            }
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte) num3, stream);
            uint field = key.Field;
            if (field == 0U)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    /// <summary>
    /// Same loop with the limit set to current position plus the caller's length, for when the
    /// prefix was already read elsewhere.
    /// </summary>
    public static ReplyAllianceMailResponse DeserializeLength(Stream stream, int length, ReplyAllianceMailResponse instance)
    {
      long num = stream.Position + (long) length;
      while (true)
      {
        if (stream.Position >= num)
        {
          if (stream.Position == num)
            break;
          throw new ProtocolBufferException("Read past max limit");
        }
        int num1 = stream.ReadByte();
        if (num1 == -1)
          throw new EndOfStreamException();
        switch (num1)
        {
          case 10:
            if (instance.Error == null)
            {
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              continue;
            }
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte) num1, stream);
            uint field = key.Field;
            if (field == 0U)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    
    public byte[] ToBytes()
    {
      return ReplyAllianceMailResponse.SerializeToBytes(this);
    }

    /// <summary>
    /// Writes no outer length, and nothing at all when Error is null.
    /// </summary>
    public static void Serialize(Stream stream, ReplyAllianceMailResponse instance)
    {
      MemoryStream memoryStream = ProtocolParser.Stack.Pop();
      if (instance.Error != null)
      {
        stream.WriteByte((byte) 10);
        // The nested message goes into the cleared scratch buffer first so its byte count can be
        // written before it: an 8-byte ErrorMessage emits 10, 8, then the 8 bytes.
        memoryStream.SetLength(0L);
        ErrorMessage.Serialize(memoryStream, instance.Error);
        uint length = (uint) memoryStream.Length;
        ProtocolParser.WriteUInt32(stream, length);
        memoryStream.WriteTo(stream);
      }
      // Returns the scratch buffer to the stack for the next Serialize call.
      ProtocolParser.Stack.Push(memoryStream);
    }

    public static byte[] SerializeToBytes(ReplyAllianceMailResponse instance)
    {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Prefixes the serialized bytes with their varint length so the reader can find the end; a
    /// response with null Error writes just 0.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, ReplyAllianceMailResponse instance)
    {
      byte[] bytes = ReplyAllianceMailResponse.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) bytes.Length);
      stream.Write(bytes, 0, bytes.Length);
    }
  }

}

#pragma warning restore 1591, 0612, 3021
