namespace Com.Elroria.Millennium.Protobuf.Research {
  [global::System.Serializable]
  public class ResearchStartResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
    public Com.Elroria.Millennium.Protobuf.Research.Research Research;
    public Com.Elroria.Millennium.Protobuf.Research.ResearchTask ResearchTask;
    public ResearchStartResponse() {
    }
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }
    public static ResearchStartResponse Deserialize(global::System.IO.Stream stream) {
      var instance = new ResearchStartResponse();
      Deserialize(stream, instance);
      return instance;
    }
    public static ResearchStartResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
      ResearchStartResponse instance = new ResearchStartResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static ResearchStartResponse DeserializeLength(global::System.IO.Stream stream, int length) {
      ResearchStartResponse instance = new ResearchStartResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    public static ResearchStartResponse Deserialize(byte[] buffer) {
      var instance = new ResearchStartResponse();
      using (var ms = new global::System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }
    public static ResearchStartResponse Deserialize(byte[] buffer, ResearchStartResponse instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }
    public static ResearchStartResponse Deserialize(global::System.IO.Stream stream, ResearchStartResponse instance) {
      // StatList is created before reading, so after any deserialize it is never null, even if no
      // Stat arrives. When an existing instance is passed in, new items are added after the ones
      // it already holds.
      if (instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      while (true) {
        // A -1 from ReadByte is the only normal way out of this loop, so a bare message must be
        // the whole rest of the stream: it reads to end of stream rather than to a length.
        int num = stream.ReadByte();
        switch (num) {
          // This break leaves only the switch; the break after the switch then ends the loop.
          // Every field case uses continue so that it never reaches that second break.
          case -1: break;
          // Each case label is a whole protobuf key byte, (field << 3) | wire type. 10 is field 1
          // with wire type 2 (length-delimited), so Error follows as a length prefix and its
          // bytes.
          case 10: {
            // A repeated field 1 is merged into the existing Error instead of replacing it, which
            // follows the protobuf rule that a later copy of a singular embedded message merges
            // into the earlier one.
            if (instance.Error == null) {
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            }
            continue;
          }
          // 18 is field 2, length-delimited. Each occurrence appends one Stat, so the list keeps
          // the wire order and any duplicates.
          case 18: {
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          }
          // 26 is field 3 (Research), length-delimited, merged the same way as Error.
          case 26: {
            if (instance.Research == null) {
              instance.Research = Com.Elroria.Millennium.Protobuf.Research.Research.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.Research.Research.DeserializeLengthDelimited(stream, instance.Research);
            }
            continue;
          }
          // 34 is field 4 (ResearchTask), length-delimited, merged the same way as Error.
          case 34: {
            if (instance.ResearchTask == null) {
              instance.ResearchTask = Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream, instance.ResearchTask);
            }
            continue;
          }
          // Any other byte is read as the start of a full varint key, which also covers field
          // numbers above 15 whose keys take more than one byte. Unknown fields are skipped, not
          // kept, so passing a message through this class drops them.
          default: {
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
            uint field = key.Field;
            // A key of field 0 is never valid in protobuf. It usually means the reader is out of
            // step with the data, so reading stops here instead of skipping garbage.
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
    public static ResearchStartResponse DeserializeLengthDelimited(global::System.IO.Stream stream, ResearchStartResponse instance) {
      if (instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // The prefix is the byte count of the body only. The limit is turned into an absolute stream
      // position, so the stream must support Position. For example, a prefix of 12 read when
      // Position is 5 gives a limit of 17.
      long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true) {
        // Landing exactly on the limit ends the message. Going past it means an inner field
        // claimed more bytes than its parent allowed, and that is reported instead of silently
        // reading into the next message.
        if (stream.Position >= limit) {
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int num = stream.ReadByte();
        switch (num) {
          // Inside a bounded body, end of stream before the limit means the data was cut short, so
          // it is an error here rather than a normal end.
          case -1: throw new System.IO.EndOfStreamException();
          case 10: {
            if (instance.Error == null) {
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            }
            continue;
          }
          case 18: {
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          }
          case 26: {
            if (instance.Research == null) {
              instance.Research = Com.Elroria.Millennium.Protobuf.Research.Research.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.Research.Research.DeserializeLengthDelimited(stream, instance.Research);
            }
            continue;
          }
          case 34: {
            if (instance.ResearchTask == null) {
              instance.ResearchTask = Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream, instance.ResearchTask);
            }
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
    public static ResearchStartResponse DeserializeLength(global::System.IO.Stream stream, int length, ResearchStartResponse instance) {
      if (instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // Same as the length-delimited form, except the caller supplies the length instead of a
      // varint prefix being read from the stream.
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
          case 10: {
            if (instance.Error == null) {
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            }
            continue;
          }
          case 18: {
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          }
          case 26: {
            if (instance.Research == null) {
              instance.Research = Com.Elroria.Millennium.Protobuf.Research.Research.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.Research.Research.DeserializeLengthDelimited(stream, instance.Research);
            }
            continue;
          }
          case 34: {
            if (instance.ResearchTask == null) {
              instance.ResearchTask = Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream, instance.ResearchTask);
            }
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
    /// Fields are written in field-number order. A null Error, Research or ResearchTask is left out
    /// of the output, and a null or empty StatList writes nothing.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, ResearchStartResponse instance) {
      // One pooled scratch stream is borrowed for all nested messages. Each one is written to it
      // first because its length prefix has to go before its bytes. The scratch stream is handed
      // back at the end of this method.
      var msField5 = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
    if (instance.Error != null) {
        stream.WriteByte(10);
        // The scratch stream is cleared before each nested message, so a length never counts bytes
        // left over from the previous field.
        msField5.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField5, instance.Error);
        // For example, a 7-byte nested Error is written as key 10, then the length 7, then the 7
        // bytes.
        uint keysize4 = (uint)msField5.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, keysize4);
        msField5.WriteTo(stream);
      }
      if (instance.StatList != null) {
        foreach(Com.Elroria.Millennium.Protobuf.Commons.Stat itemStatList2 in instance.StatList) {
          stream.WriteByte(18);
          msField5.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField5, itemStatList2);
          uint keysize6 = (uint)msField5.Length;
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, keysize6);
          msField5.WriteTo(stream);
        }
      }

    if (instance.Research != null) {
        stream.WriteByte(26);
        msField5.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Research.Research.Serialize(msField5, instance.Research);
        uint keysize7 = (uint)msField5.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, keysize7);
        msField5.WriteTo(stream);
      }
      if (instance.ResearchTask != null) {
        stream.WriteByte(34);
        msField5.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Research.ResearchTask.Serialize(msField5, instance.ResearchTask);
        uint keysize8 = (uint)msField5.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, keysize8);
        msField5.WriteTo(stream);
      }

      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField5);
    }
    public static byte[] SerializeToBytes(ResearchStartResponse instance) {
      using (var ms = new global::System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    /// <summary>
    /// The whole body is built in memory first so that its exact length is known before the prefix
    /// is written.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ResearchStartResponse instance) {
      byte[] buffer = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ((uint) (buffer.Length)));
      stream.Write(buffer, 0, buffer.Length);
    }
  }

  /// <summary>
  /// A running research task. TaskDuration is required when writing, and all the other fields are
  /// always written, even when they hold default values.
  /// </summary>
  [global::System.Serializable]
  public class ResearchTask : SilentOrbit.ProtocolBuffers.IProtoBuf {
    public int CharacteristicWodId;
    public int LevelWodId;
    public Com.Elroria.Millennium.Protobuf.TaskDuration TaskDuration;
    public long Id;
    public bool CanRequestHelp;
    public ResearchTask() {
    }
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
    public static ResearchTask Deserialize(global::System.IO.Stream stream, ResearchTask instance) {
      while (true) {
        int num = stream.ReadByte();
        switch (num) {
          case -1: break;
          case 8: {
            // A varint up to 64 bits is read and cut down to int. A negative int is written as
            // 64-bit two's complement, so this cast turns it back into the same value.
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
      msField5.SetLength(0);
      Com.Elroria.Millennium.Protobuf.TaskDuration.Serialize(msField5, instance.TaskDuration);
      uint keysize2 = (uint)msField5.Length;
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, keysize2);
      msField5.WriteTo(stream);
      stream.WriteByte(32);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong) (instance.Id)));
      stream.WriteByte(40);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.CanRequestHelp);
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField5);
    }
    public static byte[] SerializeToBytes(ResearchTask instance) {
      using (var ms = new global::System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ResearchTask instance) {
      byte[] buffer = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ((uint) (buffer.Length)));
      stream.Write(buffer, 0, buffer.Length);
    }
  }

  /// <summary>
  /// A request to skip research time. BaseId, both flags and TaskId are always written.
  /// ConsumablesToUse is written as one field-2 entry per item.
  /// </summary>
  [global::System.Serializable]
  public class ResearchTimeSkipRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {
    public long BaseId;
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> ConsumablesToUse;
    public bool UseHardCurrency;
    public bool PurchaseAndUse;
    public long TaskId;
    public ResearchTimeSkipRequest() {
    }
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }
    public static ResearchTimeSkipRequest Deserialize(global::System.IO.Stream stream) {
      var instance = new ResearchTimeSkipRequest();
      Deserialize(stream, instance);
      return instance;
    }
    public static ResearchTimeSkipRequest DeserializeLengthDelimited(global::System.IO.Stream stream) {
      ResearchTimeSkipRequest instance = new ResearchTimeSkipRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static ResearchTimeSkipRequest DeserializeLength(global::System.IO.Stream stream, int length) {
      ResearchTimeSkipRequest instance = new ResearchTimeSkipRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    public static ResearchTimeSkipRequest Deserialize(byte[] buffer) {
      var instance = new ResearchTimeSkipRequest();
      using (var ms = new global::System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }
    public static ResearchTimeSkipRequest Deserialize(byte[] buffer, ResearchTimeSkipRequest instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }
    public static ResearchTimeSkipRequest Deserialize(global::System.IO.Stream stream, ResearchTimeSkipRequest instance) {
      // ConsumablesToUse is never null after reading. With no items on the wire it is an empty
      // list.
      if (instance.ConsumablesToUse == null)
        instance.ConsumablesToUse = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      while (true) {
        int num = stream.ReadByte();
        switch (num) {
          case -1: break;
          case 8: {
            instance.BaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
          case 18: {
            instance.ConsumablesToUse.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          }
          // 24 is field 3, varint, read as a bool.
          case 24: {
            instance.UseHardCurrency = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            continue;
          }
          case 32: {
            instance.PurchaseAndUse = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            continue;
          }
          case 40: {
            // 40 is field 5, varint. It is cast from ulong to long, so values written from a
            // negative long come back unchanged.
            instance.TaskId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
    public static ResearchTimeSkipRequest DeserializeLengthDelimited(global::System.IO.Stream stream, ResearchTimeSkipRequest instance) {
      if (instance.ConsumablesToUse == null)
        instance.ConsumablesToUse = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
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
          case -1: throw new System.IO.EndOfStreamException();
          case 8: {
            instance.BaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
          case 18: {
            instance.ConsumablesToUse.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          }
          case 24: {
            instance.UseHardCurrency = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            continue;
          }
          case 32: {
            instance.PurchaseAndUse = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            continue;
          }
          case 40: {
            instance.TaskId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
    public static ResearchTimeSkipRequest DeserializeLength(global::System.IO.Stream stream, int length, ResearchTimeSkipRequest instance) {
      if (instance.ConsumablesToUse == null)
        instance.ConsumablesToUse = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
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
            instance.BaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
          case 18: {
            instance.ConsumablesToUse.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          }
          case 24: {
            instance.UseHardCurrency = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            continue;
          }
          case 32: {
            instance.PurchaseAndUse = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            continue;
          }
          case 40: {
            instance.TaskId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
    public static void Serialize(global::System.IO.Stream stream, ResearchTimeSkipRequest instance) {
      var msField5 = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
    // 8 is field 1, varint. It comes first because fields are written in number order, although
    // the readers accept them in any order.
    stream.WriteByte(8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong) (instance.BaseId)));
      if (instance.ConsumablesToUse != null) {
        foreach(Com.Elroria.Millennium.Protobuf.Commons.Quantity itemConsumablesToUse2 in instance.ConsumablesToUse) {
          stream.WriteByte(18);
          msField5.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField5, itemConsumablesToUse2);
          uint keysize4 = (uint)msField5.Length;
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, keysize4);
          msField5.WriteTo(stream);
        }
      }

    // Bools are always written, false included, so the receiver sees every flag with its explicit
    // value.
    stream.WriteByte(24);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.UseHardCurrency);
      stream.WriteByte(32);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.PurchaseAndUse);
      stream.WriteByte(40);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong) (instance.TaskId)));
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField5);
    }
    public static byte[] SerializeToBytes(ResearchTimeSkipRequest instance) {
      using (var ms = new global::System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ResearchTimeSkipRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ((uint) (buffer.Length)));
      stream.Write(buffer, 0, buffer.Length);
    }
  }
}
