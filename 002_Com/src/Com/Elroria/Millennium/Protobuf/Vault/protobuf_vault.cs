/*
 * Converts two vault messages between objects and protocol buffer bytes using the SilentOrbit
 * ProtocolParser helpers. The request type has no fields: its readers skip every key with a
 * nonzero field number, and its writer emits nothing. The response type holds an optional
 * ErrorMessage in field 1 and a list of Stat entries in field 2. For each type, the static
 * Deserialize overloads lead into three loops that differ only in where they stop: at end of
 * stream, at a varint length prefix, or at a length the caller gives. SerializeToBytes and
 * SerializeLengthDelimited both build on Serialize.
 */
#pragma warning disable 1591, 0612, 3021
using pb = global::SilentOrbit.ProtocolBuffers;
using pbc = global::System.Collections.Generic;
using pbr = global::System.IO;

namespace Com.Elroria.Millennium.Protobuf.Vault {
  [global::System.Serializable]
  public class VaultCollectInvestmentRequest : pb::IProtoBuf {
    public VaultCollectInvestmentRequest() {}

    /// <summary>
    /// Fills this instance from the buffer and returns it, so a reused instance is merged into
    /// rather than reset. For this fieldless type the call only walks over and skips the encoded
    /// fields.
    /// </summary>
    public pb::IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static VaultCollectInvestmentRequest Deserialize(pbr::Stream stream) {
      var instance = new VaultCollectInvestmentRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static VaultCollectInvestmentRequest DeserializeLengthDelimited(pbr::Stream stream) {
      var instance = new VaultCollectInvestmentRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static VaultCollectInvestmentRequest DeserializeLength(pbr::Stream stream, int length) {
      var instance = new VaultCollectInvestmentRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static VaultCollectInvestmentRequest Deserialize(byte[] buffer) {
      var instance = new VaultCollectInvestmentRequest();
      using (var ms = new pbr::MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static VaultCollectInvestmentRequest Deserialize(byte[] buffer, VaultCollectInvestmentRequest instance) {
      using (var ms = new pbr::MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Top-level reader: it runs until ReadByte returns -1, so it consumes everything left in the
    /// stream. It cannot read a message that is followed by other data; the length-bounded
    /// overloads handle that case.
    /// </summary>
    public static VaultCollectInvestmentRequest Deserialize(pbr::Stream stream, VaultCollectInvestmentRequest instance) {
      while (true)
      {
        int t = stream.ReadByte();
        switch (t) {
          case -1: 
            return instance;
          default:
            // Every key that is not special-cased lands here. ReadKey receives the first byte
            // already read and takes any further varint bytes from the stream. Field 0 is never
            // valid in protocol buffers, so it signals corrupt input. Any other field goes to
            // SkipKey so that its payload is consumed and the loop stays aligned on the next key.
            var key = pb::ProtocolParser.ReadKey((byte)t, stream);
            uint field = key.Field;
            if (field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
    }

    public static VaultCollectInvestmentRequest DeserializeLengthDelimited(pbr::Stream stream, VaultCollectInvestmentRequest instance) {
      // ReadUInt32 runs before stream.Position is read, so the limit counts from just after the
      // prefix. A prefix byte 5 read at position 0 leaves Position at 1 and gives a limit of 6. A
      // zero prefix returns at once with nothing read.
      long limit = (long)pb::ProtocolParser.ReadUInt32(stream) + stream.Position;
      while (true) {
        // Landing exactly on the limit ends the message. Overshooting means a field's payload ran
        // past the declared length, and that is reported instead of reading on into whatever
        // follows.
        if (stream.Position >= limit) {
          if (stream.Position == limit)
            return instance;
          else
            throw new pb::ProtocolBufferException("Read past max limit");
        }
        int t = stream.ReadByte();
        switch (t) {
          // Inside a bounded message, reaching end of stream before the limit means the input is
          // truncated. In the top-level reader, -1 is the normal end.
          case -1: 
            throw new pbr::EndOfStreamException();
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

    public static VaultCollectInvestmentRequest DeserializeLength(pbr::Stream stream, int length, VaultCollectInvestmentRequest instance) {
      // The caller supplies the byte count, so no prefix is read and the limit starts at the
      // current position. A length of 0 returns immediately.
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
    /// The request has no fields, so nothing reaches the stream and the encoded form is zero bytes.
    /// The pop is matched by a push, so the shared ProtocolParser.Stack keeps its size.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, VaultCollectInvestmentRequest instance) {
      var ms = pb::ProtocolParser.Stack.Pop();
      pb::ProtocolParser.Stack.Push(ms);
    }

    public static byte[] SerializeToBytes(VaultCollectInvestmentRequest instance) {
      using (var ms = new pbr::MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Writes the varint length of the encoded bytes, then the bytes. For this request that is a
    /// single length byte 0 and no body, which DeserializeLengthDelimited reads back as an empty
    /// message.
    /// </summary>
    public static void SerializeLengthDelimited(pbr::Stream stream, VaultCollectInvestmentRequest instance) {
      var data = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

  }

  [global::System.Serializable]
  public class VaultCollectInvestmentResponse : pb::IProtoBuf {
    /// <summary>
    /// Field 1, tag byte 10 (field 1, wire type 2). It stays null when absent and is skipped on
    /// write when null.
    /// </summary>
    public global::Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    /// <summary>
    /// Field 2, tag byte 18, repeated: each occurrence on the wire appends one Stat. The readers
    /// replace null with an empty list, so the field is non-null after any Deserialize call.
    /// </summary>
    public pbc::List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat> ChangedStat;

    public VaultCollectInvestmentResponse() {}

    public pb::IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static VaultCollectInvestmentResponse Deserialize(pbr::Stream stream) {
      var instance = new VaultCollectInvestmentResponse();
      Deserialize(stream, instance);
      return instance;
    }

    public static VaultCollectInvestmentResponse DeserializeLengthDelimited(pbr::Stream stream) {
      var instance = new VaultCollectInvestmentResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static VaultCollectInvestmentResponse DeserializeLength(pbr::Stream stream, int length) {
      var instance = new VaultCollectInvestmentResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static VaultCollectInvestmentResponse Deserialize(byte[] buffer) {
      var instance = new VaultCollectInvestmentResponse();
      using (var ms = new pbr::MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static VaultCollectInvestmentResponse Deserialize(byte[] buffer, VaultCollectInvestmentResponse instance) {
      using (var ms = new pbr::MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static VaultCollectInvestmentResponse Deserialize(pbr::Stream stream, VaultCollectInvestmentResponse instance) {
      // Reading into an instance that already has items appends to them rather than clearing them,
      // so ToObject on a reused response accumulates stats.
      if (instance.ChangedStat == null)
        instance.ChangedStat = new pbc::List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      while (true)
      {
        int t = stream.ReadByte();
        switch (t) {
          case -1: 
            return instance;
          // A second occurrence of field 1 is merged into the existing ErrorMessage through the
          // instance overload rather than replacing it, following protocol buffer merge rules for
          // embedded messages.
          case 10:
            if(instance.Error == null) {
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            }
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // Each Stat is read with its own length prefix as its bound and is appended in wire
          // order.
          case 18:
            instance.ChangedStat.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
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

    public static VaultCollectInvestmentResponse DeserializeLengthDelimited(pbr::Stream stream, VaultCollectInvestmentResponse instance) {
      if (instance.ChangedStat == null)
        instance.ChangedStat = new pbc::List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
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
            instance.ChangedStat.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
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

    public static VaultCollectInvestmentResponse DeserializeLength(pbr::Stream stream, int length, VaultCollectInvestmentResponse instance) {
      if (instance.ChangedStat == null)
        instance.ChangedStat = new pbc::List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // Nested ErrorMessage and Stat reads are each bounded by their own prefixes. The outer check
      // catches any of them ending past this limit.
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
            instance.ChangedStat.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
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
    /// Each submessage is first written into the popped scratch buffer so its length is known
    /// before the prefix is written. For example, an ErrorMessage that encodes to 3 bytes produces
    /// 10, then 3, then those 3 bytes: five bytes in all.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, VaultCollectInvestmentResponse instance) {
      var ms = pb::ProtocolParser.Stack.Pop();
      if (instance.Error != null) {
        stream.WriteByte(10);
        // The scratch buffer is shared across fields and list items, so it is truncated before
        // each use. Without this, the previous item's bytes would be copied out again.
        ms.SetLength(0);
        global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(ms, instance.Error);
        uint msLength = (uint)ms.Length;
        pb::ProtocolParser.WriteUInt32(stream, msLength);
        ms.WriteTo(stream);
      }
      // A null list and an empty list both write nothing, so both decode back as an empty list.
      if (instance.ChangedStat != null) {
        foreach (var _item in instance.ChangedStat) {
          stream.WriteByte(18);
          ms.SetLength(0);
          global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(ms, _item);
          uint msLength = (uint)ms.Length;
          pb::ProtocolParser.WriteUInt32(stream, msLength);
          ms.WriteTo(stream);
        }
      }
      pb::ProtocolParser.Stack.Push(ms);
    }

    public static byte[] SerializeToBytes(VaultCollectInvestmentResponse instance) {
      using (var ms = new pbr::MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Encodes the whole message first, because the varint length prefix must come before the body
    /// and its value is known only after encoding.
    /// </summary>
    public static void SerializeLengthDelimited(pbr::Stream stream, VaultCollectInvestmentResponse instance) {
      var data = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

  }

}

#pragma warning restore 1591, 0612, 3021
