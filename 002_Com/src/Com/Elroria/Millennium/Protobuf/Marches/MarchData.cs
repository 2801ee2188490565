/*
 * Maps a record of three long ids, a MarchType, an optional nested PrivateData and a list of
 * Commons.Stat entries onto protobuf fields 1 to 6. Reading goes through three loops that share
 * the same field switch and differ only in where they stop: end of stream, a varint length prefix,
 * or a caller-given length. The other Deserialize overloads only create an instance or wrap a byte
 * array. Serialize writes the four varint fields unconditionally, then writes each nested message
 * through a scratch stream borrowed from the ProtocolParser stack, so its length can be written
 * before its bytes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using pbc = global::System.Collections.Generic;
using pbd = global::System.Diagnostics;
using pbi = global::System.IO;
using pbr = global::SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Marches {
  [global::System.Serializable]
  public class MarchData : pb::IProtoBuf {
    /// <summary>
    /// Field 1 varint; it is always serialized, even when it is 0.
    /// </summary>
    public long Id;
    
    public long OwningBaseId;
    
    public MarchType Type;
    
    public long PlayerId;
    
    /// <summary>
    /// Field 5, optional; it is left null when absent on the wire and omitted on write when null.
    /// </summary>
    public PrivateData PrivateData;
    
    /// <summary>
    /// Field 6, repeated; each Stat is its own length-delimited entry, and the order is kept.
    /// </summary>
    public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat> MarchStats;

    public MarchData() {}

    /// <summary>
    /// Reads into this object, so existing MarchStats are kept and new ones appended, and an
    /// existing PrivateData is handed to its reader rather than replaced.
    /// </summary>
    public pb::IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static MarchData Deserialize(pbi::Stream stream) {
      var instance = new MarchData();
      Deserialize(stream, instance);
      return instance;
    }

    public static MarchData DeserializeLengthDelimited(pbi::Stream stream) {
      var instance = new MarchData();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static MarchData DeserializeLength(pbi::Stream stream, int length) {
      var instance = new MarchData();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static MarchData Deserialize(byte[] buffer) {
      var instance = new MarchData();
      using (var ms = new pbi::MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static MarchData Deserialize(byte[] buffer, MarchData instance) {
      using (var ms = new pbi::MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static MarchData Deserialize(pbi::Stream stream, MarchData instance) {
      // The list is created only if it is missing, so a reused instance accumulates stats across
      // reads.
      if (instance.MarchStats == null)
        instance.MarchStats = new pbc::List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Single-byte keys follow (field << 3) | wire type: 8, 16, 24 and 32 are fields 1 to 4 as
        // varints, and 42 and 50 are fields 5 and 6 length-delimited.
        switch (keyByte) {
          case 8:
            // The varint is read as unsigned and cast back, so a negative id written as a ten-byte
            // varint returns unchanged. A later occurrence of the same field overwrites the
            // earlier one.
            instance.Id = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.OwningBaseId = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            // The enum passes through int, so only the low 32 bits of the varint are kept.
            instance.Type = (MarchType)(int)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            instance.PlayerId = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 42:
            // A second field 5 in the stream is decoded into the same PrivateData object instead
            // of a fresh one.
            if (instance.PrivateData == null)
              instance.PrivateData = global::Com.Elroria.Millennium.Protobuf.Marches.PrivateData.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.Marches.PrivateData.DeserializeLengthDelimited(stream, instance.PrivateData);
            continue;
          case 50:
            // Each occurrence of field 6 adds a new Stat, and each reads its own length prefix.
            instance.MarchStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
        }
        // Keys the switch does not match, including multi-byte ones, are decoded in full from the
        // byte already read and then skipped; field 0 is rejected as corrupt input.
        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        pb::ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static MarchData DeserializeLengthDelimited(pbi::Stream stream, MarchData instance) {
      if (instance.MarchStats == null)
        instance.MarchStats = new pbc::List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // Example: a prefix of 20 read at Position 10 leaves Position at 11, so limit is 31.
      // Stopping exactly at 31 ends normally, and passing it throws.
      long limit = pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true) {
        if (stream.Position >= limit) {
          if (stream.Position == limit)
            break;
          throw new pb::ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Running out of data before the limit is an error here, unlike in the open-ended reader.
        if (keyByte == -1)
          throw new pbi::EndOfStreamException();
        switch (keyByte) {
          case 8:
            instance.Id = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.OwningBaseId = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.Type = (MarchType)(int)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            instance.PlayerId = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 42:
            if (instance.PrivateData == null)
              instance.PrivateData = global::Com.Elroria.Millennium.Protobuf.Marches.PrivateData.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.Marches.PrivateData.DeserializeLengthDelimited(stream, instance.PrivateData);
            continue;
          case 50:
            instance.MarchStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
        }
        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        pb::ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static MarchData DeserializeLength(pbi::Stream stream, int length, MarchData instance) {
      if (instance.MarchStats == null)
        instance.MarchStats = new pbc::List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // The caller's length replaces the varint prefix; the stream's current Position must be
      // readable.
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position >= limit) {
          if (stream.Position == limit)
            break;
          throw new pb::ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new pbi::EndOfStreamException();
        switch (keyByte) {
          case 8:
            instance.Id = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.OwningBaseId = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.Type = (MarchType)(int)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            instance.PlayerId = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 42:
            if (instance.PrivateData == null)
              instance.PrivateData = global::Com.Elroria.Millennium.Protobuf.Marches.PrivateData.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.Marches.PrivateData.DeserializeLengthDelimited(stream, instance.PrivateData);
            continue;
          case 50:
            instance.MarchStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
        }
        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        pb::ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }

    public static void Serialize(pbi::Stream stream, MarchData instance) {
      // The borrowed scratch stream holds each nested message while its length is measured, and it
      // is pushed back at the end for reuse.
      var msField = pb::ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      // Casting long to ulong keeps the bit pattern, so negatives take ten bytes; for example, -1
      // becomes 0xFFFFFFFFFFFFFFFF.
      pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
      stream.WriteByte(16);
      pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.OwningBaseId);
      stream.WriteByte(24);
      // The enum goes through int first, so negative values are sign-extended as protobuf int32
      // expects.
      pb::ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.Type);
      stream.WriteByte(32);
      pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
      if (instance.PrivateData != null) {
        stream.WriteByte(42);
        // Clearing is needed because the stream is shared; without it, earlier bytes would be
        // counted in the length and copied out.
        msField.SetLength(0);
        global::Com.Elroria.Millennium.Protobuf.Marches.PrivateData.Serialize(msField, instance.PrivateData);
        uint length = (uint)msField.Length;
        pb::ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }
      if (instance.MarchStats != null) {
        // The scratch stream is reset for every Stat, so each prefix covers only that Stat; a null
        // or empty list writes nothing.
        foreach (var stat in instance.MarchStats) {
          stream.WriteByte(50);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, stat);
          uint length = (uint)msField.Length;
          pb::ProtocolParser.WriteUInt32(stream, length);
          msField.WriteTo(stream);
        }
      }
      pb::ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(MarchData instance) {
      using (var ms = new pbi::MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Serializes to a byte array first to learn the length, then writes the varint prefix followed
    /// by the bytes.
    /// </summary>
    public static void SerializeLengthDelimited(pbi::Stream stream, MarchData instance) {
      var data = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }
}

#endregion
