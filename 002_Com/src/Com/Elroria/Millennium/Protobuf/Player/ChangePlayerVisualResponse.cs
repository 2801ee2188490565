/*
 * Reads and writes a response in protocol buffer wire format. It carries an optional nested
 * ErrorMessage (field 1), an int visual id (field 2), and two repeated nested lists: Quantity
 * items (field 3) and Stat items (field 4). Each deserialize overload first makes sure both lists
 * exist, then runs a key-dispatch loop that appends list entries and merges a repeated error. The
 * loops differ only in whether they stop at end of stream, after a varint length prefix, or after
 * a given byte count. Serialize writes each nested message into a pooled scratch MemoryStream
 * first, so its length can precede it.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Player;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Com.Elroria.Millennium.Protobuf.Player
{
  [Serializable]
  public class ChangePlayerVisualResponse : IProtoBuf
  {
    public ErrorMessage Error;

    public int VisualWodId;

    public List<Quantity> CurrentInventory;

    public List<Stat> StatList;

    /// <summary>
    /// Parses into this object: list entries from the buffer are appended to any already present,
    /// and an existing Error is merged into.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer)
    {
      return (IProtoBuf) ChangePlayerVisualResponse.Deserialize(buffer, this);
    }

    /// <summary>
    /// Reads until end of stream, so the message must fill the rest of the stream.
    /// </summary>
    public static ChangePlayerVisualResponse Deserialize(Stream stream)
    {
      ChangePlayerVisualResponse instance = new ChangePlayerVisualResponse();
      ChangePlayerVisualResponse.Deserialize(stream, instance);
      return instance;
    }

    public static ChangePlayerVisualResponse DeserializeLengthDelimited(Stream stream)
    {
      ChangePlayerVisualResponse instance = new ChangePlayerVisualResponse();
      ChangePlayerVisualResponse.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static ChangePlayerVisualResponse DeserializeLength(Stream stream, int length)
    {
      ChangePlayerVisualResponse instance = new ChangePlayerVisualResponse();
      ChangePlayerVisualResponse.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ChangePlayerVisualResponse Deserialize(byte[] buffer)
    {
      ChangePlayerVisualResponse instance = new ChangePlayerVisualResponse();
      using (MemoryStream instance1 = new MemoryStream(buffer))
        ChangePlayerVisualResponse.Deserialize((Stream) instance1, instance);
      return instance;
    }

    public static ChangePlayerVisualResponse Deserialize(
      byte[] buffer,
      ChangePlayerVisualResponse instance)
    {
      using (MemoryStream instance1 = new MemoryStream(buffer))
      {
        ChangePlayerVisualResponse.Deserialize((Stream) instance1, instance);
        return instance;
      }
    }

    public static ChangePlayerVisualResponse Deserialize(Stream stream, ChangePlayerVisualResponse instance)
    {
      // Lists are created before parsing, so after a deserialize call both are non-null even when
      // the data holds no entries; lists that already exist are kept and appended to.
      if (instance.CurrentInventory == null)
        instance.CurrentInventory = new List<Quantity>();
      if (instance.StatList == null)
        instance.StatList = new List<Stat>();
      while (true)
      {
        int num = stream.ReadByte();
        if (num == -1)
          break;
        switch (num)
        {
          // 10 is field 1 with wire type 2, a length-prefixed nested message.
          case 10:
            // A repeated error field merges into the error already held rather than replacing it.
            if (instance.Error == null)
            {
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              continue;
            }
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // 16 is field 2 as a varint; truncating the 64-bit value to int restores negative ids
          // that Serialize wrote sign-extended.
          case 16:
            instance.VisualWodId = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          // 26 and 34 are fields 3 and 4 with wire type 2. Each occurrence carries a single
          // length-prefixed element and is appended, so a list of three items arrives as three
          // separate keys.
          case 26:
            instance.CurrentInventory.Add(Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.StatList.Add(Stat.DeserializeLengthDelimited(stream));
            continue;
          default:
            // Unknown keys are decoded in full and their values skipped, while field number 0
            // marks a corrupt stream.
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

    public static ChangePlayerVisualResponse DeserializeLengthDelimited(
      Stream stream,
      ChangePlayerVisualResponse instance)
    {
      if (instance.CurrentInventory == null)
        instance.CurrentInventory = new List<Quantity>();
      if (instance.StatList == null)
        instance.StatList = new List<Stat>();
      // The varint byte count is added to Position to get an absolute end offset, which requires a
      // seekable stream.
      long num1 = (long) ProtocolParser.ReadUInt32(stream);
      long num2 = num1 + stream.Position;
      while (stream.Position < num2)
      {
        int num3 = stream.ReadByte();
        switch (num3)
        {
          // End of data before the declared end counts as truncation in the bounded loops.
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
          case 16:
            instance.VisualWodId = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            instance.CurrentInventory.Add(Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.StatList.Add(Stat.DeserializeLengthDelimited(stream));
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
      // Position past the end means the final value overran the declared length.
      if (stream.Position == num2)
        return instance;
      throw new ProtocolBufferException("Read past max limit");
    }

    public static ChangePlayerVisualResponse DeserializeLength(
      Stream stream,
      int length,
      ChangePlayerVisualResponse instance)
    {
      if (instance.CurrentInventory == null)
        instance.CurrentInventory = new List<Quantity>();
      if (instance.StatList == null)
        instance.StatList = new List<Stat>();
      // Same as the length-delimited loop, except the caller gives the length and no prefix is
      // read.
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
          case 16:
            instance.VisualWodId = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            instance.CurrentInventory.Add(Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.StatList.Add(Stat.DeserializeLengthDelimited(stream));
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
      return ChangePlayerVisualResponse.SerializeToBytes(this);
    }

    public static void Serialize(Stream stream, ChangePlayerVisualResponse instance)
    {
      // Each nested message is written here first because its byte count must be emitted before
      // its bytes; the stream is pushed back to the pool at the end.
      MemoryStream stream1 = ProtocolParser.Stack.Pop();
      if (instance.Error != null)
      {
        stream.WriteByte((byte) 10);
        // Cleared before each use so leftover bytes don't inflate the measured length.
        stream1.SetLength(0L);
        ErrorMessage.Serialize((Stream) stream1, instance.Error);
        uint length1 = (uint) stream1.Length;
        ProtocolParser.WriteUInt32(stream, length1);
        stream1.WriteTo(stream);
      }
      // The visual id is always written, even when it is 0.
      stream.WriteByte((byte) 16);
      ProtocolParser.WriteUInt64(stream, (ulong) instance.VisualWodId);
      // A null list and an empty list both write nothing, and either one comes back from
      // deserializing as an empty list.
      if (instance.CurrentInventory != null)
      {
        foreach (Quantity instance1 in instance.CurrentInventory)
        {
          // Every element gets its own key, length and body; resetting the scratch stream per
          // element keeps each length specific to that item.
          stream.WriteByte((byte) 26);
          stream1.SetLength(0L);
          Quantity.Serialize((Stream) stream1, instance1);
          uint length2 = (uint) stream1.Length;
          ProtocolParser.WriteUInt32(stream, length2);
          stream1.WriteTo(stream);
        }
      }
      if (instance.StatList != null)
      {
        foreach (Stat instance1 in instance.StatList)
        {
          stream.WriteByte((byte) 34);
          stream1.SetLength(0L);
          Stat.Serialize((Stream) stream1, instance1);
          uint length2 = (uint) stream1.Length;
          ProtocolParser.WriteUInt32(stream, length2);
          stream1.WriteTo(stream);
        }
      }
      ProtocolParser.Stack.Push(stream1);
    }

    public static byte[] SerializeToBytes(ChangePlayerVisualResponse instance)
    {
      using (MemoryStream stream = new MemoryStream())
      {
        ChangePlayerVisualResponse.Serialize((Stream) stream, instance);
        return stream.ToArray();
      }
    }

    /// <summary>
    /// Writes the varint byte count before the body, so a reader can stop at the message boundary.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, ChangePlayerVisualResponse instance)
    {
      byte[] byteArray = ChangePlayerVisualResponse.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) byteArray.Length);
      stream.Write(byteArray, 0, byteArray.Length);
    }
  }
}
