/*
 * Encodes and decodes a protobuf message that holds a repeated list of Stat entries as field 1 and
 * BaseId as field 2. Field 1 is stored as embedded length-delimited messages and field 2 as a
 * varint. The Deserialize overloads all lead to one of three loops, which end the message at end
 * of stream, at a varint length prefix, or at a length the caller gives. Serialize writes each
 * Stat into a scratch MemoryStream borrowed from ProtocolParser.Stack, so it knows the Stat's byte
 * length before writing its body.
 */
using Com.Elroria.Millennium.Protobuf.Commons;
using System;
using SilentOrbit.ProtocolBuffers;
using System.IO;
using System.Collections.Generic;

namespace Com.Elroria.Millennium.Protobuf.Building
{
  [Serializable]
  public class StatCheatRequest : IProtoBuf
  {
    /// <summary>
    /// Null on a new instance. Each decoding loop creates the list if it is null and then appends
    /// to it, so decoding into a reused instance adds Stats to the ones already there instead of
    /// replacing them.
    /// </summary>
    public List<Stat> StatList;
    public long BaseId;

    /// <summary>
    /// Decodes into this same instance and returns it. Existing list entries are kept, and BaseId
    /// changes only if the buffer carries field 2.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer)
    {
      return StatCheatRequest.Deserialize(buffer, this);
    }

    public static StatCheatRequest Deserialize(Stream stream)
    {
      StatCheatRequest instance = new StatCheatRequest();
      StatCheatRequest.Deserialize(stream, instance);
      return instance;
    }

    public static StatCheatRequest DeserializeLengthDelimited(Stream stream)
    {
      StatCheatRequest instance = new StatCheatRequest();
      StatCheatRequest.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static StatCheatRequest DeserializeLength(Stream stream, int length)
    {
      StatCheatRequest instance = new StatCheatRequest();
      StatCheatRequest.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static StatCheatRequest Deserialize(byte[] buffer)
    {
      StatCheatRequest instance = new StatCheatRequest();
      using(MemoryStream ms = new MemoryStream(buffer))
        StatCheatRequest.Deserialize(ms, instance);
      return instance;
    }

    public static StatCheatRequest Deserialize(byte[] buffer, StatCheatRequest instance)
    {
      using(MemoryStream ms = new MemoryStream(buffer))
        StatCheatRequest.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Reads until ReadByte returns -1, so the rest of the stream is taken as one message. Keys 10
    /// and 16 are the one-byte protobuf keys for field 1 with wire type 2 and for field 2 with wire
    /// type 0.
    /// </summary>
    public static StatCheatRequest Deserialize(Stream stream, StatCheatRequest instance)
    {
      if(instance.StatList == null)
        instance.StatList = new List<Stat>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        switch(keyByte)
        {
          case -1:
            return instance;
          case 10:
            instance.StatList.Add(Stat.DeserializeLengthDelimited(stream));
            continue;
          case 16:
            // A negative BaseId goes out as its 64-bit two's complement, and this cast back to
            // long restores it. If field 2 appears more than once, the last value wins.
            instance.BaseId = (long) ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            // Any other key is read in full and skipped according to its wire type. Field number 0
            // is never valid in protobuf, so it marks a corrupt stream.
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            if(key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
    }

    /// <summary>
    /// The stream must support Position. Example: a prefix of 5 read at offset 0 leaves Position at
    /// 1, so limit becomes 6.
    /// </summary>
    public static StatCheatRequest DeserializeLengthDelimited(Stream stream, StatCheatRequest instance)
    {
      if(instance.StatList == null)
        instance.StatList = new List<Stat>();
      long length = (long) ProtocolParser.ReadUInt32(stream);
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        switch(keyByte)
        {
          case -1:
            // Inside a bounded message, end of stream before limit means the message is truncated.
            // In the unbounded loop, end of stream is the normal ending.
            throw new EndOfStreamException();
          case 10:
            instance.StatList.Add(Stat.DeserializeLengthDelimited(stream));
            continue;
          case 16:
            instance.BaseId = (long) ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            if(key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      // A field whose body crossed the limit leaves Position past it, and that is rejected here.
      if(stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }

    public static StatCheatRequest DeserializeLength(Stream stream, int length, StatCheatRequest instance)
    {
      if(instance.StatList == null)
        instance.StatList = new List<Stat>();
      long limit = stream.Position + (long) length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        switch(keyByte)
        {
          case -1:
            throw new EndOfStreamException();
          case 10:
            instance.StatList.Add(Stat.DeserializeLengthDelimited(stream));
            continue;
          case 16:
            instance.BaseId = (long) ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            if(key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      if(stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }

    public byte[] ToBytes()
    {
      return StatCheatRequest.SerializeToBytes(this);
    }

    /// <summary>
    /// Writes field 1 once per Stat in list order, then field 2. BaseId is written even when it is
    /// zero, and a null StatList produces no field 1.
    /// </summary>
    public static void Serialize(Stream stream, StatCheatRequest instance)
    {
      MemoryStream memoryStream = ProtocolParser.Stack.Pop();
      if(instance.StatList != null)
      {
        foreach(Stat stat in instance.StatList)
        {
          stream.WriteByte((byte) 10);
          // The scratch stream is cleared before each Stat so the previous Stat's bytes are not
          // written again under the new length.
          memoryStream.SetLength(0L);
          Stat.Serialize(memoryStream, stat);
          uint number = (uint) memoryStream.Length;
          ProtocolParser.WriteUInt32(stream, number);
          memoryStream.WriteTo(stream);
        }
      }
      stream.WriteByte((byte) 16);
      ProtocolParser.WriteUInt64(stream, (ulong) instance.BaseId);
      ProtocolParser.Stack.Push(memoryStream);
    }

    public static byte[] SerializeToBytes(StatCheatRequest instance)
    {
      using(MemoryStream stream = new MemoryStream())
      {
        StatCheatRequest.Serialize(stream, instance);
        return stream.ToArray();
      }
    }

    /// <summary>
    /// Builds the body in a separate array so its length can be written first.
    /// DeserializeLengthDelimited reads this layout back.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, StatCheatRequest instance)
    {
      byte[] bytes = StatCheatRequest.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) bytes.Length);
      stream.Write(bytes, 0, bytes.Length);
    }

  }
}
