/*
 * Encodes and decodes a protocol buffer message with an optional ScheduledEvent as field 1, a
 * repeated list of Commons.Stat as field 2 and a repeated list of Commons.Quantity as field 3.
 * Reading creates both lists first and then runs a key loop, either to the end of the stream or up
 * to a byte limit. Each embedded message is passed to its type's DeserializeLengthDelimited, and
 * repeated entries are appended in wire order. Writing borrows a scratch stream from
 * ProtocolParser.Stack to measure each embedded message, writes tag, length and bytes, then
 * returns the stream.
 */
namespace Com.Elroria.Millennium.Protobuf.Events {
  [global::System.Serializable]
  public class EventProgressNotice : SilentOrbit.ProtocolBuffers.IProtoBuf {

    public EventProgressNotice() {}
    
    /// <summary>
    /// Decodes into this object, so an existing Event is merged and both lists grow by the decoded
    /// entries rather than being reset.
    /// </summary>
    public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }
    
    /// <summary>
    /// Field 1. It stays null if the message does not contain it; a repeated occurrence is merged
    /// into the existing object.
    /// </summary>
    public ScheduledEvent Event;
    /// <summary>
    /// Repeated field 2, one Stat per occurrence on the wire.
    /// </summary>
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatChanges;
    /// <summary>
    /// Repeated field 3, one Quantity per occurrence on the wire.
    /// </summary>
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> ConsumableInventory;
    public static EventProgressNotice Deserialize(global::System.IO.Stream stream) {
      EventProgressNotice instance = new EventProgressNotice();
      Deserialize(stream, instance);
      return instance;
    }

    public static EventProgressNotice DeserializeLengthDelimited(global::System.IO.Stream stream) {
      EventProgressNotice instance = new EventProgressNotice();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static EventProgressNotice DeserializeLength(global::System.IO.Stream stream, int length)
    {
      EventProgressNotice instance = new EventProgressNotice();
      DeserializeLength(stream, length, instance);
      return instance;
    }    
    
    public static EventProgressNotice Deserialize(byte[] buffer) {
      EventProgressNotice instance = new EventProgressNotice();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static EventProgressNotice Deserialize(byte[] buffer, EventProgressNotice instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static EventProgressNotice Deserialize(global::System.IO.Stream stream, EventProgressNotice instance) {
      // Both lists are created before the loop, so the Add calls below need no null checks and
      // callers get non-null lists even when a field is absent.
      if(instance.StatChanges == null)
        instance.StatChanges = new global::System.Collections.Generic.List<Commons.Stat>();
      if(instance.ConsumableInventory == null)
        instance.ConsumableInventory = new global::System.Collections.Generic.List<Commons.Quantity>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // Key byte 10 is field 1 with wire type 2: a varint length followed by a ScheduledEvent
          // body.
          case 10:
            if(instance.Event == null)
              instance.Event = ScheduledEvent.DeserializeLengthDelimited(stream);
            else
              ScheduledEvent.DeserializeLengthDelimited(stream, instance.Event);
            continue;
          // Key byte 18 is field 2 with wire type 2; each occurrence appends one decoded Stat.
          case 18:
            instance.StatChanges.Add(Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          // Key byte 26 is field 3 with wire type 2, since 3 << 3 | 2 = 26; each occurrence
          // appends one decoded Quantity.
          case 26:
            instance.ConsumableInventory.Add(Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          default:
            // Unknown fields are read in full and skipped by wire type. Field number 0 never
            // appears in valid data, so it raises an exception.
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
  
    /// <summary>
    /// The lists are set up before the length prefix is read, so a message of length 0 still leaves
    /// both non-null.
    /// </summary>
    public static EventProgressNotice DeserializeLengthDelimited(global::System.IO.Stream stream, EventProgressNotice instance) {
      if(instance.StatChanges == null)
        instance.StatChanges = new global::System.Collections.Generic.List<Commons.Stat>();
      if(instance.ConsumableInventory == null)
        instance.ConsumableInventory = new global::System.Collections.Generic.List<Commons.Quantity>();
      long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      return DeserializeLength(stream, (int)length, instance);
    }

    public static EventProgressNotice DeserializeLength(global::System.IO.Stream stream, int length, EventProgressNotice instance) {
      if(instance.StatChanges == null)
        instance.StatChanges = new global::System.Collections.Generic.List<Commons.Stat>();
      if(instance.ConsumableInventory == null)
        instance.ConsumableInventory = new global::System.Collections.Generic.List<Commons.Quantity>();
      // Example: length 0 makes limit equal to the current Position, so the loop ends at once,
      // with Event null and both lists empty. A nested read that runs past the limit throws
      // instead of ending the loop.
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
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if(instance.Event == null)
              instance.Event = ScheduledEvent.DeserializeLengthDelimited(stream);
            else
              ScheduledEvent.DeserializeLengthDelimited(stream, instance.Event);
            continue;
          case 18:
            instance.StatChanges.Add(Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            instance.ConsumableInventory.Add(Commons.Quantity.DeserializeLengthDelimited(stream));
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

    public static void Serialize(global::System.IO.Stream stream, EventProgressNotice instance) {
      // Borrowed for the whole method and pushed back at its end; each embedded message below
      // reuses it after clearing it.
      var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

      // A null Event writes no bytes for field 1, so the decoded copy also has a null Event.
      if (instance.Event != null)
      {
        stream.WriteByte(10);
        msField.SetLength(0);
        ScheduledEvent.Serialize(msField, instance.Event);
        uint msFieldLength = (uint)msField.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msFieldLength);
        msField.WriteTo(stream);
      }
      // Each Stat becomes its own tag, length and body triple. Example: two Stats of 4 and 6 bytes
      // are written as 12 04, then 4 bytes, then 12 06, then 6 bytes.
      if (instance.StatChanges != null) {
        foreach (var instanceStatChange in instance.StatChanges)
        {
          stream.WriteByte(18);
          msField.SetLength(0);
          Commons.Stat.Serialize(msField, instanceStatChange);
          uint msFieldLength = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msFieldLength);
          msField.WriteTo(stream);
        }
      }
      // Written after all StatChanges. A null or empty list adds nothing, and decoding then yields
      // an empty list.
      if (instance.ConsumableInventory != null) {
        foreach (var instanceConsumableInventory in instance.ConsumableInventory)
        {
          stream.WriteByte(26);
          msField.SetLength(0);
          Commons.Quantity.Serialize(msField, instanceConsumableInventory);
          uint msFieldLength = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msFieldLength);
          msField.WriteTo(stream);
        }
      }

      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
  
    public static byte[] SerializeToBytes(EventProgressNotice instance) {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Prefixes the serialized bytes with their count as a varint, so a reader can use
    /// DeserializeLengthDelimited to take exactly this message off a shared stream.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, EventProgressNotice instance) {
      byte[] data = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

  }

}
