/*
 * Reads and writes a request made of three varint fields in protocol buffer wire format: two int
 * identifiers as fields 1 and 2, and a bool as field 3. The byte-array and stream overloads create
 * or reuse an instance and pass it to one of three parsing loops. Those loops differ only in where
 * they stop: at end of stream, after a varint length prefix, or after a caller-given length.
 * Serialize writes all three fields on every call, and the byte-array and length-delimited writers
 * wrap it.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Player;
using SilentOrbit.ProtocolBuffers;
using System.IO;
using System.Xml.Serialization;

namespace Com.Elroria.Millennium.Protobuf.Player
{
  [Serializable]
  public class ChangePlayerVisualRequest : IProtoBuf
  {
    public int VisualWodId;

    public int ConsumableWodId;

    public bool PurchaseAndUse;

    /// <summary>
    /// Parses into this object, so any field missing from the buffer keeps its current value.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer)
    {
      return (IProtoBuf) ChangePlayerVisualRequest.Deserialize(buffer, this);
    }

    public static ChangePlayerVisualRequest Deserialize(Stream stream)
    {
      ChangePlayerVisualRequest instance = new ChangePlayerVisualRequest();
      ChangePlayerVisualRequest.Deserialize(stream, instance);
      return instance;
    }

    public static ChangePlayerVisualRequest DeserializeLengthDelimited(Stream stream)
    {
      ChangePlayerVisualRequest instance = new ChangePlayerVisualRequest();
      ChangePlayerVisualRequest.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static ChangePlayerVisualRequest DeserializeLength(Stream stream, int length)
    {
      ChangePlayerVisualRequest instance = new ChangePlayerVisualRequest();
      ChangePlayerVisualRequest.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ChangePlayerVisualRequest Deserialize(byte[] buffer)
    {
      ChangePlayerVisualRequest instance = new ChangePlayerVisualRequest();
      using (MemoryStream instance1 = new MemoryStream(buffer))
        ChangePlayerVisualRequest.Deserialize((Stream) instance1, instance);
      return instance;
    }

    public static ChangePlayerVisualRequest Deserialize(
      byte[] buffer,
      ChangePlayerVisualRequest instance)
    {
      using (MemoryStream instance1 = new MemoryStream(buffer))
        return ChangePlayerVisualRequest.Deserialize((Stream) instance1, instance);
    }

    public static ChangePlayerVisualRequest Deserialize(
      Stream stream,
      ChangePlayerVisualRequest instance)
    {
      while (true)
      {
        // Only end of stream ends this loop, so this overload treats the rest of the stream as the
        // message.
        int num = stream.ReadByte();
        if (num == -1)
          break;
        switch (num)
        {
          // 8 is field 1 with wire type 0 (varint); 16 and 24 below are fields 2 and 3 with the
          // same wire type.
          case 8:
            // The varint is read as 64 bits and truncated to int, which undoes the sign extension
            // in Serialize: -1 goes out as ten bytes holding 0xFFFFFFFFFFFFFFFF, and its low 32
            // bits give back -1.
            instance.VisualWodId = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ConsumableWodId = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
            continue;
          default:
            // Unknown keys, including ones longer than a byte, are decoded and their values
            // skipped; field number 0 means the stream is misaligned and aborts parsing.
            Key key = ProtocolParser.ReadKey((byte) num, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    public static ChangePlayerVisualRequest DeserializeLengthDelimited(
      Stream stream,
      ChangePlayerVisualRequest instance)
    {
      // The varint prefix gives the message size; the loop runs until Position reaches the
      // absolute end offset, so the stream must be seekable.
      long num1 = (long) ProtocolParser.ReadUInt32(stream);
      long num2 = num1 + stream.Position;
      while (stream.Position < num2)
      {
        int num3 = stream.ReadByte();
        switch (num3)
        {
          // End of data inside the declared length is treated as truncation.
          case -1:
            throw new EndOfStreamException();
          case 8:
            instance.VisualWodId = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ConsumableWodId = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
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
      // If the last value overran the declared length, Position lies past the end and the read is
      // rejected.
      if (stream.Position == num2)
        return instance;
      throw new ProtocolBufferException("Read past max limit");
    }

    public static ChangePlayerVisualRequest DeserializeLength(
      Stream stream,
      int length,
      ChangePlayerVisualRequest instance)
    {
      // Same loop as the length-delimited one, with the length supplied by the caller and no
      // prefix read.
      long num1 = stream.Position + (long) length;
      while (stream.Position < num1)
      {
        int num2 = stream.ReadByte();
        switch (num2)
        {
          case -1:
            throw new EndOfStreamException();
          case 8:
            instance.VisualWodId = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ConsumableWodId = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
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
      return ChangePlayerVisualRequest.SerializeToBytes(this);
    }

    public static void Serialize(Stream stream, ChangePlayerVisualRequest instance)
    {
      MemoryStream memoryStream = ProtocolParser.Stack.Pop();
      // Fields are written even when zero or false, so a default request still takes six bytes:
      // three keys and three one-byte varints.
      stream.WriteByte((byte) 8);
      // A negative id is sign-extended by the cast to ulong and so takes ten bytes on the wire.
      ProtocolParser.WriteUInt64(stream, (ulong) instance.VisualWodId);
      stream.WriteByte((byte) 16);
      ProtocolParser.WriteUInt64(stream, (ulong) instance.ConsumableWodId);
      stream.WriteByte((byte) 24);
      ProtocolParser.WriteBool(stream, instance.PurchaseAndUse);
      ProtocolParser.Stack.Push(memoryStream);
    }

    public static byte[] SerializeToBytes(ChangePlayerVisualRequest instance)
    {
      using (MemoryStream stream = new MemoryStream())
      {
        ChangePlayerVisualRequest.Serialize((Stream) stream, instance);
        return stream.ToArray();
      }
    }

    /// <summary>
    /// Prefixes the body with its varint byte count, matching what DeserializeLengthDelimited
    /// expects.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, ChangePlayerVisualRequest instance)
    {
      byte[] byteArray = ChangePlayerVisualRequest.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) byteArray.Length);
      stream.Write(byteArray, 0, byteArray.Length);
    }
  }
}
