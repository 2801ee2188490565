/*
 * Defines three wire messages for constructing and cancelling a building, each of which reads and
 * writes itself in the protocol buffer format through SilentOrbit's ProtocolParser. Every read
 * path ends in a private ReadField switch on the first key byte, and any key it does not match is
 * passed to SkipUnknown. Two loops drive it: one reads until the stream ends, and ReadUntil reads
 * up to a computed byte limit. Writing goes through a static Serialize that emits fields in
 * field-number order, with SerializeToBytes, ToBytes and SerializeLengthDelimited built on top of
 * it. The response nests other messages, writing each into a scratch MemoryStream popped from
 * ProtocolParser.Stack so its length can be prefixed, and Serialize pushes that stream back at the
 * end.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using scg = global::System.Collections.Generic;
using commons = global::Com.Elroria.Millennium.Protobuf.Commons;
namespace Com.Elroria.Millennium.Protobuf.Building {

  #region Messages
  /// <summary>
  /// Four varint fields numbered 1 to 4 on the wire, as the keys in ReadField and Serialize show.
  /// </summary>
  [global::System.SerializableAttribute()]
  public class ConstructBuildingRequest : pb::IProtoBuf {
    public int SlotId;
    public int WodId;
    public long BaseId;
    public bool InstantConstruct;

    public ConstructBuildingRequest() {
    }

    /// <summary>
    /// Fills this instance from the buffer and returns it, so fields absent from the buffer keep
    /// their current values.
    /// </summary>
    public pb::IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    /// <summary>
    /// Reads until ReadByte returns -1, so the message must occupy the rest of the stream. A
    /// message embedded among other bytes needs DeserializeLengthDelimited or DeserializeLength
    /// instead.
    /// </summary>
    public static ConstructBuildingRequest Deserialize(global::System.IO.Stream stream) {
      ConstructBuildingRequest instance = new ConstructBuildingRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ConstructBuildingRequest DeserializeLengthDelimited(global::System.IO.Stream stream) {
      ConstructBuildingRequest instance = new ConstructBuildingRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    /// <summary>
    /// length is a byte count measured from the stream's current Position.
    /// </summary>
    public static ConstructBuildingRequest DeserializeLength(global::System.IO.Stream stream, int length) {
      ConstructBuildingRequest instance = new ConstructBuildingRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static ConstructBuildingRequest Deserialize(byte[] buffer) {
      ConstructBuildingRequest instance = new ConstructBuildingRequest();
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer)) {
        Deserialize((global::System.IO.Stream)ms, instance);
      }
      return instance;
    }
    /// <summary>
    /// Fills a caller-supplied instance: fields present in the buffer overwrite its values and the
    /// others stay as they were.
    /// </summary>
    public static ConstructBuildingRequest Deserialize(byte[] buffer, ConstructBuildingRequest instance) {
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer)) {
        Deserialize((global::System.IO.Stream)ms, instance);
      }
      return instance;
    }
    public static ConstructBuildingRequest Deserialize(global::System.IO.Stream stream, ConstructBuildingRequest instance) {
      // An empty stream ends the loop at once and leaves the instance unchanged.
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          break;
        }
        if (!ReadField(stream, keyByte, instance)) {
          SkipUnknown(stream, keyByte);
        }
      }
      return instance;
    }
    public static ConstructBuildingRequest DeserializeLengthDelimited(global::System.IO.Stream stream, ConstructBuildingRequest instance) {
      // The prefix is a varint byte count, and adding Position turns it into an absolute end
      // offset. For example, prefix 12 read with Position then at 5 gives limit 17. The stream
      // must report Position.
      long limit = pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      return ReadUntil(stream, limit, instance);
    }
    public static ConstructBuildingRequest DeserializeLength(global::System.IO.Stream stream, int length, ConstructBuildingRequest instance) {
      long limit = stream.Position + length;
      return ReadUntil(stream, limit, instance);
    }

    /// <summary>
    /// Stops only when Position lands exactly on limit. If a field read crosses the limit, it
    /// throws ProtocolBufferException. If the stream runs out before the limit, it throws
    /// EndOfStreamException.
    /// </summary>
    private static ConstructBuildingRequest ReadUntil(global::System.IO.Stream stream, long limit, ConstructBuildingRequest instance) {
      while (true) {
        if (stream.Position >= limit) {
          if (stream.Position == limit) {
            break;
          }
          throw new pb::ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          throw new global::System.IO.EndOfStreamException();
        }
        if (!ReadField(stream, keyByte, instance)) {
          SkipUnknown(stream, keyByte);
        }
      }
      return instance;
    }

    /// <summary>
    /// A key byte is the field number shifted left three bits plus the wire type, so 8, 16, 24 and
    /// 32 are fields 1 to 4 as varints. Matching on one byte works because these field numbers are
    /// below 16. Any other key returns false so the caller skips it.
    /// </summary>
    private static bool ReadField(global::System.IO.Stream stream, int keyByte, ConstructBuildingRequest instance) {
      switch (keyByte) {
        case 8:
          // Int fields pass through a 64-bit varint and are truncated. For example, -1 is written
          // as (ulong)-1, takes ten bytes, and casts back to -1 here.
          instance.SlotId = (int)pb::ProtocolParser.ReadUInt64(stream);
          return true;
        case 16:
          instance.WodId = (int)pb::ProtocolParser.ReadUInt64(stream);
          return true;
        case 24:
          instance.BaseId = (long)pb::ProtocolParser.ReadUInt64(stream);
          return true;
        case 32:
          instance.InstantConstruct = pb::ProtocolParser.ReadBool(stream);
          return true;
      }
      return false;
    }

    private static void SkipUnknown(global::System.IO.Stream stream, int keyByte) {
      // ReadKey combines the byte already consumed with any further key bytes, and SkipKey then
      // advances past the value according to its wire type, keeping the stream aligned on the next
      // key.
      pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
      // No valid key has field number 0, so seeing it means the stream is not positioned on a key.
      if (key.Field == 0) {
        throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
      }
      pb::ProtocolParser.SkipKey(stream, key);
    }

    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }

    /// <summary>
    /// Every field is written, even when it is zero or false, in field order. The scratch stream
    /// popped from ProtocolParser.Stack is pushed back before returning, which keeps the shared
    /// stack balanced.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, ConstructBuildingRequest instance) {
      global::System.IO.MemoryStream msField = pb::ProtocolParser.Stack.Pop();
      stream.WriteByte((byte)8);
      // Casting a negative int to ulong sign-extends it, so it takes ten varint bytes.
      pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.SlotId);
      stream.WriteByte((byte)16);
      pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.WodId);
      stream.WriteByte((byte)24);
      pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
      stream.WriteByte((byte)32);
      pb::ProtocolParser.WriteBool(stream, instance.InstantConstruct);
      pb::ProtocolParser.Stack.Push(msField);
    }

    /// <summary>
    /// Serializes into a fresh MemoryStream and copies the bytes out with ToArray.
    /// </summary>
    public static byte[] SerializeToBytes(ConstructBuildingRequest instance) {
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// The whole message is built first so its byte length is known and can be written as the
    /// varint prefix that DeserializeLengthDelimited reads.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ConstructBuildingRequest instance) {
      byte[] data = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
    
  }
  /// <summary>
  /// Error, Building and BuildingTask are single nested messages. StatList, ConsumableList and
  /// SlotRestrictionWodIds are repeated fields. Building must be set before writing.
  /// </summary>
  [global::System.SerializableAttribute()]
  public class ConstructBuildingResponse : pb::IProtoBuf {
    public ErrorMessage Error;
    public scg::List<commons::Stat> StatList;
    public global::Com.Elroria.Millennium.Protobuf.Building.Building Building;
    public global::Com.Elroria.Millennium.Protobuf.Building.BuildingTask BuildingTask;
    public scg::List<commons::Quantity> ConsumableList;
    public scg::List<int> SlotRestrictionWodIds;

    public ConstructBuildingResponse() {
    }

    /// <summary>
    /// Merges the buffer into this instance: lists gain entries and existing nested messages are
    /// merged into.
    /// </summary>
    public pb::IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }
        
    public static ConstructBuildingResponse Deserialize(global::System.IO.Stream stream) {
      ConstructBuildingResponse instance = new ConstructBuildingResponse();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ConstructBuildingResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
      ConstructBuildingResponse instance = new ConstructBuildingResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ConstructBuildingResponse DeserializeLength(global::System.IO.Stream stream, int length) {
      ConstructBuildingResponse instance = new ConstructBuildingResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static ConstructBuildingResponse Deserialize(byte[] buffer) {
      ConstructBuildingResponse instance = new ConstructBuildingResponse();
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer)) {
        Deserialize((global::System.IO.Stream)ms, instance);
      }
      return instance;
    }
    public static ConstructBuildingResponse Deserialize(byte[] buffer, ConstructBuildingResponse instance) {
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer)) {
        Deserialize((global::System.IO.Stream)ms, instance);
      }
      return instance;
    }
    public static ConstructBuildingResponse Deserialize(global::System.IO.Stream stream, ConstructBuildingResponse instance) {
      // The lists must exist before ReadField calls Add on them.
      EnsureLists(instance);
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          break;
        }
        if (!ReadField(stream, keyByte, instance)) {
          SkipUnknown(stream, keyByte);
        }
      }
      return instance;
    }
    public static ConstructBuildingResponse DeserializeLengthDelimited(global::System.IO.Stream stream, ConstructBuildingResponse instance) {
      // EnsureLists runs before the prefix is read so that ReadUntil can add to the lists.
      EnsureLists(instance);
      long limit = pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      return ReadUntil(stream, limit, instance);
    }
    public static ConstructBuildingResponse DeserializeLength(global::System.IO.Stream stream, int length, ConstructBuildingResponse instance) {
      EnsureLists(instance);
      long limit = stream.Position + length;
      return ReadUntil(stream, limit, instance);
    }

    /// <summary>
    /// Only null lists are replaced, so reading into an instance that already holds entries appends
    /// to them rather than clearing them.
    /// </summary>
    private static void EnsureLists(ConstructBuildingResponse instance) {
      if (instance.StatList == null) {
        instance.StatList = new scg::List<commons::Stat>();
      }
      if (instance.ConsumableList == null) {
        instance.ConsumableList = new scg::List<commons::Quantity>();
      }
      if (instance.SlotRestrictionWodIds == null) {
        instance.SlotRestrictionWodIds = new scg::List<int>();
      }
    }

    private static ConstructBuildingResponse ReadUntil(global::System.IO.Stream stream, long limit, ConstructBuildingResponse instance) {
      while (true) {
        if (stream.Position >= limit) {
          if (stream.Position == limit) {
            break;
          }
          throw new pb::ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          throw new global::System.IO.EndOfStreamException();
        }
        if (!ReadField(stream, keyByte, instance)) {
          SkipUnknown(stream, keyByte);
        }
      }
      return instance;
    }

    /// <summary>
    /// Keys 10, 18, 26, 34 and 42 are fields 1 to 5 with wire type 2 (length-delimited). Key 48 is
    /// field 6 as a varint.
    /// </summary>
    private static bool ReadField(global::System.IO.Stream stream, int keyByte, ConstructBuildingResponse instance) {
      switch (keyByte) {
        case 10:
          // A repeated occurrence of field 1 is merged into the existing ErrorMessage rather than
          // replacing it. Building and BuildingTask below follow the same rule.
          if (instance.Error == null) {
            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
          } else {
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
          }
          return true;
        case 18:
          // Each key 18 carries one Stat, and entries are appended in stream order.
          instance.StatList.Add(commons::Stat.DeserializeLengthDelimited(stream));
          return true;
        case 26:
          if (instance.Building == null) {
            instance.Building = global::Com.Elroria.Millennium.Protobuf.Building.Building.DeserializeLengthDelimited(stream);
          } else {
            global::Com.Elroria.Millennium.Protobuf.Building.Building.DeserializeLengthDelimited(stream, instance.Building);
          }
          return true;
        case 34:
          if (instance.BuildingTask == null) {
            instance.BuildingTask = global::Com.Elroria.Millennium.Protobuf.Building.BuildingTask.DeserializeLengthDelimited(stream);
          } else {
            global::Com.Elroria.Millennium.Protobuf.Building.BuildingTask.DeserializeLengthDelimited(stream, instance.BuildingTask);
          }
          return true;
        case 42:
          // One Quantity per key 42, appended in stream order.
          instance.ConsumableList.Add(commons::Quantity.DeserializeLengthDelimited(stream));
          return true;
        case 48:
          // Only the unpacked form is matched. A packed list would arrive under key 50 (field 6,
          // wire type 2), which is not matched and goes to SkipUnknown.
          instance.SlotRestrictionWodIds.Add((int)pb::ProtocolParser.ReadUInt64(stream));
          return true;
      }
      return false;
    }

    private static void SkipUnknown(global::System.IO.Stream stream, int keyByte) {
      pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
      if (key.Field == 0) {
        throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
      }
      pb::ProtocolParser.SkipKey(stream, key);
    }

    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }

    public static void Serialize(global::System.IO.Stream stream, ConstructBuildingResponse instance) {
      // Each nested message is written into this scratch buffer first, because its length must
      // precede its bytes on the wire.
      global::System.IO.MemoryStream msField = pb::ProtocolParser.Stack.Pop();
      if (instance.Error != null) {
        stream.WriteByte((byte)10);
        // Truncating to zero discards the previous nested message, so the length prefix counts
        // only this one.
        msField.SetLength(0L);
        ErrorMessage.Serialize(msField, instance.Error);
        // The length goes out as a varint, then WriteTo copies the scratch bytes after it.
        pb::ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      // A null list writes nothing, and so does an empty one.
      if (instance.StatList != null) {
        foreach (commons::Stat stat in instance.StatList) {
          stream.WriteByte((byte)18);
          msField.SetLength(0L);
          commons::Stat.Serialize(msField, stat);
          pb::ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      // Building is the one required field. Any Error and StatList bytes already written to stream
      // remain there if this throws.
      if (instance.Building == null) {
        throw new pb::ProtocolBufferException("Building is required by the proto specification.");
      }
      stream.WriteByte((byte)26);
      msField.SetLength(0L);
      global::Com.Elroria.Millennium.Protobuf.Building.Building.Serialize(msField, instance.Building);
      pb::ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
      msField.WriteTo(stream);
      if (instance.BuildingTask != null) {
        stream.WriteByte((byte)34);
        msField.SetLength(0L);
        global::Com.Elroria.Millennium.Protobuf.Building.BuildingTask.Serialize(msField, instance.BuildingTask);
        pb::ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      if (instance.ConsumableList != null) {
        foreach (commons::Quantity consumable in instance.ConsumableList) {
          stream.WriteByte((byte)42);
          msField.SetLength(0L);
          commons::Quantity.Serialize(msField, consumable);
          pb::ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      // Each id gets its own key byte 48, which is the unpacked layout ReadField expects.
      if (instance.SlotRestrictionWodIds != null) {
        foreach (int wodId in instance.SlotRestrictionWodIds) {
          stream.WriteByte((byte)48);
          pb::ProtocolParser.WriteUInt64(stream, (ulong)wodId);
        }
      }
      // Hands the scratch stream back to the shared stack for the next Serialize call.
      pb::ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(ConstructBuildingResponse instance) {
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ConstructBuildingResponse instance) {
      // Uses the same length-prefix approach as the request message.
      byte[] data = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
    
  }
  /// <summary>
  /// Two varint fields, slot (key 8) and base id (key 16), both written on every Serialize.
  /// </summary>
  [global::System.SerializableAttribute()]
  public class ConstructionCancelRequest : pb::IProtoBuf {
    public int SlotId;
    public long BaseId;

    public ConstructionCancelRequest() {
    }

    public pb::IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }
        
    public static ConstructionCancelRequest Deserialize(global::System.IO.Stream stream) {
      ConstructionCancelRequest instance = new ConstructionCancelRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ConstructionCancelRequest DeserializeLengthDelimited(global::System.IO.Stream stream) {
      ConstructionCancelRequest instance = new ConstructionCancelRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ConstructionCancelRequest DeserializeLength(global::System.IO.Stream stream, int length) {
      ConstructionCancelRequest instance = new ConstructionCancelRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static ConstructionCancelRequest Deserialize(byte[] buffer) {
      ConstructionCancelRequest instance = new ConstructionCancelRequest();
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer)) {
        Deserialize((global::System.IO.Stream)ms, instance);
      }
      return instance;
    }
    public static ConstructionCancelRequest Deserialize(byte[] buffer, ConstructionCancelRequest instance) {
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer)) {
        Deserialize((global::System.IO.Stream)ms, instance);
      }
      return instance;
    }
    /// <summary>
    /// Reads key bytes until the stream ends. Fields not sent keep their previous values.
    /// </summary>
    public static ConstructionCancelRequest Deserialize(global::System.IO.Stream stream, ConstructionCancelRequest instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          break;
        }
        if (!ReadField(stream, keyByte, instance)) {
          SkipUnknown(stream, keyByte);
        }
      }
      return instance;
    }
    public static ConstructionCancelRequest DeserializeLengthDelimited(global::System.IO.Stream stream, ConstructionCancelRequest instance) {
      // This is a varint byte count made absolute by adding Position, in the same way as the
      // construct request.
      long limit = pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      return ReadUntil(stream, limit, instance);
    }
    public static ConstructionCancelRequest DeserializeLength(global::System.IO.Stream stream, int length, ConstructionCancelRequest instance) {
      long limit = stream.Position + length;
      return ReadUntil(stream, limit, instance);
    }

    /// <summary>
    /// It stops exactly at limit, and overshooting or reaching the end of the stream first throws.
    /// </summary>
    private static ConstructionCancelRequest ReadUntil(global::System.IO.Stream stream, long limit, ConstructionCancelRequest instance) {
      while (true) {
        if (stream.Position >= limit) {
          if (stream.Position == limit) {
            break;
          }
          throw new pb::ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          throw new global::System.IO.EndOfStreamException();
        }
        if (!ReadField(stream, keyByte, instance)) {
          SkipUnknown(stream, keyByte);
        }
      }
      return instance;
    }

    /// <summary>
    /// Here key 16 is BaseId as field 2, whereas in ConstructBuildingRequest field 2 is WodId and
    /// BaseId is field 3 (key 24).
    /// </summary>
    private static bool ReadField(global::System.IO.Stream stream, int keyByte, ConstructionCancelRequest instance) {
      switch (keyByte) {
        case 8:
          instance.SlotId = (int)pb::ProtocolParser.ReadUInt64(stream);
          return true;
        case 16:
          // The 64-bit varint is cast straight to long, so negative ids round-trip through their
          // ten-byte form.
          instance.BaseId = (long)pb::ProtocolParser.ReadUInt64(stream);
          return true;
      }
      return false;
    }

    private static void SkipUnknown(global::System.IO.Stream stream, int keyByte) {
      pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
      // A zero field number cannot start a valid key, so reading stops with an exception.
      if (key.Field == 0) {
        throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
      }
      pb::ProtocolParser.SkipKey(stream, key);
    }

    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }

    /// <summary>
    /// SlotId then BaseId are written unconditionally. The popped scratch stream is not written to
    /// and is pushed back unchanged.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, ConstructionCancelRequest instance) {
      global::System.IO.MemoryStream msField = pb::ProtocolParser.Stack.Pop();
      stream.WriteByte((byte)8);
      pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.SlotId);
      stream.WriteByte((byte)16);
      pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
      pb::ProtocolParser.Stack.Push(msField);
    }

    /// <summary>
    /// Returns a new array holding only this message, with no length prefix.
    /// </summary>
    public static byte[] SerializeToBytes(ConstructionCancelRequest instance) {
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Writes a varint length, then the message bytes, for reading back with
    /// DeserializeLengthDelimited.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ConstructionCancelRequest instance) {
      byte[] data = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
    
  }
  #endregion
  
}

#endregion Designer generated code
