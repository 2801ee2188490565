/*
 * Encodes and decodes the two protocol buffer messages of an alliance mail exchange. The request
 * carries text, a subject, a receiver id and repeated map positions and bookmarks; the response
 * carries an optional error. Every Deserialize overload ends in one of three loops that switch on
 * the raw key byte: the first reads until the stream ends, the second reads a varint length prefix
 * first, and the third takes the length from the caller. Serialize writes fields in field-number
 * order. It borrows a MemoryStream from ProtocolParser.Stack to measure each nested message before
 * writing its length prefix. ToBytes, SerializeToBytes and SerializeLengthDelimited all build on
 * Serialize.
 */
#pragma warning disable CS1591, CS0612, NVY0001
#region Designer generated code

namespace Com.Elroria.Millennium.Protobuf.Mail {

  #region Messages
  /// <summary>
  /// Request message. Text and Subject must be non-null for Serialize to succeed, ReceiverPlayerId
  /// is always written, and the two lists are written element by element only when they are
  /// non-null.
  /// </summary>
  [global::System.Serializable]
  public class SendAllianceMailRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {

    /// <summary>
    /// Field 1, read from key byte 10 (field 1, wire type 2, length-delimited) as a UTF-8 string.
    /// Serialize throws if it is null, while an empty string is written with a zero length.
    /// </summary>
    public string Text;

    /// <summary>
    /// Field 2, key byte 18; it has the same required-string handling as Text.
    /// </summary>
    public string Subject;

    /// <summary>
    /// player id of mail receiver
    /// </summary>
    public long ReceiverPlayerId;

    /// <summary>
    /// list of coordinates
    /// </summary>
    public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition> Coordinates;

    /// <summary>
    /// Field 5, key byte 42. Each occurrence in the input appends one bookmark, so the order on the
    /// wire is kept.
    /// </summary>
    public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark> WorldMapBookmarks;

    /// <summary>
    /// Merges the bytes into this existing object rather than a fresh one. Scalars present in the
    /// buffer overwrite the current values, and list entries are appended to whatever the lists
    /// already hold.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return SendAllianceMailRequest.Deserialize (buffer, this);
    }

    /// <summary>
    /// Reads until the stream reports its end, so the stream must hold exactly one message with
    /// nothing after it; any trailing bytes would be parsed as more fields.
    /// </summary>
    public static SendAllianceMailRequest Deserialize(global::System.IO.Stream stream)
    {
      var instance = new SendAllianceMailRequest();
      return Deserialize(stream, instance);
    }

    /// <summary>
    /// Counterpart of SerializeLengthDelimited. It expects a varint byte count in front of the
    /// message and stops exactly at the message's end, leaving the stream positioned at the next
    /// record.
    /// </summary>
    public static SendAllianceMailRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      var instance = new SendAllianceMailRequest();
      SendAllianceMailRequest.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    /// <summary>
    /// For callers that already know the message size; no prefix is read.
    /// </summary>
    public static SendAllianceMailRequest DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new SendAllianceMailRequest();
      SendAllianceMailRequest.DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// An empty buffer gives an instance with null strings, ReceiverPlayerId 0 and two empty lists,
    /// because the loop ends at once.
    /// </summary>
    public static SendAllianceMailRequest Deserialize(byte[] buffer)
    {
      var instance = new SendAllianceMailRequest();
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Same merge behaviour as ToObject, applied to a caller-supplied instance.
    /// </summary>
    public static SendAllianceMailRequest Deserialize(byte[] buffer, SendAllianceMailRequest instance)
    {
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Unbounded decoder; reaching the end of the stream is the normal way out, not an error.
    /// </summary>
    public static SendAllianceMailRequest Deserialize(global::System.IO.Stream stream, SendAllianceMailRequest instance)
    {
      // The lists are created only when missing, so each repeated element below can be appended
      // directly; any entries already present are not cleared.
      if(instance.Coordinates == null)
        instance.Coordinates = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition>();
      if(instance.WorldMapBookmarks == null)
        instance.WorldMapBookmarks = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Known fields are matched on the whole key byte, which is (field number << 3) | wire
        // type. For example, 24 is field 3 with wire type 0 (varint). This shortcut works because
        // keys for field numbers up to 15 fit in one byte.
        switch (keyByte)
        {
          case 10:
            instance.Text = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.Subject = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 24:
            // The varint is read as unsigned and cast back, so a negative id comes back unchanged.
            // Serialize writes such an id as its 64-bit two's-complement pattern, which takes ten
            // varint bytes for -1.
            instance.ReceiverPlayerId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 34:
            // Each element is its own length-prefixed WorldMapPosition, so repeated key 34 entries
            // accumulate in wire order.
            instance.Coordinates.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream));
            continue;
          case 42:
            instance.WorldMapBookmarks.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream));
            continue;
          default:
            // For an unrecognised byte, ReadKey treats it as the first byte of a key varint. It
            // finishes multi-byte keys for larger field numbers and yields the field number and
            // wire type.
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            // Field number 0 is not valid in protocol buffers, so reaching it means the reader has
            // lost its place in the data.
            if(field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            // Unknown fields are skipped according to their wire type, so messages carrying fields
            // this class does not define still decode.
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }

    /// <summary>
    /// Bounded decoder: reading stops at the end position computed from the prefix instead of at
    /// the end of the stream.
    /// </summary>
    public static SendAllianceMailRequest DeserializeLengthDelimited(global::System.IO.Stream stream, SendAllianceMailRequest instance)
    {
      if(instance.Coordinates == null)
        instance.Coordinates = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition>();
      if(instance.WorldMapBookmarks == null)
        instance.WorldMapBookmarks = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark>();
      long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      // The prefix counts the bytes after itself, so the limit is taken after the prefix is read.
      // For example, prefix 5 read at position 0 leaves Position at 1 and gives a limit of 6. This
      // needs a stream that supports Position.
      limit += stream.Position;
      while (true)
      {
        // Landing exactly on the limit is the normal end. Being past it means a field or nested
        // message ran over the declared size.
        if(stream.Position >= limit)
        {
          if(stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        
        int keyByte = stream.ReadByte();
        // Inside a bound, running out of data is an error, unlike in the unbounded loop, because
        // the prefix promised more bytes.
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.Text = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.Subject = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 24:
            instance.ReceiverPlayerId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 34:
            instance.Coordinates.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream));
            continue;
          case 42:
            instance.WorldMapBookmarks.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream));
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if(field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }

    /// <summary>
    /// Same bounded loop as DeserializeLengthDelimited, with the byte count supplied by the caller.
    /// </summary>
    public static SendAllianceMailRequest DeserializeLength(global::System.IO.Stream stream, int length, SendAllianceMailRequest instance)
    {
      if(instance.Coordinates == null)
        instance.Coordinates = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition>();
      if(instance.WorldMapBookmarks == null)
        instance.WorldMapBookmarks = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark>();
      // The length is measured from the current Position. A length of 0 returns the instance with
      // only its lists initialised.
      long limit = stream.Position + length;
      while (true)
      {
        if(stream.Position >= limit)
        {
          if(stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.Text = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.Subject = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 24:
            instance.ReceiverPlayerId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 34:
            instance.Coordinates.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream));
            continue;
          case 42:
            instance.WorldMapBookmarks.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream));
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if(field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }

    /// <summary>
    /// Instance shortcut to SerializeToBytes; it is the counterpart of ToObject.
    /// </summary>
    public byte[] ToBytes()
    {
      return SendAllianceMailRequest.SerializeToBytes(this);
    }

    /// <summary>
    /// Writes fields 1 to 5 in order, with no length prefix for the whole message. The borrowed
    /// msInstance is used only to size nested messages.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, SendAllianceMailRequest instance)
    {
      // Buffer taken from the pool shared through ProtocolParser.Stack; the Push at the end hands
      // it back.
      global::System.IO.MemoryStream msInstance = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

      // A null Text throws before anything is written to the stream, whereas a null Subject throws
      // after Text has already been written.
      if (instance.Text == null)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Text is required by the proto specification.");
      stream.WriteByte(10);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Text));
      if (instance.Subject == null)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Subject is required by the proto specification.");
      stream.WriteByte(18);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Subject));
      // ReceiverPlayerId has no default check, so 0 is still written as key 24 followed by one
      // zero byte.
      stream.WriteByte(24);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.ReceiverPlayerId);
      // A null or empty list writes nothing, and either one decodes back as an empty list.
      if(instance.Coordinates != null)
      {
        foreach(var coordinate in instance.Coordinates)
        {
          stream.WriteByte(34);
          // Resets the shared buffer so each element's measured length covers only that element's
          // bytes.
          msInstance.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.Serialize(msInstance, coordinate);
          // A nested message's size is known only once it is fully written. That is why it goes to
          // msInstance first and is copied to the stream after its varint length.
          uint length = (uint)msInstance.Length;
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
          msInstance.WriteTo(stream);
        }
      }
      if(instance.WorldMapBookmarks != null)
      {
        foreach(var bookmark in instance.WorldMapBookmarks)
        {
          stream.WriteByte(42);
          msInstance.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.Serialize(msInstance, bookmark);
          uint length = (uint)msInstance.Length;
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
          msInstance.WriteTo(stream);
        }
      }
      // Returns the buffer so later Serialize calls can reuse it.
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msInstance);
    }

    /// <summary>
    /// Builds a fresh MemoryStream for each call and returns its contents as a new array.
    /// </summary>
    public static byte[] SerializeToBytes(SendAllianceMailRequest instance)
    {
      using(var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Serializes to an array first because the varint length must come before the body. For
    /// example, a 300-byte body gets the two-byte prefix 0xAC 0x02.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, SendAllianceMailRequest instance)
    {
      var data = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) data.Length);
      stream.Write(data, 0, data.Length);
    }
  }

  /// <summary>
  /// Response message with a single optional field 1, the error. An instance without Error
  /// serializes to zero bytes.
  /// </summary>
  [global::System.Serializable]
  public class SendAllianceMailResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {

    /// <summary>
    /// Left null when the response carries no error.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;

    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return SendAllianceMailResponse.Deserialize (buffer, this);
    }

    public static SendAllianceMailResponse Deserialize(global::System.IO.Stream stream)
    {
      var instance = new SendAllianceMailResponse();
      return Deserialize(stream, instance);
    }

    public static SendAllianceMailResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      var instance = new SendAllianceMailResponse();
      SendAllianceMailResponse.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static SendAllianceMailResponse DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new SendAllianceMailResponse();
      SendAllianceMailResponse.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static SendAllianceMailResponse Deserialize(byte[] buffer)
    {
      var instance = new SendAllianceMailResponse();
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static SendAllianceMailResponse Deserialize(byte[] buffer, SendAllianceMailResponse instance)
    {
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Unbounded decoder; an empty input leaves Error null.
    /// </summary>
    public static SendAllianceMailResponse Deserialize(global::System.IO.Stream stream, SendAllianceMailResponse instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          case 10:
            // A second occurrence of key 10 merges into the existing Error instead of replacing
            // it, as protocol buffers do for embedded messages.
            if(instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if(field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }

    /// <summary>
    /// Same field handling as Deserialize, bounded by the varint prefix that is read first.
    /// </summary>
    public static SendAllianceMailResponse DeserializeLengthDelimited(global::System.IO.Stream stream, SendAllianceMailResponse instance)
    {
      long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        if(stream.Position >= limit)
        {
          if(stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if(field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }

    /// <summary>
    /// Bounded by a caller-given length measured from the current Position.
    /// </summary>
    public static SendAllianceMailResponse DeserializeLength(global::System.IO.Stream stream, int length, SendAllianceMailResponse instance)
    {
      long limit = stream.Position + length;
      while (true)
      {
        if(stream.Position >= limit)
        {
          if(stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if(field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }

    public byte[] ToBytes()
    {
      return SendAllianceMailResponse.SerializeToBytes(this);
    }

    /// <summary>
    /// Error is written only when it is set. It is sized in msInstance first because its length
    /// prefix comes before it.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, SendAllianceMailResponse instance)
    {
      global::System.IO.MemoryStream msInstance = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        msInstance.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msInstance, instance.Error);
        uint length = (uint)msInstance.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        msInstance.WriteTo(stream);
      }
      // The buffer is pushed back whether or not Error was written.
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msInstance);
    }

    public static byte[] SerializeToBytes(SendAllianceMailResponse instance)
    {
      using(var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Writes the prefix and then the body; the output pairs with DeserializeLengthDelimited.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, SendAllianceMailResponse instance)
    {
      var data = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) data.Length);
      stream.Write(data, 0, data.Length);
    }
  }

  #endregion
  
}
#pragma warning restore CS1591, CS0612, NVY0001
#endregion Designer generated code
