/*
 * Holds the reply to a scheduled event history request, an optional error and a list of past
 * events, and converts it to and from protocol buffer bytes. Reading uses one of two loops: one
 * runs until the stream ends, the other until a byte count, from a prefix or from the caller, is
 * used up. Both add to the instance they are given rather than replacing it. Writing puts each
 * present field out as a tag byte, its length and its bytes.
 */
namespace Com.Elroria.Millennium.Protobuf.Events {
  [global::System.Serializable]
  public class GetScheduledEventHistoryResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {

    public GetScheduledEventHistoryResponse() {}
    
    /// <summary>
    /// Fills this instance from the buffer and returns it, so what it already held is merged with
    /// the new data.
    /// </summary>
    public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }
    
    public ErrorMessage Error;
    /// <summary>
    /// Field 2, one entry per past event in the order the events were read.
    /// </summary>
    public global::System.Collections.Generic.List<ScheduledEventHistory> PastEvents;
    public static GetScheduledEventHistoryResponse Deserialize(global::System.IO.Stream stream) {
      GetScheduledEventHistoryResponse instance = new GetScheduledEventHistoryResponse();
      Deserialize(stream, instance);
      return instance;
    }

    public static GetScheduledEventHistoryResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
      GetScheduledEventHistoryResponse instance = new GetScheduledEventHistoryResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static GetScheduledEventHistoryResponse DeserializeLength(global::System.IO.Stream stream, int length)
    {
      GetScheduledEventHistoryResponse instance = new GetScheduledEventHistoryResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }    
    
    public static GetScheduledEventHistoryResponse Deserialize(byte[] buffer) {
      GetScheduledEventHistoryResponse instance = new GetScheduledEventHistoryResponse();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static GetScheduledEventHistoryResponse Deserialize(byte[] buffer, GetScheduledEventHistoryResponse instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static GetScheduledEventHistoryResponse Deserialize(global::System.IO.Stream stream, GetScheduledEventHistoryResponse instance) {
      // Creating the list first means a message with no events still gives an empty list, not
      // null.
      if(instance.PastEvents == null)
        instance.PastEvents = new global::System.Collections.Generic.List<ScheduledEventHistory>();
      while (true)
      {
        // Reads until the stream ends; one byte is enough to recognise the two known keys.
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // Key byte 10 is field 1 with wire type 2 (1 × 8 + 2): a length-prefixed ErrorMessage. A
          // second occurrence merges into the first rather than replacing it.
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // Key byte 18 is field 2 with wire type 2 (2 × 8 + 2); each occurrence appends one
          // event.
          case 18:
            instance.PastEvents.Add(ScheduledEventHistory.DeserializeLengthDelimited(stream));
            continue;
          default:
            // Any other field is read as a full key, which may run on past this byte, and its
            // value is skipped, so unknown fields are dropped.
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
  
    public static GetScheduledEventHistoryResponse DeserializeLengthDelimited(global::System.IO.Stream stream, GetScheduledEventHistoryResponse instance) {
      if(instance.PastEvents == null)
        instance.PastEvents = new global::System.Collections.Generic.List<ScheduledEventHistory>();
      // The prefix counts the bytes of the message body that follows it.
      long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      return DeserializeLength(stream, (int)length, instance);
    }

    public static GetScheduledEventHistoryResponse DeserializeLength(global::System.IO.Stream stream, int length, GetScheduledEventHistoryResponse instance) {
      if(instance.PastEvents == null)
        instance.PastEvents = new global::System.Collections.Generic.List<ScheduledEventHistory>();
      // Needs a stream that reports Position; reading stops exactly at the limit, and going past
      // it, as when a nested field is longer than the room left, throws.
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
        // Running out of bytes before the limit means the message was cut short.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            instance.PastEvents.Add(ScheduledEventHistory.DeserializeLengthDelimited(stream));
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

    public static void Serialize(global::System.IO.Stream stream, GetScheduledEventHistoryResponse instance) {
      // Each nested message is written into this borrowed scratch stream first so its length can
      // be written before it; the stream goes back on the stack at the end.
      var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // Clearing it before each field keeps the previous field's bytes out.
        msField.SetLength(0);
        ErrorMessage.Serialize(msField, instance.Error);
        uint msFieldLength = (uint)msField.Length;
        // Example: a 5-byte ErrorMessage comes out as 10, 5, then its 5 bytes.
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msFieldLength);
        msField.WriteTo(stream);
      }
      if (instance.PastEvents != null) {
        // One tag, length and body per event, in list order; a null or empty list writes nothing.
        foreach (var instanceEvent in instance.PastEvents)
        {
          stream.WriteByte(18);
          msField.SetLength(0);
          ScheduledEventHistory.Serialize(msField, instanceEvent);
          uint msFieldLength = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msFieldLength);
          msField.WriteTo(stream);
        }
      }

      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
  
    public static byte[] SerializeToBytes(GetScheduledEventHistoryResponse instance) {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, GetScheduledEventHistoryResponse instance) {
      // The body is built separately so its total length is known before the prefix is written.
      byte[] data = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

  }

}
