/*
 * Reads and writes the bookmark-creation request, holding a world-map position, a name and a
 * bookmark type, in the protocol buffers wire format. Every Deserialize overload ends up in one of
 * three key-reading loops that differ only in where they stop: at the end of the stream, at a
 * varint length prefix, or at a byte count the caller passes in. Serialize first writes the nested
 * position into a pooled scratch stream so its length is known before its bytes are copied out. It
 * then writes the name when present and always writes the type.
 */
#pragma warning disable 0612, 1591, 0414
namespace Com.Elroria.Millennium.Protobuf.Worldmap {
[global::System.Serializable]
public class CreateWorldMapBookmarkRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Field 1, sent with key 10. Serialize throws when this is null, so it must be set before
    /// encoding.
    /// </summary>
    public WorldMapPosition WorldMapPosition;
    /// <summary>
    /// Field 2, sent with key 18. It is left out of the output when null, so decoding a message
    /// without it keeps the instance's current value.
    /// </summary>
    public string Name;
    /// <summary>
    /// Field 3, sent with key 24. It is written on every Serialize, even when it holds the enum's
    /// zero value.
    /// </summary>
    public WorldMapBookmarkType Type;

    public CreateWorldMapBookmarkRequest() {}
    /// <summary>
    /// Decodes into this same object, so fields missing from the buffer keep their current values
    /// and position data is merged rather than replaced.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {return Deserialize(buffer, this);}

    public static CreateWorldMapBookmarkRequest Deserialize(global::System.IO.Stream stream) {
      var instance = new CreateWorldMapBookmarkRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static CreateWorldMapBookmarkRequest DeserializeLengthDelimited(global::System.IO.Stream stream) {
      var instance = new CreateWorldMapBookmarkRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static CreateWorldMapBookmarkRequest DeserializeLength(global::System.IO.Stream stream, int length) {
      var instance = new CreateWorldMapBookmarkRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static CreateWorldMapBookmarkRequest Deserialize(byte[] buffer) {
      var instance = new CreateWorldMapBookmarkRequest();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static CreateWorldMapBookmarkRequest Deserialize(byte[] buffer, CreateWorldMapBookmarkRequest instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Consumes the whole stream. A -1 from ReadByte is the only normal exit, so the stream must
    /// hold exactly one message.
    /// </summary>
    public static CreateWorldMapBookmarkRequest Deserialize(global::System.IO.Stream stream, CreateWorldMapBookmarkRequest instance) {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Each case label is a whole one-byte key, the field number shifted left three bits plus
        // the wire type. For example, 10 is 1<<3|2, field 1 length-delimited, and 24 is 3<<3|0,
        // field 3 as a varint.
        switch (keyByte)
        {
          case 10:
            // When field 1 appears again, its bytes are merged into the existing object instead of
            // replacing it.
            if (instance.WorldMapPosition == null)
              instance.WorldMapPosition = WorldMapPosition.DeserializeLengthDelimited(stream);
            else
              WorldMapPosition.DeserializeLengthDelimited(stream, instance.WorldMapPosition);
            continue;
          case 18:
            instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 24:
            // The varint is cast straight to the enum, so numbers with no named member pass
            // through unchecked.
            instance.Type = (global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmarkType) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;

          default:
            // Keys that match no case, including multi-byte keys for higher field numbers, are
            // decoded in full here and their payload is skipped, so unknown fields do not break
            // decoding.
            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            var field = key.Field;
            // Field number 0 is never valid on the wire and means the reader has lost its place in
            // the data.
            if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    public static CreateWorldMapBookmarkRequest DeserializeLengthDelimited(global::System.IO.Stream stream, CreateWorldMapBookmarkRequest instance) {
      // Turns the varint prefix into an absolute end position. For example, a prefix of 12 read
      // when Position is 40 makes the loop stop at 52.
      long length = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      length += stream.Position;
      while (stream.Position < length)
      {
        int keyByte = stream.ReadByte();
        // Inside a bounded message, running out of data before the limit is an error rather than a
        // normal end.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if (instance.WorldMapPosition == null)
              instance.WorldMapPosition = WorldMapPosition.DeserializeLengthDelimited(stream);
            else
              WorldMapPosition.DeserializeLengthDelimited(stream, instance.WorldMapPosition);
            continue;
          case 18:
            instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 24:
            instance.Type = (global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmarkType) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
      // A nested value or skipped field that runs past the limit leaves Position beyond it, and
      // that is rejected here.
      if (stream.Position != length)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }

    public static CreateWorldMapBookmarkRequest DeserializeLength(global::System.IO.Stream stream, int length, CreateWorldMapBookmarkRequest instance) {
      // The caller supplies the byte count, so no prefix is read from the stream.
      long limit = stream.Position + length;
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if (instance.WorldMapPosition == null)
              instance.WorldMapPosition = WorldMapPosition.DeserializeLengthDelimited(stream);
            else
              WorldMapPosition.DeserializeLengthDelimited(stream, instance.WorldMapPosition);
            continue;
          case 18:
            instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 24:
            instance.Type = (global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmarkType) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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

    public static void Serialize(global::System.IO.Stream stream, CreateWorldMapBookmarkRequest instance) {
      // Borrows a scratch MemoryStream from the parser's shared pool. The nested message is
      // written there first because its byte length must come before its bytes on the wire.
      var msField1 = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      if (instance.WorldMapPosition == null)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("WorldMapPosition is required by the proto specification.");
      stream.WriteByte(10);
      // SetLength(0) clears bytes left over from the pooled stream's previous user.
      msField1.SetLength(0); WorldMapPosition.Serialize(msField1, instance.WorldMapPosition);
      uint varintField1 = (uint) msField1.Length;
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, varintField1);
      msField1.WriteTo(stream);
      if (instance.Name != null)
      {
        stream.WriteByte(18);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
      }
      stream.WriteByte(24);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Type);
      // Returns the scratch stream to the pool so later Serialize calls can reuse it.
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField1);
    }
		
		public static byte[] SerializeToBytes(CreateWorldMapBookmarkRequest instance) {
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
    
    /// <summary>
    /// Serializes into a temporary array first so the varint length can be written ahead of the
    /// body, which matches what DeserializeLengthDelimited expects.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, CreateWorldMapBookmarkRequest instance) {
      var data = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }

}

#pragma warning restore 0612, 1591, 0414
