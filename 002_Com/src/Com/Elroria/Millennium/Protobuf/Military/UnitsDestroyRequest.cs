/*
 * Encodes a request naming a base by id (field 1, varint) and a Quantity (field 2,
 * length-prefixed) in protocol buffer wire form. Reading scans key bytes, fills the two fields and
 * skips unknown ones; the overloads differ only in finding the end, by end of stream, by a length
 * prefix or by a given length. Serialize always writes BaseId, and writes Quantity through a
 * borrowed scratch stream only when it is set.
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
  /// Dismisses units of a base.
  /// </summary>
  [global::System.Serializable]
  public class UnitsDestroyRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1 varint. Zero is still written, as 8 0; a negative id takes ten bytes once cast to
    /// ulong.
    /// </summary>
    public long BaseId;
    
    /// <summary>
    /// Field 2. Null when absent; if already set before a read, the incoming data is merged into it
    /// rather than replacing it.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Commons.Quantity Quantity;
    
    #endregion
    
    #region Constructors
    
    public UnitsDestroyRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Decodes the buffer into this request, overwriting BaseId if present and merging into an
    /// existing Quantity.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)UnitsDestroyRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static UnitsDestroyRequest Deserialize(Stream stream) {
      var instance = new UnitsDestroyRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static UnitsDestroyRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new UnitsDestroyRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static UnitsDestroyRequest DeserializeLength(Stream stream, int length) {
      var instance = new UnitsDestroyRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static UnitsDestroyRequest Deserialize(byte[] buffer) {
      var instance = new UnitsDestroyRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static UnitsDestroyRequest Deserialize(byte[] buffer, UnitsDestroyRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static UnitsDestroyRequest Deserialize(Stream stream, UnitsDestroyRequest instance) {
      // Runs until the stream is exhausted, so the stream must contain nothing after this request.
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key byte 8 is (1 << 3) | 0, field 1 as a varint, and the last occurrence wins.
          case 8:
            instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          // Key byte 18 is (2 << 3) | 2, field 2 length-delimited, so Quantity reads its own
          // length prefix before its body.
          case 18:
            if (instance.Quantity == null)
              instance.Quantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
            continue;
          default:
          {
            // Other bytes begin keys of unknown fields, whose values are skipped; a key with field
            // 0 means corrupt data and throws.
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
    
    public static UnitsDestroyRequest DeserializeLengthDelimited(Stream stream, UnitsDestroyRequest instance) {
      // Limit = prefix value + position after the prefix. For example, a prefix value of 4 read
      // ending at position 0 allows bytes 0 to 3.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // The stream ran out before the declared length, so the request is truncated.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            if (instance.Quantity == null)
              instance.Quantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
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
      // The position passes the limit only when Quantity read beyond this request's end.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static UnitsDestroyRequest DeserializeLength(Stream stream, int length, UnitsDestroyRequest instance) {
      // The caller gives the byte count directly; everything else matches the prefixed reader.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            if (instance.Quantity == null)
              instance.Quantity = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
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
    
    public static void Serialize(Stream stream, UnitsDestroyRequest instance) {
      // Borrows a scratch stream so that Quantity's length can be measured before it is written.
      var msField = ProtocolParser.Stack.Pop();
      
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
      
      // Quantity is written only when non-null; an unset one leaves field 2 out, and a reader then
      // keeps it null.
      if (instance.Quantity != null)
      {
        stream.WriteByte(18);
        // Clears bytes left in the borrowed stream by an earlier serializer.
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, instance.Quantity);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      // Returns the scratch stream to the shared stack for reuse.
      ProtocolParser.Stack.Push(msField);
    }
    
    /// <summary>
    /// Writes the request into a fresh MemoryStream and returns its bytes; with Quantity null the
    /// result is just 8 followed by the BaseId varint.
    /// </summary>
    public static byte[] SerializeToBytes(UnitsDestroyRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Prefixes the serialized bytes with their length as a varint, the layout
    /// DeserializeLengthDelimited reads back.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, UnitsDestroyRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
