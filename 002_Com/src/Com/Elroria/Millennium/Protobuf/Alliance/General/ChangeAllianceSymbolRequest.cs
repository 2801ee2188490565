/*
 * Encodes and decodes the request to change an alliance symbol as four protocol buffer fields. The
 * alliance id, consumable id and new symbol id are varints in fields 1 to 3, and the purchase flag
 * is a bool varint in field 4. Each reader either creates an instance or takes one, then passes
 * the stream to one of three loops that stop at end of stream, at a varint length prefix, or at a
 * length the caller gives. Serialize always writes all four fields, and SerializeToBytes and
 * SerializeLengthDelimited build on it. A later value for the same field overwrites an earlier
 * one.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.General {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Changes the alliance symbol, using up an item (bought first when PurchaseAndUse is set).
  /// </summary>
  [global::System.Serializable]
  public class ChangeAllianceSymbolRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1. It is cast from long to ulong when written and back when read, so a negative id
    /// round-trips through a 10-byte varint.
    /// </summary>
    public long AllianceId;
    
    /// <summary>
    /// Field 2. It is read as a 64-bit varint and cut to int.
    /// </summary>
    public int ConsumableWodId;
    
    /// <summary>
    /// Field 3. It is read as a 64-bit varint and cut to int, the same as field 2.
    /// </summary>
    public int NewSymbolWodId;
    
    /// <summary>
    /// Field 4. It is read and written through ProtocolParser's bool helpers under key byte 32.
    /// </summary>
    public bool PurchaseAndUse;
    
    #endregion
    
    #region Constructors
    
    public ChangeAllianceSymbolRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Overwrites this instance from the buffer and returns it. Any field absent from the buffer
    /// keeps its current value.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)ChangeAllianceSymbolRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static ChangeAllianceSymbolRequest Deserialize(Stream stream) {
      var instance = new ChangeAllianceSymbolRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ChangeAllianceSymbolRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new ChangeAllianceSymbolRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ChangeAllianceSymbolRequest DeserializeLength(Stream stream, int length) {
      var instance = new ChangeAllianceSymbolRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static ChangeAllianceSymbolRequest Deserialize(byte[] buffer) {
      var instance = new ChangeAllianceSymbolRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ChangeAllianceSymbolRequest Deserialize(byte[] buffer, ChangeAllianceSymbolRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Key bytes 8, 16, 24 and 32 are fields 1 to 4 with wire type 0, and a field that appears
    /// twice keeps its last value. Reading ends only when the stream runs out, so nothing may
    /// follow the message.
    /// </summary>
    public static ChangeAllianceSymbolRequest Deserialize(Stream stream, ChangeAllianceSymbolRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          case 8:
            instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ConsumableWodId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.NewSymbolWodId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
            continue;
          default:
          {
            // An unknown key is decoded in full and its value skipped by wire type. Field number 0
            // is invalid and stops the parse.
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
    
    public static ChangeAllianceSymbolRequest DeserializeLengthDelimited(Stream stream, ChangeAllianceSymbolRequest instance) {
      // The length prefix plus the current Position gives the absolute end of this message.
      // Example: prefix 08 read at position 0 leaves Position at 1, so limit is 9.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Inside a stated length, an early end of stream is an error rather than a normal stop.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ConsumableWodId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.NewSymbolWodId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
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
      // A varint that runs past the stated end leaves Position beyond limit. That is rejected here
      // rather than returning a message that swallowed bytes belonging to the next one.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static ChangeAllianceSymbolRequest DeserializeLength(Stream stream, int length, ChangeAllianceSymbolRequest instance) {
      // The end comes from the caller's length instead of from a prefix. Otherwise this behaves
      // like the length-delimited reader.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ConsumableWodId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.NewSymbolWodId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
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
    /// Every field is written, even zeros and false. The smallest encoding is therefore 8 bytes: 08
    /// 00 10 00 18 00 20 00.
    /// </summary>
    public static void Serialize(Stream stream, ChangeAllianceSymbolRequest instance) {
      
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
      
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.ConsumableWodId);
      
      stream.WriteByte(24);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.NewSymbolWodId);
      
      stream.WriteByte(32);
      ProtocolParser.WriteBool(stream, instance.PurchaseAndUse);
    }
    
    public static byte[] SerializeToBytes(ChangeAllianceSymbolRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Serializes into a byte array first so the varint byte count can be written ahead of the
    /// body. The all-zero message above goes out as 08 followed by those 8 bytes.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, ChangeAllianceSymbolRequest instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
