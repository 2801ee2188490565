/*
 * Defines a protobuf message reporting a fought battle: which side the enemy was on, who won, the
 * percentage of might each side kept, enemy identity and icons, a scenario enum, a nested map
 * position and a mail id. The readers share one switch that maps single-byte keys to fields 1
 * through 12, and differ only in how the message end is found. The writer emits scalar fields
 * every time, and emits strings and the nested position only when non-null. Nested data is encoded
 * into a pooled MemoryStream so its length can be written first. Fields absent from the input keep
 * the target instance's existing values, which matters when ToObject reads into a reused object.
 */
namespace Com.Elroria.Millennium.Protobuf.Marches {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Pushed when a battle involving the player was fought: who won and what is left.
  /// </summary>
  [global::System.Serializable]
  public class MarchBattleArrivalNotice : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Wire field 1, a varint boolean.
    /// </summary>
    public bool EnemyIsAttacker;
    
    /// <summary>
    /// Wire field 2, a varint boolean.
    /// </summary>
    public bool AttackerWon;
    
    /// <summary>
    /// Wire field 3. The readers store whatever integer arrives, with no range enforced here; field
    /// 4 is handled the same way.
    /// </summary>
    public int AttackerMightLeftPercentage;
    
    public int DefenderMightLeftPercentage;
    
    /// <summary>
    /// Wire field 5, a 64-bit varint taken as signed.
    /// </summary>
    public long EnemyPlayerId;
    
    /// <summary>
    /// Wire field 6, a UTF-8 string. Null means absent and is not written; an empty string is
    /// written as a zero-length field.
    /// </summary>
    public string EnemyName;
    
    /// <summary>
    /// Wire field 7, with the same null and empty rules as EnemyName.
    /// </summary>
    public string EnemyAllianceTag;
    
    public int EnemyIcon;
    
    public int OwnIcon;
    
    /// <summary>
    /// Wire field 10, read as a varint and cast straight to the enum. Numbers with no named member
    /// are kept as they are, because C# enums accept any value of their underlying type.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Mail.ScenarioType ScenarioType;
    
    /// <summary>
    /// Wire field 11, a nested message. Repeated occurrences are merged into the existing object.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition CombatPosition;
    
    /// <summary>
    /// Wire field 12, a UTF-8 string that is written only when non-null.
    /// </summary>
    public string MailId;
    
    #endregion
    
    #region Constructors
    
    public MarchBattleArrivalNotice() {
    }
    
    #endregion
    
    #region Object methods
    
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)MarchBattleArrivalNotice.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static MarchBattleArrivalNotice Deserialize(Stream stream) {
      var instance = new MarchBattleArrivalNotice();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static MarchBattleArrivalNotice DeserializeLengthDelimited(Stream stream) {
      var instance = new MarchBattleArrivalNotice();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static MarchBattleArrivalNotice DeserializeLength(Stream stream, int length) {
      var instance = new MarchBattleArrivalNotice();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static MarchBattleArrivalNotice Deserialize(byte[] buffer) {
      var instance = new MarchBattleArrivalNotice();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static MarchBattleArrivalNotice Deserialize(byte[] buffer, MarchBattleArrivalNotice instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static MarchBattleArrivalNotice Deserialize(Stream stream, MarchBattleArrivalNotice instance) {
      // Runs until end of stream. A key that appears twice leaves its later value, except field
      // 11, which merges.
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Each case value is (field << 3) | wire type. 8, 16, 24, 32, 40, 64, 72 and 80 are
          // varints for fields 1–5 and 8–10, and 50, 58, 90 and 98 are length-delimited fields 6,
          // 7, 11 and 12.
          case 8:
            instance.EnemyIsAttacker = ProtocolParser.ReadBool(stream);
            continue;
          case 16:
            instance.AttackerWon = ProtocolParser.ReadBool(stream);
            continue;
          case 24:
            // Narrowed from 64 bits, so only the low 32 bits are kept.
            instance.AttackerMightLeftPercentage = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            instance.DefenderMightLeftPercentage = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 40:
            instance.EnemyPlayerId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 50:
            instance.EnemyName = ProtocolParser.ReadString(stream);
            continue;
          case 58:
            instance.EnemyAllianceTag = ProtocolParser.ReadString(stream);
            continue;
          case 64:
            instance.EnemyIcon = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 72:
            instance.OwnIcon = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 80:
            instance.ScenarioType = (Com.Elroria.Millennium.Protobuf.Mail.ScenarioType)ProtocolParser.ReadUInt64(stream);
            continue;
          case 90:
            // The first occurrence creates the position. Later ones are read into the same object
            // so their fields combine.
            if (instance.CombatPosition == null)
              instance.CombatPosition = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.CombatPosition);
            continue;
          case 98:
            instance.MailId = ProtocolParser.ReadString(stream);
            continue;
          default:
          {
            // Keys outside the table, including known fields sent with a different wire type, are
            // decoded in full and their values skipped.
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static MarchBattleArrivalNotice DeserializeLengthDelimited(Stream stream, MarchBattleArrivalNotice instance) {
      // The limit is the varint prefix plus the position after it. A prefix of 20 read from
      // position 0 leaves the position at 1, so the limit is 21.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.EnemyIsAttacker = ProtocolParser.ReadBool(stream);
            continue;
          case 16:
            instance.AttackerWon = ProtocolParser.ReadBool(stream);
            continue;
          case 24:
            instance.AttackerMightLeftPercentage = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            instance.DefenderMightLeftPercentage = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 40:
            instance.EnemyPlayerId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 50:
            instance.EnemyName = ProtocolParser.ReadString(stream);
            continue;
          case 58:
            instance.EnemyAllianceTag = ProtocolParser.ReadString(stream);
            continue;
          case 64:
            instance.EnemyIcon = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 72:
            instance.OwnIcon = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 80:
            instance.ScenarioType = (Com.Elroria.Millennium.Protobuf.Mail.ScenarioType)ProtocolParser.ReadUInt64(stream);
            continue;
          case 90:
            if (instance.CombatPosition == null)
              instance.CombatPosition = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.CombatPosition);
            continue;
          case 98:
            instance.MailId = ProtocolParser.ReadString(stream);
            continue;
          default:
          {
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      // Detects a field whose own length carried reading past the declared end.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static MarchBattleArrivalNotice DeserializeLength(Stream stream, int length, MarchBattleArrivalNotice instance) {
      // The end comes from the caller's length, with no prefix read.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.EnemyIsAttacker = ProtocolParser.ReadBool(stream);
            continue;
          case 16:
            instance.AttackerWon = ProtocolParser.ReadBool(stream);
            continue;
          case 24:
            instance.AttackerMightLeftPercentage = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            instance.DefenderMightLeftPercentage = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 40:
            instance.EnemyPlayerId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 50:
            instance.EnemyName = ProtocolParser.ReadString(stream);
            continue;
          case 58:
            instance.EnemyAllianceTag = ProtocolParser.ReadString(stream);
            continue;
          case 64:
            instance.EnemyIcon = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 72:
            instance.OwnIcon = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 80:
            instance.ScenarioType = (Com.Elroria.Millennium.Protobuf.Mail.ScenarioType)ProtocolParser.ReadUInt64(stream);
            continue;
          case 90:
            if (instance.CombatPosition == null)
              instance.CombatPosition = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.CombatPosition);
            continue;
          case 98:
            instance.MailId = ProtocolParser.ReadString(stream);
            continue;
          default:
          {
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    #endregion
    
    
    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }
    #region Serialize
    
    public static void Serialize(Stream stream, MarchBattleArrivalNotice instance) {
      // A shared scratch buffer taken from the pool. It is used only for field 11 but is pushed
      // back at the end on every call.
      var msField = ProtocolParser.Stack.Pop();
      
      // Fields are written in ascending field number. Scalars go out even at their defaults, so
      // false and 0 still produce bytes.
      stream.WriteByte(8);
      ProtocolParser.WriteBool(stream, instance.EnemyIsAttacker);
      
      stream.WriteByte(16);
      ProtocolParser.WriteBool(stream, instance.AttackerWon);
      
      stream.WriteByte(24);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.AttackerMightLeftPercentage);
      
      stream.WriteByte(32);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.DefenderMightLeftPercentage);
      
      stream.WriteByte(40);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.EnemyPlayerId);
      
      // Strings are written as a key plus length-prefixed UTF-8 bytes, and null skips the key
      // entirely.
      if (instance.EnemyName != null)
      {
        stream.WriteByte(50);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.EnemyName));
      }
      
      if (instance.EnemyAllianceTag != null)
      {
        stream.WriteByte(58);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.EnemyAllianceTag));
      }
      
      stream.WriteByte(64);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.EnemyIcon);
      
      stream.WriteByte(72);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.OwnIcon);
      
      stream.WriteByte(80);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.ScenarioType);
      
      if (instance.CombatPosition != null)
      {
        stream.WriteByte(90);
        // The buffer is cleared before reuse, then the position is encoded into it so its length
        // is known before the copy.
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.Serialize(msField, instance.CombatPosition);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.MailId != null)
      {
        stream.WriteByte(98);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.MailId));
      }
      // Returns the buffer to the pool so later Serialize calls can pop it again.
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(MarchBattleArrivalNotice instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, MarchBattleArrivalNotice instance) {
      // Full encoding into an array gives the byte count for the varint prefix that
      // DeserializeLengthDelimited reads.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
