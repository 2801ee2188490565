/*
 * Encodes and decodes a march request that names two map object positions, a target march id, a
 * list of unit quantities and a hero id. Every Deserialize overload ends in one of three loops:
 * one reads to the end of the stream, one reads to a varint length prefix, and one reads to a
 * caller-supplied length. Each loop switches on the raw key byte and skips unknown fields.
 * Serialize writes fields 1 to 5 in order and sizes each nested message in a MemoryStream borrowed
 * from ProtocolParser.Stack before writing its length. It returns that buffer to the stack at the
 * end.
 */
#pragma warning disable CS1591, CS0612, NVY0001
#region Designer generated code

namespace Com.Elroria.Millennium.Protobuf.Marches {

  #region Messages
  /// <summary>
  /// OwningBase and EntityWhereStationed must be set for Serialize to succeed. TargetMarchId and
  /// HeroId are always written, even when they are 0.
  /// </summary>
  [global::System.Serializable]
  public class SendAttackStationedMarchRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {

    /// <summary>
    /// Field 1, key byte 10; a length-delimited WorldMapObjectPosition.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition OwningBase;

    /// <summary>
    /// Field 2, key byte 16 (field 2, wire type 0, varint).
    /// </summary>
    public long TargetMarchId;

    /// <summary>
    /// Field 3, key byte 26; it is decoded the same way as OwningBase.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition EntityWhereStationed;

    /// <summary>
    /// Field 4, key byte 34. Each occurrence adds one Quantity, appended in wire order.
    /// </summary>
    public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitList;

    /// <summary>
    /// Field 5, key byte 40 (field 5, varint).
    /// </summary>
    public long HeroId;

    /// <summary>
    /// Merges into this instance: existing UnitList entries stay and new ones are appended after
    /// them.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return SendAttackStationedMarchRequest.Deserialize (buffer, this);
    }

    public static SendAttackStationedMarchRequest Deserialize(global::System.IO.Stream stream)
    {
      var instance = new SendAttackStationedMarchRequest();
      return Deserialize(stream, instance);
    }

    public static SendAttackStationedMarchRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      var instance = new SendAttackStationedMarchRequest();
      SendAttackStationedMarchRequest.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static SendAttackStationedMarchRequest DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new SendAttackStationedMarchRequest();
      SendAttackStationedMarchRequest.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static SendAttackStationedMarchRequest Deserialize(byte[] buffer)
    {
      var instance = new SendAttackStationedMarchRequest();
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static SendAttackStationedMarchRequest Deserialize(byte[] buffer, SendAttackStationedMarchRequest instance)
    {
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Reads to the end of the stream. An empty input yields null positions, zero ids and an empty
    /// UnitList.
    /// </summary>
    public static SendAttackStationedMarchRequest Deserialize(global::System.IO.Stream stream, SendAttackStationedMarchRequest instance)
    {
      // Created only if missing, so case 34 can append without a null check.
      if(instance.UnitList == null)
        instance.UnitList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          case 10:
            // When a position is already present, a repeated key merges into it rather than
            // replacing it. Fields absent from the later copy keep their earlier values.
            if(instance.OwningBase == null)
              instance.OwningBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
            continue;
          case 16:
            // Read as unsigned and cast back, matching the (ulong) cast in Serialize, so negative
            // ids survive the round trip.
            instance.TargetMarchId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            if(instance.EntityWhereStationed == null)
              instance.EntityWhereStationed = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.EntityWhereStationed);
            continue;
          case 34:
            instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 40:
            instance.HeroId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            // For an unknown key, ReadKey completes the key varint from this first byte. The field
            // number is then checked and the field is skipped by its wire type.
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if(field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }

    /// <summary>
    /// Bounded version for a message that is nested or framed with a varint length prefix.
    /// </summary>
    public static SendAttackStationedMarchRequest DeserializeLengthDelimited(global::System.IO.Stream stream, SendAttackStationedMarchRequest instance)
    {
      if(instance.UnitList == null)
        instance.UnitList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      // The limit is absolute: the prefix value plus the Position after the prefix. For example,
      // prefix 12 ending at Position 40 gives a limit of 52.
      limit += stream.Position;
      while (true)
      {
        if(stream.Position >= limit)
        {
          // Stopping exactly at the limit is the normal end. Going beyond it means a nested read
          // consumed bytes that belong to whatever follows.
          if(stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if(instance.OwningBase == null)
              instance.OwningBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
            continue;
          case 16:
            instance.TargetMarchId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            if(instance.EntityWhereStationed == null)
              instance.EntityWhereStationed = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.EntityWhereStationed);
            continue;
          case 34:
            instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 40:
            instance.HeroId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if(field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }

    /// <summary>
    /// The caller supplies the byte count; no prefix is read.
    /// </summary>
    public static SendAttackStationedMarchRequest DeserializeLength(global::System.IO.Stream stream, int length, SendAttackStationedMarchRequest instance)
    {
      if(instance.UnitList == null)
        instance.UnitList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      // A length of 0 stops before reading anything, leaving only UnitList initialised.
      long limit = stream.Position + length;
      while (true)
      {
        if(stream.Position >= limit)
        {
          if(stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if(instance.OwningBase == null)
              instance.OwningBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
            continue;
          case 16:
            instance.TargetMarchId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            if(instance.EntityWhereStationed == null)
              instance.EntityWhereStationed = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.EntityWhereStationed);
            continue;
          case 34:
            instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 40:
            instance.HeroId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if(field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }

    public byte[] ToBytes()
    {
      return SendAttackStationedMarchRequest.SerializeToBytes(this);
    }

    /// <summary>
    /// The output order is fixed by field number, from 1 to 5.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, SendAttackStationedMarchRequest instance)
    {
      global::System.IO.MemoryStream msInstance = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

      // A null OwningBase throws before any output is written. A null EntityWhereStationed throws
      // after fields 1 and 2 are already on the stream.
      if (instance.OwningBase == null)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("OwningBase is required by the proto specification.");
      stream.WriteByte(10);
      // Clears the shared buffer before each nested message so the measured length covers only
      // that message.
      msInstance.SetLength(0);
      Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.Serialize(msInstance, instance.OwningBase);
      // The length is captured before msInstance is reused for the next nested field.
      uint owningBaseLength = (uint)msInstance.Length;
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, owningBaseLength);
      msInstance.WriteTo(stream);
      // TargetMarchId is always emitted; a value of 0 takes key 16 plus a single zero byte.
      stream.WriteByte(16);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.TargetMarchId);
      if (instance.EntityWhereStationed == null)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("EntityWhereStationed is required by the proto specification.");
      stream.WriteByte(26);
      msInstance.SetLength(0);
      Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.Serialize(msInstance, instance.EntityWhereStationed);
      uint entityWhereStationedLength = (uint)msInstance.Length;
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, entityWhereStationedLength);
      msInstance.WriteTo(stream);
      // A null UnitList writes no field 4 entries and decodes back as an empty list.
      if(instance.UnitList != null)
      {
        foreach(var unit in instance.UnitList)
        {
          stream.WriteByte(34);
          msInstance.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msInstance, unit);
          uint length = (uint)msInstance.Length;
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
          msInstance.WriteTo(stream);
        }
      }
      // HeroId is written unconditionally, as the last field.
      stream.WriteByte(40);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.HeroId);
      // The buffer goes back to the stack for later Serialize calls.
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msInstance);
    }

    /// <summary>
    /// Uses a fresh MemoryStream for each call and returns a new array.
    /// </summary>
    public static byte[] SerializeToBytes(SendAttackStationedMarchRequest instance)
    {
      using(var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// The body is produced first so its byte count can be written in front of it as a varint,
    /// which DeserializeLengthDelimited reads back.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, SendAttackStationedMarchRequest instance)
    {
      var data = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) data.Length);
      stream.Write(data, 0, data.Length);
    }
  }

  #endregion
  
}
#pragma warning restore CS1591, CS0612, NVY0001
#endregion Designer generated code
