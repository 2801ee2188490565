/*
 * Stores a single mission id and moves it between the object and the protocol buffers wire format
 * as field 1, a varint under key byte 0x08. Reading goes through one of three loops, which stop at
 * end of stream, after the number of bytes given by a varint length prefix, or after a byte count
 * given by the caller. The overloads without an instance parameter create a fresh object and pass
 * it to these loops. Serialize writes the field, SerializeToBytes wraps it in a memory stream, and
 * SerializeLengthDelimited adds the length prefix that DeserializeLengthDelimited expects.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
namespace Com.Elroria.Millennium.Protobuf.Missions {
  [global::System.Serializable]
  public class CompleteMissionRequest : pb::IProtoBuf {
    public CompleteMissionRequest() {}
    public pb::IProtoBuf ToObject(byte[] buffer)
    {
      // The buffer is read into this object, so when it lacks field 1 the Id already held is kept.
      return CompleteMissionRequest.Deserialize(buffer, this);
    }
    
    /// <summary>
    /// Written as the unsigned reinterpretation of the long and cast back on reading, so negative
    /// ids round-trip; -1 goes out as ten varint bytes.
    /// </summary>
    public long Id = default(long);
  
    public static CompleteMissionRequest Deserialize(global::System.IO.Stream stream)
    {
      CompleteMissionRequest instance = new CompleteMissionRequest();
      CompleteMissionRequest.Deserialize(stream, instance);
      return instance;
    }

    public static CompleteMissionRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      CompleteMissionRequest instance = new CompleteMissionRequest();
      CompleteMissionRequest.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static CompleteMissionRequest DeserializeLength(global::System.IO.Stream stream, int length)
    {
      CompleteMissionRequest instance = new CompleteMissionRequest();
      CompleteMissionRequest.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static CompleteMissionRequest Deserialize(byte[] buffer)
    {
      CompleteMissionRequest instance = new CompleteMissionRequest();
      // The memory stream ends where the buffer ends, so the whole array is read as one message.
      using (var ms = new global::System.IO.MemoryStream(buffer))
        CompleteMissionRequest.Deserialize(ms, instance);
      return instance;
    }

    public static CompleteMissionRequest Deserialize(byte[] buffer, CompleteMissionRequest instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        CompleteMissionRequest.Deserialize(ms, instance);
      return instance;
    }

    public static CompleteMissionRequest Deserialize(global::System.IO.Stream stream, CompleteMissionRequest instance)
    {
      while (true)
      {
        // Reaching end of stream (-1) is the normal end of this loop, because there is no length
        // limit here.
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        
        switch (keyByte)
        {
          default:
          {
            // Keys other than the single byte 8 are decoded in full and their fields skipped by
            // wire type, so extra fields are ignored. A field number of 0 cannot be valid and
            // aborts decoding.
            pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
          }
          case 8: {
            // A later field 1 overwrites an earlier one.
            instance.Id = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          }
        }
      }
      return instance;
    }

    public static CompleteMissionRequest DeserializeLengthDelimited(global::System.IO.Stream stream, CompleteMissionRequest instance)
    {
      // The prefix value counts from the position just after the prefix. For example, a prefix 2
      // at position 10 followed by 08 2A sets the limit to 13, and reading both bytes leaves Id 42
      // at exactly position 13. Reading Position needs a seekable stream.
      long limit = (long)pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        if (stream.Position >= limit)
        {
          // Ending past the limit means a field crossed the message boundary, which is raised as
          // an error.
          if (stream.Position == limit)
            break;
          else
            throw new pb::ProtocolBufferException("Read past max limit");
        }
        
        int keyByte = stream.ReadByte();
        // End of stream inside the declared length is an error here.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        
        switch (keyByte)
        {
          default:
          {
            pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
          }
          case 8: {
            instance.Id = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          }
        }
      }
      
      return instance;
    }

    public static CompleteMissionRequest DeserializeLength(global::System.IO.Stream stream, int length, CompleteMissionRequest instance)
    {
      // The limit is counted from the current position, so a length of 0 reads nothing.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new pb::ProtocolBufferException("Read past max limit");
        }
        
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        
        switch (keyByte)
        {
          default:
          {
            pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
          }
          case 8: {
            instance.Id = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          }
        }
      }
      
      return instance;
    }

  
    public byte[] ToBytes()
    {
      return CompleteMissionRequest.SerializeToBytes(this);
    }

    public static void Serialize(global::System.IO.Stream stream, CompleteMissionRequest instance)
    {   
      var msField = pb::ProtocolParser.Stack.Pop();
      // The id is written even when it is 0, so the encoding is never shorter than two bytes; Id
      // 42 encodes as 08 2A.
      stream.WriteByte(0x8);
      pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
      pb::ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(CompleteMissionRequest instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        CompleteMissionRequest.Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, CompleteMissionRequest instance)
    {
      // The message is fully encoded first so its length is known for the prefix, giving 02 08 2A
      // for Id 42.
      byte[] buffer = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  
  }
  
}

#endregion

#pragma warning restore 1591, 0612
