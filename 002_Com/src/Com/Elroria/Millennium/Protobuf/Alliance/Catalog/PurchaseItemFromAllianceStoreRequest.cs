namespace Com.Elroria.Millennium.Protobuf.Alliance.Catalog {
  /// <summary>
  /// Message with two fields: field 1 AllianceId, sent as a varint, and field 2 Item, an embedded
  /// Quantity sent length-prefixed; Item must be set before serializing.
  /// </summary>
  [global::System.Serializable]
  public class PurchaseItemFromAllianceStoreRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {
    public PurchaseItemFromAllianceStoreRequest() {
    }
    /// <summary>
    /// Parses the buffer into this same object rather than a new one, so an existing Item is merged
    /// into, not replaced.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return PurchaseItemFromAllianceStoreRequest.Deserialize(buffer, this);
    }
    
    /// <summary>
    /// Field 1; it is cast to ulong on write and back to long on read, so negative values survive
    /// the round trip.
    /// </summary>
    public long AllianceId;
    
    /// <summary>
    /// Field 2; when several field-2 entries appear in the input, each one is merged into the same
    /// Quantity object.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Commons.Quantity Item;
    
    /// <summary>
    /// Reads until the stream ends, so the stream must hold only this message and nothing after it.
    /// </summary>
    public static PurchaseItemFromAllianceStoreRequest Deserialize(global::System.IO.Stream stream) {
      PurchaseItemFromAllianceStoreRequest instance = new PurchaseItemFromAllianceStoreRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    /// <summary>
    /// Expects a varint byte count before the message body, as written by SerializeLengthDelimited.
    /// </summary>
    public static PurchaseItemFromAllianceStoreRequest DeserializeLengthDelimited(global::System.IO.Stream stream) {
      PurchaseItemFromAllianceStoreRequest instance = new PurchaseItemFromAllianceStoreRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    /// <summary>
    /// The caller gives the body size, so no length prefix is read from the stream.
    /// </summary>
    public static PurchaseItemFromAllianceStoreRequest DeserializeLength(global::System.IO.Stream stream, int length) {
      PurchaseItemFromAllianceStoreRequest instance = new PurchaseItemFromAllianceStoreRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static PurchaseItemFromAllianceStoreRequest Deserialize(byte[] buffer) {
      PurchaseItemFromAllianceStoreRequest instance = new PurchaseItemFromAllianceStoreRequest();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static PurchaseItemFromAllianceStoreRequest Deserialize(byte[] buffer, PurchaseItemFromAllianceStoreRequest instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static PurchaseItemFromAllianceStoreRequest Deserialize(global::System.IO.Stream stream, PurchaseItemFromAllianceStoreRequest instance) {
      // The only exit is end of stream; there is no size bound, and an empty stream yields a
      // message with default fields.
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte) {
          
          // A key byte is (field << 3) | wire type: field 1 with wire type 0 (varint) gives 8, and
          // field 2 with wire type 2 (length-delimited) gives (2 << 3) | 2 = 18.
          case 8:
            instance.AllianceId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            if (instance.Item == null)
              instance.Item = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Item);
            continue;
          default:
            // Any other key, including a key longer than one byte, is decoded in full from the
            // byte already read. Its value is then skipped, so unknown fields are dropped; field
            // number 0 is rejected as corrupt input.
            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }
    
    public static PurchaseItemFromAllianceStoreRequest DeserializeLengthDelimited(global::System.IO.Stream stream, PurchaseItemFromAllianceStoreRequest instance) {
      // Turns the prefix into an absolute end position, so the stream must support Position. For
      // example, a prefix of 7 read with Position then at 3 stops the loop at 10.
      long length = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      length += stream.Position;
      while (stream.Position < length){
        int keyByte = stream.ReadByte();
        // Running out of data inside the declared length is an error here, unlike the unbounded
        // Deserialize, which just stops.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte) {
          
          case 8:
            instance.AllianceId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            if (instance.Item == null)
              instance.Item = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Item);
            continue;
          default:
            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      // A field whose value runs across the boundary leaves Position past the end, and this check
      // catches that overrun.
      if (stream.Position != length)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    public static PurchaseItemFromAllianceStoreRequest DeserializeLength(global::System.IO.Stream stream, int length, PurchaseItemFromAllianceStoreRequest instance) {
      // The limit is relative to where reading starts, so callers must position the stream at the
      // message body.
      long limit = stream.Position + length;
      while (stream.Position < limit){
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte) {
          
          case 8:
            instance.AllianceId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            if (instance.Item == null)
              instance.Item = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Item);
            continue;
          default:
            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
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
    
    public byte[] ToBytes() {
      return PurchaseItemFromAllianceStoreRequest.SerializeToBytes(this);
    }
    
    public static void Serialize(global::System.IO.Stream stream, PurchaseItemFromAllianceStoreRequest instance) {
      // Borrows a reusable scratch stream from the parser's shared stack; it is pushed back at the
      // end.
      var msInstanceItem = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // AllianceId is written every time, even when it is 0.
      stream.WriteByte(8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
      if(instance.Item == null)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Item is required by the proto specification.");
      stream.WriteByte(18);
      // The scratch stream may still hold bytes from earlier use, so it is cleared first.
      msInstanceItem.SetLength(0);
      Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msInstanceItem, instance.Item);
      // The length prefix must be written before the payload, which is why Item is serialized into
      // the scratch stream first. If Item takes 5 bytes, the output is 18, then 5, then those 5
      // bytes.
      uint msInstanceItemLength = (uint)msInstanceItem.Length;
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msInstanceItemLength);
      msInstanceItem.WriteTo(stream);
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msInstanceItem);
    }
    
    /// <summary>
    /// Uses a fresh MemoryStream, so the returned array holds only this message, with no length
    /// prefix.
    /// </summary>
    public static byte[] SerializeToBytes(PurchaseItemFromAllianceStoreRequest instance) {
      using (var ms = new global::System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Writes the byte count first and then the body, which is the layout
    /// DeserializeLengthDelimited expects.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PurchaseItemFromAllianceStoreRequest instance) {
      byte[] buffer = PurchaseItemFromAllianceStoreRequest.SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
  
}
