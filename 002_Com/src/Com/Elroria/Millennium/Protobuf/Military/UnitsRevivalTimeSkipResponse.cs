/*
 * Converts a response message between objects and protobuf wire bytes: an optional error, an
 * optional hospitals task and four repeated lists of nested quantity or stat entries. Every field
 * is a length-delimited nested message. Each reader's loop merges into an existing single
 * sub-message, creates one, or appends a parsed entry to a list, and skips unknown keys. The three
 * readers stop at end of stream, after a varint length prefix read first, or after a
 * caller-supplied byte count. Serialize writes only non-null members, sizing each nested message
 * in a buffer borrowed from ProtocolParser.Stack, and the other writers build on it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using SrvC = global::Com.Elroria.Millennium.Protobuf.Commons;
namespace Com.Elroria.Millennium.Protobuf.Military
{
  [global::System.Serializable]
  public class UnitsRevivalTimeSkipResponse : IProtoBuf
  {
    /// <summary>
    /// Field 1 stays null after parsing when absent, unlike the four list fields, which the readers
    /// always leave non-null.
    /// </summary>
    public ErrorMessage Error;
    /// <summary>
    /// Field 2 shares its element type with fields 4 and 6, so the three lists' entries are told
    /// apart only by their key bytes 18, 34 and 50.
    /// </summary>
    public List<SrvC.Quantity> ItemList;
    /// <summary>
    /// Field 3, key byte 26; a second occurrence in one stream is merged into the object built from
    /// the first instead of replacing it.
    /// </summary>
    public HospitalsTask HospitalsTask;
    public List<SrvC.Quantity> UnitsQuantity;
    /// <summary>
    /// Field 5, key byte 42, is the only list holding stat entries.
    /// </summary>
    public List<SrvC.Stat> StatList;
    public List<SrvC.Quantity> HospitalizedUnitsList;
    /// <summary>
    /// Reads into this object, so parsing a second buffer here appends to the four lists and merges
    /// into any Error and HospitalsTask already held.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }

    public static UnitsRevivalTimeSkipResponse Deserialize(Stream stream)
    {
      UnitsRevivalTimeSkipResponse instance = new UnitsRevivalTimeSkipResponse();
      Deserialize(stream, instance);
      return instance;
    }

    public static UnitsRevivalTimeSkipResponse DeserializeLengthDelimited(Stream stream)
    {
      UnitsRevivalTimeSkipResponse instance = new UnitsRevivalTimeSkipResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static UnitsRevivalTimeSkipResponse DeserializeLength(Stream stream, int length)
    {
      UnitsRevivalTimeSkipResponse instance = new UnitsRevivalTimeSkipResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static UnitsRevivalTimeSkipResponse Deserialize(byte[] buffer)
    {
      UnitsRevivalTimeSkipResponse instance = new UnitsRevivalTimeSkipResponse();
      using(MemoryStream ms = new MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }

    public static UnitsRevivalTimeSkipResponse Deserialize(byte[] buffer, UnitsRevivalTimeSkipResponse instance)
    {
      using(MemoryStream ms = new MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }

    public static UnitsRevivalTimeSkipResponse Deserialize(Stream stream, UnitsRevivalTimeSkipResponse instance)
    {
      // Lists are created up front so a response lacking a field still exposes an empty list,
      // while Error and HospitalsTask stay null until seen.
      if(instance.ItemList == null)
        instance.ItemList = new List<SrvC.Quantity>();
      if(instance.UnitsQuantity == null)
        instance.UnitsQuantity = new List<SrvC.Quantity>();
      if(instance.StatList == null)
        instance.StatList = new List<SrvC.Stat>();
      if(instance.HospitalizedUnitsList == null)
        instance.HospitalizedUnitsList = new List<SrvC.Quantity>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        // End of stream is the only normal exit, so trailing bytes from a following message would
        // be parsed as fields of this one.
        if(keyByte == -1)
          break;
        switch (keyByte)
        {
          case 10:
            // Merges into an existing ErrorMessage rather than replacing it, following the
            // protobuf rule that repeated occurrences of a singular message field combine.
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            instance.ItemList.Add(SrvC.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            // Makes the same create-or-merge choice as for Error, applied to field 3.
            if(instance.HospitalsTask == null)
              instance.HospitalsTask = HospitalsTask.DeserializeLengthDelimited(stream);
            else
              HospitalsTask.DeserializeLengthDelimited(stream, instance.HospitalsTask);
            continue;
          case 34:
            instance.UnitsQuantity.Add(SrvC.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 42:
            instance.StatList.Add(SrvC.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 50:
            instance.HospitalizedUnitsList.Add(SrvC.Quantity.DeserializeLengthDelimited(stream));
            continue;
        }
        // Reached for any key byte not in the switch; field number 0 cannot occur in valid
        // protobuf, so it signals a misaligned stream.
        Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
        if(key.Field == 0U)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    /// <summary>
    /// Expects a varint byte count before the fields; the stream must report Position, because the
    /// limit is measured from where the fields start.
    /// </summary>
    public static UnitsRevivalTimeSkipResponse DeserializeLengthDelimited(Stream stream, UnitsRevivalTimeSkipResponse instance)
    {
      if(instance.ItemList == null)
        instance.ItemList = new List<SrvC.Quantity>();
      if(instance.UnitsQuantity == null)
        instance.UnitsQuantity = new List<SrvC.Quantity>();
      if(instance.StatList == null)
        instance.StatList = new List<SrvC.Stat>();
      if(instance.HospitalizedUnitsList == null)
        instance.HospitalizedUnitsList = new List<SrvC.Quantity>();
      long limit = ProtocolParser.ReadUInt32(stream);
      // A one-byte prefix of 120 at position 40 leaves Position at 41, so the fields must end at
      // exactly 161.
      limit += stream.Position;
      while(true)
      {
        if(stream.Position >= limit)
        {
          if(stream.Position == limit)
            break;
          // Reached when a nested entry's own length carried reading past the limit.
          throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            instance.ItemList.Add(SrvC.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            if(instance.HospitalsTask == null)
              instance.HospitalsTask = HospitalsTask.DeserializeLengthDelimited(stream);
            else
              HospitalsTask.DeserializeLengthDelimited(stream, instance.HospitalsTask);
            continue;
          case 34:
            instance.UnitsQuantity.Add(SrvC.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 42:
            instance.StatList.Add(SrvC.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 50:
            instance.HospitalizedUnitsList.Add(SrvC.Quantity.DeserializeLengthDelimited(stream));
            continue;
        }
        Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
        if(key.Field == 0U)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static UnitsRevivalTimeSkipResponse DeserializeLength(Stream stream, int length, UnitsRevivalTimeSkipResponse instance)
    {
      if(instance.ItemList == null)
        instance.ItemList = new List<SrvC.Quantity>();
      if(instance.UnitsQuantity == null)
        instance.UnitsQuantity = new List<SrvC.Quantity>();
      if(instance.StatList == null)
        instance.StatList = new List<SrvC.Stat>();
      if(instance.HospitalizedUnitsList == null)
        instance.HospitalizedUnitsList = new List<SrvC.Quantity>();
      // The caller supplies the byte count; with length 0 the loop exits at once and the instance
      // keeps only its freshly created empty lists.
      long limit = stream.Position + length;
      while(true)
      {
        if(stream.Position >= limit)
        {
          if(stream.Position == limit)
            break;
          throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            instance.ItemList.Add(SrvC.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            if(instance.HospitalsTask == null)
              instance.HospitalsTask = HospitalsTask.DeserializeLengthDelimited(stream);
            else
              HospitalsTask.DeserializeLengthDelimited(stream, instance.HospitalsTask);
            continue;
          case 34:
            instance.UnitsQuantity.Add(SrvC.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 42:
            instance.StatList.Add(SrvC.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 50:
            instance.HospitalizedUnitsList.Add(SrvC.Quantity.DeserializeLengthDelimited(stream));
            continue;
        }
        Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
        if(key.Field == 0U)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }

    /// <summary>
    /// Writes members in field-number order and skips any that are null; an empty list writes
    /// nothing, so null and empty lists both read back as empty.
    /// </summary>
    public static void Serialize(Stream stream, UnitsRevivalTimeSkipResponse instance)
    {
      // One pooled buffer serves every nested member in turn, and each block clears it first so a
      // length never counts bytes left from an earlier member.
      MemoryStream memoryStream = ProtocolParser.Stack.Pop();
      if(instance.Error != null)
      {
        stream.WriteByte((byte) 10);
        memoryStream.SetLength(0L);
        ErrorMessage.Serialize(memoryStream, instance.Error);
        // For example, an error message that serializes to 7 bytes is written as 0A 07 followed by
        // those 7 bytes.
        uint num = (uint) memoryStream.Length;
        ProtocolParser.WriteUInt32(stream, num);
        memoryStream.WriteTo(stream);
      }
      // Each list element becomes its own key and length-prefixed entry, so a list of three
      // quantities writes key byte 18 three times.
      if(instance.ItemList != null)
      {
        foreach(SrvC.Quantity srvQuantity in instance.ItemList)
        {
          stream.WriteByte((byte) 18);
          memoryStream.SetLength(0L);
          SrvC.Quantity.Serialize(memoryStream, srvQuantity);
          uint num = (uint) memoryStream.Length;
          ProtocolParser.WriteUInt32(stream, num);
          memoryStream.WriteTo(stream);
        }
      }
      // Written between ItemList and UnitsQuantity because it is field 3; the readers accept any
      // order, but this keeps the output in ascending field order.
      if(instance.HospitalsTask != null)
      {
        stream.WriteByte((byte) 26);
        memoryStream.SetLength(0L);
        HospitalsTask.Serialize(memoryStream, instance.HospitalsTask);
        uint num = (uint) memoryStream.Length;
        ProtocolParser.WriteUInt32(stream, num);
        memoryStream.WriteTo(stream);
      }
      if(instance.UnitsQuantity != null)
      {
        foreach(SrvC.Quantity srvQuantity in instance.UnitsQuantity)
        {
          stream.WriteByte((byte) 34);
          memoryStream.SetLength(0L);
          SrvC.Quantity.Serialize(memoryStream, srvQuantity);
          uint num = (uint) memoryStream.Length;
          ProtocolParser.WriteUInt32(stream, num);
          memoryStream.WriteTo(stream);
        }
      }
      if(instance.StatList != null)
      {
        foreach(SrvC.Stat srvStat in instance.StatList)
        {
          stream.WriteByte((byte) 42);
          memoryStream.SetLength(0L);
          SrvC.Stat.Serialize(memoryStream, srvStat);
          uint num = (uint) memoryStream.Length;
          ProtocolParser.WriteUInt32(stream, num);
          memoryStream.WriteTo(stream);
        }
      }
      if(instance.HospitalizedUnitsList != null)
      {
        foreach(SrvC.Quantity srvQuantity in instance.HospitalizedUnitsList)
        {
          stream.WriteByte((byte) 50);
          memoryStream.SetLength(0L);
          SrvC.Quantity.Serialize(memoryStream, srvQuantity);
          uint num = (uint) memoryStream.Length;
          ProtocolParser.WriteUInt32(stream, num);
          memoryStream.WriteTo(stream);
        }
      }
      // The buffer goes back to the pool only here, after the last nested member has been copied
      // out.
      ProtocolParser.Stack.Push(memoryStream);
    }

    /// <summary>
    /// Collects the message in a fresh MemoryStream and returns a copy of its contents; an instance
    /// with every member null yields an empty array.
    /// </summary>
    public static byte[] SerializeToBytes(UnitsRevivalTimeSkipResponse instance)
    {
      using(MemoryStream memoryStream = new MemoryStream())
      {
        Serialize(memoryStream, instance);
        return memoryStream.ToArray();
      }
    }

    /// <summary>
    /// The prefix is written from the full array length, matching the limit that
    /// DeserializeLengthDelimited computes when reading it back.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, UnitsRevivalTimeSkipResponse instance)
    {
      byte[] bytes = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) bytes.Length);
      stream.Write(bytes, 0, bytes.Length);
    }
  }
}
