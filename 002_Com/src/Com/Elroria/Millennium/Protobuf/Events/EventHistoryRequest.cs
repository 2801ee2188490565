/*
 * Encodes and decodes a protocol buffer message whose only known field is RegionId, field 1. Every
 * static Deserialize overload ends in one of two parsing loops. One reads to the end of the
 * stream; the other stops at a byte limit, which is given directly or read as a varint length
 * prefix. Serialize writes the message, and SerializeToBytes and SerializeLengthDelimited wrap it.
 * ToBytes and ToObject are the instance entry points.
 */
namespace Com.Elroria.Millennium.Protobuf.Events {
  [global::System.Serializable]
  public class EventHistoryRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {

    public EventHistoryRequest() {}
    
    /// <summary>
    /// Parses into this same object rather than a new one, so a field absent from the buffer keeps
    /// the value it already had.
    /// </summary>
    public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }
    
    /// <summary>
    /// Field 1, sent as a varint. A negative value is cast to ulong, so it is sign-extended and
    /// written as ten bytes. Reading truncates it back to int, so -1 round-trips as -1.
    /// </summary>
    public int RegionId;
    public static EventHistoryRequest Deserialize(global::System.IO.Stream stream) {
      EventHistoryRequest instance = new EventHistoryRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static EventHistoryRequest DeserializeLengthDelimited(global::System.IO.Stream stream) {
      EventHistoryRequest instance = new EventHistoryRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static EventHistoryRequest DeserializeLength(global::System.IO.Stream stream, int length)
    {
      EventHistoryRequest instance = new EventHistoryRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }    
    
    public static EventHistoryRequest Deserialize(byte[] buffer) {
      EventHistoryRequest instance = new EventHistoryRequest();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static EventHistoryRequest Deserialize(byte[] buffer, EventHistoryRequest instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Treats everything up to the end of the stream as one message, so it cannot be used where
    /// more data follows; the length-delimited form handles that case. A repeated field 1
    /// overwrites RegionId, so the last value wins.
    /// </summary>
    public static EventHistoryRequest Deserialize(global::System.IO.Stream stream, EventHistoryRequest instance) {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // Key byte 8 is field 1 with wire type 0, that is (1 << 3) | 0. Only keys that fit in a
          // single byte can match a case here; longer keys fall to the default branch.
          case 8:
            instance.RegionId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            // Unknown fields are skipped according to their wire type, so extra fields do not stop
            // the parse. ReadKey reads any further key bytes that follow this first one.
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
  
    public static EventHistoryRequest DeserializeLengthDelimited(global::System.IO.Stream stream, EventHistoryRequest instance) {
      long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      return DeserializeLength(stream, (int)length, instance);
    }

    public static EventHistoryRequest DeserializeLength(global::System.IO.Stream stream, int length, EventHistoryRequest instance) {
      // Needs a stream that reports Position. Example: length 2 at position 10 gives limit 12. The
      // bytes 08 05 set RegionId to 5 and leave Position at 12, ending the loop exactly at the
      // limit.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Inside a bounded message, the stream ending early is an error, unlike the unbounded
        // loop, where it means the message is complete.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.RegionId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    

    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }

    /// <summary>
    /// RegionId is written even when it is 0, so the output always has at least two bytes: RegionId
    /// 5 gives 08 05.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, EventHistoryRequest instance) {
      var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

      stream.WriteByte(8);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.RegionId);

      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
  
    public static byte[] SerializeToBytes(EventHistoryRequest instance) {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Serializes to a temporary array first, because the varint length prefix comes before the
    /// body and the body's size is only known once it is written.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, EventHistoryRequest instance) {
      byte[] data = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

  }

}
