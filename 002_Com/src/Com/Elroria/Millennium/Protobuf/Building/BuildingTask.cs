/*
 * Encodes and decodes a four-field message: a 64-bit Id (field 1), an int SlotId (field 2), an
 * optional nested TaskDuration (field 3) and a CanRequestHelp flag (field 4). The three
 * Deserialize loops share one switch on the first key byte and differ only in where they stop.
 * Serialize writes the three scalars unconditionally and the nested message only when it is not
 * null. It measures that message in a scratch stream popped from ProtocolParser.Stack and pushed
 * back at the end.
 */
namespace Com.Elroria.Millennium.Protobuf.Building {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// A construction running on a building slot.
  /// </summary>
  [global::System.Serializable]
  public class BuildingTask : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Written as its bits reinterpreted as ulong and cast back to long on read, so negative values
    /// round-trip but take 10 varint bytes.
    /// </summary>
    public long Id;
    
    /// <summary>
    /// Sign-extended to ulong when written: SlotId -1 becomes 0xFFFFFFFFFFFFFFFF (10 varint bytes),
    /// and the (int) cast on read truncates it back to -1. A wire value above the int range keeps
    /// only its low 32 bits.
    /// </summary>
    public int SlotId;
    
    public Com.Elroria.Millennium.Protobuf.TaskDuration TaskDuration;
    
    /// <summary>
    /// Written on every Serialize call, even when false, under key 32.
    /// </summary>
    public bool CanRequestHelp;
    
    #endregion
    
    #region Constructors
    
    public BuildingTask() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Decodes into this object, so a field absent from the buffer keeps the value it had.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)BuildingTask.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static BuildingTask Deserialize(Stream stream) {
      var instance = new BuildingTask();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static BuildingTask DeserializeLengthDelimited(Stream stream) {
      var instance = new BuildingTask();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static BuildingTask DeserializeLength(Stream stream, int length) {
      var instance = new BuildingTask();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static BuildingTask Deserialize(byte[] buffer) {
      var instance = new BuildingTask();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static BuildingTask Deserialize(byte[] buffer, BuildingTask instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// A scalar key that appears twice keeps the last value read, while a repeated TaskDuration key
    /// merges into the existing object. Reading stops only at end of stream.
    /// </summary>
    public static BuildingTask Deserialize(Stream stream, BuildingTask instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key bytes are field << 3 | wire type: 8 and 16 are fields 1 and 2 as varints, 26 is
          // field 3 length-delimited, and 32 is field 4 as a varint. Matching on a single byte
          // works because every field number here is below 16.
          case 8:
            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SlotId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            if (instance.TaskDuration == null)
              instance.TaskDuration = Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream, instance.TaskDuration);
            continue;
          case 32:
            instance.CanRequestHelp = ProtocolParser.ReadBool(stream);
            continue;
          default:
          {
            // Keys not handled above are read in full and their payload skipped; field 0 can only
            // come from a stream that is out of step.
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
    
    public static BuildingTask DeserializeLengthDelimited(Stream stream, BuildingTask instance) {
      // Example: a prefix of 12 followed by Position 40 gives limit 52, and the fields must end
      // exactly at 52 or the check below throws.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Hitting end of stream before limit is an error here, because the prefix promised more
        // bytes.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SlotId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            if (instance.TaskDuration == null)
              instance.TaskDuration = Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream, instance.TaskDuration);
            continue;
          case 32:
            instance.CanRequestHelp = ProtocolParser.ReadBool(stream);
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
    
    public static BuildingTask DeserializeLength(Stream stream, int length, BuildingTask instance) {
      // The count starts at the current Position; a length of 0 skips the loop and returns the
      // instance as given.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SlotId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            if (instance.TaskDuration == null)
              instance.TaskDuration = Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream, instance.TaskDuration);
            continue;
          case 32:
            instance.CanRequestHelp = ProtocolParser.ReadBool(stream);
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
    
    /// <summary>
    /// Scalars are written even at zero or false, so a message produced here always carries Id,
    /// SlotId and CanRequestHelp; only TaskDuration can be missing.
    /// </summary>
    public static void Serialize(Stream stream, BuildingTask instance) {
      var msField = ProtocolParser.Stack.Pop();
      
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
      
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.SlotId);
      
      if (instance.TaskDuration != null)
      {
        stream.WriteByte(26);
        // The cleared scratch stream receives the nested TaskDuration first, so its byte count can
        // be written ahead of its contents.
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.TaskDuration.Serialize(msField, instance.TaskDuration);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      stream.WriteByte(32);
      ProtocolParser.WriteBool(stream, instance.CanRequestHelp);
      // Pushed back on every call whether or not TaskDuration was written, keeping the stack's
      // stream available to the next Serialize.
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(BuildingTask instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Produces a varint byte count followed by the message, the framing that
    /// DeserializeLengthDelimited expects.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, BuildingTask instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
