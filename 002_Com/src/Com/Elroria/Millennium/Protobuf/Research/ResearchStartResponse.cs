/*
 * Reads and writes the reply to a research start in protobuf wire format. It has four fields,
 * numbered 1 to 4: an error, a list of stats, the research and its task, each a length-delimited
 * nested message. Every Deserialize overload ends in one of three tag loops: one reads until the
 * stream ends, one until a varint length prefix is used up, and one until a given length is used
 * up. The overloads that take an instance merge into that object. Serialize writes the fields in
 * field order through a scratch stream borrowed from ProtocolParser.Stack.
 * SerializeLengthDelimited adds the length prefix that DeserializeLengthDelimited reads back.
 */
namespace Com.Elroria.Millennium.Protobuf.Research {
  [global::System.Serializable]
  public class ResearchStartResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Field 1. It stays null in a fresh instance when the message carries no error.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    /// <summary>
    /// Field 2, repeated. Each tag-18 record is appended, and every deserializer creates the list
    /// when it is null, so after any Deserialize the list is never null.
    /// </summary>
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
    public Com.Elroria.Millennium.Protobuf.Research.Research Research;
    public Com.Elroria.Millennium.Protobuf.Research.ResearchTask ResearchTask;
    public ResearchStartResponse() {
    }
    /// <summary>
    /// Merges the buffer into this object rather than into a new one, so repeated stats are
    /// appended to any stats it already holds.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }
    /// <summary>
    /// Reads until the stream ends, so the stream must hold this message and nothing after it.
    /// </summary>
    public static ResearchStartResponse Deserialize(global::System.IO.Stream stream) {
      var instance = new ResearchStartResponse();
      Deserialize(stream, instance);
      return instance;
    }
    /// <summary>
    /// Expects a varint length before the message and stops after that many bytes, which leaves the
    /// stream positioned at the data that follows.
    /// </summary>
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
    /// <summary>
    /// The whole buffer is taken as one message, and reading stops at the buffer's end rather than
    /// at a length prefix.
    /// </summary>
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
      if (instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      while (true) {
        // One byte covers each known tag, since tag = field number × 8 + wire type 2; so 10, 18,
        // 26 and 34 are fields 1 to 4. Any other byte goes to the default branch.
        int num = stream.ReadByte();
        switch (num) {
          // End of stream ends the message: this break leaves the switch, and the break after the
          // switch leaves the loop.
          case -1: break;
          case 10: {
            // A repeated occurrence of a singular message field is merged into the object already
            // read instead of replacing it.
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
            // For unknown fields, ReadKey rebuilds the full key from this first byte plus any
            // varint bytes after it, and SkipKey passes over the value by its wire type, so
            // unknown fields do not stop the read.
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
            uint field = key.Field;
            // Field number 0 is never valid, so it is taken to mean the stream is out of step.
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
      // Reads the varint length of the body and turns it into an absolute end position, so the
      // stream must support Position. For example, length 5 read with the stream at position 10
      // gives limit 15.
      long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true) {
        // Reading stops exactly at the limit. If a nested read ran past the limit, this throws
        // instead of consuming bytes that belong to the next field.
        if (stream.Position >= limit) {
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int num = stream.ReadByte();
        switch (num) {
          // Inside a bounded message, running out of stream before the limit is an error, unlike
          // in the unbounded loop.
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
      // Uses the same bounds as the length-delimited reader, but the caller supplies the length
      // instead of a prefix.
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
    /// Writes the fields in order 1 to 4 and omits null ones, so a reader sees those fields as
    /// absent.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, ResearchStartResponse instance) {
      // This one scratch stream is reused for every nested field and goes back to the shared stack
      // at the end.
      var msField5 = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
    if (instance.Error != null) {
        stream.WriteByte(10);
        // Each nested message is first written into the emptied scratch stream, because its byte
        // length has to be written ahead of it.
        msField5.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField5, instance.Error);
        uint keysize4 = (uint)msField5.Length;
        // For example, a 7-byte error body goes out as 10, then 7, then the 7 bytes.
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, keysize4);
        msField5.WriteTo(stream);
      }
      if (instance.StatList != null) {
        // Each stat becomes its own tag-18 record, which matches the readers appending one entry
        // per tag.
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
    /// <summary>
    /// Returns the message bytes alone, with no length prefix; Deserialize(byte[]) reads them back.
    /// </summary>
    public static byte[] SerializeToBytes(ResearchStartResponse instance) {
      using (var ms = new global::System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    /// <summary>
    /// Prefixes the message with its varint byte count so DeserializeLengthDelimited can find where
    /// it ends. For example, a 20-byte message is preceded by the single byte 20.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ResearchStartResponse instance) {
      byte[] buffer = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ((uint) (buffer.Length)));
      stream.Write(buffer, 0, buffer.Length);
    }
  }
}
