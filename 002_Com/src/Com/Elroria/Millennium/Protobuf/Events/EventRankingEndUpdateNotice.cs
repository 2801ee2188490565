/*
 * Defines the wire format for a notice that carries an ended scheduled event, its simple ranking,
 * a list of stat changes and a consumable inventory list, using the SilentOrbit protocol buffer
 * runtime. Every reading entry point builds or takes an instance and ends in one of three loops.
 * One loop reads to end of stream, one reads to a varint length prefix, and one reads to a
 * caller-given length. Each loop matches single-byte tags, merges nested messages and appends
 * repeated entries. Serialize writes each nested message into a pooled scratch stream first, so
 * its length can be written before its bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;
namespace Com.Elroria.Millennium.Protobuf.Events
{
  [System.Serializable()]
  public class EventRankingEndUpdateNotice : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Field 1, a nested message. Serialize throws when it is null, so it must be set before
    /// writing.
    /// </summary>
    public ScheduledEventId EndedEvent;

    /// <summary>
    /// Field 2, a nested message. Like EndedEvent, it is required by Serialize.
    /// </summary>
    public ScheduledEventSimpleRanking Ranking;

    /// <summary>
    /// Field 3, repeated. Each element travels as its own tag-26 record. A null list is skipped on
    /// write, and every Deserialize overload replaces null with an empty list before reading.
    /// </summary>
    public List<Stat> StatChanges;

    /// <summary>
    /// Field 4, repeated. It is encoded and read the same way as StatChanges, but with tag 34.
    /// </summary>
    public List<Quantity> ConsumableInventory;

    public EventRankingEndUpdateNotice()
    {
    }

    /// <summary>
    /// Merges the buffer into this existing object instead of a new one. Nested messages already
    /// present are updated in place, and list entries are added after the ones already held.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice.Deserialize(buffer, this);
    }

    /// <summary>
    /// Treats the whole rest of the stream as one message, so it cannot be used when further data
    /// follows in the same stream.
    /// </summary>
    public static Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice Deserialize(System.IO.Stream stream)
    {
      Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice instance = new Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice();
      Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice.Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Expects a varint byte count before the message, as written by SerializeLengthDelimited.
    /// </summary>
    public static Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice DeserializeLengthDelimited(System.IO.Stream stream)
    {
      Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice instance = new Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice();
      Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    /// <summary>
    /// The byte count comes from the caller rather than from the stream, and no prefix is read.
    /// </summary>
    public static Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice DeserializeLength(System.IO.Stream stream, int length)
    {
      Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice instance = new Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice();
      Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice Deserialize(byte[] buffer)
    {
      Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice instance = new Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice();
      using (var ms = new System.IO.MemoryStream(buffer))
        Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice.Deserialize(ms, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice instance)
    {
      using (var ms = new System.IO.MemoryStream(buffer))
        Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice.Deserialize(ms, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice Deserialize(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice instance)
    {
      // The lists are created here so the Add calls in the loop never hit null. Lists that already
      // exist are kept, so repeated reads into one instance accumulate entries.
      if (instance.StatChanges == null)
        instance.StatChanges = new List<Stat>();
      if (instance.ConsumableInventory == null)
        instance.ConsumableInventory = new List<Quantity>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // The raw first byte is compared against whole tags, where tag = field << 3 | wire type.
        // All four fields here are numbered 1 to 4, so their tags fit in one byte.
        switch (keyByte)
        {
          // Any byte that matches no case goes here, including unknown fields and multi-byte keys.
          // ReadKey finishes decoding the key, and SkipKey steps over its value. Field number 0
          // never occurs in valid data, so it is rejected.
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint fieldId = key.Field;
            if (fieldId == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          // 10 = 1 << 3 | 2, which is field 1 with length-delimited wire type. A second occurrence
          // merges into the object from the first rather than replacing it.
          case 10:
            {
              if (instance.EndedEvent == null)
                instance.EndedEvent = ScheduledEventId.DeserializeLengthDelimited(stream);
              else
                ScheduledEventId.DeserializeLengthDelimited(stream, instance.EndedEvent);
              continue;
            }
          case 18:
            {
              if (instance.Ranking == null)
                instance.Ranking = ScheduledEventSimpleRanking.DeserializeLengthDelimited(stream);
              else
                ScheduledEventSimpleRanking.DeserializeLengthDelimited(stream, instance.Ranking);
              continue;
            }
          // 26 = 3 << 3 | 2. Each occurrence appends exactly one Stat, so three tag-26 records
          // produce three entries.
          case 26:
            instance.StatChanges.Add(Stat.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.ConsumableInventory.Add(Quantity.DeserializeLengthDelimited(stream));
            continue;
        }
      }
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice DeserializeLengthDelimited(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice instance)
    {
      if (instance.StatChanges == null)
        instance.StatChanges = new List<Stat>();
      if (instance.ConsumableInventory == null)
        instance.ConsumableInventory = new List<Quantity>();
      // The prefix is a relative count, so it is turned into an absolute end position. For
      // example, a length of 5 read when Position is 3 gives a limit of 8. This needs a stream
      // that reports Position.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(true)
      {
        // Reaching exactly the limit ends the message. Going past it means a nested read consumed
        // more bytes than the declared length, so the data is inconsistent.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Inside a bounded message, running out of bytes before the limit is an error. This
        // differs from the unbounded Deserialize, where it simply ends the read.
        if (keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte)
        {
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint fieldId = key.Field;
            if (fieldId == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          case 10:
            {
              if (instance.EndedEvent == null)
                instance.EndedEvent = ScheduledEventId.DeserializeLengthDelimited(stream);
              else
                ScheduledEventId.DeserializeLengthDelimited(stream, instance.EndedEvent);
              continue;
            }
          case 18:
            {
              if (instance.Ranking == null)
                instance.Ranking = ScheduledEventSimpleRanking.DeserializeLengthDelimited(stream);
              else
                ScheduledEventSimpleRanking.DeserializeLengthDelimited(stream, instance.Ranking);
              continue;
            }
          case 26:
            instance.StatChanges.Add(Stat.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.ConsumableInventory.Add(Quantity.DeserializeLengthDelimited(stream));
            continue;
        }
      }
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice DeserializeLength(System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice instance)
    {
      if (instance.StatChanges == null)
        instance.StatChanges = new List<Stat>();
      if (instance.ConsumableInventory == null)
        instance.ConsumableInventory = new List<Quantity>();
      // Same bound logic as DeserializeLengthDelimited, but the start is the current Position and
      // the length comes from the caller, so no prefix byte is consumed.
      long limit = stream.Position + length;
      while(true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte)
        {
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint fieldId = key.Field;
            if (fieldId == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          case 10:
            {
              if (instance.EndedEvent == null)
                instance.EndedEvent = ScheduledEventId.DeserializeLengthDelimited(stream);
              else
                ScheduledEventId.DeserializeLengthDelimited(stream, instance.EndedEvent);
              continue;
            }
          case 18:
            {
              if (instance.Ranking == null)
                instance.Ranking = ScheduledEventSimpleRanking.DeserializeLengthDelimited(stream);
              else
                ScheduledEventSimpleRanking.DeserializeLengthDelimited(stream, instance.Ranking);
              continue;
            }
          case 26:
            instance.StatChanges.Add(Stat.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.ConsumableInventory.Add(Quantity.DeserializeLengthDelimited(stream));
            continue;
        }
      }
      return instance;
    }

    public byte[] ToBytes()
    {
      return Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice.SerializeToBytes(this);
    }

    public static void Serialize(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice instance)
    {
      // Takes a reusable MemoryStream from the parser's shared pool. It serves as a scratch buffer
      // for each nested message and is pushed back at the end.
      var msField = ProtocolParser.Stack.Pop();
            if (instance.EndedEvent == null)
        throw new ProtocolBufferException("EndedEvent is required by the proto specification.");
      // Writes tag 10, then the nested message's length, then its bytes. The message is serialized
      // into msField first so the length is known before writing. For example, a 7-byte
      // ScheduledEventId is written as 10, 7 and then the 7 bytes.
      stream.WriteByte(10);
      // Clears whatever an earlier field left in the scratch stream, so the measured length covers
      // only this message.
      msField.SetLength(0);
      ScheduledEventId.Serialize(msField, instance.EndedEvent);
      uint lengthEndedEvent = (uint)msField.Length;
      ProtocolParser.WriteUInt32(stream, lengthEndedEvent);
      msField.WriteTo(stream);
      if (instance.Ranking == null)
        throw new ProtocolBufferException("Ranking is required by the proto specification.");
      stream.WriteByte(18);
      msField.SetLength(0);
      ScheduledEventSimpleRanking.Serialize(msField, instance.Ranking);
      uint lengthRanking = (uint)msField.Length;
      ProtocolParser.WriteUInt32(stream, lengthRanking);
      msField.WriteTo(stream);
      // Each element gets its own tag, length and body. An empty list writes nothing, and the
      // reader then leaves the list empty.
      if (instance.StatChanges != null)
      {
        foreach (Stat statChanges in instance.StatChanges)
        {
          stream.WriteByte(26);
          msField.SetLength(0);
          Stat.Serialize(msField, statChanges);
          uint msize = (uint)msField.Length;
          ProtocolParser.WriteUInt32(stream, msize);
          msField.WriteTo(stream);
        }
      }
      if (instance.ConsumableInventory != null)
      {
        foreach (Quantity consumableInventory in instance.ConsumableInventory)
        {
          stream.WriteByte(34);
          msField.SetLength(0);
          Quantity.Serialize(msField, consumableInventory);
          uint msize = (uint)msField.Length;
          ProtocolParser.WriteUInt32(stream, msize);
          msField.WriteTo(stream);
        }
      }
      // Returns the scratch stream to the pool so later Serialize calls, including nested ones,
      // can reuse it.
      ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice instance)
    {
      using (var ms = new System.IO.MemoryStream())
        {
          Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice.Serialize(ms, instance);
          return ms.ToArray();
        }
    }

    public static void SerializeLengthDelimited(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice instance)
    {
      // The whole message is buffered first because the length prefix must precede the body. The
      // output matches what DeserializeLengthDelimited expects.
      byte[] buffer = Com.Elroria.Millennium.Protobuf.Events.EventRankingEndUpdateNotice.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }

}
