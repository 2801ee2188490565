/*
 * Reads and writes a two-field message in the protocol buffer wire format: field 1 is a nested
 * ErrorMessage and field 2 is a UTF-8 string. Every deserialize overload funnels into one of three
 * parsing loops. The loops differ only in where they stop: at end of stream, after a varint length
 * prefix, or after a byte count the caller gives. Serialize borrows a scratch MemoryStream from
 * ProtocolParser.Stack so it can measure the nested error before writing its length, then hands
 * the stream back.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Account;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Com.Elroria.Millennium.Protobuf.Account
{
  [Serializable]
  public class ChangePlayerStatusResponse : IProtoBuf
  {
    public ErrorMessage Error;

    public string Message;

    /// <summary>
    /// Parses into this same object, so fields absent from the buffer keep their earlier values and
    /// an existing Error is merged into rather than replaced.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer)
    {
      return (IProtoBuf) ChangePlayerStatusResponse.Deserialize(buffer, this);
    }

    /// <summary>
    /// Consumes the stream until ReadByte returns -1, so the message must be the last thing in the
    /// stream; DeserializeLengthDelimited suits streams where more data follows.
    /// </summary>
    public static ChangePlayerStatusResponse Deserialize(Stream stream)
    {
      ChangePlayerStatusResponse instance = new ChangePlayerStatusResponse();
      ChangePlayerStatusResponse.Deserialize(stream, instance);
      return instance;
    }

    public static ChangePlayerStatusResponse DeserializeLengthDelimited(Stream stream)
    {
      ChangePlayerStatusResponse instance = new ChangePlayerStatusResponse();
      ChangePlayerStatusResponse.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static ChangePlayerStatusResponse DeserializeLength(Stream stream, int length)
    {
      ChangePlayerStatusResponse instance = new ChangePlayerStatusResponse();
      ChangePlayerStatusResponse.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ChangePlayerStatusResponse Deserialize(byte[] buffer)
    {
      ChangePlayerStatusResponse instance = new ChangePlayerStatusResponse();
      using (MemoryStream instance1 = new MemoryStream(buffer))
        ChangePlayerStatusResponse.Deserialize((Stream) instance1, instance);
      return instance;
    }

    public static ChangePlayerStatusResponse Deserialize(
      byte[] buffer,
      ChangePlayerStatusResponse instance)
    {
      using (MemoryStream instance1 = new MemoryStream(buffer))
        ChangePlayerStatusResponse.Deserialize((Stream) instance1, instance);
      return instance;
    }

    public static ChangePlayerStatusResponse Deserialize(Stream stream, ChangePlayerStatusResponse instance)
    {
      while (true)
      {
        // Each field begins with a key byte, the field number shifted left three bits and ORed
        // with the wire type; hitting end of stream here is the normal exit.
        int num = stream.ReadByte();
        if (num == -1)
          break;
        switch (num)
        {
          // 10 is field 1 with wire type 2 (length-delimited), so the nested error carries its own
          // length prefix.
          case 10:
            // A second occurrence of field 1 merges into the error already read instead of
            // replacing it.
            if (instance.Error == null)
            {
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              continue;
            }
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // 18 is field 2, wire type 2; a repeated occurrence overwrites the earlier string.
          case 18:
            instance.Message = ProtocolParser.ReadString(stream);
            continue;
          default:
            // Any other key, including multi-byte keys for field numbers above 15, is decoded
            // fully and its value skipped, so unknown fields are dropped.
            Key key = ProtocolParser.ReadKey((byte) num, stream);
            uint field = key.Field;
            // Field number 0 never occurs in valid protobuf, so it signals a misaligned or corrupt
            // stream.
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    public static ChangePlayerStatusResponse DeserializeLengthDelimited(
      Stream stream,
      ChangePlayerStatusResponse instance)
    {
      // The prefix is a varint byte count, and the end offset is absolute, so the stream must
      // support Position; a prefix of 5 read when Position is 20 gives an end of 25.
      long num1 = (long) ProtocolParser.ReadUInt32(stream);
      long num2 = num1 + stream.Position;
      while (stream.Position < num2)
      {
        int num3 = stream.ReadByte();
        switch (num3)
        {
          // Running out of data before the declared end is an error here, unlike in the unbounded
          // loop.
          case -1:
            throw new EndOfStreamException();
          case 10:
            if (instance.Error == null)
            {
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              continue;
            }
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            instance.Message = ProtocolParser.ReadString(stream);
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte) num3, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      // A value that ran across the declared end leaves Position beyond it, which is rejected.
      if (stream.Position == num2)
        return instance;
      throw new ProtocolBufferException("Read past max limit");
    }

    public static ChangePlayerStatusResponse DeserializeLength(
      Stream stream,
      int length,
      ChangePlayerStatusResponse instance)
    {
      long num1 = stream.Position + (long) length;
      while (stream.Position < num1)
      {
        int num2 = stream.ReadByte();
        switch (num2)
        {
          case -1:
            throw new EndOfStreamException();
          case 10:
            if (instance.Error == null)
            {
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              continue;
            }
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            instance.Message = ProtocolParser.ReadString(stream);
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte) num2, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      if (stream.Position == num1)
        return instance;
      throw new ProtocolBufferException("Read past max limit");
    }

    public byte[] ToBytes()
    {
      return ChangePlayerStatusResponse.SerializeToBytes(this);
    }

    public static void Serialize(Stream stream, ChangePlayerStatusResponse instance)
    {
      // The nested error is serialized into this pooled stream first because its byte count has to
      // be written before its bytes.
      MemoryStream stream1 = ProtocolParser.Stack.Pop();
      if (instance.Error != null)
      {
        stream.WriteByte((byte) 10);
        stream1.SetLength(0L);
        ErrorMessage.Serialize((Stream) stream1, instance.Error);
        uint length = (uint) stream1.Length;
        ProtocolParser.WriteUInt32(stream, length);
        stream1.WriteTo(stream);
      }
      // A null Message is omitted; an empty string is still written as key 18 followed by a zero
      // length.
      if (instance.Message != null)
      {
        stream.WriteByte((byte) 18);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Message));
      }
      ProtocolParser.Stack.Push(stream1);
    }

    public static byte[] SerializeToBytes(ChangePlayerStatusResponse instance)
    {
      using (MemoryStream stream = new MemoryStream())
      {
        ChangePlayerStatusResponse.Serialize((Stream) stream, instance);
        return stream.ToArray();
      }
    }

    /// <summary>
    /// Writes the varint byte count before the body, the layout DeserializeLengthDelimited reads.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, ChangePlayerStatusResponse instance)
    {
      byte[] byteArray = ChangePlayerStatusResponse.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) byteArray.Length);
      stream.Write(byteArray, 0, byteArray.Length);
    }
  }
}
