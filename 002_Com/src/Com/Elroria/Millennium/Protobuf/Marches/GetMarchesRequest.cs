/*
 * Reads and writes a protocol buffer message whose only known field is field 1: a repeated list of
 * 64-bit integers held in MarchIds, each sent as its own varint. Every deserialize overload ends
 * in one of three loops. One reads to the end of the stream, one stops at a varint length prefix,
 * and one stops at a length the caller gives. Each loop appends to MarchIds rather than replacing
 * it, so refilling an instance keeps its earlier ids. Serialization writes a tag byte and a varint
 * per id, and the length-delimited form builds the whole body first to learn its size.
 */
namespace Com.Elroria.Millennium.Protobuf.Marches {

  [global::System.Serializable]
  public class GetMarchesRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {
  /// <summary>
  /// May be null when serializing, which then writes nothing; every deserialize path creates the
  /// list if it is null.
  /// </summary>
  public global::System.Collections.Generic.List<long> MarchIds;

  public GetMarchesRequest() {}
  
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      // Fills this same instance and returns it, so any ids already in MarchIds stay in front of
      // the decoded ones.
      return Deserialize(buffer, this);
    }

    public static GetMarchesRequest Deserialize(global::System.IO.Stream stream) {
      GetMarchesRequest instance = new GetMarchesRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static GetMarchesRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
        GetMarchesRequest instance = new GetMarchesRequest();
        DeserializeLengthDelimited(stream, instance);
        return instance;
    }

    public static GetMarchesRequest DeserializeLength(global::System.IO.Stream stream, int length)
    {
        GetMarchesRequest instance = new GetMarchesRequest();
        DeserializeLength(stream, length, instance);
        return instance;
    }

    public static GetMarchesRequest Deserialize(byte[] buffer) {
      GetMarchesRequest instance = new GetMarchesRequest();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static GetMarchesRequest Deserialize(byte[] buffer, GetMarchesRequest instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static GetMarchesRequest Deserialize(global::System.IO.Stream stream, GetMarchesRequest instance) {
      if(instance.MarchIds == null)
        instance.MarchIds = new global::System.Collections.Generic.List<long>();
      while (true)
      {
        // Tag 8 is field 1 with wire type 0 (1 << 3 | 0) and fits in one byte, so it is matched on
        // the raw byte without decoding a key; for example, id 300 arrives as 08 AC 02.
        int key = stream.ReadByte();
        if (key == -1)
          break;
        if(key == 8){
          // The varint is read unsigned and cast back to long, which keeps the bit pattern, so a
          // negative id comes back as the same negative value.
          instance.MarchIds.Add((long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
          continue;
        }
        // Any other byte starts a full key; the byte already consumed is handed in so the varint
        // key is decoded from its start.
        SilentOrbit.ProtocolBuffers.Key keyStruct = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
        uint fieldId = keyStruct.Field;
        switch(fieldId) {
          
          default:
            // Field number 0 cannot occur in valid data, so it is treated as a corrupt or
            // misaligned stream.
            if(fieldId == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            
            // Unknown fields are skipped by wire type, so extra fields from a sender are ignored
            // rather than rejected.
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyStruct);
            continue;
        }
      }
      
      return instance;
    }

    public static GetMarchesRequest DeserializeLengthDelimited(global::System.IO.Stream stream, GetMarchesRequest instance)
    {
      if(instance.MarchIds == null)
        instance.MarchIds = new global::System.Collections.Generic.List<long>();
      // Turns the varint prefix into an absolute end position, so the stream must report Position;
      // a prefix of 3 read at position 10 leaves Position 11 and gives limit 14.
      long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
      	// Stopping exactly on the limit ends the message; passing it means the last field ran
      	// across the boundary.
      	if(stream.Position >= limit){
          if(stream.Position == limit)    
        	  break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int key = stream.ReadByte();
        // Inside a bounded message, running out of data before the limit means truncation, unlike
        // the unbounded loop where end of stream is the normal finish.
        if (key == -1)
          throw new System.IO.EndOfStreamException();
        if(key == 8){
          instance.MarchIds.Add((long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
          continue;
        }
        SilentOrbit.ProtocolBuffers.Key keyStruct = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
        uint fieldId = keyStruct.Field;
        switch(fieldId) {
          
          default:
            if(fieldId == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyStruct);
            continue;
        }
      }
      
      return instance;
    }

    public static GetMarchesRequest DeserializeLength(global::System.IO.Stream stream, int length, GetMarchesRequest instance)
    {
      if(instance.MarchIds == null)
        instance.MarchIds = new global::System.Collections.Generic.List<long>();
      // The caller's length is counted from the current position, so no prefix is read here.
      long limit = stream.Position + length;
      while (true)
      {
        if(stream.Position >= limit){
          if(stream.Position == limit)    
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int key = stream.ReadByte();
        if (key == -1)
          throw new System.IO.EndOfStreamException();
        if(key == 8){
          instance.MarchIds.Add((long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
          continue;
        }
        SilentOrbit.ProtocolBuffers.Key keyStruct = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
        uint fieldId = keyStruct.Field;
        switch(fieldId) {
          
          default:
            if(fieldId == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyStruct);
            continue;
        }
      }
      
      return instance;
    }
  public byte[] ToBytes() {
    return SerializeToBytes(this);
  }

  public static void Serialize(global::System.IO.Stream stream, GetMarchesRequest instance) {
    var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
    
    if(instance.MarchIds != null)
      foreach(var i in instance.MarchIds) {
        // Each id gets its own tag, so n ids cost n tag bytes plus their varints; a negative id
        // cast to ulong always takes ten bytes.
        stream.WriteByte((byte)8);
        
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)i);
        
      }
    
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
  }
  
  public static byte[] SerializeToBytes(GetMarchesRequest instance)
  {
    using (var ms = new global::System.IO.MemoryStream())
    {
      Serialize(ms, instance);
      return ms.ToArray();
    }
  }

  public static void SerializeLengthDelimited(global::System.IO.Stream stream, GetMarchesRequest instance)
  {
    // The body is built first because the varint prefix must hold its byte count, which is what
    // DeserializeLengthDelimited reads back.
    var data = SerializeToBytes(instance);
    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
    stream.Write(data, 0, data.Length);
  }
  }

}
