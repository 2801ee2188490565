/*
 * Converts UpdateWorldMapBookmarkResponse to and from protocol buffer bytes with the SilentOrbit
 * ProtocolParser helpers. The type has two optional length-prefixed submessages: an ErrorMessage
 * in field 1 and a WorldMapBookmark in field 2. The Deserialize overloads share one parsing loop
 * per stopping rule: end of stream, a varint prefix, or a length the caller gives. Serialize
 * writes each non-null submessage through a scratch buffer taken from ProtocolParser.Stack.
 */
#pragma warning disable 1591, 0612, 3021
using pb = global::SilentOrbit.ProtocolBuffers;
using pbc = global::System.Collections.Generic;
using pbr = global::System.IO;

namespace Com.Elroria.Millennium.Protobuf.Worldmap {
  [global::System.Serializable]
  public class UpdateWorldMapBookmarkResponse : pb::IProtoBuf {
    /// <summary>
    /// Field 1, tag byte 10. It is null when the message carried no error and is omitted on write
    /// when null.
    /// </summary>
    public global::Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    /// <summary>
    /// Field 2, tag byte 18. Later occurrences on the wire merge into this one object rather than
    /// adding new ones.
    /// </summary>
    public global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark WorldMapBookmark;

    public UpdateWorldMapBookmarkResponse() {}

    /// <summary>
    /// Parses the buffer into this object and returns it. Fields that are already set are merged
    /// into, not reset.
    /// </summary>
    public pb::IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static UpdateWorldMapBookmarkResponse Deserialize(pbr::Stream stream) {
      var instance = new UpdateWorldMapBookmarkResponse();
      Deserialize(stream, instance);
      return instance;
    }

    public static UpdateWorldMapBookmarkResponse DeserializeLengthDelimited(pbr::Stream stream) {
      var instance = new UpdateWorldMapBookmarkResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static UpdateWorldMapBookmarkResponse DeserializeLength(pbr::Stream stream, int length) {
      var instance = new UpdateWorldMapBookmarkResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static UpdateWorldMapBookmarkResponse Deserialize(byte[] buffer) {
      var instance = new UpdateWorldMapBookmarkResponse();
      using (var ms = new pbr::MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static UpdateWorldMapBookmarkResponse Deserialize(byte[] buffer, UpdateWorldMapBookmarkResponse instance) {
      using (var ms = new pbr::MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Both fields start null and stay null if their tags never appear. The loop ends only at end
    /// of stream, so the whole remaining stream is taken as this message.
    /// </summary>
    public static UpdateWorldMapBookmarkResponse Deserialize(pbr::Stream stream, UpdateWorldMapBookmarkResponse instance) {
      while (true)
      {
        int t = stream.ReadByte();
        switch (t) {
          case -1: 
            return instance;
          case 10:
            if(instance.Error == null) {
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            }
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // Tag 18 is field 2 with wire type 2. A repeated occurrence is merged into the existing
          // WorldMapBookmark through the instance overload rather than replacing it.
          case 18:
            if(instance.WorldMapBookmark == null) {
              instance.WorldMapBookmark = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream);
            }
            else
              global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream, instance.WorldMapBookmark);
            continue;
          default:
            // Unknown keys, multi-byte ones included, are decoded by ReadKey and handed to
            // SkipKey. Field 0 means the stream is misaligned or corrupt.
            var key = pb::ProtocolParser.ReadKey((byte)t, stream);
            uint field = key.Field;
            if (field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
    }

    public static UpdateWorldMapBookmarkResponse DeserializeLengthDelimited(pbr::Stream stream, UpdateWorldMapBookmarkResponse instance) {
      // The prefix is read before Position is sampled. For a prefix of 20 read at position 100,
      // Position becomes 101 and the limit is 101 + 20 = 121.
      long limit = (long)pb::ProtocolParser.ReadUInt32(stream) + stream.Position;
      while (true) {
        if (stream.Position >= limit) {
          if (stream.Position == limit)
            return instance;
          else
            throw new pb::ProtocolBufferException("Read past max limit");
        }
        int t = stream.ReadByte();
        switch (t) {
          // Running out of bytes before the limit means the message was cut short, so this throws
          // instead of returning a partial object.
          case -1: 
            throw new pbr::EndOfStreamException();
            case 10:
            if(instance.Error == null) {
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            }
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if(instance.WorldMapBookmark == null) {
              instance.WorldMapBookmark = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream);
            }
            else
              global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream, instance.WorldMapBookmark);
            continue;
          default:
            var key = pb::ProtocolParser.ReadKey((byte)t, stream);
            uint field = key.Field;
            if (field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
    }

    public static UpdateWorldMapBookmarkResponse DeserializeLength(pbr::Stream stream, int length, UpdateWorldMapBookmarkResponse instance) {
      // No prefix is read here: the limit is simply the current Position plus the count the caller
      // passes.
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position >= limit) {
          if (stream.Position == limit)
            return instance;
          else
            throw new pb::ProtocolBufferException("Read past max limit");
        }
        int t = stream.ReadByte();
        switch (t) {
          case -1: 
            throw new pbr::EndOfStreamException();
            case 10:
            if(instance.Error == null) {
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            }
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if(instance.WorldMapBookmark == null) {
              instance.WorldMapBookmark = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream);
            }
            else
              global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream, instance.WorldMapBookmark);
            continue;
          default:
            var key = pb::ProtocolParser.ReadKey((byte)t, stream);
            uint field = key.Field;
            if (field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
    }

    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }

    /// <summary>
    /// Writes field 1 before field 2, each as tag, varint length and body. Each body goes into the
    /// popped scratch buffer first, because its length must be written before it.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, UpdateWorldMapBookmarkResponse instance) {
      var ms = pb::ProtocolParser.Stack.Pop();
      if (instance.Error != null) {
        stream.WriteByte(10);
        ms.SetLength(0);
        global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(ms, instance.Error);
        uint msLength = (uint)ms.Length;
        pb::ProtocolParser.WriteUInt32(stream, msLength);
        ms.WriteTo(stream);
      }
      if (instance.WorldMapBookmark != null) {
        stream.WriteByte(18);
        // The same scratch buffer held the ErrorMessage bytes, so it is truncated before the
        // bookmark is encoded into it.
        ms.SetLength(0);
        global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.Serialize(ms, instance.WorldMapBookmark);
        uint msLength = (uint)ms.Length;
        pb::ProtocolParser.WriteUInt32(stream, msLength);
        ms.WriteTo(stream);
      }
      // Pushing the buffer back balances the pop made at the start of this method on the shared
      // stack.
      pb::ProtocolParser.Stack.Push(ms);
    }

    /// <summary>
    /// With both fields null nothing is written, and the result is an empty array.
    /// </summary>
    public static byte[] SerializeToBytes(UpdateWorldMapBookmarkResponse instance) {
      using (var ms = new pbr::MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Prefix, then body. An empty response gives one length byte 0 and no body.
    /// </summary>
    public static void SerializeLengthDelimited(pbr::Stream stream, UpdateWorldMapBookmarkResponse instance) {
      var data = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

  }

}

#pragma warning restore 1591, 0612, 3021
