/*
 * Encodes and decodes a teleport reply in protocol buffer wire format: an optional error, teleport
 * details, the moved map object and a repeated list of quantities. Every public Deserialize path
 * first makes sure ItemList exists. It then reads keys either to the end of the stream or up to an
 * absolute limit through ReadUntil, and ReadField dispatches each key byte. Serialize writes only
 * non-null fields, in field order, and reuses one scratch MemoryStream from ProtocolParser.Stack
 * to size each nested message before its length prefix.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using Com.Elroria.Millennium.Protobuf.Commons;
namespace Com.Elroria.Millennium.Protobuf.Base {

  [Serializable]
  public class TeleportPlayerBaseResponse : IProtoBuf {
    public ErrorMessage Error;
    public TeleportInformation TeleportInformation;
    public WorldMapObject TeleportedBase;
    public List<Quantity> ItemList;

    public TeleportPlayerBaseResponse() {
    }

    /// <summary>
    /// Fills this instance in place. If it already holds items, newly decoded Quantity entries are
    /// added to the existing list rather than replacing it.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static TeleportPlayerBaseResponse Deserialize(Stream stream) {
      TeleportPlayerBaseResponse result = new TeleportPlayerBaseResponse();
      Deserialize(stream, result);
      return result;
    }

    public static TeleportPlayerBaseResponse DeserializeLengthDelimited(Stream stream) {
      TeleportPlayerBaseResponse result = new TeleportPlayerBaseResponse();
      DeserializeLengthDelimited(stream, result);
      return result;
    }

    public static TeleportPlayerBaseResponse DeserializeLength(Stream stream, int length) {
      TeleportPlayerBaseResponse result = new TeleportPlayerBaseResponse();
      DeserializeLength(stream, length, result);
      return result;
    }

    public static TeleportPlayerBaseResponse Deserialize(byte[] buffer) {
      TeleportPlayerBaseResponse result = new TeleportPlayerBaseResponse();
      using (MemoryStream memory = new MemoryStream(buffer)) {
        Deserialize(memory, result);
      }
      return result;
    }

    public static TeleportPlayerBaseResponse Deserialize(byte[] buffer, TeleportPlayerBaseResponse instance) {
      using (MemoryStream memory = new MemoryStream(buffer)) {
        Deserialize(memory, instance);
      }
      return instance;
    }

    public static TeleportPlayerBaseResponse Deserialize(Stream stream, TeleportPlayerBaseResponse instance) {
      // ReadField adds to ItemList without a null check, so each entry point creates the list
      // before reading any key.
      if (instance.ItemList == null) {
        instance.ItemList = new List<Quantity>();
      }
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          break;
        }
        ReadField(stream, keyByte, instance);
      }
      return instance;
    }

    public static TeleportPlayerBaseResponse DeserializeLengthDelimited(Stream stream, TeleportPlayerBaseResponse instance) {
      if (instance.ItemList == null) {
        instance.ItemList = new List<Quantity>();
      }
      // The limit is absolute. For example, a prefix of 12 read from position 3 leaves the stream
      // at 4, which gives a stop position of 16.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      ReadUntil(stream, limit, instance);
      return instance;
    }

    public static TeleportPlayerBaseResponse DeserializeLength(Stream stream, int length, TeleportPlayerBaseResponse instance) {
      if (instance.ItemList == null) {
        instance.ItemList = new List<Quantity>();
      }
      long limit = stream.Position + length;
      ReadUntil(stream, limit, instance);
      return instance;
    }

    private static void ReadUntil(Stream stream, long limit, TeleportPlayerBaseResponse instance) {
      while (true) {
        // Stopping exactly at the limit ends the message. Passing it means a nested field overran
        // the declared length.
        if (stream.Position >= limit) {
          if (stream.Position == limit) {
            break;
          }
          throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Running out of data before the limit means the framed message was cut short.
        if (keyByte == -1) {
          throw new EndOfStreamException();
        }
        ReadField(stream, keyByte, instance);
      }
    }

    private static void ReadField(Stream stream, int keyByte, TeleportPlayerBaseResponse instance) {
      switch (keyByte) {
        // Key bytes 10, 18, 26 and 34 are fields 1 to 4, each with the length-delimited wire type
        // 2 (field number times eight plus two).
        case 10:
          // A second occurrence of a singular message field merges into the object already present
          // instead of replacing it.
          if (instance.Error == null) {
            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
          } else {
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
          }
          return;
        case 18:
          if (instance.TeleportInformation == null) {
            instance.TeleportInformation = TeleportInformation.DeserializeLengthDelimited(stream);
          } else {
            TeleportInformation.DeserializeLengthDelimited(stream, instance.TeleportInformation);
          }
          return;
        case 26:
          if (instance.TeleportedBase == null) {
            instance.TeleportedBase = WorldMapObject.DeserializeLengthDelimited(stream);
          } else {
            WorldMapObject.DeserializeLengthDelimited(stream, instance.TeleportedBase);
          }
          return;
        case 34:
          // Field 4 is repeated. Each occurrence adds one Quantity, so the order on the wire
          // becomes the order in the list.
          instance.ItemList.Add(Quantity.DeserializeLengthDelimited(stream));
          return;
      }
      // Unmatched bytes are decoded as a full, possibly multi-byte key. Field 0 is rejected, and
      // anything else is skipped according to its wire type.
      Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
      if (key.Field == 0u) {
        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
      }
      ProtocolParser.SkipKey(stream, key);
    }

    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }

    public static void Serialize(Stream stream, TeleportPlayerBaseResponse instance) {
      MemoryStream buffer = ProtocolParser.Stack.Pop();
      // Every field is optional, so a null member is left out. A response with nothing set
      // serializes to zero bytes.
      if (instance.Error != null) {
        stream.WriteByte(10);
        // The shared scratch buffer is cleared before each nested message, so bytes from the
        // previous field cannot leak into this one's length or content.
        buffer.SetLength(0L);
        ErrorMessage.Serialize(buffer, instance.Error);
        ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
        buffer.WriteTo(stream);
      }
      if (instance.TeleportInformation != null) {
        stream.WriteByte(18);
        buffer.SetLength(0L);
        TeleportInformation.Serialize(buffer, instance.TeleportInformation);
        ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
        buffer.WriteTo(stream);
      }
      if (instance.TeleportedBase != null) {
        stream.WriteByte(26);
        buffer.SetLength(0L);
        WorldMapObject.Serialize(buffer, instance.TeleportedBase);
        ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
        buffer.WriteTo(stream);
      }
      if (instance.ItemList != null) {
        // Each list element gets its own key byte and length prefix. An empty list writes nothing.
        foreach (Quantity item in instance.ItemList) {
          stream.WriteByte(34);
          buffer.SetLength(0L);
          Quantity.Serialize(buffer, item);
          ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
          buffer.WriteTo(stream);
        }
      }
      ProtocolParser.Stack.Push(buffer);
    }

    public static byte[] SerializeToBytes(TeleportPlayerBaseResponse instance) {
      using (MemoryStream memory = new MemoryStream()) {
        Serialize(memory, instance);
        return memory.ToArray();
      }
    }

    public static void SerializeLengthDelimited(Stream stream, TeleportPlayerBaseResponse instance) {
      byte[] data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

  }

}

#endregion Designer generated code
