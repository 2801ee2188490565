/*
 * Holds one player base query response as a protocol buffers message and converts it to and from
 * the wire format with the SilentOrbit.ProtocolBuffers runtime. Every Deserialize overload ends in
 * one of three reading loops that differ only in where they stop: at end of stream, after a varint
 * length prefix's worth of bytes, or after a length the caller gives. Each loop first replaces
 * null lists with empty ones. It then matches one-byte keys directly for fields 1–15, decodes
 * longer keys through ProtocolParser.ReadKey for fields 16–20, and skips fields the class does not
 * declare. Serialize writes fields in ascending number order 1 to 20. It stages each nested
 * message in a MemoryStream borrowed from the shared ProtocolParser.Stack pool and returns it to
 * the pool afterwards; ToBytes, SerializeToBytes and SerializeLengthDelimited all wrap Serialize.
 */
#pragma warning disable 0162, 0168, 0219
namespace Com.Elroria.Millennium.Protobuf.Base {
  /// <summary>
  /// A message with twenty public, mutable fields numbered 1 to 20 in declaration order. Nested
  /// messages and lists of messages use wire type 2 (length-delimited); numbers use wire type 0
  /// (varint). Any list field may be null: the writer treats null as empty, and the readers replace
  /// null with an empty list before adding entries.
  /// </summary>
  [global::System.Serializable]
  public class PlayerBaseQueryResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Field 1, key byte 10 = (1 &lt;&lt; 3) | 2. It is written only when non-null. A second
    /// occurrence on read is passed to the existing object rather than replacing it.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    /// <summary>
    /// Field 2, key byte 18; each element travels as its own length-delimited entry, and readers
    /// append entries in the order they arrive.
    /// </summary>
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Building.Building> BuildingList;
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Building.BuildingTask> BuildingTaskList;
    /// <summary>
    /// UnitsList, TrapsList and HospitalizedUnitsList share the Quantity type, so only their field
    /// numbers (5, 7 and 9, keys 42, 58 and 74) tell them apart on the wire.
    /// </summary>
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitsList;
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Military.UnitsTask> UnitsTaskList;
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> TrapsList;
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Military.TrapsTask> TrapsTaskList;
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> HospitalizedUnitsList;
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Military.HospitalsTask> HospitalsTaskList;
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Research.Research> ResearchList;
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Research.ResearchTask> ResearchTaskList;
    /// <summary>
    /// Field 13, key byte 106 = (13 &lt;&lt; 3) | 2; handled like Error: written only when
    /// non-null, and a repeat on read goes to the existing object.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Base.TeleportInformation TeleportInformation;
    /// <summary>
    /// Field 14, key byte 112 = (14 &lt;&lt; 3) | 0. default(long) is 0, the same as a plain
    /// declaration. The writer always emits this field, even when it is 0, and casts it to ulong,
    /// so a negative value takes ten varint bytes.
    /// </summary>
    public long ShieldSecondsRemaining = default(long);
    /// <summary>
    /// Field 15, key byte 120 = (15 &lt;&lt; 3) | 0; the last field whose whole key fits in one
    /// byte.
    /// </summary>
    public long BurningSecondsRemaining = default(long);
    /// <summary>
    /// Field 16: 16 &lt;&lt; 3 = 128 no longer fits in seven bits, so its varint key is two bytes,
    /// 128 then 1. That is why readers find it through ReadKey rather than the one-byte switch.
    /// </summary>
    public long ShieldDurationSeconds;
    /// <summary>
    /// Field 17, key bytes 136, 1. It is stored as int but travels as a 64-bit varint: -1 is
    /// written as the ulong 0xFFFFFFFFFFFFFFFF (ten bytes), and the readers' (int) cast keeps the
    /// low 32 bits, giving back -1.
    /// </summary>
    public int MissionRefreshSecondsRemaining;
    /// <summary>
    /// Field 18, length-delimited, key bytes 146, 1; one entry per MissionData.
    /// </summary>
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Missions.MissionData> StartedMissions;
    /// <summary>
    /// Field 19, key bytes 152, 1. Each id is written with its own key followed by a varint, not
    /// grouped into one length-delimited block.
    /// </summary>
    public global::System.Collections.Generic.List<int> SlotRestrictionWodIds;
    /// <summary>
    /// Field 20, key bytes 160, 1, encoded the same way as SlotRestrictionWodIds.
    /// </summary>
    public global::System.Collections.Generic.List<int> UnlockedPremiumSlotWodIds;
    
    #region object IProtoBuf.ToObject(byte[])
    
    /// <summary>
    /// Fills this instance from the buffer and returns it. Lists already present are kept, so on a
    /// populated object the buffer's repeated entries are appended to the old ones, while scalar
    /// fields found in the buffer overwrite their old values.
    /// </summary>
    public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }
    #endregion
    
    #region static T Deserialize<T>(Stream)
    
    /// <summary>
    /// Reads a new instance from the current position up to the end of the stream. Any bytes after
    /// the message would be read as more fields, so the stream must hold only this message.
    /// </summary>
    public static global::Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse Deserialize(global::System.IO.Stream stream) {
      global::Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse instance = new global::Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse();
      Deserialize(stream, instance);
      return instance;
    }
    
    /// <summary>
    /// Expects a varint byte count before the message, as SerializeLengthDelimited writes it. It
    /// stops after that many bytes, so it can pull one message out of a stream that holds several.
    /// </summary>
    public static global::Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
      global::Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse instance = new global::Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    /// <summary>
    /// For callers that learn the byte count some other way: it reads exactly length bytes from the
    /// current position and reads no prefix.
    /// </summary>
    public static global::Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse DeserializeLength(global::System.IO.Stream stream, int length) {
      global::Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse instance = new global::Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// Wrapping the array in a MemoryStream makes the array's end the end of the message. The
    /// stream is disposed once reading finishes.
    /// </summary>
    public static global::Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse Deserialize(byte[] buffer) {
      global::Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse instance = new global::Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Same as the array overload above, but fills and returns the caller's instance, with the
    /// append and overwrite behavior described for ToObject.
    /// </summary>
    public static global::Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    #endregion
  
    /// <summary>
    /// Unbounded reader: the loop ends only when ReadByte reports end of stream at a key position,
    /// so the message runs to the end of the stream.
    /// </summary>
    public static Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse Deserialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse instance) {
      // Lists are created before reading so every Add below can run without a null check. Lists
      // that already exist are neither replaced nor cleared.
      if(instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if(instance.BuildingList == null)
        instance.BuildingList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Building.Building>();
      if(instance.BuildingTaskList == null)
        instance.BuildingTaskList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Building.BuildingTask>();
      if(instance.UnitsList == null)
        instance.UnitsList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.UnitsTaskList == null)
        instance.UnitsTaskList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Military.UnitsTask>();
      if(instance.TrapsList == null)
        instance.TrapsList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.TrapsTaskList == null)
        instance.TrapsTaskList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Military.TrapsTask>();
      if(instance.HospitalizedUnitsList == null)
        instance.HospitalizedUnitsList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.HospitalsTaskList == null)
        instance.HospitalsTaskList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Military.HospitalsTask>();
      if(instance.ResearchList == null)
        instance.ResearchList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Research.Research>();
      if(instance.ResearchTaskList == null)
        instance.ResearchTaskList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Research.ResearchTask>();
      if(instance.StartedMissions == null)
        instance.StartedMissions = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Missions.MissionData>();
      if(instance.SlotRestrictionWodIds == null)
        instance.SlotRestrictionWodIds = new global::System.Collections.Generic.List<int>();
      if(instance.UnlockedPremiumSlotWodIds == null)
        instance.UnlockedPremiumSlotWodIds = new global::System.Collections.Generic.List<int>();
      // Each pass reads one key and then that field's value.
      while (true)
      {
        int keyByte = stream.ReadByte();
        // End of stream where a key would start is the normal way out of this loop.
        if (keyByte == -1)
          break;
        // For fields 1–15 the key (field << 3) | wire type is below 128 and fits in one byte, so
        // it is matched directly. Example: 26 = (3 << 3) | 2 means field 3, length-delimited. Any
        // first byte of a longer key has its high bit set, so it can never equal one of these
        // cases.
        switch (keyByte)
        {
          case 10:
            // The first Error creates the object; a later field-1 entry is handed to the overload
            // that takes the existing instance.
            if(instance.Error == null)
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            // Each key-18 entry adds exactly one Stat; there is no packed form for message lists.
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            // Key 26, field 3: one Building per entry.
            instance.BuildingList.Add(global::Com.Elroria.Millennium.Protobuf.Building.Building.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.BuildingTaskList.Add(global::Com.Elroria.Millennium.Protobuf.Building.BuildingTask.DeserializeLengthDelimited(stream));
            continue;
          case 42:
            // Key 42 is field 5; the same Quantity reader also serves keys 58 and 74 for two other
            // lists.
            instance.UnitsList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 50:
            instance.UnitsTaskList.Add(global::Com.Elroria.Millennium.Protobuf.Military.UnitsTask.DeserializeLengthDelimited(stream));
            continue;
          case 58:
            instance.TrapsList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 66:
            instance.TrapsTaskList.Add(global::Com.Elroria.Millennium.Protobuf.Military.TrapsTask.DeserializeLengthDelimited(stream));
            continue;
          case 74:
            instance.HospitalizedUnitsList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 82:
            instance.HospitalsTaskList.Add(global::Com.Elroria.Millennium.Protobuf.Military.HospitalsTask.DeserializeLengthDelimited(stream));
            continue;
          case 90:
            instance.ResearchList.Add(global::Com.Elroria.Millennium.Protobuf.Research.Research.DeserializeLengthDelimited(stream));
            continue;
          case 98:
            instance.ResearchTaskList.Add(global::Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream));
            continue;
          case 106:
            // Handled the same way as Error: created on first sight and given to the existing
            // object afterwards.
            if(instance.TeleportInformation == null)
              instance.TeleportInformation = global::Com.Elroria.Millennium.Protobuf.Base.TeleportInformation.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.Base.TeleportInformation.DeserializeLengthDelimited(stream, instance.TeleportInformation);
            continue;
          case 112:
            // ReadUInt64 returns the raw varint. The cast to long turns the ten-byte form that
            // Serialize produces for negatives back into the negative value.
            instance.ShieldSecondsRemaining = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 120:
            instance.BurningSecondsRemaining = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          // Bytes not matched above are either the first byte of a multi-byte key or a key for an
          // undeclared field. ReadKey continues the varint from this byte. Example: 146 then 1
          // gives (1 << 7) | (146 & 0x7F) = 146, so field 146 >> 3 = 18 and wire type 146 & 7 = 2.
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            switch (key.Field) {
              default:
                // Fields this class does not declare are skipped according to their wire type, so
                // reading continues with the next key.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
              // Protobuf never uses field number 0, so seeing it means the stream is misaligned or
              // damaged, and reading stops with an exception.
              case 0:
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              case 16:
                // Each of fields 16–20 is accepted only with the wire type the writer uses for it:
                // varint here, and length-delimited for field 18.
                if(key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                  break;
                instance.ShieldDurationSeconds = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              case 17:
                if(key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                  break;
                // Reads a 64-bit varint and keeps the low 32 bits, which reverses the
                // sign-extending cast in Serialize for negative ints.
                instance.MissionRefreshSecondsRemaining = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              case 18:
                if(key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
                  break;
                // Field 18 reaches this point only through ReadKey, because its key takes two
                // bytes.
                instance.StartedMissions.Add(global::Com.Elroria.Millennium.Protobuf.Missions.MissionData.DeserializeLengthDelimited(stream));
                continue;
              case 19:
                if(key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                  break;
                // Each id arrives as its own key and value, and repeats are appended in stream
                // order.
                instance.SlotRestrictionWodIds.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                continue;
              case 20:
                if(key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                  break;
                instance.UnlockedPremiumSlotWodIds.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                continue;
            }
            continue;
        }
      }
      
      // Returns the same object that was passed in, so callers can chain or ignore the result.
      return instance;
    }
    
    /// <summary>
    /// Bounded reader: the field handling is the same as in the unbounded loop, but the message
    /// ends at a byte count read from a varint prefix, so data after it in the stream is left
    /// unread.
    /// </summary>
    public static Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse DeserializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse instance) {
      if(instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if(instance.BuildingList == null)
        instance.BuildingList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Building.Building>();
      if(instance.BuildingTaskList == null)
        instance.BuildingTaskList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Building.BuildingTask>();
      if(instance.UnitsList == null)
        instance.UnitsList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.UnitsTaskList == null)
        instance.UnitsTaskList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Military.UnitsTask>();
      if(instance.TrapsList == null)
        instance.TrapsList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.TrapsTaskList == null)
        instance.TrapsTaskList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Military.TrapsTask>();
      if(instance.HospitalizedUnitsList == null)
        instance.HospitalizedUnitsList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.HospitalsTaskList == null)
        instance.HospitalsTaskList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Military.HospitalsTask>();
      if(instance.ResearchList == null)
        instance.ResearchList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Research.Research>();
      if(instance.ResearchTaskList == null)
        instance.ResearchTaskList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Research.ResearchTask>();
      if(instance.StartedMissions == null)
        instance.StartedMissions = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Missions.MissionData>();
      if(instance.SlotRestrictionWodIds == null)
        instance.SlotRestrictionWodIds = new global::System.Collections.Generic.List<int>();
      if(instance.UnlockedPremiumSlotWodIds == null)
        instance.UnlockedPremiumSlotWodIds = new global::System.Collections.Generic.List<int>();
      // The prefix becomes an absolute end position. Example: prefix byte 5 read at Position 0
      // leaves Position at 1, so limit is 6 and the fields occupy bytes 1 through 5. The stream
      // must support Position.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Checked before each key. Landing exactly on the limit ends the message. Being past it
        // means a field's value ran over the declared length, which is reported instead of reading
        // on into the next message's bytes.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Unlike the unbounded reader, end of stream here is an error, because the prefix promised
        // more bytes.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        // This dispatch repeats the one in Deserialize; a change to any field's number or type has
        // to be made in all three readers and in Serialize.
        switch (keyByte)
        {
          case 10:
            // Same handling of a repeated field 1 as in the unbounded reader.
            if(instance.Error == null)
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            instance.BuildingList.Add(global::Com.Elroria.Millennium.Protobuf.Building.Building.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.BuildingTaskList.Add(global::Com.Elroria.Millennium.Protobuf.Building.BuildingTask.DeserializeLengthDelimited(stream));
            continue;
          case 42:
            instance.UnitsList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 50:
            instance.UnitsTaskList.Add(global::Com.Elroria.Millennium.Protobuf.Military.UnitsTask.DeserializeLengthDelimited(stream));
            continue;
          case 58:
            instance.TrapsList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 66:
            instance.TrapsTaskList.Add(global::Com.Elroria.Millennium.Protobuf.Military.TrapsTask.DeserializeLengthDelimited(stream));
            continue;
          case 74:
            instance.HospitalizedUnitsList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 82:
            instance.HospitalsTaskList.Add(global::Com.Elroria.Millennium.Protobuf.Military.HospitalsTask.DeserializeLengthDelimited(stream));
            continue;
          case 90:
            instance.ResearchList.Add(global::Com.Elroria.Millennium.Protobuf.Research.Research.DeserializeLengthDelimited(stream));
            continue;
          case 98:
            instance.ResearchTaskList.Add(global::Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream));
            continue;
          case 106:
            if(instance.TeleportInformation == null)
              instance.TeleportInformation = global::Com.Elroria.Millennium.Protobuf.Base.TeleportInformation.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.Base.TeleportInformation.DeserializeLengthDelimited(stream, instance.TeleportInformation);
            continue;
          case 112:
            // Same long cast as in the unbounded reader, so negative values round-trip.
            instance.ShieldSecondsRemaining = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 120:
            instance.BurningSecondsRemaining = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            // Multi-byte and undeclared keys are decoded from this first byte, exactly as in the
            // unbounded reader.
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            switch (key.Field) {
              default:
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
              case 0:
                // A zero field number inside a bounded message also points to a misaligned or
                // damaged stream.
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              case 16:
                if(key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                  break;
                instance.ShieldDurationSeconds = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              case 17:
                if(key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                  break;
                // Low 32 bits kept, matching the writer's sign extension.
                instance.MissionRefreshSecondsRemaining = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              case 18:
                if(key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
                  break;
                // Two-byte key 146, 1; each entry is one MissionData bounded by its own prefix.
                instance.StartedMissions.Add(global::Com.Elroria.Millennium.Protobuf.Missions.MissionData.DeserializeLengthDelimited(stream));
                continue;
              case 19:
                if(key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                  break;
                instance.SlotRestrictionWodIds.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                continue;
              case 20:
                if(key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                  break;
                instance.UnlockedPremiumSlotWodIds.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                continue;
            }
            continue;
        }
      }
      
      return instance;
    }

    /// <summary>
    /// Reader bounded by a length the caller supplies instead of a prefix in the stream; otherwise
    /// it is identical to DeserializeLengthDelimited.
    /// </summary>
    public static Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse DeserializeLength(global::System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse instance) {
      if(instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if(instance.BuildingList == null)
        instance.BuildingList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Building.Building>();
      if(instance.BuildingTaskList == null)
        instance.BuildingTaskList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Building.BuildingTask>();
      if(instance.UnitsList == null)
        instance.UnitsList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.UnitsTaskList == null)
        instance.UnitsTaskList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Military.UnitsTask>();
      if(instance.TrapsList == null)
        instance.TrapsList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.TrapsTaskList == null)
        instance.TrapsTaskList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Military.TrapsTask>();
      if(instance.HospitalizedUnitsList == null)
        instance.HospitalizedUnitsList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.HospitalsTaskList == null)
        instance.HospitalsTaskList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Military.HospitalsTask>();
      if(instance.ResearchList == null)
        instance.ResearchList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Research.Research>();
      if(instance.ResearchTaskList == null)
        instance.ResearchTaskList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Research.ResearchTask>();
      if(instance.StartedMissions == null)
        instance.StartedMissions = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Missions.MissionData>();
      if(instance.SlotRestrictionWodIds == null)
        instance.SlotRestrictionWodIds = new global::System.Collections.Generic.List<int>();
      if(instance.UnlockedPremiumSlotWodIds == null)
        instance.UnlockedPremiumSlotWodIds = new global::System.Collections.Generic.List<int>();
      // No prefix is read. Example: Position 40 and length 12 give limit 52, so bytes 40 through
      // 51 belong to this message.
      long limit = stream.Position + length;
      while (true)
      {
        // The same exact-landing rule as the prefixed reader: stopping at the limit is normal, and
        // passing it throws.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // End of stream before the caller's length is reached is treated as an error.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        // The same dispatch as the other two readers; keep all three in step.
        switch (keyByte)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            instance.BuildingList.Add(global::Com.Elroria.Millennium.Protobuf.Building.Building.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.BuildingTaskList.Add(global::Com.Elroria.Millennium.Protobuf.Building.BuildingTask.DeserializeLengthDelimited(stream));
            continue;
          case 42:
            instance.UnitsList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 50:
            instance.UnitsTaskList.Add(global::Com.Elroria.Millennium.Protobuf.Military.UnitsTask.DeserializeLengthDelimited(stream));
            continue;
          case 58:
            instance.TrapsList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 66:
            instance.TrapsTaskList.Add(global::Com.Elroria.Millennium.Protobuf.Military.TrapsTask.DeserializeLengthDelimited(stream));
            continue;
          case 74:
            instance.HospitalizedUnitsList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 82:
            instance.HospitalsTaskList.Add(global::Com.Elroria.Millennium.Protobuf.Military.HospitalsTask.DeserializeLengthDelimited(stream));
            continue;
          case 90:
            instance.ResearchList.Add(global::Com.Elroria.Millennium.Protobuf.Research.Research.DeserializeLengthDelimited(stream));
            continue;
          case 98:
            instance.ResearchTaskList.Add(global::Com.Elroria.Millennium.Protobuf.Research.ResearchTask.DeserializeLengthDelimited(stream));
            continue;
          case 106:
            if(instance.TeleportInformation == null)
              instance.TeleportInformation = global::Com.Elroria.Millennium.Protobuf.Base.TeleportInformation.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.Base.TeleportInformation.DeserializeLengthDelimited(stream, instance.TeleportInformation);
            continue;
          case 112:
            instance.ShieldSecondsRemaining = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 120:
            instance.BurningSecondsRemaining = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            // Keys of fields 16 and up, and undeclared keys, are decoded here from their first
            // byte.
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            switch (key.Field) {
              default:
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
              case 0:
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              case 16:
                if(key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                  break;
                instance.ShieldDurationSeconds = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              case 17:
                if(key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                  break;
                // The int cast keeps the low 32 bits of the varint, matching the writer.
                instance.MissionRefreshSecondsRemaining = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              case 18:
                if(key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
                  break;
                instance.StartedMissions.Add(global::Com.Elroria.Millennium.Protobuf.Missions.MissionData.DeserializeLengthDelimited(stream));
                continue;
              case 19:
                if(key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                  break;
                instance.SlotRestrictionWodIds.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                continue;
              case 20:
                if(key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                  break;
                // Each id is appended on its own, in stream order.
                instance.UnlockedPremiumSlotWodIds.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                continue;
            }
            continue;
        }
      }
      
      return instance;
    }
    
    
    #region byte[] ToBytes()
    
    /// <summary>
    /// Returns a new array holding the message with no length prefix; Deserialize(byte[]) reads it
    /// back.
    /// </summary>
    public byte[] ToBytes() {
      return PlayerBaseQueryResponse.SerializeToBytes(this);
    }
    #endregion
    
    #region static void Serialize(Stream, global::Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse)
    
    /// <summary>
    /// Writes fields in ascending number order. Null lists and a null Error or TeleportInformation
    /// are left out. The five numeric fields are always written, even when 0, so their keys always
    /// appear in the output.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse instance) {

      // A nested message's byte length must come before its bytes and is known only after it has
      // been serialized. Each one is therefore written into this pooled scratch stream first and
      // then copied out; the stream goes back to the pool at the end of the method.
      var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      
      if(instance.Error != null) {
        // Key 10, then the varint length, then the nested bytes.
        stream.WriteByte(10);
        // Emptying the scratch stream before each nested message keeps leftover bytes from the
        // previous one out of this entry.
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        // Example: an ErrorMessage that serializes to 7 bytes produces 10, 7 and then those 7
        // bytes.
        uint Aux_Length = (uint)msField.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, Aux_Length);
        msField.WriteTo(stream);
      }
      
      // A null list writes nothing, the same as an empty one; either way the readers produce an
      // empty list.
      if(instance.StatList != null)
      {
        foreach(var i in instance.StatList)
        {
          // One key, length and body per element, all sharing the same scratch stream in turn.
          stream.WriteByte(18);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, i);
          uint Aux_Length = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, Aux_Length);
          msField.WriteTo(stream);
        }
      }

      if(instance.BuildingList != null)
      {
        foreach(var i in instance.BuildingList)
        {
          stream.WriteByte(26);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Building.Building.Serialize(msField, i);
          uint Aux_Length = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, Aux_Length);
          msField.WriteTo(stream);
        }
      }

      if(instance.BuildingTaskList != null)
      {
        foreach(var i in instance.BuildingTaskList)
        {
          stream.WriteByte(34);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Building.BuildingTask.Serialize(msField, i);
          uint Aux_Length = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, Aux_Length);
          msField.WriteTo(stream);
        }
      }

      if(instance.UnitsList != null)
      {
        foreach(var i in instance.UnitsList)
        {
          // Key 42 marks these Quantity entries as field 5; the TrapsList and
          // HospitalizedUnitsList loops below write the same type under keys 58 and 74.
          stream.WriteByte(42);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
          uint Aux_Length = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, Aux_Length);
          msField.WriteTo(stream);
        }
      }

      if(instance.UnitsTaskList != null)
      {
        foreach(var i in instance.UnitsTaskList)
        {
          stream.WriteByte(50);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Military.UnitsTask.Serialize(msField, i);
          uint Aux_Length = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, Aux_Length);
          msField.WriteTo(stream);
        }
      }

      if(instance.TrapsList != null)
      {
        foreach(var i in instance.TrapsList)
        {
          stream.WriteByte(58);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
          uint Aux_Length = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, Aux_Length);
          msField.WriteTo(stream);
        }
      }

      if(instance.TrapsTaskList != null)
      {
        foreach(var i in instance.TrapsTaskList)
        {
          stream.WriteByte(66);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Military.TrapsTask.Serialize(msField, i);
          uint Aux_Length = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, Aux_Length);
          msField.WriteTo(stream);
        }
      }

      if(instance.HospitalizedUnitsList != null)
      {
        foreach(var i in instance.HospitalizedUnitsList)
        {
          stream.WriteByte(74);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
          uint Aux_Length = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, Aux_Length);
          msField.WriteTo(stream);
        }
      }

      if(instance.HospitalsTaskList != null)
      {
        foreach(var i in instance.HospitalsTaskList)
        {
          stream.WriteByte(82);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Military.HospitalsTask.Serialize(msField, i);
          uint Aux_Length = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, Aux_Length);
          msField.WriteTo(stream);
        }
      }

      if(instance.ResearchList != null)
      {
        foreach(var i in instance.ResearchList)
        {
          stream.WriteByte(90);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Research.Research.Serialize(msField, i);
          uint Aux_Length = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, Aux_Length);
          msField.WriteTo(stream);
        }
      }

      if(instance.ResearchTaskList != null)
      {
        foreach(var i in instance.ResearchTaskList)
        {
          stream.WriteByte(98);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Research.ResearchTask.Serialize(msField, i);
          uint Aux_Length = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, Aux_Length);
          msField.WriteTo(stream);
        }
      }

      if(instance.TeleportInformation != null) {
        // Key 106, field 13, written only when set, like Error.
        stream.WriteByte(106);
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Base.TeleportInformation.Serialize(msField, instance.TeleportInformation);
        uint Aux_Length = (uint)msField.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, Aux_Length);
        msField.WriteTo(stream);
      }
      
      // Key 112 followed by the value as a varint; written even when it is 0.
      stream.WriteByte(112);
      // The cast to ulong keeps the two's complement bits, so -1 becomes ten varint bytes, and the
      // readers' long cast restores it.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ShieldSecondsRemaining);
      
      stream.WriteByte(120);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.BurningSecondsRemaining);
      
      // Two-byte key 128, 1 = (16 << 3) | 0, varint-encoded, because field 16 no longer fits in
      // one byte.
      stream.WriteByte(128);
      stream.WriteByte(1);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ShieldDurationSeconds);
      
      stream.WriteByte(136);
      stream.WriteByte(1);
      // The int is sign-extended through ulong: 5 is written as one byte, while -1 takes ten
      // bytes.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MissionRefreshSecondsRemaining);
      
      if(instance.StartedMissions != null)
      {
        foreach(var i in instance.StartedMissions)
        {
          // Two-byte key 146, 1 = (18 << 3) | 2, followed by the length and the MissionData bytes
          // taken from the scratch stream.
          stream.WriteByte(146);
          stream.WriteByte(1);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Missions.MissionData.Serialize(msField, i);
          uint Aux_Length = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, Aux_Length);
          msField.WriteTo(stream);
        }
      }

      if(instance.SlotRestrictionWodIds != null)
      {
        foreach(var i in instance.SlotRestrictionWodIds)
        {
          // Key 152, 1 before every id: each element is its own field entry, which is the only
          // form the readers accept for field 19.
          stream.WriteByte(152);
          stream.WriteByte(1);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)i);
        }
      }

      if(instance.UnlockedPremiumSlotWodIds != null)
      {
        foreach(var i in instance.UnlockedPremiumSlotWodIds)
        {
          // Key 160, 1 = (20 << 3) | 0 before each id, written the same way as field 19.
          stream.WriteByte(160);
          stream.WriteByte(1);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)i);
        }
      }

      // Returning the scratch stream lets later Serialize calls reuse it rather than allocate a
      // new one.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    
    /// <summary>
    /// Serializes into a growable MemoryStream and copies its contents out as an array, with no
    /// length prefix.
    /// </summary>
    public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse instance) {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse.Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Serializes the whole message to an array first so its length is known, then writes that
    /// length as a varint followed by the bytes; DeserializeLengthDelimited reads this form.
    /// Example: a 30-byte message gives prefix byte 30 and then the 30 bytes, while lengths of 128
    /// or more need a longer prefix.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Base.PlayerBaseQueryResponse instance)
    {
      var data = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
    #endregion
    
  }
  
}

#pragma warning restore 0162, 0168, 0219
