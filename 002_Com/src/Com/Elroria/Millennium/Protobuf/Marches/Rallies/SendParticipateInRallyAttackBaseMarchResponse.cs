/*
 * Converts the reply to joining a rally attack march between objects and protocol buffer bytes.
 * The message holds an optional ErrorMessage, an optional March, a repeated list of Quantity
 * entries and a shield time in seconds. Three reader loops share one field switch and differ only
 * in where they stop. Serialize writes fields 1 to 4 in order and always includes the shield
 * field. It sizes each nested message in one scratch MemoryStream borrowed from
 * ProtocolParser.Stack and returned at the end.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Marches.Rallies {
  [global::System.Serializable]
  public class SendParticipateInRallyAttackBaseMarchResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Error and March stay null when absent from the input. If either field occurs more than once,
    /// later occurrences are merged into the existing object rather than replacing it.
    /// </summary>
    public ErrorMessage Error;
    public March March;
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitList;
    /// <summary>
    /// Travels as a varint through a ulong cast, so negative values survive a round trip. For
    /// example, -1 is written as 0xFFFFFFFFFFFFFFFF, which takes ten varint bytes, and is cast back
    /// to -1 when read.
    /// </summary>
    public long ShieldSecondsRemaining;
    public SendParticipateInRallyAttackBaseMarchResponse() {}
  
      #region Implementation of SilentOrbit.ProtocolBuffers.IProtoBuf
      /// <summary>
      /// Reads into this object, so Error and March are merged into and UnitList grows.
      /// ShieldSecondsRemaining is overwritten only if field 4 is present.
      /// </summary>
      public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject (byte[] buffer) {
        return Deserialize(buffer, this);
      }
      public static SendParticipateInRallyAttackBaseMarchResponse Deserialize(global::System.IO.Stream stream) {
        SendParticipateInRallyAttackBaseMarchResponse instance = new SendParticipateInRallyAttackBaseMarchResponse();
        Deserialize(stream, instance);
        return instance;
      }
      public static SendParticipateInRallyAttackBaseMarchResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
        SendParticipateInRallyAttackBaseMarchResponse instance = new SendParticipateInRallyAttackBaseMarchResponse();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }
      public static SendParticipateInRallyAttackBaseMarchResponse DeserializeLength(global::System.IO.Stream stream, int length) {
        SendParticipateInRallyAttackBaseMarchResponse instance = new SendParticipateInRallyAttackBaseMarchResponse();
        DeserializeLength(stream, length, instance);
        return instance;
      }
      public static SendParticipateInRallyAttackBaseMarchResponse Deserialize(byte[] buffer) {
   		SendParticipateInRallyAttackBaseMarchResponse instance = new SendParticipateInRallyAttackBaseMarchResponse();
   		using(global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
  			Deserialize(ms, instance);
   		return instance;
      }
      public static SendParticipateInRallyAttackBaseMarchResponse Deserialize(byte[] buffer, SendParticipateInRallyAttackBaseMarchResponse instance) {
   		using(global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
  			Deserialize(ms, instance);
   		return instance;
      }
      /// <summary>
      /// Reads until end of stream. Only UnitList is prepared up front, because Error and March are
      /// created when their fields first appear.
      /// </summary>
      public static SendParticipateInRallyAttackBaseMarchResponse Deserialize(global::System.IO.Stream stream, SendParticipateInRallyAttackBaseMarchResponse instance) {
        if(instance.UnitList == null)
          instance.UnitList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
        while (true) {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          // Keys 10, 18 and 26 are fields 1 to 3 with wire type 2 (length-delimited). Key 32 is
          // field 4 with wire type 0, a plain varint with no length prefix.
          switch (keyByte) {
            case 10:
              if(instance.Error == null)
                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              else
                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
              continue;
            case 18:
              if(instance.March == null)
                instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
              else
                Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
              continue;
            case 26:
              instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
              continue;
            case 32:
              // The varint is read unsigned and cast to long, which reverses the ulong cast in
              // Serialize.
              instance.ShieldSecondsRemaining = (long)pb::ProtocolParser.ReadUInt64(stream);
              continue;
          }

          // Unmatched keys are decoded and skipped. Field 0 throws because no valid key uses it.
          pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0)
            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

          pb::ProtocolParser.SkipKey(stream, key);
        }

        
        return instance;
      }
      public static SendParticipateInRallyAttackBaseMarchResponse DeserializeLengthDelimited(global::System.IO.Stream stream, SendParticipateInRallyAttackBaseMarchResponse instance) {
        if(instance.UnitList == null)
          instance.UnitList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
        // The body ends at the position after the varint prefix plus the prefix value. For
        // example, prefix 20 read at position 4 leaves position 5, so the limit is 25.
        long limit = pb::ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while (stream.Position < limit)
        { 
          int keyByte = stream.ReadByte();
          // Running out of bytes before the limit is an error here, since the prefix promised more
          // data.
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (keyByte) {
            case 10:
              if(instance.Error == null)
                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              else
                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
              continue;
            case 18:
              if(instance.March == null)
                instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
              else
                Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
              continue;
            case 26:
              instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
              continue;
            case 32:
              instance.ShieldSecondsRemaining = (long)pb::ProtocolParser.ReadUInt64(stream);
              continue;
          }

          pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0)
            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

          pb::ProtocolParser.SkipKey(stream, key);
        }

        
        // Catches a field that straddled the limit, so a bad prefix is reported instead of quietly
        // consuming the next message's bytes.
        if (stream.Position != limit)
          throw new pb::ProtocolBufferException("Read past max limit");
        return instance;
      }
      public static SendParticipateInRallyAttackBaseMarchResponse DeserializeLength(global::System.IO.Stream stream, int length, SendParticipateInRallyAttackBaseMarchResponse instance) {
        if(instance.UnitList == null)
          instance.UnitList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
        // The caller gives the body length, so nothing is read before the loop. With length 0 the
        // loop never runs and the instance returns with only UnitList ensured.
        long limit = stream.Position + length;
        while (stream.Position < limit)
        { 
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (keyByte) {
            case 10:
              if(instance.Error == null)
                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              else
                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
              continue;
            case 18:
              if(instance.March == null)
                instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
              else
                Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
              continue;
            case 26:
              instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
              continue;
            case 32:
              instance.ShieldSecondsRemaining = (long)pb::ProtocolParser.ReadUInt64(stream);
              continue;
          }

          pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0)
            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

          pb::ProtocolParser.SkipKey(stream, key);
        }

        
        if (stream.Position != limit)
          throw new pb::ProtocolBufferException("Read past max limit");
        return instance;
      }

      public byte[] ToBytes() {
        return SerializeToBytes(this);
      }
      public static void Serialize(global::System.IO.Stream stream, SendParticipateInRallyAttackBaseMarchResponse instance) {
        // One pooled scratch stream is reused for the error, the march and every unit entry. It is
        // cleared before each use so only the current message's bytes are measured and copied.
        global::System.IO.MemoryStream msError = pb::ProtocolParser.Stack.Pop();
        if (instance.Error != null) {
          stream.WriteByte(0xA);
          msError.SetLength(0L);
          ErrorMessage.Serialize(msError, instance.Error);
          uint sizeError = (uint)msError.Length;
          pb::ProtocolParser.WriteUInt32(stream, sizeError);
          msError.WriteTo(stream);
        }
        // March follows the same pattern as Error: skipped when null, otherwise written as key
        // 0x12, its varint length and its bytes.
        if (instance.March != null) {
          stream.WriteByte(0x12);
          msError.SetLength(0L);
          Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(msError, instance.March);
          uint sizeMarch = (uint)msError.Length;
          pb::ProtocolParser.WriteUInt32(stream, sizeMarch);
          msError.WriteTo(stream);
        }
        // A null UnitList writes nothing, the same as an empty one. Each Quantity becomes its own
        // field-3 entry.
        if (instance.UnitList != null)
        {
          foreach (Com.Elroria.Millennium.Protobuf.Commons.Quantity item in instance.UnitList)
          {
            stream.WriteByte(0x1A);
            msError.SetLength(0L);
            Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msError, item);
            uint sizeUnitListItem = (uint)msError.Length;
            pb::ProtocolParser.WriteUInt32(stream, sizeUnitListItem);
            msError.WriteTo(stream);
          }

        }
        
        // Unlike the optional fields above, field 4 is written even when zero, as key 0x20 and the
        // one-byte varint 0x00. So the output always has at least these two bytes.
        stream.WriteByte(0x20);
        pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.ShieldSecondsRemaining);
        // The scratch stream goes back to the pool for the next Serialize call.
        pb::ProtocolParser.Stack.Push(msError);
      }
      public static byte[] SerializeToBytes(SendParticipateInRallyAttackBaseMarchResponse instance) {
        using (var stream = new global::System.IO.MemoryStream()) {
          Serialize(stream, instance);
          return stream.ToArray();
        }
      }
      public static void SerializeLengthDelimited(global::System.IO.Stream stream, SendParticipateInRallyAttackBaseMarchResponse instance)
      {
        // Serializes to an array first so its size is known, then writes that size as a varint
        // prefix followed by the array.
        byte[] buffer = SerializeToBytes(instance);
        pb::ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
        stream.Write(buffer, 0, buffer.Length);
      }
      #endregion
  }
}

#endregion
#pragma warning restore 1591, 0612, 3021
