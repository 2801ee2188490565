/*
 * Encodes and decodes a protobuf message with a single field, Id, stored as field 1 in varint
 * form. Each Deserialize overload creates or takes an instance and runs one of three loops. The
 * loops stop at end of stream, at a varint length prefix, or at a length the caller gives.
 * SerializeToBytes and SerializeLengthDelimited both wrap Serialize, which writes the one key and
 * value.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.IO;
using System.Collections.Generic;

namespace Com.Elroria.Millennium.Protobuf.Missions
{
  [Serializable]
  public class StartMissionQueryRequest : IProtoBuf
  {
    /// <summary>
    /// Always written, even when zero. If field 1 appears more than once on the wire, the last
    /// value is kept.
    /// </summary>
    public long Id;

    /// <summary>
    /// Overwrites Id on this instance only if the buffer contains field 1, then returns the same
    /// object.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer)
    {
      return StartMissionQueryRequest.Deserialize(buffer, this);
    }

    public static StartMissionQueryRequest Deserialize(Stream stream)
    {
      StartMissionQueryRequest instance = new StartMissionQueryRequest();
      StartMissionQueryRequest.Deserialize(stream, instance);
      return instance;
    }

    public static StartMissionQueryRequest DeserializeLengthDelimited(Stream stream)
    {
      StartMissionQueryRequest instance = new StartMissionQueryRequest();
      StartMissionQueryRequest.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static StartMissionQueryRequest DeserializeLength(Stream stream, int length)
    {
      StartMissionQueryRequest instance = new StartMissionQueryRequest();
      StartMissionQueryRequest.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static StartMissionQueryRequest Deserialize(byte[] buffer)
    {
      StartMissionQueryRequest instance = new StartMissionQueryRequest();
      using(MemoryStream ms = new MemoryStream(buffer))
        StartMissionQueryRequest.Deserialize(ms, instance);
      return instance;
    }

    public static StartMissionQueryRequest Deserialize(byte[] buffer, StartMissionQueryRequest instance)
    {
      using(MemoryStream ms = new MemoryStream(buffer))
        StartMissionQueryRequest.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// With no length bound, the loop ends only at end of stream, so any bytes after the message
    /// are parsed as more fields.
    /// </summary>
    public static StartMissionQueryRequest Deserialize(Stream stream, StartMissionQueryRequest instance)
    {
      while(true)
      {
        int keyByte = stream.ReadByte();
        switch(keyByte)
        {
          case -1:
            return instance;
          case 8:
            instance.Id = (long) ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            // Any key other than the one-byte key 8 is read in full and skipped. That includes
            // field 1 with a different wire type and any field numbered 16 or higher, which needs
            // a two-byte key. Field 0 is rejected as corrupt.
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            if(key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
    }

    public static StartMissionQueryRequest DeserializeLengthDelimited(Stream stream, StartMissionQueryRequest instance)
    {
      // The stream must support Position. A message cut short throws EndOfStreamException, and one
      // that overruns its limit throws ProtocolBufferException.
      long length = (long) ProtocolParser.ReadUInt32(stream);
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        switch(keyByte)
        {
          case -1:
            throw new EndOfStreamException();
          case 8:
            instance.Id = (long) ProtocolParser.ReadUInt64(stream);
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

    public static StartMissionQueryRequest DeserializeLength(Stream stream, int length, StartMissionQueryRequest instance)
    {
      // The caller supplies the length, so no prefix is read. The same end-of-stream and overrun
      // checks apply.
      long limit = stream.Position + (long) length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        switch(keyByte)
        {
          case -1:
            throw new EndOfStreamException();
          case 8:
            instance.Id = (long) ProtocolParser.ReadUInt64(stream);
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
      return StartMissionQueryRequest.SerializeToBytes(this);
    }

    /// <summary>
    /// Output is key byte 8 followed by the varint. Id 5 gives 08 05, Id 300 gives 08 AC 02, and a
    /// negative Id takes the full ten-byte varint of its two's complement.
    /// </summary>
    public static void Serialize(Stream stream, StartMissionQueryRequest instance)
    {
      MemoryStream memoryStream = ProtocolParser.Stack.Pop();
      stream.WriteByte((byte) 8);
      ProtocolParser.WriteUInt64(stream, (ulong) instance.Id);
      ProtocolParser.Stack.Push(memoryStream);
    }

    public static byte[] SerializeToBytes(StartMissionQueryRequest instance)
    {
      using(MemoryStream stream = new MemoryStream())
      {
        StartMissionQueryRequest.Serialize(stream, instance);
        return stream.ToArray();
      }
    }

    /// <summary>
    /// The body is built in its own array so the length prefix can be written before it.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, StartMissionQueryRequest instance)
    {
      byte[] bytes = StartMissionQueryRequest.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) bytes.Length);
      stream.Write(bytes, 0, bytes.Length);
    }

  }
}
