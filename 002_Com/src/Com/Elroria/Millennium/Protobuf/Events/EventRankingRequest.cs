/*
 * Defines the wire format for a ranking request made of four scalar fields: an id, an offset, a
 * limit and a flag selecting alliance-member ranking, all read and written through the SilentOrbit
 * protocol buffer runtime. The reading overloads all end in one of three loops, which differ only
 * in where the message stops: at end of stream, at a varint length prefix, or at a caller-given
 * length. Each loop sets fields by their single-byte tag and skips unknown ones. Serialize writes
 * all four fields as varints every time, with no nested messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Events
{
  [System.Serializable()]
  public class EventRankingRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Field 1, varint. It is written as the two's-complement bit pattern of the long.
    /// </summary>
    public long Id;

    /// <summary>
    /// Field 2, varint, read back through a truncating cast to int.
    /// </summary>
    public int Offset;

    /// <summary>
    /// Field 3, varint, encoded like Offset.
    /// </summary>
    public int Limit;

    /// <summary>
    /// Field 4, varint bool.
    /// </summary>
    public bool IsAllianceMemberRanking;

    public EventRankingRequest()
    {
    }

    /// <summary>
    /// Reads the buffer into this instance. Fields absent from the buffer keep their current
    /// values.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest.Deserialize(buffer, this);
    }

    public static Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest Deserialize(System.IO.Stream stream)
    {
      Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest instance = new Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest();
      Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest.Deserialize(stream, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest DeserializeLengthDelimited(System.IO.Stream stream)
    {
      Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest instance = new Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest();
      Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest DeserializeLength(System.IO.Stream stream, int length)
    {
      Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest instance = new Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest();
      Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest Deserialize(byte[] buffer)
    {
      Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest instance = new Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest();
      using (var ms = new System.IO.MemoryStream(buffer))
        Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest.Deserialize(ms, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest instance)
    {
      using (var ms = new System.IO.MemoryStream(buffer))
        Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Reads until ReadByte returns -1, so the message must occupy the rest of the stream. A field
    /// that appears twice ends with its last value.
    /// </summary>
    public static Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest Deserialize(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest instance)
    {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint fieldId = key.Field;
            if (fieldId == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          // 8 = 1 << 3 | 0, which is field 1 with varint wire type.
          case 8:
            instance.Id = (long) ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            // The 64-bit varint is cut to its low 32 bits. A negative int written by Serialize
            // therefore comes back unchanged, for example -1 as 0xFFFFFFFFFFFFFFFF returns to -1.
            instance.Offset = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.Limit = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            // 32 = 4 << 3 | 0. The bool travels as a one-byte varint.
            instance.IsAllianceMemberRanking = ProtocolParser.ReadBool(stream);
            continue;
        }
      }
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest DeserializeLengthDelimited(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest instance)
    {
      // Converts the relative byte count into an absolute end position. A length of 8 at Position
      // 2 gives a limit of 10.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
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
        // Running out of bytes before the limit is an error here, unlike in the unbounded
        // Deserialize.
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
          case 8:
            instance.Id = (long) ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.Offset = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.Limit = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            instance.IsAllianceMemberRanking = ProtocolParser.ReadBool(stream);
            continue;
        }
      }
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest DeserializeLength(System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest instance)
    {
      // The caller supplies the byte count, and the message ends at Position + length.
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
          case 8:
            instance.Id = (long) ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.Offset = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.Limit = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            instance.IsAllianceMemberRanking = ProtocolParser.ReadBool(stream);
            continue;
        }
      }
      return instance;
    }

    public byte[] ToBytes()
    {
      return Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest.SerializeToBytes(this);
    }

    /// <summary>
    /// Every field is written unconditionally, even when it is zero or false, so the output always
    /// holds four key/value pairs. For example, Id 5, Offset 0, Limit 20 and false encode as
    /// 8,5,16,0,24,20,32,0.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest instance)
    {
      var msField = ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
      // A negative Id becomes a 64-bit pattern and takes ten varint bytes. Reading it back through
      // the (long) cast restores the value.
      ProtocolParser.WriteUInt64(stream, (ulong) instance.Id);
      stream.WriteByte(16);
      // Casting a negative int to ulong sign-extends it, so for example -1 is written as ten
      // bytes.
      ProtocolParser.WriteUInt64(stream, (ulong) instance.Offset);
      stream.WriteByte(24);
      ProtocolParser.WriteUInt64(stream, (ulong) instance.Limit);
      stream.WriteByte(32);
      ProtocolParser.WriteBool(stream, instance.IsAllianceMemberRanking);
      ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest instance)
    {
      using (var ms = new System.IO.MemoryStream())
        {
          Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest.Serialize(ms, instance);
          return ms.ToArray();
        }
    }

    /// <summary>
    /// The message is serialized whole first so its byte count can be written as a varint prefix
    /// ahead of the body.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest instance)
    {
      byte[] buffer = Com.Elroria.Millennium.Protobuf.Events.EventRankingRequest.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }

}
