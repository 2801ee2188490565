/*
 * Reads and writes the protobuf wire form of a research task, with CharacteristicWodId,
 * LevelWodId, an embedded TaskDuration, Id and CanRequestHelp under field numbers 1 to 5. Every
 * reader ends up in one of three loops: one reads to end of stream, one stops at a length read as
 * a varint prefix, and one stops at a length the caller gives. Each loop dispatches on the key
 * byte. Serialize writes all five fields in number order. It borrows a pooled scratch stream from
 * ProtocolParser.Stack so that the nested TaskDuration's length can be written before its bytes,
 * and pushes that stream back at the end of the method.
 */
namespace Com.Elroria.Millennium.Protobuf.Research {
  /// <summary>
  /// A running research task. TaskDuration is required when writing, and all the other fields are
  /// always written, even when they hold default values.
  /// </summary>
  [global::System.Serializable]
  public class ResearchTask : SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Field 1, read from key byte 8. It is always written, so a value of 0 still takes two bytes
    /// on the wire.
    /// </summary>
    public int CharacteristicWodId;
    public int LevelWodId;
    /// <summary>
    /// Field 3. Readers leave it null when the data has no field 3, and Serialize throws on a null
    /// value, so an instance read from such data cannot be written back until this is set.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.TaskDuration TaskDuration;
    public long Id;
    public bool CanRequestHelp;
    public ResearchTask() {
    }
    /// <summary>
    /// Fills this existing object rather than a new one. Fields missing from the buffer keep the
    /// values the object already held, and fields present overwrite them.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }
    public static ResearchTask Deserialize(global::System.IO.Stream stream) {
      var instance = new ResearchTask();
      Deserialize(stream, instance);
      return instance;
    }
    public static ResearchTask DeserializeLengthDelimited(global::System.IO.Stream stream) {
      ResearchTask instance = new ResearchTask();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static ResearchTask DeserializeLength(global::System.IO.Stream stream, int length) {
      ResearchTask instance = new ResearchTask();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    public static ResearchTask Deserialize(byte[] buffer) {
      var instance = new ResearchTask();
      using (var ms = new global::System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }
    public static ResearchTask Deserialize(byte[] buffer, ResearchTask instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// Scalar fields simply overwrite, so if a field number appears twice the last value read is
    /// kept. Reading stops only when ReadByte returns -1, so this form expects the message to be
    /// the rest of the stream.
    /// </summary>
    public static ResearchTask Deserialize(global::System.IO.Stream stream, ResearchTask instance) {
      while (true) {
        int num = stream.ReadByte();
        switch (num) {
          case -1: break;
          // 8 is field 1 with wire type 0 (varint).
          case 8: {
            // A varint up to 64 bits is read and cut down to int. A negative int is written as
            // 64-bit two's complement, so this cast turns it back into the same value.
            instance.CharacteristicWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
          // 16 is field 2, a varint, read with the same 64-bit-to-int cast as field 1.
          case 16: {
            instance.LevelWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
          // 26 is field 3, length-delimited. A second copy is merged into the TaskDuration already
          // read instead of replacing it.
          case 26: {
            if (instance.TaskDuration == null) {
              instance.TaskDuration = Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream, instance.TaskDuration);
            }
            continue;
          }
          case 32: {
            // Id is carried as a plain varint, not zigzag, so a negative Id takes 10 bytes on the
            // wire.
            instance.Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
          case 40: {
            // 40 is field 5 with wire type 0 (varint), a bool.
            instance.CanRequestHelp = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            continue;
          }
          // Any other key is read in full and its value skipped, so unknown fields are dropped.
          // This includes the multi-byte keys of fields above 15.
          default: {
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
            uint field = key.Field;
            if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
          }
      }
      break;
    }
      return instance;
    }
    /// <summary>
    /// The limit becomes an absolute Position, so the stream must support Position. For example, a
    /// prefix of 9 read when Position is 20 gives a limit of 29, and the loop ends when Position
    /// reaches exactly 29.
    /// </summary>
    public static ResearchTask DeserializeLengthDelimited(global::System.IO.Stream stream, ResearchTask instance) {
      long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true) {
        if (stream.Position >= limit) {
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int num = stream.ReadByte();
        switch (num) {
          // Inside a bounded body, running out of stream before the limit means the data was cut
          // short, so this throws instead of ending normally.
          case -1: throw new System.IO.EndOfStreamException();
          case 8: {
            instance.CharacteristicWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
          case 16: {
            instance.LevelWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
          case 26: {
            if (instance.TaskDuration == null) {
              instance.TaskDuration = Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream, instance.TaskDuration);
            }
            continue;
          }
          case 32: {
            instance.Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
          case 40: {
            instance.CanRequestHelp = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            continue;
          }
          default: {
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
            uint field = key.Field;
            if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
          }
      }
      break;
    }
      return instance;
    }
    /// <summary>
    /// With a length of 0 the limit equals the current Position, so nothing is read and the
    /// instance comes back unchanged.
    /// </summary>
    public static ResearchTask DeserializeLength(global::System.IO.Stream stream, int length, ResearchTask instance) {
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position >= limit) {
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int num = stream.ReadByte();
        switch (num) {
          case -1: throw new System.IO.EndOfStreamException();
          case 8: {
            instance.CharacteristicWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
          case 16: {
            instance.LevelWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
          case 26: {
            if (instance.TaskDuration == null) {
              instance.TaskDuration = Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream, instance.TaskDuration);
            }
            continue;
          }
          case 32: {
            instance.Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
          case 40: {
            instance.CanRequestHelp = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            continue;
          }
          default: {
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
            uint field = key.Field;
            if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
          }
      }
      break;
    }
      return instance;
    }
    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }
    /// <summary>
    /// For example, CharacteristicWodId 5, LevelWodId 2, a 3-byte TaskDuration, Id 100 and
    /// CanRequestHelp true are written as 8,5, then 16,2, then 26,3 and the 3 bytes, then 32,100,
    /// then 40,1: thirteen bytes in all.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, ResearchTask instance) {
      var msField5 = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      // Casting a negative int to ulong sign-extends it. For example, -1 becomes
      // 0xFFFFFFFFFFFFFFFF and is written as a 10-byte varint.
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong) (instance.CharacteristicWodId)));
      stream.WriteByte(16);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong) (instance.LevelWodId)));
      // Writing stops with an exception when TaskDuration is null. The fields before it have
      // already been written to the stream by then.
      if (instance.TaskDuration == null)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("TaskDuration is required by the proto specification.");      stream.WriteByte(26);
      // The scratch stream is emptied before use so that its Length counts only this TaskDuration.
      msField5.SetLength(0);
      Com.Elroria.Millennium.Protobuf.TaskDuration.Serialize(msField5, instance.TaskDuration);
      // This byte count becomes the varint length prefix that sits between key 26 and the nested
      // bytes.
      uint keysize2 = (uint)msField5.Length;
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, keysize2);
      msField5.WriteTo(stream);
      stream.WriteByte(32);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong) (instance.Id)));
      stream.WriteByte(40);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.CanRequestHelp);
      // Pushing the scratch stream back to the pool lets the next Serialize call reuse it.
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField5);
    }
    public static byte[] SerializeToBytes(ResearchTask instance) {
      using (var ms = new global::System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    /// <summary>
    /// The body is serialized to a byte array first so that its exact length is known before the
    /// varint prefix is written. DeserializeLengthDelimited reads that prefix back as its limit.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ResearchTask instance) {
      byte[] buffer = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ((uint) (buffer.Length)));
      stream.Write(buffer, 0, buffer.Length);
    }
  }
}
