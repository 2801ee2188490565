/*
 * Converts a request message between objects and protobuf wire bytes: a numeric base id, a list of
 * nested quantity entries and two flags. The three readers share one loop and differ only in where
 * they stop. One reads to the end of the stream, one reads a varint length prefix first, and one
 * takes a byte count from the caller. Each reader dispatches on the one-byte key, reads known
 * fields into the instance and skips unknown ones. Every byte-producing method goes through
 * Serialize, which borrows a pooled buffer from ProtocolParser.Stack to size each nested entry
 * before writing it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using SrvC = global::Com.Elroria.Millennium.Protobuf.Commons;
namespace Com.Elroria.Millennium.Protobuf.Military
{
  [global::System.Serializable]
  public class UnitsRevivalTimeSkipRequest : IProtoBuf
  {
    /// <summary>
    /// Field 1, varint, written as its unsigned 64-bit pattern, so a negative id such as -1 takes
    /// ten bytes on the wire and reads back as -1 through the matching cast.
    /// </summary>
    public long BaseId;
    /// <summary>
    /// Field 2 holds one length-delimited entry per element; reading appends to this list, so
    /// entries already present stay in front of the parsed ones.
    /// </summary>
    public List<SrvC.Quantity> ConsumablesToUse;
    public bool UseHardCurrency;
    public bool PurchaseAndUse;
    /// <summary>
    /// Parses into this same object rather than a new one, so calling it on a filled instance
    /// overwrites the scalar fields and appends to ConsumablesToUse.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }

    public static UnitsRevivalTimeSkipRequest Deserialize(Stream stream)
    {
      UnitsRevivalTimeSkipRequest instance = new UnitsRevivalTimeSkipRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static UnitsRevivalTimeSkipRequest DeserializeLengthDelimited(Stream stream)
    {
      UnitsRevivalTimeSkipRequest instance = new UnitsRevivalTimeSkipRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static UnitsRevivalTimeSkipRequest DeserializeLength(Stream stream, int length)
    {
      UnitsRevivalTimeSkipRequest instance = new UnitsRevivalTimeSkipRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static UnitsRevivalTimeSkipRequest Deserialize(byte[] buffer)
    {
      UnitsRevivalTimeSkipRequest instance = new UnitsRevivalTimeSkipRequest();
      using(MemoryStream ms = new MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }

    public static UnitsRevivalTimeSkipRequest Deserialize(byte[] buffer, UnitsRevivalTimeSkipRequest instance)
    {
      using(MemoryStream ms = new MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Reads until the stream runs out, so the stream must hold exactly one message; an empty
    /// stream yields default fields and an empty, non-null list.
    /// </summary>
    public static UnitsRevivalTimeSkipRequest Deserialize(Stream stream, UnitsRevivalTimeSkipRequest instance)
    {
      // Makes the list non-null after parsing even when field 2 never appears.
      if(instance.ConsumablesToUse == null)
        instance.ConsumablesToUse = new List<SrvC.Quantity>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          break;
        // Each case is a key byte made of the field number shifted left three bits plus the wire
        // type: 8 is field 1 varint, 18 is field 2 length-delimited, 24 is field 3 varint and 32
        // is field 4 varint.
        switch (keyByte)
        {
          case 8:
            instance.BaseId = (long) ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.ConsumablesToUse.Add(SrvC.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 24:
            instance.UseHardCurrency = ProtocolParser.ReadBool(stream);
            continue;
          case 32:
            instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
            continue;
        }
        // Any other byte is parsed as a full key and its value skipped; this covers a known field
        // number with an unexpected wire type and a multi-byte key for a field above 15.
        Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
        if(key.Field == 0U)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static UnitsRevivalTimeSkipRequest DeserializeLengthDelimited(Stream stream, UnitsRevivalTimeSkipRequest instance)
    {
      if(instance.ConsumablesToUse == null)
        instance.ConsumablesToUse = new List<SrvC.Quantity>();
      // The limit is the position just after the length prefix plus the prefix value; a prefix of
      // 10 whose byte ends at position 1 gives a limit of 11.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(true)
      {
        if(stream.Position >= limit)
        {
          // Landing exactly on the limit ends the message, while overshooting means a field value
          // ran across the message boundary.
          if(stream.Position == limit)
            break;
          throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Inside a declared length, running out of bytes is an error rather than a normal end.
        if(keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.BaseId = (long) ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.ConsumablesToUse.Add(SrvC.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 24:
            instance.UseHardCurrency = ProtocolParser.ReadBool(stream);
            continue;
          case 32:
            instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
            continue;
        }
        Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
        if(key.Field == 0U)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static UnitsRevivalTimeSkipRequest DeserializeLength(Stream stream, int length, UnitsRevivalTimeSkipRequest instance)
    {
      if(instance.ConsumablesToUse == null)
        instance.ConsumablesToUse = new List<SrvC.Quantity>();
      // Uses the same bounded loop as the length-prefixed reader, but the byte count comes from
      // the caller and nothing is read before the fields.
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
          case 8:
            instance.BaseId = (long) ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.ConsumablesToUse.Add(SrvC.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 24:
            instance.UseHardCurrency = ProtocolParser.ReadBool(stream);
            continue;
          case 32:
            instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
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
    /// Writes fields in number order. For example, BaseId 5, one entry serializing to 4 bytes,
    /// UseHardCurrency false and PurchaseAndUse true give 08 05 12 04, then those 4 bytes, then 18
    /// 00 20 01.
    /// </summary>
    public static void Serialize(Stream stream, UnitsRevivalTimeSkipRequest instance)
    {
      MemoryStream memoryStream = ProtocolParser.Stack.Pop();
      // Fields 1, 3 and 4 are written even when they hold default values.
      stream.WriteByte((byte) 8);
      ProtocolParser.WriteUInt64(stream, (ulong) instance.BaseId);
      if(instance.ConsumablesToUse != null)
      {
        foreach(SrvC.Quantity srvQuantity in instance.ConsumablesToUse)
        {
          stream.WriteByte((byte) 18);
          // Emptying the pooled buffer before each entry keeps one entry's length from counting
          // bytes of the previous one.
          memoryStream.SetLength(0L);
          SrvC.Quantity.Serialize(memoryStream, srvQuantity);
          // The entry goes into the buffer first because its length prefix has to be written
          // before it.
          uint num = (uint) memoryStream.Length;
          ProtocolParser.WriteUInt32(stream, num);
          memoryStream.WriteTo(stream);
        }
      }
      stream.WriteByte((byte) 24);
      ProtocolParser.WriteBool(stream, instance.UseHardCurrency);
      stream.WriteByte((byte) 32);
      ProtocolParser.WriteBool(stream, instance.PurchaseAndUse);
      // Returns the borrowed buffer to the pool after its last use.
      ProtocolParser.Stack.Push(memoryStream);
    }

    public static byte[] SerializeToBytes(UnitsRevivalTimeSkipRequest instance)
    {
      using(MemoryStream memoryStream = new MemoryStream())
      {
        Serialize(memoryStream, instance);
        return memoryStream.ToArray();
      }
    }

    /// <summary>
    /// Serializes the whole message to an array first so its byte count is known for the varint
    /// prefix that DeserializeLengthDelimited reads back.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, UnitsRevivalTimeSkipRequest instance)
    {
      byte[] bytes = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) bytes.Length);
      stream.Write(bytes, 0, bytes.Length);
    }
  }
}
