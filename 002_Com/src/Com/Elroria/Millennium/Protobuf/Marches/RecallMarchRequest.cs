/*
 * Converts a four-field request message to and from the protocol buffers wire format using the
 * SilentOrbit ProtocolParser helpers. Each reader loops over field keys and stores the known
 * fields. It skips any other field by its wire type. The readers differ only in where they stop:
 * at end of stream, after a varint length prefix, or after a length the caller gives. The writers
 * always emit all four fields in field order, and the length-delimited writer first builds the
 * body in memory so it can write the body's size before it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace Com.Elroria.Millennium.Protobuf.Marches {
  
  #region Messages
  /// <summary>
  /// Each field is plain and public, so a new instance decodes to zeros and false for any field the
  /// input leaves out.
  /// </summary>
  [global::System.Serializable]
  public class RecallMarchRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Wire field 1, written as a varint; a negative value takes the full ten varint bytes.
    /// </summary>
    public long BaseId;
    public long MarchId;
    /// <summary>
    /// Wire field 3; a negative int is widened to ulong with its sign, so it also takes ten bytes,
    /// and reading truncates the ulong back to 32 bits.
    /// </summary>
    public int ConsumableWodId;
    public bool PurchaseAndUse;

    public RecallMarchRequest() {
    }

    /// <summary>
    /// Decodes into this same instance, so fields absent from the buffer keep their current values
    /// instead of being reset.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest Deserialize(global::System.IO.Stream stream) {
      global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest instance = new global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest DeserializeLengthDelimited(global::System.IO.Stream stream) {
      global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest instance = new global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest DeserializeLength(global::System.IO.Stream stream, int length) {
      global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest instance = new global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest Deserialize(byte[] buffer) {
      global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest instance = new global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Merges into the given instance rather than clearing it first, and returns that same object.
    /// </summary>
    public static global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest Deserialize(byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Consumes the stream until ReadByte reports end of stream, so the stream must hold exactly
    /// one message with nothing after it. A field that appears twice ends with its last value.
    /// </summary>
    public static global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest Deserialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest instance)
    {
      for (;;)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;

        // Each case label is a whole single-byte key: field number shifted left by three, with
        // wire type 0 (varint). For example, 24 is field 3 shifted left by three with wire type 0.
        switch (keyByte)
          {
            
            case 8:
            {
              instance.BaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
            
            case 16:
            {
              instance.MarchId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
            
            case 24:
            {
              instance.ConsumableWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
              
            case 32:
            {
              instance.PurchaseAndUse = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
              continue;
            }
            
          }
        
        // Any other byte may begin a multi-byte key or an unknown field, so ReadKey parses the
        // full key before the value is skipped.
        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        // Field 0 never appears in valid protocol buffers data, so a zero here means the reader is
        // out of step with the stream.
        if (key.Field == 0)
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }


    public static global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest DeserializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest instance)
    {
      // The length prefix counts bytes of body only. Adding the current position turns it into an
      // absolute end offset, so the stream must support Position.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Running out of bytes before the limit means the prefix promised more data than the
        // stream holds.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        
        switch (keyByte)
        {
        
          case 8:
          {
            instance.BaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
          
          case 16:
          {
            instance.MarchId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
          
          case 24:
          {
            instance.ConsumableWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
            
          case 32:
          {
            instance.PurchaseAndUse = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            continue;
          }
        
        }
        
        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      // A value whose varint runs past the limit leaves the position beyond it; that case is
      // reported instead of accepted.
      if(stream.Position != limit)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    /// <summary>
    /// Works like the length-delimited reader, but the caller supplies the body length instead of
    /// reading a prefix.
    /// </summary>
    public static global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest DeserializeLength(global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest instance){
      long limit = stream.Position + length;
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        
        switch (keyByte)
          {
            
            case 8:
            {
              instance.BaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
            
            case 16:
            {
              instance.MarchId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
            
            case 24:
            {
              instance.ConsumableWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
              
            case 32:
            {
              instance.PurchaseAndUse = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
              continue;
            }
            
          }
        
        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      if(stream.Position != limit)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }

    /// <summary>
    /// Writes fields 1 to 4 in order, including zero and false values. For BaseId 5, MarchId 300,
    /// ConsumableWodId 0 and PurchaseAndUse true the bytes are 08 05 10 AC 02 18 00 20 01, nine in
    /// all.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest instance)
    {
      // The item taken from the shared parser stack is pushed back before the method returns, so
      // the stack holds the same number of items afterwards.
      var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      stream.WriteByte((byte)8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
      stream.WriteByte((byte)16);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MarchId);
      stream.WriteByte((byte)24);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ConsumableWodId);
      stream.WriteByte((byte)32);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.PurchaseAndUse);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }

    /// <summary>
    /// Buffers the whole message in a MemoryStream and returns a copy of its contents as an array.
    /// </summary>
    public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Buffering first gives the exact body size for the prefix; the nine-byte example above is
    /// written as 09 followed by those nine bytes.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Marches.RecallMarchRequest instance)
    {
      var data = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

  }

  #endregion
  
}

#endregion Designer generated code
