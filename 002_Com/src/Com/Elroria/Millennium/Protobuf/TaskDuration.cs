/*
 * Carries two int counters, a total duration and the seconds remaining, as a two-field protobuf
 * message read and written through SilentOrbit's ProtocolParser. The static Deserialize overloads
 * all delegate to one of three loops that dispatch on single-byte keys. The loops differ only in
 * where they stop: at end of stream, at a varint length prefix, or at a length given by the
 * caller. Serialize always writes both fields, and the byte-array and length-delimited writers
 * wrap it.
 */
namespace Com.Elroria.Millennium.Protobuf {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  [global::System.Serializable]
  public class TaskDuration : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, a varint truncated to int on read; a negative value is written sign-extended to ten
    /// bytes and truncates back unchanged.
    /// </summary>
    public int SecondsDuration;
    
    public int SecondsUntilEnd;
    #endregion
    
    #region Constructors
    
    public TaskDuration() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Overwrites the fields of this instance from buffer, so fields not present keep their current
    /// values.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)TaskDuration.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static TaskDuration Deserialize(Stream stream) {
      var instance = new TaskDuration();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static TaskDuration DeserializeLengthDelimited(Stream stream) {
      var instance = new TaskDuration();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static TaskDuration DeserializeLength(Stream stream, int length) {
      var instance = new TaskDuration();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static TaskDuration Deserialize(byte[] buffer) {
      var instance = new TaskDuration();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static TaskDuration Deserialize(byte[] buffer, TaskDuration instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Consumes the stream up to its end, so it suits a buffer or stream holding exactly one
    /// message.
    /// </summary>
    public static TaskDuration Deserialize(Stream stream, TaskDuration instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // 8 and 16 are fields 1 and 2 with wire type 0 (varint), that is, the field number times
          // eight.
          case 8:
            instance.SecondsDuration = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SecondsUntilEnd = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Unknown fields are skipped after their key is rebuilt. Field 0 means the stream is
            // out of step and aborts the read.
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static TaskDuration DeserializeLengthDelimited(Stream stream, TaskDuration instance) {
      // A prefix of 5 that leaves Position at 1 gives an end position of 6, and the loop reads
      // fields until Position reaches it.
      long length = ProtocolParser.ReadUInt32(stream);
      length += stream.Position;
      while(stream.Position < length)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.SecondsDuration = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SecondsUntilEnd = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      // Reading past the computed end means a field straddled the boundary, and that is rejected.
      if (stream.Position != length)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static TaskDuration DeserializeLength(Stream stream, int length, TaskDuration instance) {
      // The limit is relative to the current Position, so the caller positions the stream at the
      // message start before calling.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.SecondsDuration = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SecondsUntilEnd = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    #endregion
    
    
    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }
    #region Serialize
    
    /// <summary>
    /// Both fields are written even when zero. SecondsDuration 300 with SecondsUntilEnd 0 gives 08
    /// AC 02 10 00, since 300 splits into the varint bytes AC 02.
    /// </summary>
    public static void Serialize(Stream stream, TaskDuration instance) {
      var msField = ProtocolParser.Stack.Pop();
      
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsDuration);
      
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsUntilEnd);
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(TaskDuration instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Prefixes the serialized body with its byte count, such as 05 before the five bytes above, so
    /// DeserializeLengthDelimited can find where the message ends.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, TaskDuration instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
