/*
 * Holds an optional ErrorMessage (field 1) and three repeated nested lists: Stat entries (field 2)
 * and two Quantity lists (fields 3 and 4). Each Deserialize loop first makes sure all three lists
 * exist. It then appends one element per occurrence of a list's key, so element order follows the
 * stream. Serialize writes Error when set and then every element of each non-null list as its own
 * key, length and body. It reuses one scratch stream from ProtocolParser.Stack for all of them.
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
  /// What taking a piece of equipment apart gave and cost.
  /// </summary>
  [global::System.Serializable]
  public class DisassembleEquipmentResponse : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Optional; when null, nothing is written for field 1.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    
    /// <summary>
    /// Repeated field 2. Null and empty both encode to nothing, and any Deserialize overload leaves
    /// it non-null.
    /// </summary>
    public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
    
    /// <summary>
    /// Same element type as MaterialList; the two are told apart only by field number, 3 here and 4
    /// there.
    /// </summary>
    public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> ConsumableList;
    
    /// <summary>
    /// Field 4; elements are written and appended in sequence, so list order survives a round trip.
    /// </summary>
    public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> MaterialList;
    
    #endregion
    
    #region Constructors
    
    public DisassembleEquipmentResponse() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Lists are appended to, not cleared, so calling this on an already filled instance adds the
    /// buffer's elements after the existing ones.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)DisassembleEquipmentResponse.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static DisassembleEquipmentResponse Deserialize(Stream stream) {
      var instance = new DisassembleEquipmentResponse();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static DisassembleEquipmentResponse DeserializeLengthDelimited(Stream stream) {
      var instance = new DisassembleEquipmentResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static DisassembleEquipmentResponse DeserializeLength(Stream stream, int length) {
      var instance = new DisassembleEquipmentResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static DisassembleEquipmentResponse Deserialize(byte[] buffer) {
      var instance = new DisassembleEquipmentResponse();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static DisassembleEquipmentResponse Deserialize(byte[] buffer, DisassembleEquipmentResponse instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static DisassembleEquipmentResponse Deserialize(Stream stream, DisassembleEquipmentResponse instance) {
      // Creating the lists before reading keeps the Add calls below from meeting null. An empty
      // stream, or one with no list keys, still returns empty lists rather than null.
      if (instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if (instance.ConsumableList == null)
        instance.ConsumableList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if (instance.MaterialList == null)
        instance.MaterialList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key 10 is field 1 with wire type 2; a repeated Error key merges into the existing
          // object rather than replacing it.
          case 10:
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // 18, 26 and 34 are fields 2, 3 and 4 with wire type 2. Each occurrence is one complete
          // element, framed by its own length prefix and added at the end of its list. Example:
          // two consecutive 18 keys give StatList two entries in stream order.
          case 18:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            instance.ConsumableList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.MaterialList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          default:
          {
            // Keys for fields this class does not handle are decoded in full and skipped; field 0
            // aborts the read.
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
    
    public static DisassembleEquipmentResponse DeserializeLengthDelimited(Stream stream, DisassembleEquipmentResponse instance) {
      if (instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if (instance.ConsumableList == null)
        instance.ConsumableList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if (instance.MaterialList == null)
        instance.MaterialList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      // The lists are set up before the prefix is read, so even a zero-length message yields three
      // empty lists. The prefix plus the Position after it gives the end offset.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // The prefix promised more bytes than the stream holds, so this is an error rather than a
        // normal stop.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            instance.ConsumableList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.MaterialList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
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
      // Catches an element read or skip that ran past the prefix's end offset.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static DisassembleEquipmentResponse DeserializeLength(Stream stream, int length, DisassembleEquipmentResponse instance) {
      if (instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if (instance.ConsumableList == null)
        instance.ConsumableList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if (instance.MaterialList == null)
        instance.MaterialList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      // Example: length 0 skips the loop and returns the instance with its lists ensured but no
      // elements added.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            instance.ConsumableList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.MaterialList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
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
    
    public static void Serialize(Stream stream, DisassembleEquipmentResponse instance) {
      // One scratch stream serves Error and every list element in turn; it is pushed back at the
      // end.
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      // Each element is framed separately with the same key, so a list with three Stat entries
      // writes key 18 three times.
      if (instance.StatList != null)
      {
        foreach (var i in instance.StatList)
        {
          stream.WriteByte(18);
          // Cleared for every element, because the scratch stream still holds the previous
          // element's bytes; without this, each length and body would include earlier entries.
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, i);
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      
      if (instance.ConsumableList != null)
      {
        foreach (var i in instance.ConsumableList)
        {
          stream.WriteByte(26);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      
      if (instance.MaterialList != null)
      {
        foreach (var i in instance.MaterialList)
        {
          stream.WriteByte(34);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      // Returned once per call, after all lists, for reuse by the next Serialize.
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(DisassembleEquipmentResponse instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Serializes the whole message to an array first so its byte count can be written as a varint
    /// prefix for DeserializeLengthDelimited.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, DisassembleEquipmentResponse instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
