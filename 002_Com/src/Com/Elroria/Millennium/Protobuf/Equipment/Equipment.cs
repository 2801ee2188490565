/*
 * Converts one owned piece of equipment between its fields and the protocol buffer wire format.
 * The Deserialize overloads share one key switch and differ only in where the message ends: at the
 * end of the stream, after a varint length prefix, or after a length the caller supplies. The
 * byte-array overloads wrap the stream forms in a MemoryStream. Serialize writes fields 1 to 6 in
 * order, passing each nested EquipmentSpec and Stat through a scratch stream borrowed from
 * ProtocolParser.Stack so that its length can be written first. SerializeToBytes and
 * SerializeLengthDelimited build on Serialize, and ToBytes and ToObject offer the same work per
 * instance.
 */
namespace Com.Elroria.Millennium.Protobuf.Equipment {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// A piece of equipment the player owns.
  /// </summary>
  [global::System.Serializable]
  public class Equipment : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, a varint. A negative Id is written as its 64-bit two's-complement pattern and cast
    /// back on reading, so -1 takes ten bytes and still round-trips.
    /// </summary>
    public long Id;
    
    public EquipmentSpec EquipmentSpec;
    
    /// <summary>
    /// Field 3 is repeated: each Stat is its own length-delimited entry, and entries are kept in
    /// wire order, as are those of BonusStats in field 4.
    /// </summary>
    public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> CoreStats;
    
    public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> BonusStats;
    
    public long MightValue;
    
    /// <summary>
    /// Field 6 is always written, so false is sent as an explicit zero rather than left out.
    /// </summary>
    public bool IsWarForged;
    
    #endregion
    
    #region Constructors
    
    public Equipment() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Parses into this instance and returns it. Scalar fields are overwritten, while CoreStats and
    /// BonusStats keep their entries and gain the parsed ones.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)Equipment.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static Equipment Deserialize(Stream stream) {
      var instance = new Equipment();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static Equipment DeserializeLengthDelimited(Stream stream) {
      var instance = new Equipment();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static Equipment DeserializeLength(Stream stream, int length) {
      var instance = new Equipment();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static Equipment Deserialize(byte[] buffer) {
      var instance = new Equipment();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static Equipment Deserialize(byte[] buffer, Equipment instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static Equipment Deserialize(Stream stream, Equipment instance) {
      // The lists are created before parsing so that repeated fields can append, and so a caller
      // never sees null lists after any Deserialize overload.
      if (instance.CoreStats == null)
        instance.CoreStats = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if (instance.BonusStats == null)
        instance.BonusStats = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      while(true)
      {
        // A -1 from ReadByte ends the message normally here, because this overload treats the end
        // of the stream as the end of the message.
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        // Every field number here is below 16, so each known key fits in one byte as field * 8 +
        // wire type. For example, 26 = 3 * 8 + 2 is a length-delimited CoreStats entry.
        switch (keyByte)
        {
          case 8:
            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            // A second EquipmentSpec entry is merged into the existing object instead of replacing
            // it.
            if (instance.EquipmentSpec == null)
              instance.EquipmentSpec = EquipmentSpec.DeserializeLengthDelimited(stream);
            else
              EquipmentSpec.DeserializeLengthDelimited(stream, instance.EquipmentSpec);
            continue;
          case 26:
            instance.CoreStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.BonusStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 40:
            instance.MightValue = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 48:
            instance.IsWarForged = ProtocolParser.ReadBool(stream);
            continue;
          default:
          {
            // Any other byte starts a key the switch does not list, including a known field sent
            // with an unexpected wire type. ReadKey finishes decoding the key, field 0 is rejected
            // as a corrupt stream, and any other field's value is skipped.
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
    
    public static Equipment DeserializeLengthDelimited(Stream stream, Equipment instance) {
      if (instance.CoreStats == null)
        instance.CoreStats = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if (instance.BonusStats == null)
        instance.BonusStats = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // The prefix counts from the position after it. If the stream is at 0 and the prefix is 20,
      // the one-byte varint leaves Position at 1 and limit becomes 21. The stream must report
      // Position.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Inside a known length, running out of bytes is an error rather than the end of the
        // message.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            if (instance.EquipmentSpec == null)
              instance.EquipmentSpec = EquipmentSpec.DeserializeLengthDelimited(stream);
            else
              EquipmentSpec.DeserializeLengthDelimited(stream, instance.EquipmentSpec);
            continue;
          case 26:
            instance.CoreStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.BonusStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 40:
            instance.MightValue = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 48:
            instance.IsWarForged = ProtocolParser.ReadBool(stream);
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
      // Leaving the loop past limit means the last field ran over the declared length, for example
      // a nested entry whose own prefix reached beyond the outer one.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static Equipment DeserializeLength(Stream stream, int length, Equipment instance) {
      if (instance.CoreStats == null)
        instance.CoreStats = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if (instance.BonusStats == null)
        instance.BonusStats = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // This works like the length-delimited form, but the caller already knows the length, so no
      // prefix is read.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            if (instance.EquipmentSpec == null)
              instance.EquipmentSpec = EquipmentSpec.DeserializeLengthDelimited(stream);
            else
              EquipmentSpec.DeserializeLengthDelimited(stream, instance.EquipmentSpec);
            continue;
          case 26:
            instance.CoreStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.BonusStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 40:
            instance.MightValue = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 48:
            instance.IsWarForged = ProtocolParser.ReadBool(stream);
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
    
    public static void Serialize(Stream stream, Equipment instance) {
      // The scratch stream comes from a shared pool and is pushed back only at the end of this
      // method.
      var msField = ProtocolParser.Stack.Pop();
      
      // Field 1 is written even when Id is 0, so a zero Id costs two bytes: 8, then 0.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
      
      if (instance.EquipmentSpec != null)
      {
        stream.WriteByte(18);
        // The stream is cleared before each nested message because the same scratch stream carries
        // every one of them.
        msField.SetLength(0);
        EquipmentSpec.Serialize(msField, instance.EquipmentSpec);
        // The length goes before the copied bytes so that a reader can bound the nested message,
        // as DeserializeLengthDelimited expects.
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.CoreStats != null)
      {
        foreach (var i in instance.CoreStats)
        {
          stream.WriteByte(26);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, i);
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      
      if (instance.BonusStats != null)
      {
        foreach (var i in instance.BonusStats)
        {
          stream.WriteByte(34);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, i);
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      
      // MightValue and IsWarForged are likewise always written, whatever their values.
      stream.WriteByte(40);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.MightValue);
      
      stream.WriteByte(48);
      ProtocolParser.WriteBool(stream, instance.IsWarForged);
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(Equipment instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        // ToArray returns only the written bytes, not the stream's spare capacity.
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, Equipment instance) {
      // The whole message is built first because its length must come before it. This produces the
      // prefix-plus-body layout that DeserializeLengthDelimited reads.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
