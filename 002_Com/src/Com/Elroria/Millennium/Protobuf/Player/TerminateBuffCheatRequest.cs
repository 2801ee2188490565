/*
 * Encodes and decodes a one-field player request that carries an int id as protocol buffer field
 * 1. The Deserialize overloads create or reuse an instance and read either to the end of the
 * stream or up to an absolute limit through ReadUntil. Both paths pass key bytes to ReadField,
 * which stores field 1 and skips anything else. Serialize writes the field every time, and
 * SerializeToBytes and SerializeLengthDelimited build on it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Player {

  [Serializable]
  public class TerminateBuffCheatRequest : IProtoBuf {
    /// <summary>
    /// Field 1 is a varint, read as 64 bits and truncated to int. A negative id, written as ten
    /// sign-extended bytes, comes back unchanged.
    /// </summary>
    public int WodId;

    public TerminateBuffCheatRequest() {
    }

    /// <summary>
    /// Decodes into this object, so WodId keeps its old value if the buffer has no field 1.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static TerminateBuffCheatRequest Deserialize(Stream stream) {
      TerminateBuffCheatRequest result = new TerminateBuffCheatRequest();
      Deserialize(stream, result);
      return result;
    }

    public static TerminateBuffCheatRequest DeserializeLengthDelimited(Stream stream) {
      TerminateBuffCheatRequest result = new TerminateBuffCheatRequest();
      DeserializeLengthDelimited(stream, result);
      return result;
    }

    public static TerminateBuffCheatRequest DeserializeLength(Stream stream, int length) {
      TerminateBuffCheatRequest result = new TerminateBuffCheatRequest();
      DeserializeLength(stream, length, result);
      return result;
    }

    public static TerminateBuffCheatRequest Deserialize(byte[] buffer) {
      TerminateBuffCheatRequest result = new TerminateBuffCheatRequest();
      using (MemoryStream memory = new MemoryStream(buffer)) {
        Deserialize(memory, result);
      }
      return result;
    }

    public static TerminateBuffCheatRequest Deserialize(byte[] buffer, TerminateBuffCheatRequest instance) {
      using (MemoryStream memory = new MemoryStream(buffer)) {
        Deserialize(memory, instance);
      }
      return instance;
    }

    public static TerminateBuffCheatRequest Deserialize(Stream stream, TerminateBuffCheatRequest instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          break;
        }
        ReadField(stream, keyByte, instance);
      }
      return instance;
    }

    public static TerminateBuffCheatRequest DeserializeLengthDelimited(Stream stream, TerminateBuffCheatRequest instance) {
      // Turns the length prefix into an absolute end. For example, prefix 2 read at position 0
      // gives limit 3, which covers key byte 8 and a one-byte value.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      ReadUntil(stream, limit, instance);
      return instance;
    }

    public static TerminateBuffCheatRequest DeserializeLength(Stream stream, int length, TerminateBuffCheatRequest instance) {
      long limit = stream.Position + length;
      ReadUntil(stream, limit, instance);
      return instance;
    }

    private static void ReadUntil(Stream stream, long limit, TerminateBuffCheatRequest instance) {
      while (true) {
        // Finishing past the limit means the data did not match its length prefix.
        if (stream.Position >= limit) {
          if (stream.Position == limit) {
            break;
          }
          throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          throw new EndOfStreamException();
        }
        ReadField(stream, keyByte, instance);
      }
    }

    private static void ReadField(Stream stream, int keyByte, TerminateBuffCheatRequest instance) {
      // Byte 8 is field 1 with the varint wire type. If field 1 appears more than once, the last
      // value wins.
      if (keyByte == 8) {
        instance.WodId = (int)ProtocolParser.ReadUInt64(stream);
        return;
      }
      // Other key bytes are parsed as full keys and their values are skipped, so unknown fields
      // are tolerated.
      Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
      if (key.Field == 0u) {
        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
      }
      ProtocolParser.SkipKey(stream, key);
    }

    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }

    public static void Serialize(Stream stream, TerminateBuffCheatRequest instance) {
      MemoryStream buffer = ProtocolParser.Stack.Pop();
      // WodId is always written, even when zero, so the smallest encoding is two bytes: 8 followed
      // by 0.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.WodId);
      ProtocolParser.Stack.Push(buffer);
    }

    public static byte[] SerializeToBytes(TerminateBuffCheatRequest instance) {
      using (MemoryStream memory = new MemoryStream()) {
        Serialize(memory, instance);
        return memory.ToArray();
      }
    }

    public static void SerializeLengthDelimited(Stream stream, TerminateBuffCheatRequest instance) {
      // The message is fully serialized first so its byte count can be written before it as a
      // varint.
      byte[] data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

  }

}

#endregion Designer generated code
