/*
 * Reads and writes the protobuf wire form of a time-skip request, with BaseId, a repeated list of
 * Quantity, two bools and TaskId under field numbers 1 to 5. The three reader loops differ only in
 * where they stop: at end of stream, at a length read as a varint prefix, or at a length passed
 * in. Each loop first makes sure ConsumablesToUse exists, then dispatches on the key byte and
 * appends each Quantity in wire order. Serialize writes the fields in number order. It sends each
 * Quantity through a pooled scratch stream so that the item's length prefix can come before its
 * bytes.
 */
namespace Com.Elroria.Millennium.Protobuf.Research {
  /// <summary>
  /// A request to skip research time. BaseId, both flags and TaskId are always written.
  /// ConsumablesToUse is written as one field-2 entry per item.
  /// </summary>
  [global::System.Serializable]
  public class ResearchTimeSkipRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Field 1, a long carried as a plain varint, so a negative value is sign-extended and takes
    /// ten bytes.
    /// </summary>
    public long BaseId;
    /// <summary>
    /// Field 2, repeated. Readers append to it and never clear it, so reading into an instance that
    /// already holds items keeps them and adds the new ones after.
    /// </summary>
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> ConsumablesToUse;
    /// <summary>
    /// Field 3. Neither flag tracks whether it was present, so a flag absent from the data keeps
    /// its current value, which is false on a new instance.
    /// </summary>
    public bool UseHardCurrency;
    public bool PurchaseAndUse;
    /// <summary>
    /// Field 5, written last.
    /// </summary>
    public long TaskId;
    public ResearchTimeSkipRequest() {
    }
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      // Reads into this object, so its list grows rather than being replaced, and scalar fields
      // not in the buffer keep their values.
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
    /// <summary>
    /// Reading ends only when ReadByte returns -1, so the message must fill the rest of the stream.
    /// When a scalar field appears more than once, the last value read is kept.
    /// </summary>
    public static ResearchTimeSkipRequest Deserialize(global::System.IO.Stream stream, ResearchTimeSkipRequest instance) {
      // ConsumablesToUse is never null after reading. With no items on the wire it is an empty
      // list.
      if (instance.ConsumablesToUse == null)
        instance.ConsumablesToUse = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      while (true) {
        int num = stream.ReadByte();
        switch (num) {
          case -1: break;
          // 8 is field 1, a varint cast from ulong back to long.
          case 8: {
            instance.BaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
          // 18 is field 2, length-delimited. Each occurrence is one Quantity with its own length
          // prefix, so two items on the wire give two list entries.
          case 18: {
            instance.ConsumablesToUse.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          }
          // 24 is field 3, varint, read as a bool.
          case 24: {
            instance.UseHardCurrency = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            continue;
          }
          // 32 is field 4, a varint read as a bool.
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
          // Keys for any other field are read whole and their values skipped with SkipKey. A field
          // number of zero instead stops reading with an exception.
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
    /// The prefix gives the body length, which is added to Position to get an absolute end. For
    /// example, a prefix of 15 read at Position 4 sets the limit to 19. Landing past the limit
    /// throws instead of reading into the data that follows.
    /// </summary>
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
          // Reaching end of stream before the limit means the body was cut short.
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
    /// <summary>
    /// The caller supplies the body length here, so no prefix is read. A length of 0 reads nothing
    /// and returns the instance with only the list ensured.
    /// </summary>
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
    /// <summary>
    /// For example, BaseId 7, two Quantity items of 4 bytes each, both flags false and TaskId 9 are
    /// written as 8,7, then 18,4 and four bytes twice, then 24,0, then 32,0, then 40,9.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, ResearchTimeSkipRequest instance) {
      var msField5 = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
    // 8 is field 1, varint. It comes first because fields are written in number order, although
    // the readers accept them in any order.
    stream.WriteByte(8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong) (instance.BaseId)));
      // A null list and an empty list both write nothing, so a reader cannot tell them apart, and
      // after reading it always gets an empty list.
      if (instance.ConsumablesToUse != null) {
        foreach(Com.Elroria.Millennium.Protobuf.Commons.Quantity itemConsumablesToUse2 in instance.ConsumablesToUse) {
          stream.WriteByte(18);
          // The scratch stream is cleared for each item so that a length never includes bytes from
          // the previous Quantity.
          msField5.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField5, itemConsumablesToUse2);
          // This count becomes the varint length prefix that follows key 18 for this item.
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
      // The borrowed scratch stream goes back to the pool only here, after the last field.
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField5);
    }
    public static byte[] SerializeToBytes(ResearchTimeSkipRequest instance) {
      using (var ms = new global::System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    /// <summary>
    /// The whole body is built first so that its exact length can be written as the prefix.
    /// DeserializeLengthDelimited reads that prefix back as its limit.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ResearchTimeSkipRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ((uint) (buffer.Length)));
      stream.Write(buffer, 0, buffer.Length);
    }
  }
}
