/*
 * Reads and writes a protocol buffer message that holds one 64-bit integer as field 1. Each entry
 * point that takes bytes or a stream leads into one of three loops. One runs to the end of the
 * stream, one to a varint length prefix, and one to a length the caller gives; each decodes field
 * 1 into AllianceId and skips any other field. Writing goes through Serialize, which
 * SerializeToBytes wraps in a memory stream and SerializeLengthDelimited prefixes with the byte
 * count. The overloads that take an instance overwrite its AllianceId in place instead of building
 * a new object.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.General {
  [global::System.Serializable]
  public class GetAllianceMembersRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Written as a field 1 varint through a cast to ulong and read back with a cast to long, so a
    /// negative ID round-trips as a ten-byte varint.
    /// </summary>
    public long AllianceId;
    public GetAllianceMembersRequest() {}

    /// <summary>
    /// Decodes buffer into this same object. AllianceId is replaced only when field 1 is present
    /// and keeps its old value otherwise.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static GetAllianceMembersRequest Deserialize(global::System.IO.Stream stream) {
      var instance = new GetAllianceMembersRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static GetAllianceMembersRequest DeserializeLengthDelimited(global::System.IO.Stream stream) {
      var instance = new GetAllianceMembersRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static GetAllianceMembersRequest DeserializeLength(global::System.IO.Stream stream, int length) {
      var instance = new GetAllianceMembersRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static GetAllianceMembersRequest Deserialize(byte[] buffer) {
      var instance = new GetAllianceMembersRequest();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static GetAllianceMembersRequest Deserialize(byte[] buffer, GetAllianceMembersRequest instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Reads until ReadByte returns -1, so the stream must end where the message ends; any bytes
    /// after it are parsed as more fields of the same message. If field 1 repeats, the last value
    /// wins.
    /// </summary>
    public static GetAllianceMembersRequest Deserialize(global::System.IO.Stream stream, GetAllianceMembersRequest instance) {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Byte 8 is the key for field 1 with wire type 0 (1 << 3 | 0), matched before the general
        // key parser. Example: bytes 08 AC 02 set AllianceId to 300.
        if (keyByte == 8)
          {
            instance.AllianceId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
        // Any other first byte may begin a multi-byte key, which ReadKey completes; unknown fields
        // are skipped by their wire type. Field number 0 never occurs in valid input, so it aborts
        // the parse.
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
    public static GetAllianceMembersRequest DeserializeLengthDelimited(global::System.IO.Stream stream, GetAllianceMembersRequest instance) {
      // The prefix is a varint byte count. Adding the current position makes it an absolute end
      // offset, so the stream must support Position.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit)    
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        if (keyByte == 8)
          {
            instance.AllianceId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        switch (key.Field) {
          default:
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            break;
          case 0:
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
      }
      // Ending beyond the limit means the last field ran past the declared length, and that is
      // rejected instead of accepted.
      if (stream.Position != limit)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    public static GetAllianceMembersRequest DeserializeLength(global::System.IO.Stream stream, int length, GetAllianceMembersRequest instance) {
      // Example: at position 10 with length 3 the loop stops at 13. A field that ends at 14 makes
      // the check below throw.
      long limit = stream.Position + length;
      while (stream.Position < limit)    
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        if (keyByte == 8)
          {
            instance.AllianceId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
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

    public static void Serialize(global::System.IO.Stream stream, GetAllianceMembersRequest instance) {
      // Takes a scratch stream from the shared parser stack and pushes it back before returning.
      var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // Field 1 is written even when AllianceId is 0, so the output is never empty: a zero ID
      // encodes as 08 00.
      stream.WriteByte(8);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(GetAllianceMembersRequest instance) {
      using (var ms = new global::System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, GetAllianceMembersRequest instance) {
      // The whole message is serialized first so its byte count is known for the varint prefix
      // written ahead of it.
      byte[] data = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }

}
