/*
 * Encodes and decodes a protocol buffer message with five fields: a nested Error (field 1), a
 * nested Quantity (field 2), repeated Stat entries (field 3), the IsInstant flag (field 4) and a
 * nested UnitsTask (field 5). Each public Deserialize overload and ToObject ends in one of three
 * readers, which differ only in where they stop: at end of stream, at a varint length prefix read
 * first, or at a length the caller passes. Serialize writes each nested message into a shared
 * scratch stream taken from ProtocolParser.Stack, so that the message's length can be written
 * ahead of its bytes. SerializeToBytes and SerializeLengthDelimited both build on Serialize.
 */
namespace Com.Elroria.Millennium.Protobuf.Military {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// The recruitment started (or done at once when instant) and what it cost.
  /// </summary>
  [global::System.Serializable]
  public class UnitsRecruitmentResponse : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, key byte 10. A null value means the field is absent, and Serialize then skips it.
    /// If the field occurs again while reading, the readers decode it into the existing object
    /// instead of replacing it.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    
    /// <summary>
    /// Field 2, key byte 18. It follows the same null and merge rules as Error.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Commons.Quantity Quantity;
    
    /// <summary>
    /// Field 3, key byte 26. Each element goes on the wire with its own key and length. The readers
    /// create the list when it is null and only ever append to it, so reading into a reused
    /// instance adds to the old entries.
    /// </summary>
    public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
    
    /// <summary>
    /// Field 4, key byte 32, encoded as a varint. It has no absent state: Serialize writes it even
    /// when false, and a reader that never meets key 32 leaves the current value.
    /// </summary>
    public bool IsInstant;
    
    /// <summary>
    /// Field 5, key byte 42. It follows the same null and merge rules as Error.
    /// </summary>
    public UnitsTask UnitsTask;
    
    #endregion
    
    #region Constructors
    
    public UnitsRecruitmentResponse() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Reads into this instance and returns it. Fields in the buffer overwrite or merge into the
    /// current values, and StatList entries are appended, not cleared.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)UnitsRecruitmentResponse.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    /// <summary>
    /// Reads until the stream ends, so the stream must contain this message and nothing after it.
    /// </summary>
    public static UnitsRecruitmentResponse Deserialize(Stream stream) {
      var instance = new UnitsRecruitmentResponse();
      Deserialize(stream, instance);
      return instance;
    }
    
    /// <summary>
    /// Expects a varint byte count in front of the message, the format SerializeLengthDelimited
    /// writes.
    /// </summary>
    public static UnitsRecruitmentResponse DeserializeLengthDelimited(Stream stream) {
      var instance = new UnitsRecruitmentResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    /// <summary>
    /// The caller supplies the byte count. The stream must report Position.
    /// </summary>
    public static UnitsRecruitmentResponse DeserializeLength(Stream stream, int length) {
      var instance = new UnitsRecruitmentResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static UnitsRecruitmentResponse Deserialize(byte[] buffer) {
      var instance = new UnitsRecruitmentResponse();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static UnitsRecruitmentResponse Deserialize(byte[] buffer, UnitsRecruitmentResponse instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// The loop reads one key byte per field, dispatches on it and stops only when ReadByte returns
    /// -1. An empty stream gives an instance with only the empty StatList set.
    /// </summary>
    public static UnitsRecruitmentResponse Deserialize(Stream stream, UnitsRecruitmentResponse instance) {
      // The list must exist before the loop, because case 26 adds to it without checking.
      if (instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        // Each case value is the whole key, the field number shifted left three bits OR the wire
        // type. Example: 18 = 2<<3 | 2, field 2 length-delimited. A known field sent with a
        // different wire type falls through to default and is skipped.
        switch (keyByte)
        {
          case 10:
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if (instance.Quantity == null)
              instance.Quantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
            continue;
          case 26:
            // Each key 26 holds one length-prefixed Stat. Three occurrences give three list
            // entries, in the order they appear on the wire.
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 32:
            // 32 = 4<<3 | 0, field 4 as a varint. When the key repeats, the last value read wins.
            instance.IsInstant = ProtocolParser.ReadBool(stream);
            continue;
          case 42:
            if (instance.UnitsTask == null)
              instance.UnitsTask = UnitsTask.DeserializeLengthDelimited(stream);
            else
              UnitsTask.DeserializeLengthDelimited(stream, instance.UnitsTask);
            continue;
          default:
          {
            // This branch receives unknown single-byte keys and the first byte of multi-byte keys,
            // as used for field numbers above 15. ReadKey decodes the rest, and SkipKey moves past
            // the value according to its wire type, so unknown fields are dropped.
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            // No valid key has field number 0, so this usually means the reader lost its place in
            // the data.
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static UnitsRecruitmentResponse DeserializeLengthDelimited(Stream stream, UnitsRecruitmentResponse instance) {
      if (instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // The prefix is relative to the position after the prefix itself. Example: a prefix byte of
      // 12 at offset 0 leaves Position at 1, so limit is 13.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // A stream that ends before limit is truncated input, unlike the open-ended reader, where
        // end of stream is the normal stop.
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
            if (instance.Quantity == null)
              instance.Quantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
            continue;
          case 26:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 32:
            instance.IsInstant = ProtocolParser.ReadBool(stream);
            continue;
          case 42:
            if (instance.UnitsTask == null)
              instance.UnitsTask = UnitsTask.DeserializeLengthDelimited(stream);
            else
              UnitsTask.DeserializeLengthDelimited(stream, instance.UnitsTask);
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
      // This check catches a field whose value extended beyond the declared length, so the read
      // does not silently run into the data that follows.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static UnitsRecruitmentResponse DeserializeLength(Stream stream, int length, UnitsRecruitmentResponse instance) {
      if (instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // The length counts from the current Position, and no prefix is read.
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
            if (instance.Quantity == null)
              instance.Quantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
            continue;
          case 26:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 32:
            instance.IsInstant = ProtocolParser.ReadBool(stream);
            continue;
          case 42:
            if (instance.UnitsTask == null)
              instance.UnitsTask = UnitsTask.DeserializeLengthDelimited(stream);
            else
              UnitsTask.DeserializeLengthDelimited(stream, instance.UnitsTask);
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
    /// Fields are written in order 1 to 5. A nested message's length has to be written before its
    /// bytes, so each one is first serialized into the scratch stream msField to measure it, and
    /// the length and contents are then copied out.
    /// </summary>
    public static void Serialize(Stream stream, UnitsRecruitmentResponse instance) {
      // The scratch stream is borrowed here and returned by the Push at the end of this method.
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // This clears what the previous field left in the shared buffer. Without it, a nested
        // message would be written with its predecessor's bytes in front.
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        // Example: an Error that serializes to 3 bytes comes out as 10, 3 and then those 3 bytes.
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.Quantity != null)
      {
        stream.WriteByte(18);
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, instance.Quantity);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.StatList != null)
      {
        // Each element gets its own key 26 and length prefix. An empty list writes nothing, and
        // neither does a null one.
        foreach (var i in instance.StatList)
        {
          stream.WriteByte(26);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, i);
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      
      // An instance whose nested fields are null and whose StatList is empty serializes to just
      // this key byte and the bool value.
      stream.WriteByte(32);
      ProtocolParser.WriteBool(stream, instance.IsInstant);
      
      if (instance.UnitsTask != null)
      {
        stream.WriteByte(42);
        msField.SetLength(0);
        UnitsTask.Serialize(msField, instance.UnitsTask);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      ProtocolParser.Stack.Push(msField);
    }
    
    /// <summary>
    /// This produces the bare message body with no length prefix. It is the counterpart of
    /// Deserialize(byte[]).
    /// </summary>
    public static byte[] SerializeToBytes(UnitsRecruitmentResponse instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// The whole message is serialized first so that its total byte count can be written as a
    /// varint ahead of it. The result can be read back with DeserializeLengthDelimited.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, UnitsRecruitmentResponse instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
