/*
 * Reads and writes a message with four protobuf fields: a varint Stage (field 1), repeated nested
 * Quantity entries (field 2), repeated varint UnitType values with one tag each (field 3), and a
 * varint UnitAmount (field 4). The overloads create or accept an instance and hand it to one of
 * three parsing loops, which stop at end of stream, at the end given by a varint length prefix, or
 * after a byte count the caller gives. Each loop first makes sure both lists exist and then
 * appends to them. Serialize borrows a scratch MemoryStream from ProtocolParser.Stack to measure
 * each Quantity before writing it.
 */
namespace Com.Elroria.Millennium.Protobuf.Mail {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Units seen by a scout; how much is told depends on the scouting stage.
  /// </summary>
  [global::System.Serializable]
  public class UnitModule : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Always written. A negative Stage is sign-extended to ulong and takes ten bytes, and the
    /// (int) cast on reading drops the upper bits, which gives back the original value.
    /// </summary>
    public int Stage;
    
    /// <summary>
    /// Null and empty both serialize to nothing; after any Deserialize call the list is never null.
    /// </summary>
    public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitList;
    
    /// <summary>
    /// Each value is its own tag-24 entry, not a packed block.
    /// </summary>
    public List<int> UnitType;
    
    /// <summary>
    /// Always written, even when 0.
    /// </summary>
    public long UnitAmount;
    
    #endregion
    
    #region Constructors
    
    public UnitModule() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Parses into this instance. Because the loops append, items already in the lists stay there
    /// and the parsed items are added after them.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)UnitModule.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static UnitModule Deserialize(Stream stream) {
      var instance = new UnitModule();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static UnitModule DeserializeLengthDelimited(Stream stream) {
      var instance = new UnitModule();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static UnitModule DeserializeLength(Stream stream, int length) {
      var instance = new UnitModule();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static UnitModule Deserialize(byte[] buffer) {
      var instance = new UnitModule();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static UnitModule Deserialize(byte[] buffer, UnitModule instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static UnitModule Deserialize(Stream stream, UnitModule instance) {
      // Both lists are created before the loop so the Add calls never meet null, even when the
      // input has none of these fields.
      if (instance.UnitList == null)
        instance.UnitList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if (instance.UnitType == null)
        instance.UnitType = new List<int>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          case 8:
            instance.Stage = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          // 18 is field 2 with wire type 2; each occurrence is one length-prefixed Quantity,
          // appended in arrival order.
          case 18:
            instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          // 24 is field 3 with wire type 0, one varint per element. A packed field 3 (key 26) is
          // not matched here and goes to the default branch, which skips it.
          case 24:
            instance.UnitType.Add((int)ProtocolParser.ReadUInt64(stream));
            continue;
          case 32:
            instance.UnitAmount = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Other tags are read as full keys and skipped; field 0 throws as corrupt input.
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
    
    /// <summary>
    /// Same field handling, but the loop stops at limit, which is the varint prefix plus the
    /// Position after it. Input ending early throws EndOfStreamException, and a read past limit
    /// throws ProtocolBufferException.
    /// </summary>
    public static UnitModule DeserializeLengthDelimited(Stream stream, UnitModule instance) {
      if (instance.UnitList == null)
        instance.UnitList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if (instance.UnitType == null)
        instance.UnitType = new List<int>();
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
            instance.Stage = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 24:
            instance.UnitType.Add((int)ProtocolParser.ReadUInt64(stream));
            continue;
          case 32:
            instance.UnitAmount = (long)ProtocolParser.ReadUInt64(stream);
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
    
    /// <summary>
    /// Takes the byte count from the caller instead of reading a prefix; otherwise the same as the
    /// length-prefixed loop.
    /// </summary>
    public static UnitModule DeserializeLength(Stream stream, int length, UnitModule instance) {
      if (instance.UnitList == null)
        instance.UnitList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if (instance.UnitType == null)
        instance.UnitType = new List<int>();
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.Stage = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 24:
            instance.UnitType.Add((int)ProtocolParser.ReadUInt64(stream));
            continue;
          case 32:
            instance.UnitAmount = (long)ProtocolParser.ReadUInt64(stream);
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
    
    /// <summary>
    /// Fields are written in number order 1 to 4, and the scratch stream goes back to
    /// ProtocolParser.Stack at the end.
    /// </summary>
    public static void Serialize(Stream stream, UnitModule instance) {
      var msField = ProtocolParser.Stack.Pop();
      
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Stage);
      
      if (instance.UnitList != null)
      {
        foreach (var i in instance.UnitList)
        {
          stream.WriteByte(18);
          // Emptied for every Quantity so each length prefix counts only that entry. For example,
          // two 4-byte entries come out as 18, 4, four bytes, 18, 4, four bytes.
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      
      if (instance.UnitType != null)
      {
        foreach (var i in instance.UnitType)
        {
          // For example, UnitType [2, 5] is written as 24 2 24 5.
          stream.WriteByte(24);
          ProtocolParser.WriteUInt64(stream, (ulong)i);
        }
      }
      
      // A UnitAmount of 0 still takes two bytes (32, 0), since zero values are not left out.
      stream.WriteByte(32);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.UnitAmount);
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(UnitModule instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Writes the serialized body's length as a varint before the body, matching
    /// DeserializeLengthDelimited.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, UnitModule instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
