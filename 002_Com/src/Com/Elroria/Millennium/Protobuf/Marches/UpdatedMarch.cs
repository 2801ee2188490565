/*
 * Carries one changed march and the reason for the change, as field 1 (a length-prefixed March)
 * and field 2 (a varint reason). The three reading forms differ only in how the end of the message
 * is found. Reading into an existing object merges: the reason is overwritten and a second field 1
 * is merged into the March already held. Serialize always writes the reason but writes the march
 * only when it is set.
 */
namespace Com.Elroria.Millennium.Protobuf.Marches {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// A march that changed, with the reason.
  /// </summary>
  [global::System.Serializable]
  public class UpdatedMarch : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Stays null when no field 1 arrived. Once set, later field 1 data is merged into this same
    /// object instead of replacing it.
    /// </summary>
    public March March;
    
    /// <summary>
    /// Holds whatever number arrived, even one with no declared name, and stays Unknown (0) when
    /// field 2 is absent.
    /// </summary>
    public MarchUpdateReason Reason;
    
    #endregion
    
    #region Constructors
    
    public UpdatedMarch() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Decodes into this instance, so a March already held is merged with the buffer's rather than
    /// swapped out.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)UpdatedMarch.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static UpdatedMarch Deserialize(Stream stream) {
      var instance = new UpdatedMarch();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static UpdatedMarch DeserializeLengthDelimited(Stream stream) {
      var instance = new UpdatedMarch();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static UpdatedMarch DeserializeLength(Stream stream, int length) {
      var instance = new UpdatedMarch();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static UpdatedMarch Deserialize(byte[] buffer) {
      var instance = new UpdatedMarch();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static UpdatedMarch Deserialize(byte[] buffer, UpdatedMarch instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static UpdatedMarch Deserialize(Stream stream, UpdatedMarch instance) {
      // Reads until ReadByte returns -1, so the stream must hold this message alone; any bytes
      // after it would be read as further fields.
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key byte 10 is field 1 with wire type 2: a length prefix, then the March bytes.
          case 10:
            if (instance.March == null)
              instance.March = March.DeserializeLengthDelimited(stream);
            else
              March.DeserializeLengthDelimited(stream, instance.March);
            continue;
          case 16:
            // Key byte 16 is (2 << 3) | 0, field 2 as a varint. The value is cast to the enum
            // unchecked, and a repeated field 2 leaves only the last value.
            instance.Reason = (MarchUpdateReason)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Other key bytes are parsed as a full key and their values skipped, so fields this
            // type doesn't know are passed over; field 0 is rejected.
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static UpdatedMarch DeserializeLengthDelimited(Stream stream, UpdatedMarch instance) {
      // The limit is the position after the prefix plus its value: prefix value 3 read ending at
      // position 20 gives 23, covering exactly the three bytes 20, 21 and 22.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // The stream ended before the declared length was used up, so the message is cut short.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if (instance.March == null)
              instance.March = March.DeserializeLengthDelimited(stream);
            else
              March.DeserializeLengthDelimited(stream, instance.March);
            continue;
          case 16:
            instance.Reason = (MarchUpdateReason)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      // The position exceeds the limit only when a nested March read past the end of this message.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static UpdatedMarch DeserializeLength(Stream stream, int length, UpdatedMarch instance) {
      // The caller supplies the length, so no prefix is read, and the same overrun check applies
      // at the end.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if (instance.March == null)
              instance.March = March.DeserializeLengthDelimited(stream);
            else
              March.DeserializeLengthDelimited(stream, instance.March);
            continue;
          case 16:
            instance.Reason = (MarchUpdateReason)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    #endregion
    
    
    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }
    #region Serialize
    
    public static void Serialize(Stream stream, UpdatedMarch instance) {
      // The March is written into this borrowed stream first because its byte count must be known
      // before it is written out.
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.March != null)
      {
        stream.WriteByte(10);
        msField.SetLength(0);
        March.Serialize(msField, instance.March);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      // Written even when Reason is Unknown: 0 is a one-byte varint, so the field costs the two
      // bytes 16 and 0.
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Reason);
      // The scratch stream goes back onto the shared stack for later calls.
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(UpdatedMarch instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Builds the full message in memory to learn its length, then writes the varint length and the
    /// bytes; DeserializeLengthDelimited reads this form.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, UpdatedMarch instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
