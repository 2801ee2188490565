/*
 * Encodes and decodes a protocol-buffer response with an optional ErrorMessage (field 1) and a
 * list of WorldMapBookmark entries (field 2), both nested length-delimited messages. Decoding runs
 * a key-dispatch loop in three variants: to the end of input, to a length prefix it reads, or to a
 * length the caller gives. Each nested body goes to that type's DeserializeLengthDelimited, which
 * reads its own prefix. Encoding writes each nested message into a scratch MemoryStream popped
 * from ProtocolParser.Stack, so its size can be written before its bytes. It pushes that stream
 * back when done.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using scg = global::System.Collections.Generic;
#region Messages
namespace Com.Elroria.Millennium.Protobuf.Worldmap {
  [global::System.Serializable]
  public class GetWorldMapBookmarksResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Field 1; stays null when absent from the input, and Serialize writes nothing for it when
    /// null.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    /// <summary>
    /// Field 2; each occurrence in the input appends one bookmark, and a null list is replaced by
    /// an empty one before reading.
    /// </summary>
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark> WorldMapBookmark;
    
    /// <summary>
    /// Decodes into this instance: a present Error is read into rather than replaced, and bookmarks
    /// are appended to any already held.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return  Deserialize(buffer, this);
    }
    
    public static Com.Elroria.Millennium.Protobuf.Worldmap.GetWorldMapBookmarksResponse Deserialize(global::System.IO.Stream stream) {
      var instance = new Com.Elroria.Millennium.Protobuf.Worldmap.GetWorldMapBookmarksResponse();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static Com.Elroria.Millennium.Protobuf.Worldmap.GetWorldMapBookmarksResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
      var instance = new Com.Elroria.Millennium.Protobuf.Worldmap.GetWorldMapBookmarksResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static Com.Elroria.Millennium.Protobuf.Worldmap.GetWorldMapBookmarksResponse DeserializeLength(global::System.IO.Stream stream, int length) {
      var instance = new Com.Elroria.Millennium.Protobuf.Worldmap.GetWorldMapBookmarksResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static Com.Elroria.Millennium.Protobuf.Worldmap.GetWorldMapBookmarksResponse Deserialize(byte[] buffer) {
      var instance = new Com.Elroria.Millennium.Protobuf.Worldmap.GetWorldMapBookmarksResponse();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static Com.Elroria.Millennium.Protobuf.Worldmap.GetWorldMapBookmarksResponse Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Worldmap.GetWorldMapBookmarksResponse instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Runs until ReadByte returns -1 where a key is expected, so the whole buffer or stream is
    /// taken as one message.
    /// </summary>
    public static Com.Elroria.Millennium.Protobuf.Worldmap.GetWorldMapBookmarksResponse Deserialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Worldmap.GetWorldMapBookmarksResponse instance) {
      if(instance.WorldMapBookmark == null)
        instance.WorldMapBookmark = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark>();
      while (true)
      {
        int key = stream.ReadByte();
        if (key == -1)
          break;
        switch (key)
        {
        // Keys not handled below, including multi-byte ones, are completed by ReadKey and skipped
        // by wire type; field number 0 means the stream is misaligned, so it throws.
        default:
          var keyStruct = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
          uint field = keyStruct.Field;
          if (field == 0)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyStruct);
          continue;
        // 10 is field 1 with wire type 2 (1 << 3 | 2). If Error appears a second time, it is read
        // into the existing object, combining with the first instead of creating a new one.
        case 10: {
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          }
        // 18 is field 2 with wire type 2 (2 << 3 | 2); each occurrence builds a new bookmark, so
        // two occurrences give two list entries.
        case 18: {
            instance.WorldMapBookmark.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream));
            continue;
          }
        }
      }
      return instance;
    }

    /// <summary>
    /// Reads a varint byte count and stops exactly that many bytes after it. Each nested bookmark's
    /// prefix and body are consumed inside this window. Ending past the limit throws, and running
    /// out of input before it throws EndOfStreamException.
    /// </summary>
    public static Com.Elroria.Millennium.Protobuf.Worldmap.GetWorldMapBookmarksResponse DeserializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Worldmap.GetWorldMapBookmarksResponse instance) {
      if(instance.WorldMapBookmark == null)
        instance.WorldMapBookmark = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark>();
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int key = stream.ReadByte();
        if (key == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (key)
        {
        default:
          var keyStruct = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
          uint field = keyStruct.Field;
          if (field == 0)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyStruct);
          continue;
        case 10: {
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          }
        case 18: {
            instance.WorldMapBookmark.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream));
            continue;
          }
        }
      }
      return instance;
    }

    /// <summary>
    /// The caller passes the length, so no prefix is read; the limit counts from the current
    /// Position, which the stream must support.
    /// </summary>
    public static Com.Elroria.Millennium.Protobuf.Worldmap.GetWorldMapBookmarksResponse DeserializeLength(global::System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Worldmap.GetWorldMapBookmarksResponse instance) {
      if(instance.WorldMapBookmark == null)
        instance.WorldMapBookmark = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark>();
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
        int key = stream.ReadByte();
        if (key == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (key)
        {
        default:
          var keyStruct = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
          uint field = keyStruct.Field;
          if (field == 0)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyStruct);
          continue;
        case 10: {
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          }
        case 18: {
            instance.WorldMapBookmark.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream));
            continue;
          }
        }
      }
      return instance;
    }

    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }
    
    /// <summary>
    /// A nested message's size is only known once it is written. So each one is serialized into the
    /// scratch stream first, and then its key, a size varint and the scratch bytes go to the
    /// output.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Worldmap.GetWorldMapBookmarksResponse instance) {
      var ms = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // With a null Error and a null or empty bookmark list nothing is written, so the encoding is
      // zero bytes long.
      if (instance.Error != null) {
        stream.WriteByte(10);
        // Clearing the scratch stream before each nested message keeps earlier bytes out of both
        // the size and the copy.
        ms.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(ms, instance.Error);
        // An ErrorMessage whose body is 3 bytes is written as 0A 03 followed by those 3 bytes.
        uint size = (uint)ms.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size);
        ms.WriteTo(stream);
      }
      if (instance.WorldMapBookmark != null)
      foreach (var element in instance.WorldMapBookmark)
      {
        // Each bookmark gets its own key 18 and size, in list order, with the scratch stream reset
        // per element for the same reason as above.
        stream.WriteByte(18);
        ms.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.Serialize(ms, element);
        uint size = (uint)ms.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size);
        ms.WriteTo(stream);
      }
      // Puts the scratch stream back on ProtocolParser.Stack, from which it was popped at the
      // start.
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
    }
    
    /// <summary>
    /// Collects the encoding in a fresh MemoryStream and returns its contents as a new array.
    /// </summary>
    public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Worldmap.GetWorldMapBookmarksResponse instance) {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Prefixes the whole encoding with its length as a varint, matching
    /// DeserializeLengthDelimited; an empty response writes the single byte 00.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Worldmap.GetWorldMapBookmarksResponse instance)
    {
      byte[] buffer = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
  
}
#endregion


#endregion Designer generated code
