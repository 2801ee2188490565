/*
 * Encodes and decodes a protocol buffer message whose only field, number 1, holds an ErrorMessage
 * as a nested length-delimited message. Three readers share one loop and differ only in where they
 * stop: Deserialize reads to the end of the stream, DeserializeLengthDelimited first reads a
 * varint byte count, and DeserializeLength takes the count from the caller. The static factory
 * overloads create a fresh instance and pass it to one of these readers. Writing goes through
 * Serialize, which measures the nested message in a pooled MemoryStream before writing it;
 * SerializeToBytes and SerializeLengthDelimited wrap Serialize to produce a byte array or
 * length-prefixed output.
 */
#pragma warning disable 1591

#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using pbc = global::System.Collections.Generic;
#endregion
namespace Com.Elroria.Millennium.Protobuf.Hero {

  #region Messages
  [global::System.Serializable]
  public class SetHeroSkillLevelCheatResponse : pb::IProtoBuf {
    /// <summary>
    /// Stays null when field 1 is absent. Serialize writes nothing for null, so an empty payload
    /// decodes back to a null Error.
    /// </summary>
    public ErrorMessage Error;

    /// <summary>
    /// Decodes into this object rather than a new one, so an Error that is already set is merged
    /// with the incoming one instead of being replaced.
    /// </summary>
    public pb::IProtoBuf ToObject(byte[] buffer)
    {
      return SetHeroSkillLevelCheatResponse.Deserialize (buffer, this);
    }

    public static SetHeroSkillLevelCheatResponse Deserialize(global::System.IO.Stream stream)
    {
      SetHeroSkillLevelCheatResponse instance = new SetHeroSkillLevelCheatResponse();
      SetHeroSkillLevelCheatResponse.Deserialize(stream, instance);
      return instance;
    }

    public static SetHeroSkillLevelCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      SetHeroSkillLevelCheatResponse instance = new SetHeroSkillLevelCheatResponse();
      SetHeroSkillLevelCheatResponse.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static SetHeroSkillLevelCheatResponse DeserializeLength(global::System.IO.Stream stream, int length)
    {
      SetHeroSkillLevelCheatResponse instance = new SetHeroSkillLevelCheatResponse();
      SetHeroSkillLevelCheatResponse.DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// Uses the read-to-end reader, so the buffer must hold exactly one message with no length
    /// prefix in front of it.
    /// </summary>
    public static SetHeroSkillLevelCheatResponse Deserialize(byte[] buffer)
    {
      SetHeroSkillLevelCheatResponse instance = new SetHeroSkillLevelCheatResponse();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        SetHeroSkillLevelCheatResponse.Deserialize(ms, instance);
      return instance;
    }

    public static SetHeroSkillLevelCheatResponse Deserialize(byte[] buffer, SetHeroSkillLevelCheatResponse instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        SetHeroSkillLevelCheatResponse.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Reads keys one byte at a time until ReadByte returns -1. The break inside the switch only
    /// leaves the switch, and the break after it ends the loop. A byte of 10 is field 1 with wire
    /// type 2 (1 &lt;&lt; 3 | 2), the only key this message handles.
    /// </summary>
    public static SetHeroSkillLevelCheatResponse Deserialize(global::System.IO.Stream stream, SetHeroSkillLevelCheatResponse instance)
    {
      while (true)
      {
        int key = stream.ReadByte();
        switch (key)
        {
          case -1:
            break;
          case 10:
            // A repeated field 1 is merged into the existing ErrorMessage rather than overwriting
            // it.
            if (instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          default:
            // Any other key can span several bytes, so ReadKey completes it starting from the byte
            // already read. Field 0 is never valid in protocol buffers and aborts the read; other
            // unknown fields are skipped rather than rejected.
            pb::Key keyObj = pb::ProtocolParser.ReadKey((byte) key, stream);
            uint field = keyObj.Field;
            if (field == 0U)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, keyObj);
            continue;
        }
        break;
      }
      return instance;
    }

    public static SetHeroSkillLevelCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream, SetHeroSkillLevelCheatResponse instance)
    {
      // The varint prefix is read first, so the limit is counted from just after it. For example,
      // a prefix of 5 read at position 0 leaves Position at 1 and sets limit to 6. The stream must
      // support Position.
      long limit = (long) pb::ProtocolParser.ReadUInt32(stream) + stream.Position;
      while (stream.Position < limit)
      {
        int key = stream.ReadByte();
        switch (key)
        {
          case -1:
            // Unlike Deserialize, running out of bytes before the limit is an error here.
            throw new global::System.IO.EndOfStreamException();
          case 10:
            if (instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          default:
            pb::Key keyObj = pb::ProtocolParser.ReadKey((byte) key, stream);
            uint field = keyObj.Field;
            if (field == 0U)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, keyObj);
            continue;
        }
      }
      // A nested field that reads past the limit leaves Position beyond it, and this check turns
      // that overrun into an exception.
      if (stream.Position != limit)
         throw new pb::ProtocolBufferException("Read past max limit");
      return instance;
    }

    public static SetHeroSkillLevelCheatResponse DeserializeLength(global::System.IO.Stream stream, int length, SetHeroSkillLevelCheatResponse instance)
    {
      // The caller supplies the byte count, so no prefix is read; otherwise this matches
      // DeserializeLengthDelimited.
      long limit = stream.Position + (long) length;
      while (stream.Position < limit)
      {
        int key = stream.ReadByte();
        switch (key)
        {
          case -1:
            throw new global::System.IO.EndOfStreamException();
          case 10:
            if (instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          default:
            pb::Key keyObj = pb::ProtocolParser.ReadKey((byte) key, stream);
            uint field = keyObj.Field;
            if (field == 0U)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, keyObj);
            continue;
        }
      }
      if (stream.Position != limit)
         throw new pb::ProtocolBufferException("Read past max limit");
      return instance;
    }

    public byte[] ToBytes()
    {
      return SetHeroSkillLevelCheatResponse.SerializeToBytes(this);
    }

    public static void Serialize(global::System.IO.Stream stream, SetHeroSkillLevelCheatResponse instance)
    {
      // The nested message's size must be written before its bytes, so it is first serialized into
      // a scratch MemoryStream taken from ProtocolParser.Stack and pushed back at the end.
      global::System.IO.MemoryStream memoryStream = pb::ProtocolParser.Stack.Pop();
      if (instance.Error != null)
      {
        stream.WriteByte((byte) 10);
        // The scratch stream is shared through the stack, so it is truncated first; otherwise
        // bytes left by an earlier user would be counted and copied.
        memoryStream.SetLength(0L);
        ErrorMessage.Serialize((global::System.IO.Stream) memoryStream, instance.Error);
        uint length = (uint) memoryStream.Length;
        pb::ProtocolParser.WriteUInt32(stream, length);
        memoryStream.WriteTo(stream);
      }
      pb::ProtocolParser.Stack.Push(memoryStream);
    }


    public static byte[] SerializeToBytes(SetHeroSkillLevelCheatResponse instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        SetHeroSkillLevelCheatResponse.Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, SetHeroSkillLevelCheatResponse instance)
    {
      // The body is produced as an array first because its length must be written as a varint
      // ahead of it.
      byte[] buffer = SetHeroSkillLevelCheatResponse.SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }


  #endregion
  
}

#pragma warning restore 1591
