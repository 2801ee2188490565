/*
 * Encodes one trap building task as four protocol buffer fields: varints Id (1), WodId (2) and
 * Amount (3), and a length-prefixed TaskDuration (4). Every reading path decodes the same keys and
 * only finds the end differently, by end of stream, by a length prefix or by a length the caller
 * passes. Reading into an existing object overwrites the scalars and merges into a TaskDuration
 * already held. Serialize always writes the three scalars and writes the duration only when it is
 * set.
 */
namespace Com.Elroria.Millennium.Protobuf.Military {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Traps being built: which, how many and how long.
  /// </summary>
  [global::System.Serializable]
  public class TrapsTask : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1 varint. A negative value is cast to ulong and costs ten bytes, -1 being written as
    /// 0xFFFFFFFFFFFFFFFF.
    /// </summary>
    public long Id;
    
    /// <summary>
    /// Field 2 varint. Written as (ulong)WodId, so -1 sign-extends to 64 bits; reading takes the
    /// low 32 bits back and returns -1.
    /// </summary>
    public int WodId;
    
    /// <summary>
    /// Field 3 varint. Read and written through the same long/ulong casts as Id, so any long value
    /// round-trips.
    /// </summary>
    public long Amount;
    
    /// <summary>
    /// Field 4. Stays null if absent; once set, later field 4 data is merged into this object.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.TaskDuration TaskDuration;
    
    #endregion
    
    #region Constructors
    
    public TrapsTask() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Decodes into this instance: the buffer overwrites the scalars it contains and merges into an
    /// existing TaskDuration.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)TrapsTask.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static TrapsTask Deserialize(Stream stream) {
      var instance = new TrapsTask();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static TrapsTask DeserializeLengthDelimited(Stream stream) {
      var instance = new TrapsTask();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static TrapsTask DeserializeLength(Stream stream, int length) {
      var instance = new TrapsTask();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static TrapsTask Deserialize(byte[] buffer) {
      var instance = new TrapsTask();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static TrapsTask Deserialize(byte[] buffer, TrapsTask instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static TrapsTask Deserialize(Stream stream, TrapsTask instance) {
      // Stops only when ReadByte returns -1, so everything left in the stream is taken as this
      // message.
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key byte 8 is (1 << 3) | 0, field 1 as a varint; a repeated field 1 keeps only the
          // last value.
          case 8:
            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            // The (int) cast keeps the low 32 bits under C#'s default unchecked arithmetic, so
            // 4294967297 would read as 1.
            instance.WodId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.Amount = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          // Key byte 34 is (4 << 3) | 2, field 4 length-delimited, read with its own length
          // prefix.
          case 34:
            if (instance.TaskDuration == null)
              instance.TaskDuration = Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream, instance.TaskDuration);
            continue;
          default:
          {
            // A key not listed above may be several bytes long; it is parsed from this first byte
            // and its value skipped, and field 0 throws.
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
    
    public static TrapsTask DeserializeLengthDelimited(Stream stream, TrapsTask instance) {
      // The prefix value is added to the position after the prefix; a prefix of 0 gives an empty
      // task with all fields at their defaults.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // The stream ended before the declared length, so the task is incomplete.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.WodId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.Amount = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 34:
            if (instance.TaskDuration == null)
              instance.TaskDuration = Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream, instance.TaskDuration);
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
      // Catches a nested TaskDuration that ran past this message's end.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static TrapsTask DeserializeLength(Stream stream, int length, TrapsTask instance) {
      // The caller gives the length instead of a prefix; the loop and the overrun check are the
      // same as the prefixed form.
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
            instance.WodId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.Amount = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 34:
            if (instance.TaskDuration == null)
              instance.TaskDuration = Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream, instance.TaskDuration);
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
    
    public static void Serialize(Stream stream, TrapsTask instance) {
      // A scratch stream taken from the shared stack holds TaskDuration's bytes so that their
      // count can be written first.
      var msField = ProtocolParser.Stack.Pop();
      
      // The scalars are written even when zero, so a default task still produces the bytes 8 0 16
      // 0 24 0.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
      
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.WodId);
      
      stream.WriteByte(24);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Amount);
      
      // The duration is written only when present; a null one leaves field 4 absent, and the
      // reader then keeps its field null.
      if (instance.TaskDuration != null)
      {
        stream.WriteByte(34);
        // SetLength(0) clears whatever an earlier use left in the borrowed stream before the
        // duration is written.
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.TaskDuration.Serialize(msField, instance.TaskDuration);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      // The scratch stream is returned to the stack for later serializers to reuse.
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(TrapsTask instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Serializes first to learn the size, then writes a varint length and the bytes, the form
    /// DeserializeLengthDelimited expects.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, TrapsTask instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
