/*
 * Reads and writes the bookmark-creation response, an optional error message and an optional
 * bookmark, both nested messages, in the protocol buffers wire format. The Deserialize overloads
 * all reach one of three loops that differ only in where they stop: at the end of the stream, at a
 * varint length prefix, or at a byte count the caller passes in. Serialize passes each present
 * field through one pooled scratch stream so each length prefix is known before its bytes. It
 * writes nothing for a null field, so an instance with both fields null encodes to zero bytes.
 */
#pragma warning disable 0612, 1591, 0414
namespace Com.Elroria.Millennium.Protobuf.Worldmap {
[global::System.Serializable]
public class CreateWorldMapBookmarkResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Field 1, sent with key 10. Neither Serialize nor the readers require either field, so a
    /// decoded response can hold the error, the bookmark, both or neither.
    /// </summary>
    public ErrorMessage Error;
    /// <summary>
    /// Field 2, sent with key 18.
    /// </summary>
    public WorldMapBookmark WorldMapBookmark;

    public CreateWorldMapBookmarkResponse() {}
    /// <summary>
    /// Decodes into this same object, so fields missing from the buffer keep their current values
    /// and nested objects that already exist are merged into.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {return Deserialize(buffer, this);}

    public static CreateWorldMapBookmarkResponse Deserialize(global::System.IO.Stream stream) {
      var instance = new CreateWorldMapBookmarkResponse();
      Deserialize(stream, instance);
      return instance;
    }

    public static CreateWorldMapBookmarkResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
      var instance = new CreateWorldMapBookmarkResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static CreateWorldMapBookmarkResponse DeserializeLength(global::System.IO.Stream stream, int length) {
      var instance = new CreateWorldMapBookmarkResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static CreateWorldMapBookmarkResponse Deserialize(byte[] buffer) {
      var instance = new CreateWorldMapBookmarkResponse();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static CreateWorldMapBookmarkResponse Deserialize(byte[] buffer, CreateWorldMapBookmarkResponse instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static CreateWorldMapBookmarkResponse Deserialize(global::System.IO.Stream stream, CreateWorldMapBookmarkResponse instance) {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Key 10 is 1<<3|2 and key 18 is 2<<3|2, fields 1 and 2 as length-delimited data. Every
        // other key goes to the default case.
        switch (keyByte)
        {
          case 10:
            // Merging into an existing Error keeps its earlier values wherever the new bytes do
            // not set them.
            if (instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if (instance.WorldMapBookmark == null)
              instance.WorldMapBookmark = WorldMapBookmark.DeserializeLengthDelimited(stream);
            else
              WorldMapBookmark.DeserializeLengthDelimited(stream, instance.WorldMapBookmark);
            continue;

          default:
            // Unmatched keys, including multi-byte ones, are decoded in full and their payload is
            // skipped. A field number of 0 means the reader has lost its place and stops decoding
            // with an exception.
            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            var field = key.Field;
            if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    public static CreateWorldMapBookmarkResponse DeserializeLengthDelimited(global::System.IO.Stream stream, CreateWorldMapBookmarkResponse instance) {
      // Turns the varint prefix into an absolute end position. For example, a prefix of 30 read at
      // Position 5 gives a limit of 35.
      long length = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      length += stream.Position;
      while (stream.Position < length)
      {
        int keyByte = stream.ReadByte();
        // Inside a bounded message, the data ending before the limit is an error, not a normal
        // end.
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
            if (instance.WorldMapBookmark == null)
              instance.WorldMapBookmark = WorldMapBookmark.DeserializeLengthDelimited(stream);
            else
              WorldMapBookmark.DeserializeLengthDelimited(stream, instance.WorldMapBookmark);
            continue;

          default:
            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            var field = key.Field;
            if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      // Position ends beyond the limit when a nested message or skipped field runs past it, and
      // that is rejected.
      if (stream.Position != length)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }

    public static CreateWorldMapBookmarkResponse DeserializeLength(global::System.IO.Stream stream, int length, CreateWorldMapBookmarkResponse instance) {
      // Same loop as above, but the caller supplies the byte count, so no prefix is read.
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
            if (instance.WorldMapBookmark == null)
              instance.WorldMapBookmark = WorldMapBookmark.DeserializeLengthDelimited(stream);
            else
              WorldMapBookmark.DeserializeLengthDelimited(stream, instance.WorldMapBookmark);
            continue;

          default:
            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            var field = key.Field;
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
		
		public byte[] ToBytes() { return SerializeToBytes(this); }

    public static void Serialize(global::System.IO.Stream stream, CreateWorldMapBookmarkResponse instance) {
      // One scratch stream serves both fields in turn. This works because WriteTo copies each
      // field's bytes to the output before the next SetLength(0) clears them.
      var msField1 = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        msField1.SetLength(0); ErrorMessage.Serialize(msField1, instance.Error);
        uint varintField1 = (uint) msField1.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, varintField1);
        msField1.WriteTo(stream);
      }
      if (instance.WorldMapBookmark != null)
      {
        stream.WriteByte(18);
        // Clearing here drops the Error bytes already copied out. Without it, the bookmark's
        // length prefix would count both messages.
        msField1.SetLength(0); WorldMapBookmark.Serialize(msField1, instance.WorldMapBookmark);
        uint varintField2 = (uint) msField1.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, varintField2);
        msField1.WriteTo(stream);
      }
      // Returns the scratch stream to the shared pool for later Serialize calls.
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField1);
    }
		
		public static byte[] SerializeToBytes(CreateWorldMapBookmarkResponse instance) {
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
    
    /// <summary>
    /// Builds the whole body first so its length can be written as a varint ahead of it, which
    /// matches what DeserializeLengthDelimited reads.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, CreateWorldMapBookmarkResponse instance) {
      var data = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }

}

#pragma warning restore 0612, 1591, 0414
