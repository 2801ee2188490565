/*
 * Converts a scouting report, a version number plus up to ten nested sections for resources, the
 * target player, the commander, traps and troops, buildings, boosts, reinforcing players and
 * inventory loot, to and from protobuf bytes. Version travels as varint field 1; each section is a
 * length-delimited field from 2 to 11. A section is decoded by handing the stream to that section
 * type's DeserializeLengthDelimited and encoded by that type's Serialize. The three decode loops
 * share one switch and differ only in their stopping rule. Serialize borrows a scratch
 * MemoryStream from ProtocolParser.Stack, reuses it for each section to learn its length, and
 * returns it at the end.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Mail {
  [global::System.Serializable]
  public class ScoutingReport : IProtoBuf {
    /// <summary>
    /// Field 1, varint; Serialize writes it on every call, even when zero.
    /// </summary>
    public int Version;
    /// <summary>
    /// Fields 2 through 11 are length-delimited nested messages; a null section is left out on
    /// write and stays null when absent on read.
    /// </summary>
    public ResourceModule Resources;
    public PlayerModule TargetPlayer;
    public HeroModule Commander;
    /// <summary>
    /// WallTraps, DefendingTroops and ReinforcingTroops share the UnitModule type and are told
    /// apart only by their field numbers, 5, 6 and 7.
    /// </summary>
    public UnitModule WallTraps;
    public UnitModule DefendingTroops;
    public UnitModule ReinforcingTroops;
    public BuildingModule Buildings;
    public BoostModule Boosts;
    public ReinforcingPlayerModule ReinforcingPlayers;
    public InventoryLootModule InventoryLoot;

    /// <summary>
    /// Decodes into this existing report, so sections already set are merged into rather than
    /// replaced; returns this.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return ScoutingReport.Deserialize(buffer, this);
    }

    public static ScoutingReport Deserialize(Stream stream)  {
      ScoutingReport instance = new ScoutingReport();
      Deserialize(stream, instance);
      return instance;
    }

    public static ScoutingReport DeserializeLengthDelimited(Stream stream)  {
      ScoutingReport instance = new ScoutingReport();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static ScoutingReport DeserializeLength(Stream stream, int length)  {
      ScoutingReport instance = new ScoutingReport();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ScoutingReport Deserialize(byte[] buffer)  {
      ScoutingReport instance = new ScoutingReport();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Decodes into the caller's instance; the MemoryStream bounds the data, so end of buffer marks
    /// the end of the report.
    /// </summary>
    public static ScoutingReport Deserialize(byte[] buffer, ScoutingReport instance)  {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Reads until end of stream, so the report must be the last thing in it; nested sections are
    /// bounded by their own length prefixes, but the report is not.
    /// </summary>
    public static ScoutingReport Deserialize(Stream stream, ScoutingReport instance)  {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          case 8:
            // Key byte 8 is field 1 with varint wire type; the value is truncated to 32 bits by
            // the cast.
            instance.Version = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          // Key 18 is (2 << 3) | 2: field 2, length-delimited. The nested reader consumes its own
          // length prefix and stops at the end of the section, leaving the stream at the next key.
          case 18:
            // When the section already exists, from a repeated field 2 or a reused instance, it is
            // filled in place so its earlier values are merged with the new ones instead of
            // dropped.
            if (instance.Resources == null)
              instance.Resources = ResourceModule.DeserializeLengthDelimited(stream);
            else
              ResourceModule.DeserializeLengthDelimited(stream, instance.Resources);
            continue;
          case 26:
            if (instance.TargetPlayer == null)
              instance.TargetPlayer = PlayerModule.DeserializeLengthDelimited(stream);
            else
              PlayerModule.DeserializeLengthDelimited(stream, instance.TargetPlayer);
            continue;
          case 34:
            if (instance.Commander == null)
              instance.Commander = HeroModule.DeserializeLengthDelimited(stream);
            else
              HeroModule.DeserializeLengthDelimited(stream, instance.Commander);
            continue;
          case 42:
            if (instance.WallTraps == null)
              instance.WallTraps = UnitModule.DeserializeLengthDelimited(stream);
            else
              UnitModule.DeserializeLengthDelimited(stream, instance.WallTraps);
            continue;
          // Key 50 is (6 << 3) | 2; fields 5 to 7 all hold UnitModule data, so swapping these key
          // bytes would silently swap traps and troops.
          case 50:
            if (instance.DefendingTroops == null)
              instance.DefendingTroops = UnitModule.DeserializeLengthDelimited(stream);
            else
              UnitModule.DeserializeLengthDelimited(stream, instance.DefendingTroops);
            continue;
          case 58:
            if (instance.ReinforcingTroops == null)
              instance.ReinforcingTroops = UnitModule.DeserializeLengthDelimited(stream);
            else
              UnitModule.DeserializeLengthDelimited(stream, instance.ReinforcingTroops);
            continue;
          case 66:
            if (instance.Buildings == null)
              instance.Buildings = BuildingModule.DeserializeLengthDelimited(stream);
            else
              BuildingModule.DeserializeLengthDelimited(stream, instance.Buildings);
            continue;
          case 74:
            if (instance.Boosts == null)
              instance.Boosts = BoostModule.DeserializeLengthDelimited(stream);
            else
              BoostModule.DeserializeLengthDelimited(stream, instance.Boosts);
            continue;
          case 82:
            if (instance.ReinforcingPlayers == null)
              instance.ReinforcingPlayers = ReinforcingPlayerModule.DeserializeLengthDelimited(stream);
            else
              ReinforcingPlayerModule.DeserializeLengthDelimited(stream, instance.ReinforcingPlayers);
            continue;
          // Key 90 is (11 << 3) | 2, the highest field here; field numbers up to 15 fit in one key
          // byte, which is why each case can match a single byte.
          case 90:
            if (instance.InventoryLoot == null)
              instance.InventoryLoot = InventoryLootModule.DeserializeLengthDelimited(stream);
            else
              InventoryLootModule.DeserializeLengthDelimited(stream, instance.InventoryLoot);
            continue;
          // Keys not listed, including a listed field number with another wire type, are read as
          // full varint keys and skipped, so data with unknown fields still decodes.
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0U)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    public static ScoutingReport DeserializeLengthDelimited(Stream stream, ScoutingReport instance)  {
      // The leading varint gives the report's byte count; adding Position yields the absolute end,
      // so a prefix of 200 that leaves the stream at offset 3 stops decoding at 203.
      long num = (long) ProtocolParser.ReadUInt32(stream);
      num += stream.Position;
      while (true)
      {
        // Each nested reader must leave Position on or before the end; landing past it means a
        // section's length disagrees with the outer length, and the loop throws.
        if (stream.Position >= num)
        {
          if (stream.Position == num)
            break;
          throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // A truncated stream fails here rather than returning a partly filled report.
        if (keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.Version = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            if (instance.Resources == null)
              instance.Resources = ResourceModule.DeserializeLengthDelimited(stream);
            else
              ResourceModule.DeserializeLengthDelimited(stream, instance.Resources);
            continue;
          case 26:
            if (instance.TargetPlayer == null)
              instance.TargetPlayer = PlayerModule.DeserializeLengthDelimited(stream);
            else
              PlayerModule.DeserializeLengthDelimited(stream, instance.TargetPlayer);
            continue;
          case 34:
            if (instance.Commander == null)
              instance.Commander = HeroModule.DeserializeLengthDelimited(stream);
            else
              HeroModule.DeserializeLengthDelimited(stream, instance.Commander);
            continue;
          case 42:
            if (instance.WallTraps == null)
              instance.WallTraps = UnitModule.DeserializeLengthDelimited(stream);
            else
              UnitModule.DeserializeLengthDelimited(stream, instance.WallTraps);
            continue;
          case 50:
            if (instance.DefendingTroops == null)
              instance.DefendingTroops = UnitModule.DeserializeLengthDelimited(stream);
            else
              UnitModule.DeserializeLengthDelimited(stream, instance.DefendingTroops);
            continue;
          case 58:
            if (instance.ReinforcingTroops == null)
              instance.ReinforcingTroops = UnitModule.DeserializeLengthDelimited(stream);
            else
              UnitModule.DeserializeLengthDelimited(stream, instance.ReinforcingTroops);
            continue;
          case 66:
            if (instance.Buildings == null)
              instance.Buildings = BuildingModule.DeserializeLengthDelimited(stream);
            else
              BuildingModule.DeserializeLengthDelimited(stream, instance.Buildings);
            continue;
          case 74:
            if (instance.Boosts == null)
              instance.Boosts = BoostModule.DeserializeLengthDelimited(stream);
            else
              BoostModule.DeserializeLengthDelimited(stream, instance.Boosts);
            continue;
          case 82:
            if (instance.ReinforcingPlayers == null)
              instance.ReinforcingPlayers = ReinforcingPlayerModule.DeserializeLengthDelimited(stream);
            else
              ReinforcingPlayerModule.DeserializeLengthDelimited(stream, instance.ReinforcingPlayers);
            continue;
          case 90:
            if (instance.InventoryLoot == null)
              instance.InventoryLoot = InventoryLootModule.DeserializeLengthDelimited(stream);
            else
              InventoryLootModule.DeserializeLengthDelimited(stream, instance.InventoryLoot);
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0U)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    public static ScoutingReport DeserializeLength(Stream stream, int length, ScoutingReport instance)  {
      // Same loop as the length-delimited form, with the end taken from the caller's length
      // instead of a prefix; a length of 0 reads nothing.
      long num = stream.Position + (long) length;
      while (true)
      {
        if (stream.Position >= num)
        {
          if (stream.Position == num)
            break;
          throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.Version = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            if (instance.Resources == null)
              instance.Resources = ResourceModule.DeserializeLengthDelimited(stream);
            else
              ResourceModule.DeserializeLengthDelimited(stream, instance.Resources);
            continue;
          case 26:
            if (instance.TargetPlayer == null)
              instance.TargetPlayer = PlayerModule.DeserializeLengthDelimited(stream);
            else
              PlayerModule.DeserializeLengthDelimited(stream, instance.TargetPlayer);
            continue;
          case 34:
            if (instance.Commander == null)
              instance.Commander = HeroModule.DeserializeLengthDelimited(stream);
            else
              HeroModule.DeserializeLengthDelimited(stream, instance.Commander);
            continue;
          case 42:
            if (instance.WallTraps == null)
              instance.WallTraps = UnitModule.DeserializeLengthDelimited(stream);
            else
              UnitModule.DeserializeLengthDelimited(stream, instance.WallTraps);
            continue;
          case 50:
            if (instance.DefendingTroops == null)
              instance.DefendingTroops = UnitModule.DeserializeLengthDelimited(stream);
            else
              UnitModule.DeserializeLengthDelimited(stream, instance.DefendingTroops);
            continue;
          case 58:
            if (instance.ReinforcingTroops == null)
              instance.ReinforcingTroops = UnitModule.DeserializeLengthDelimited(stream);
            else
              UnitModule.DeserializeLengthDelimited(stream, instance.ReinforcingTroops);
            continue;
          case 66:
            if (instance.Buildings == null)
              instance.Buildings = BuildingModule.DeserializeLengthDelimited(stream);
            else
              BuildingModule.DeserializeLengthDelimited(stream, instance.Buildings);
            continue;
          case 74:
            if (instance.Boosts == null)
              instance.Boosts = BoostModule.DeserializeLengthDelimited(stream);
            else
              BoostModule.DeserializeLengthDelimited(stream, instance.Boosts);
            continue;
          case 82:
            if (instance.ReinforcingPlayers == null)
              instance.ReinforcingPlayers = ReinforcingPlayerModule.DeserializeLengthDelimited(stream);
            else
              ReinforcingPlayerModule.DeserializeLengthDelimited(stream, instance.ReinforcingPlayers);
            continue;
          // Field 11 is the last case; a report with only Version set still decodes, leaving all
          // ten sections null.
          case 90:
            if (instance.InventoryLoot == null)
              instance.InventoryLoot = InventoryLootModule.DeserializeLengthDelimited(stream);
            else
              InventoryLootModule.DeserializeLengthDelimited(stream, instance.InventoryLoot);
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0U)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    public byte[] ToBytes() {
      return ScoutingReport.SerializeToBytes(this);
    }

    public static void Serialize(Stream stream, ScoutingReport instance)  {
      // The scratch stream is taken from a shared pool and pushed back at the end so later calls
      // can reuse it.
      MemoryStream memoryStream = ProtocolParser.Stack.Pop();
      stream.WriteByte((byte) 8);
      // Version is cast through ulong, so a negative value is written as ten bytes and restored by
      // the reader's int cast.
      ProtocolParser.WriteUInt64(stream, (ulong) instance.Version);
      // Each section is serialized into the scratch stream first because its length must precede
      // its bytes on the wire.
      if (instance.Resources != null)
      {
        stream.WriteByte((byte) 18);
        // Emptying the scratch stream drops the previous section's bytes: a 12-byte Resources
        // followed by a 5-byte TargetPlayer gives prefixes of 12 and 5, not 12 and 17.
        memoryStream.SetLength(0L);
        ResourceModule.Serialize(memoryStream, instance.Resources);
        uint length = (uint) memoryStream.Length;
        // The length goes out as a varint right after the key byte, then WriteTo copies the whole
        // scratch contents to the target stream.
        ProtocolParser.WriteUInt32(stream, length);
        memoryStream.WriteTo(stream);
      }
      if (instance.TargetPlayer != null)
      {
        stream.WriteByte((byte) 26);
        memoryStream.SetLength(0L);
        PlayerModule.Serialize(memoryStream, instance.TargetPlayer);
        uint length = (uint) memoryStream.Length;
        ProtocolParser.WriteUInt32(stream, length);
        memoryStream.WriteTo(stream);
      }
      if (instance.Commander != null)
      {
        stream.WriteByte((byte) 34);
        memoryStream.SetLength(0L);
        HeroModule.Serialize(memoryStream, instance.Commander);
        uint length = (uint) memoryStream.Length;
        ProtocolParser.WriteUInt32(stream, length);
        memoryStream.WriteTo(stream);
      }
      // Fields 5, 6 and 7 all use UnitModule.Serialize; only the key bytes 42, 50 and 58 separate
      // them on the wire.
      if (instance.WallTraps != null)
      {
        stream.WriteByte((byte) 42);
        memoryStream.SetLength(0L);
        UnitModule.Serialize(memoryStream, instance.WallTraps);
        uint length = (uint) memoryStream.Length;
        ProtocolParser.WriteUInt32(stream, length);
        memoryStream.WriteTo(stream);
      }
      if (instance.DefendingTroops != null)
      {
        stream.WriteByte((byte) 50);
        memoryStream.SetLength(0L);
        UnitModule.Serialize(memoryStream, instance.DefendingTroops);
        uint length = (uint) memoryStream.Length;
        ProtocolParser.WriteUInt32(stream, length);
        memoryStream.WriteTo(stream);
      }
      if (instance.ReinforcingTroops != null)
      {
        stream.WriteByte((byte) 58);
        memoryStream.SetLength(0L);
        UnitModule.Serialize(memoryStream, instance.ReinforcingTroops);
        uint length = (uint) memoryStream.Length;
        ProtocolParser.WriteUInt32(stream, length);
        memoryStream.WriteTo(stream);
      }
      // Sections are written in field-number order after Version, so a decoded and re-encoded
      // report keeps the same field order.
      if (instance.Buildings != null)
      {
        stream.WriteByte((byte) 66);
        memoryStream.SetLength(0L);
        BuildingModule.Serialize(memoryStream, instance.Buildings);
        uint length = (uint) memoryStream.Length;
        ProtocolParser.WriteUInt32(stream, length);
        memoryStream.WriteTo(stream);
      }
      if (instance.Boosts != null)
      {
        stream.WriteByte((byte) 74);
        memoryStream.SetLength(0L);
        BoostModule.Serialize(memoryStream, instance.Boosts);
        uint length = (uint) memoryStream.Length;
        ProtocolParser.WriteUInt32(stream, length);
        memoryStream.WriteTo(stream);
      }
      if (instance.ReinforcingPlayers != null)
      {
        stream.WriteByte((byte) 82);
        memoryStream.SetLength(0L);
        ReinforcingPlayerModule.Serialize(memoryStream, instance.ReinforcingPlayers);
        uint length = (uint) memoryStream.Length;
        ProtocolParser.WriteUInt32(stream, length);
        memoryStream.WriteTo(stream);
      }
      if (instance.InventoryLoot != null)
      {
        stream.WriteByte((byte) 90);
        memoryStream.SetLength(0L);
        InventoryLootModule.Serialize(memoryStream, instance.InventoryLoot);
        uint length = (uint) memoryStream.Length;
        ProtocolParser.WriteUInt32(stream, length);
        memoryStream.WriteTo(stream);
      }
      // Hands the borrowed scratch stream back to the pool after the last section has been copied
      // out of it.
      ProtocolParser.Stack.Push(memoryStream);
    }

    /// <summary>
    /// A fresh MemoryStream per call means the returned array holds this report alone.
    /// </summary>
    public static byte[] SerializeToBytes(ScoutingReport instance)  {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// The report is fully serialized before anything reaches the stream, so its exact length can
    /// be written as the prefix that DeserializeLengthDelimited reads.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, ScoutingReport instance)  {
      byte[] buffer = ScoutingReport.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
}
