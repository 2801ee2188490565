/*
 * Handles a protocol buffer message with no fields of its own. Serializing writes no bytes, so
 * SerializeToBytes returns an empty array and SerializeLengthDelimited emits only a zero length
 * prefix. The decode loops accept any input and discard every field by its wire type. They fail
 * only on field number 0, on end of stream inside a bounded read, or on a field that crosses the
 * bound. The overloads that take an instance therefore return it unchanged.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.Rallies {
  [global::System.Serializable]
  public class GetAllianceIncomingAttacksRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {
    public GetAllianceIncomingAttacksRequest() {}

    /// <summary>
    /// Consumes buffer but leaves this object as it was, since it has no fields to assign.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static GetAllianceIncomingAttacksRequest Deserialize(global::System.IO.Stream stream) {
      var instance = new GetAllianceIncomingAttacksRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static GetAllianceIncomingAttacksRequest DeserializeLengthDelimited(global::System.IO.Stream stream) {
      var instance = new GetAllianceIncomingAttacksRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static GetAllianceIncomingAttacksRequest DeserializeLength(global::System.IO.Stream stream, int length) {
      var instance = new GetAllianceIncomingAttacksRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static GetAllianceIncomingAttacksRequest Deserialize(byte[] buffer) {
      var instance = new GetAllianceIncomingAttacksRequest();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static GetAllianceIncomingAttacksRequest Deserialize(byte[] buffer, GetAllianceIncomingAttacksRequest instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// An empty stream returns at once. Otherwise each key is read in full and its value skipped,
    /// so any fields present are consumed and ignored.
    /// </summary>
    public static GetAllianceIncomingAttacksRequest Deserialize(global::System.IO.Stream stream, GetAllianceIncomingAttacksRequest instance) {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Keys can span several bytes, so ReadKey is given the first byte and reads the rest from
        // the stream.
        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        switch (key.Field) {
          default:
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            break;
          case 0:
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
      }
      return instance;
    }
    public static GetAllianceIncomingAttacksRequest DeserializeLengthDelimited(global::System.IO.Stream stream, GetAllianceIncomingAttacksRequest instance) {
      // Example: a prefix byte 00 sets the limit to the current position, so the loop body never
      // runs and exactly one byte is consumed.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit)    
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        switch (key.Field) {
          default:
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            break;
          case 0:
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
      }
      // A skipped field longer than the remaining bound leaves Position beyond the limit and
      // triggers this error.
      if (stream.Position != limit)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    public static GetAllianceIncomingAttacksRequest DeserializeLength(global::System.IO.Stream stream, int length, GetAllianceIncomingAttacksRequest instance) {
      // Same loop as the length-delimited form, except the byte count comes from the caller; a
      // length of 0 reads nothing.
      long limit = stream.Position + length;
      while (stream.Position < limit)    
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        switch (key.Field) {
          default:
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            break;
          case 0:
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
      }
      if (stream.Position != limit)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }

    public static void Serialize(global::System.IO.Stream stream, GetAllianceIncomingAttacksRequest instance) {
      // Pops a scratch stream from the parser stack and pushes it back without writing to the
      // output stream, so the serialized form has zero bytes.
      var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(GetAllianceIncomingAttacksRequest instance) {
      using (var ms = new global::System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, GetAllianceIncomingAttacksRequest instance) {
      // data is empty here, so the output is the single varint byte 00.
      byte[] data = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }

}
