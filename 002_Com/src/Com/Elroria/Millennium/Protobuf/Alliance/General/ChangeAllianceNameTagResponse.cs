/*
 * Holds the reply to an alliance name and tag change and converts it to and from protocol buffer
 * bytes. The reply carries an error, the alliance, the player, and two repeated lists of
 * quantities and stats. All five fields are length-delimited nested messages. Each Deserialize
 * overload hands a field's bytes to the nested type's DeserializeLengthDelimited, then either adds
 * the result to a list or merges it into an object already present. Serialize writes each nested
 * message into a pooled MemoryStream taken from ProtocolParser.Stack to learn its size, then emits
 * key, size and bytes, and returns the stream to the stack at the end.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.General
{
  [global::System.Serializable]
  public class ChangeAllianceNameTagResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Fields 1 to 3 are single nested messages. Each is written only when non-null. When read into
    /// an instance that already holds one, the new bytes are merged into the existing object rather
    /// than replacing it.
    /// </summary>
    public ErrorMessage Error;

    public Alliance Alliance;

    public Com.Elroria.Millennium.Protobuf.Player.Player Player;

    /// <summary>
    /// Fields 4 and 5 are repeated: each element carries its own key and length prefix. Reading
    /// appends, so deserializing into a reused instance adds to the entries already there.
    /// </summary>
    public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> RemainingConsumable;

    public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      // Deserializes into this instance, so existing nested objects are merged into and the
      // existing lists are appended to.
      return (SilentOrbit.ProtocolBuffers.IProtoBuf)Deserialize(buffer, this);
    }
    public static ChangeAllianceNameTagResponse Deserialize(global::System.IO.Stream stream) 
    { 
      ChangeAllianceNameTagResponse instance = new ChangeAllianceNameTagResponse(); 
      Deserialize(stream, instance); 
      return instance; 
    }
    public static ChangeAllianceNameTagResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      ChangeAllianceNameTagResponse instance = new ChangeAllianceNameTagResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static ChangeAllianceNameTagResponse DeserializeLength(global::System.IO.Stream stream, int length)
    {
      ChangeAllianceNameTagResponse instance = new ChangeAllianceNameTagResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    public static ChangeAllianceNameTagResponse Deserialize(byte[] buffer)
    {
      ChangeAllianceNameTagResponse instance = new ChangeAllianceNameTagResponse();
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static ChangeAllianceNameTagResponse Deserialize(byte[] buffer, ChangeAllianceNameTagResponse instance)
    {
      using(global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static ChangeAllianceNameTagResponse Deserialize(global::System.IO.Stream stream, ChangeAllianceNameTagResponse instance)
    {
      // Both lists are created before parsing so the Add calls below need no null check. After any
      // deserialization they are non-null, and empty when the input had no such entries.
      if (instance.RemainingConsumable == null)
        instance.RemainingConsumable = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if (instance.StatList == null)
        instance.StatList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      while (true)
      {
        // End of stream ends the message, so the rest of the stream must belong to it.
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Every known key has wire type 2: 10, 18, 26, 34 and 42 are fields 1 to 5 shifted left
        // three bits, plus 2.
        switch (keyByte)
        {
          case 10:
            // A second occurrence of field 1 is merged into the object built from the first, as
            // protobuf does for embedded messages, instead of replacing it.
            if (instance.Error == null)
            	instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
            	ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if (instance.Alliance == null)
            	instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
            else
            	Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            continue;
          case 26:
            if (instance.Player == null)
            	instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
            else
            	Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
            continue;
          case 34:
            // Each occurrence of key 34 is one list element, so three occurrences give three
            // entries, in stream order.
            instance.RemainingConsumable.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 42:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          default:
            // An unrecognised key is decoded in full, which may take more than one byte, and
            // SkipKey steps over its value by wire type. Field number 0 is rejected because the
            // wire format never uses it.
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    public static ChangeAllianceNameTagResponse DeserializeLengthDelimited(global::System.IO.Stream stream, ChangeAllianceNameTagResponse instance)
    {
      if (instance.RemainingConsumable == null)
        instance.RemainingConsumable = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if (instance.StatList == null)
        instance.StatList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // Reads the varint length prefix and turns it into an absolute end position, so the stream
      // must support Position. Example: a prefix of 20 read at position 4 leaves Position at 5 and
      // sets limit to 25.
      long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit)
      {
      	int keyByte = stream.ReadByte();
        // Bytes that run out before the limit raise an error, since the prefix promised more.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if (instance.Error == null)
            	instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
            	ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if (instance.Alliance == null)
            	instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
            else
            	Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            continue;
          case 26:
            if (instance.Player == null)
            	instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
            else
            	Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
            continue;
          case 34:
            instance.RemainingConsumable.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 42:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      // A nested message whose own length crossed the limit leaves Position past it, and this
      // check rejects that case.
      if (stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    public static ChangeAllianceNameTagResponse DeserializeLength(global::System.IO.Stream stream, int length, ChangeAllianceNameTagResponse instance)
    {
      if (instance.RemainingConsumable == null)
        instance.RemainingConsumable = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if (instance.StatList == null)
        instance.StatList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // The caller gives the body length directly. Otherwise it is parsed exactly like
      // DeserializeLengthDelimited.
      long limit = stream.Position + length;
      while (stream.Position < limit)
      {
      	int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if (instance.Error == null)
            	instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
            	ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if (instance.Alliance == null)
            	instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
            else
            	Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            continue;
          case 26:
            if (instance.Player == null)
            	instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
            else
            	Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
            continue;
          case 34:
            instance.RemainingConsumable.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 42:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      if (stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }
    public static void Serialize(global::System.IO.Stream stream, ChangeAllianceNameTagResponse instance)
    {
      // One scratch stream is borrowed for the whole call and reset with SetLength(0) before each
      // nested message, so one buffer serves every field.
      global::System.IO.MemoryStream memStream = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        memStream.SetLength(0L);
        // The nested message goes into the scratch stream first because its byte length must be
        // written before its contents. Example: an error that serializes to 3 bytes produces 10,
        // then 3, then those 3 bytes.
        ErrorMessage.Serialize(memStream, instance.Error);
        uint size = (uint) memStream.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size);
        memStream.WriteTo(stream);
      }
      if (instance.Alliance != null)
      {
        stream.WriteByte(18);
        memStream.SetLength(0L);
        Com.Elroria.Millennium.Protobuf.Alliance.Alliance.Serialize(memStream, instance.Alliance);
        uint size = (uint) memStream.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size);
        memStream.WriteTo(stream);
      }
      if (instance.Player != null)
      {
        stream.WriteByte(26);
        memStream.SetLength(0L);
        Com.Elroria.Millennium.Protobuf.Player.Player.Serialize(memStream, instance.Player);
        uint size = (uint) memStream.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size);
        memStream.WriteTo(stream);
      }
      // A null list writes nothing, and neither does an empty one. Either way, a freshly
      // deserialized instance gets an empty list back.
      if (instance.RemainingConsumable != null)
        foreach (Com.Elroria.Millennium.Protobuf.Commons.Quantity i in instance.RemainingConsumable)
        {
          // Every element repeats key 34 with its own length prefix. Two quantities therefore give
          // two separate key, size and body groups.
          stream.WriteByte(34);
          memStream.SetLength(0L);
          Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(memStream, i);
          uint size = (uint) memStream.Length;
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size);
          memStream.WriteTo(stream);
        }
      if (instance.StatList != null)
        foreach (Com.Elroria.Millennium.Protobuf.Commons.Stat j in instance.StatList)
        {
          stream.WriteByte(42);
          memStream.SetLength(0L);
          Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(memStream, j);
          uint size = (uint) memStream.Length;
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size);
          memStream.WriteTo(stream);
        }
      // Returning the scratch stream to the stack lets later Serialize calls borrow it again.
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(memStream);
    }
    public static byte[] SerializeToBytes(ChangeAllianceNameTagResponse instance)
    {
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        // ToArray returns just the written bytes, sized to the serialized message.
        return ms.ToArray();
      }
    }
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ChangeAllianceNameTagResponse instance)
    {
      // Serializes the whole reply first so that its length can be written as a varint prefix.
      // Example: a 130-byte reply is preceded by 0x82 0x01.
      byte[] buffer = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
}
