/*
 * Holds one 64-bit mission id and converts it to and from the protocol buffers wire format. On the
 * wire the id is field 1, varint-encoded, under the single key byte 0x08. The static Deserialize,
 * DeserializeLengthDelimited and DeserializeLength loops differ only in where reading stops: at
 * end of stream, after the number of bytes given by a varint length prefix, or after a byte count
 * the caller supplies. The overloads without an instance parameter create a new object and pass it
 * to these loops. Serialize, SerializeToBytes and SerializeLengthDelimited produce the matching
 * output, so what SerializeLengthDelimited writes reads back through DeserializeLengthDelimited.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
namespace Com.Elroria.Millennium.Protobuf.Missions {
  [global::System.Serializable]
  public class CollectMissionRequest : pb::IProtoBuf {
    public CollectMissionRequest() {}
    public pb::IProtoBuf ToObject(byte[] buffer)
    {
      // Reads into this existing object rather than a new one, so an id absent from the buffer
      // leaves the current Id in place.
      return CollectMissionRequest.Deserialize(buffer, this);
    }
    
    /// <summary>
    /// Zero until set. Negative values survive a round trip because they are written as the 64-bit
    /// two's-complement pattern and cast back on reading; -1 becomes 0xFFFFFFFFFFFFFFFF and takes
    /// ten varint bytes.
    /// </summary>
    public long Id = default(long);
  
    public static CollectMissionRequest Deserialize(global::System.IO.Stream stream)
    {
      CollectMissionRequest instance = new CollectMissionRequest();
      CollectMissionRequest.Deserialize(stream, instance);
      return instance;
    }

    public static CollectMissionRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      CollectMissionRequest instance = new CollectMissionRequest();
      CollectMissionRequest.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static CollectMissionRequest DeserializeLength(global::System.IO.Stream stream, int length)
    {
      CollectMissionRequest instance = new CollectMissionRequest();
      CollectMissionRequest.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static CollectMissionRequest Deserialize(byte[] buffer)
    {
      CollectMissionRequest instance = new CollectMissionRequest();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        CollectMissionRequest.Deserialize(ms, instance);
      return instance;
    }

    public static CollectMissionRequest Deserialize(byte[] buffer, CollectMissionRequest instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        CollectMissionRequest.Deserialize(ms, instance);
      return instance;
    }

    public static CollectMissionRequest Deserialize(global::System.IO.Stream stream, CollectMissionRequest instance)
    {
      while (true)
      {
        // The key is read one byte at a time. A return of -1 means the stream has ended, and that
        // is the only normal way out of this loop, so everything up to end of stream is taken as
        // one message.
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        
        // Key byte 8 is (field 1 << 3) | wire type 0, so it is matched directly. Any other byte
        // may start a longer key and is decoded in full in the default branch.
        switch (keyByte)
        {
          default:
          {
            // Unknown fields are skipped according to their wire type, so bytes for fields this
            // class does not define do not stop parsing.
            pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
          }
          case 8: {
            // A repeated field 1 simply overwrites the earlier value, so the last one in the
            // stream wins.
            instance.Id = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          }
        }
      }
      return instance;
    }

    public static CollectMissionRequest DeserializeLengthDelimited(global::System.IO.Stream stream, CollectMissionRequest instance)
    {
      // The limit is the value of the varint length prefix plus the position just after reading
      // it. For example, prefix 2 followed by 08 05, read from position 0, gives limit 3. After
      // reading 08 and 05 the position is 3, so the loop stops with Id 5. This needs a stream
      // whose Position can be read.
      long limit = (long)pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Landing exactly on the limit ends the message. Passing it means a field ran across the
        // boundary, which is reported as an error instead of silently consuming the next message's
        // bytes.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new pb::ProtocolBufferException("Read past max limit");
        }
        
        int keyByte = stream.ReadByte();
        // Running out of data before the limit is an error here, unlike in the unbounded
        // Deserialize.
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

    public static CollectMissionRequest DeserializeLength(global::System.IO.Stream stream, int length, CollectMissionRequest instance)
    {
      // With length 0 the loop ends at once and the instance comes back unchanged.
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
      return CollectMissionRequest.SerializeToBytes(this);
    }

    public static void Serialize(global::System.IO.Stream stream, CollectMissionRequest instance)
    {   
      var msField = pb::ProtocolParser.Stack.Pop();
      // Field 1 is always written, even when Id is 0, so the output is never empty; Id 5 gives the
      // two bytes 08 05.
      stream.WriteByte(0x8);
      pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
      pb::ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(CollectMissionRequest instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        CollectMissionRequest.Serialize(ms, instance);
        // ToArray returns only the bytes written, so the result is exactly the encoded message.
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, CollectMissionRequest instance)
    {
      // Serializing into a byte array first supplies the length needed for the varint prefix; Id 5
      // gives 02 08 05.
      byte[] buffer = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  
  }
  
}

#endregion

#pragma warning restore 1591, 0612
