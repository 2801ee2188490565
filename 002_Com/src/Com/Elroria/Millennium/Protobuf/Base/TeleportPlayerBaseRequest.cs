/*
 * Encodes and decodes a teleport request in protocol buffer wire format: a long id, a required
 * source map position, an optional target position and an int id. Every Deserialize overload
 * either reads to the end of the stream or calls ReadUntil with an absolute byte limit, and both
 * pass each key byte to ReadField. Serialize writes the fields in field-number order. It uses a
 * scratch MemoryStream from ProtocolParser.Stack to size each nested position before writing its
 * length prefix.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Worldmap;
namespace Com.Elroria.Millennium.Protobuf.Base {

  [Serializable]
  public class TeleportPlayerBaseRequest : IProtoBuf {
    /// <summary>
    /// Field 1 is a varint. A negative value is cast to ulong when written, so it takes the full
    /// ten varint bytes.
    /// </summary>
    public long BaseId;
    public WorldMapPosition FromWorldMapPosition;
    public WorldMapPosition ToWorldMapPosition;
    /// <summary>
    /// Field 4 is a varint that is read as 64 bits and then truncated to int. So -1, written as
    /// 0xFFFFFFFFFFFFFFFF, reads back as -1.
    /// </summary>
    public int ConsumableWodId;

    public TeleportPlayerBaseRequest() {
    }

    /// <summary>
    /// Reads into this instance rather than a new one. Fields missing from the buffer keep their
    /// current values, and nested positions are merged.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static TeleportPlayerBaseRequest Deserialize(Stream stream) {
      TeleportPlayerBaseRequest result = new TeleportPlayerBaseRequest();
      Deserialize(stream, result);
      return result;
    }

    public static TeleportPlayerBaseRequest DeserializeLengthDelimited(Stream stream) {
      TeleportPlayerBaseRequest result = new TeleportPlayerBaseRequest();
      DeserializeLengthDelimited(stream, result);
      return result;
    }

    public static TeleportPlayerBaseRequest DeserializeLength(Stream stream, int length) {
      TeleportPlayerBaseRequest result = new TeleportPlayerBaseRequest();
      DeserializeLength(stream, length, result);
      return result;
    }

    public static TeleportPlayerBaseRequest Deserialize(byte[] buffer) {
      TeleportPlayerBaseRequest result = new TeleportPlayerBaseRequest();
      using (MemoryStream memory = new MemoryStream(buffer)) {
        Deserialize(memory, result);
      }
      return result;
    }

    public static TeleportPlayerBaseRequest Deserialize(byte[] buffer, TeleportPlayerBaseRequest instance) {
      using (MemoryStream memory = new MemoryStream(buffer)) {
        Deserialize(memory, instance);
      }
      return instance;
    }

    /// <summary>
    /// Treats all remaining stream data as one message, so it must not be used on a stream that
    /// holds more data after the message.
    /// </summary>
    public static TeleportPlayerBaseRequest Deserialize(Stream stream, TeleportPlayerBaseRequest instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          break;
        }
        ReadField(stream, keyByte, instance);
      }
      return instance;
    }

    public static TeleportPlayerBaseRequest DeserializeLengthDelimited(Stream stream, TeleportPlayerBaseRequest instance) {
      // The length prefix becomes an absolute stop position. For example, a prefix of 5 read from
      // position 0 leaves the stream at 1, so the limit is 6.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      ReadUntil(stream, limit, instance);
      return instance;
    }

    public static TeleportPlayerBaseRequest DeserializeLength(Stream stream, int length, TeleportPlayerBaseRequest instance) {
      long limit = stream.Position + length;
      ReadUntil(stream, limit, instance);
      return instance;
    }

    private static void ReadUntil(Stream stream, long limit, TeleportPlayerBaseRequest instance) {
      while (true) {
        // Ending exactly on the limit is a normal finish. Landing past it means a field ran across
        // the message boundary.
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

    private static void ReadField(Stream stream, int keyByte, TeleportPlayerBaseRequest instance) {
      switch (keyByte) {
        // Each key byte is the field number times eight plus the wire type. So 8 is field 1
        // varint, 18 and 26 are length-delimited fields 2 and 3, and 32 is field 4 varint.
        case 8:
          instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
          return;
        case 18:
          if (instance.FromWorldMapPosition == null) {
            instance.FromWorldMapPosition = WorldMapPosition.DeserializeLengthDelimited(stream);
          } else {
            WorldMapPosition.DeserializeLengthDelimited(stream, instance.FromWorldMapPosition);
          }
          return;
        case 26:
          if (instance.ToWorldMapPosition == null) {
            instance.ToWorldMapPosition = WorldMapPosition.DeserializeLengthDelimited(stream);
          } else {
            WorldMapPosition.DeserializeLengthDelimited(stream, instance.ToWorldMapPosition);
          }
          return;
        case 32:
          instance.ConsumableWodId = (int)ProtocolParser.ReadUInt64(stream);
          return;
      }
      // Any other byte, including a known field with an unexpected wire type, is parsed as a full,
      // possibly multi-byte key, and its value is skipped.
      Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
      if (key.Field == 0u) {
        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
      }
      ProtocolParser.SkipKey(stream, key);
    }

    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }

    public static void Serialize(Stream stream, TeleportPlayerBaseRequest instance) {
      MemoryStream buffer = ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
      // Fields 1 and 4 are always written, even when zero. Field 2 is required, so a null value
      // stops serialization with an exception.
      if (instance.FromWorldMapPosition == null) {
        throw new ProtocolBufferException("FromWorldMapPosition is required by the proto specification.");
      }
      stream.WriteByte(18);
      // The scratch buffer is reused for each nested message, so it is emptied first. Writing the
      // nested bytes there gives their length before the prefix is written.
      buffer.SetLength(0L);
      WorldMapPosition.Serialize(buffer, instance.FromWorldMapPosition);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      buffer.WriteTo(stream);
      if (instance.ToWorldMapPosition != null) {
        stream.WriteByte(26);
        buffer.SetLength(0L);
        WorldMapPosition.Serialize(buffer, instance.ToWorldMapPosition);
        ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
        buffer.WriteTo(stream);
      }
      stream.WriteByte(32);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.ConsumableWodId);
      ProtocolParser.Stack.Push(buffer);
    }

    public static byte[] SerializeToBytes(TeleportPlayerBaseRequest instance) {
      using (MemoryStream memory = new MemoryStream()) {
        Serialize(memory, instance);
        return memory.ToArray();
      }
    }

    public static void SerializeLengthDelimited(Stream stream, TeleportPlayerBaseRequest instance) {
      byte[] data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

  }

}

#endregion Designer generated code
