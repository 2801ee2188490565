/*
 * Encodes and decodes a protobuf response with an optional Error as field 1 and an optional
 * Mission as field 2, each an embedded length-delimited message. The decoding loops pass each
 * embedded body to ErrorMessage or MissionData. They create the object the first time the field
 * appears and merge into it if the field appears again. Serialize reuses one scratch MemoryStream
 * from ProtocolParser.Stack for both fields, measuring each body before writing its length and
 * bytes.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.IO;
using System.Collections.Generic;

namespace Com.Elroria.Millennium.Protobuf.Missions
{
  [Serializable]
  public class StartMissionQueryResponse : IProtoBuf
  {
    /// <summary>
    /// Null when the message had no field 1. Serialize then leaves the field out entirely, and the
    /// same rules apply to Mission.
    /// </summary>
    public ErrorMessage Error;
    public MissionData Mission;

    /// <summary>
    /// Decodes into this instance, so an Error or Mission that is already set is merged with the
    /// incoming data rather than replaced.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer)
    {
      return StartMissionQueryResponse.Deserialize(buffer, this);
    }

    public static StartMissionQueryResponse Deserialize(Stream stream)
    {
      StartMissionQueryResponse instance = new StartMissionQueryResponse();
      StartMissionQueryResponse.Deserialize(stream, instance);
      return instance;
    }

    public static StartMissionQueryResponse DeserializeLengthDelimited(Stream stream)
    {
      StartMissionQueryResponse instance = new StartMissionQueryResponse();
      StartMissionQueryResponse.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static StartMissionQueryResponse DeserializeLength(Stream stream, int length)
    {
      StartMissionQueryResponse instance = new StartMissionQueryResponse();
      StartMissionQueryResponse.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static StartMissionQueryResponse Deserialize(byte[] buffer)
    {
      StartMissionQueryResponse instance = new StartMissionQueryResponse();
      using(MemoryStream ms = new MemoryStream(buffer))
        StartMissionQueryResponse.Deserialize(ms, instance);
      return instance;
    }

    public static StartMissionQueryResponse Deserialize(byte[] buffer, StartMissionQueryResponse instance)
    {
      using(MemoryStream ms = new MemoryStream(buffer))
        StartMissionQueryResponse.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Reads until end of stream, so a caller must not pass a stream that holds anything after this
    /// response.
    /// </summary>
    public static StartMissionQueryResponse Deserialize(Stream stream, StartMissionQueryResponse instance)
    {
      while(true)
      {
        int keyByte = stream.ReadByte();
        switch(keyByte)
        {
          case -1:
            return instance;
          // Key 10 is field 1 with wire type 2. A repeated occurrence is decoded into the existing
          // object, following protobuf's rule that repeated embedded messages merge.
          case 10:
            if(instance.Error == null)
            {
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              continue;
            }
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // Key 18 is field 2 with wire type 2, handled the same way as field 1.
          case 18:
            if(instance.Mission == null)
            {
              instance.Mission = MissionData.DeserializeLengthDelimited(stream);
              continue;
            }
            MissionData.DeserializeLengthDelimited(stream, instance.Mission);
            continue;
          default:
            // Unknown or multi-byte keys are read in full and skipped. Field 0 is treated as
            // stream corruption.
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            if(key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
    }

    /// <summary>
    /// Reads this message's own length prefix first. Each embedded field's prefix is read by its
    /// DeserializeLengthDelimited call, and that call must stop at its own limit for Position to
    /// land on this one.
    /// </summary>
    public static StartMissionQueryResponse DeserializeLengthDelimited(Stream stream, StartMissionQueryResponse instance)
    {
      long length = (long) ProtocolParser.ReadUInt32(stream);
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        switch(keyByte)
        {
          case -1:
            throw new EndOfStreamException();
          case 10:
            if(instance.Error == null)
            {
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              continue;
            }
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if(instance.Mission == null)
            {
              instance.Mission = MissionData.DeserializeLengthDelimited(stream);
              continue;
            }
            MissionData.DeserializeLengthDelimited(stream, instance.Mission);
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            if(key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      // If a nested body ran past this message's end, Position exceeds limit and decoding fails
      // here instead of returning a partly filled response.
      if(stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }

    public static StartMissionQueryResponse DeserializeLength(Stream stream, int length, StartMissionQueryResponse instance)
    {
      long limit = stream.Position + (long) length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        switch(keyByte)
        {
          case -1:
            throw new EndOfStreamException();
          case 10:
            if(instance.Error == null)
            {
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              continue;
            }
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if(instance.Mission == null)
            {
              instance.Mission = MissionData.DeserializeLengthDelimited(stream);
              continue;
            }
            MissionData.DeserializeLengthDelimited(stream, instance.Mission);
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
      return StartMissionQueryResponse.SerializeToBytes(this);
    }

    /// <summary>
    /// Fields are written in number order and only when non-null, so a response with neither field
    /// set serializes to zero bytes.
    /// </summary>
    public static void Serialize(Stream stream, StartMissionQueryResponse instance)
    {
      MemoryStream memoryStream = ProtocolParser.Stack.Pop();
      if(instance.Error != null)
      {
        stream.WriteByte((byte) 10);
        // The scratch stream is cleared in each branch. It is shared with the Mission branch, and
        // a stream from the stack can still hold bytes from an earlier Serialize, since streams
        // are pushed back without clearing.
        memoryStream.SetLength(0L);
        ErrorMessage.Serialize(memoryStream, instance.Error);
        // This length becomes the prefix. Example: a 12-byte Error body is written as 0A 0C
        // followed by those 12 bytes.
        uint number = (uint) memoryStream.Length;
        ProtocolParser.WriteUInt32(stream, number);
        memoryStream.WriteTo(stream);
      }
      if(instance.Mission != null)
      {
        stream.WriteByte((byte) 18);
        memoryStream.SetLength(0L);
        MissionData.Serialize(memoryStream, instance.Mission);
        uint number = (uint) memoryStream.Length;
        ProtocolParser.WriteUInt32(stream, number);
        memoryStream.WriteTo(stream);
      }
      // Returns the scratch stream to the shared stack whether or not either field was written.
      ProtocolParser.Stack.Push(memoryStream);
    }

    public static byte[] SerializeToBytes(StartMissionQueryResponse instance)
    {
      using(MemoryStream stream = new MemoryStream())
      {
        StartMissionQueryResponse.Serialize(stream, instance);
        return stream.ToArray();
      }
    }

    /// <summary>
    /// Example: a response whose whole body is 14 bytes is written as 0E followed by those bytes,
    /// which DeserializeLengthDelimited then reads back.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, StartMissionQueryResponse instance)
    {
      byte[] bytes = StartMissionQueryResponse.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) bytes.Length);
      stream.Write(bytes, 0, bytes.Length);
    }

  }
}
