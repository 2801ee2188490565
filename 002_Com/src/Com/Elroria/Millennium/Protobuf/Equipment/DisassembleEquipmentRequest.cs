/*
 * Encodes and decodes a three-field equipment disassembly request in the protocol buffer wire
 * format, using the SilentOrbit ProtocolParser helpers. The byte-array and stream overloads lead
 * into one of three reading loops: one reads to the end of the stream, one reads to a varint
 * length prefix, and one reads to a length the caller gives. Writing goes the other way: Serialize
 * emits the fields, SerializeToBytes gathers them into an array, and SerializeLengthDelimited puts
 * the array's length in front of it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Equipment {
  #region Messages
  [global::System.Serializable]
  public class DisassembleEquipmentRequest : pb::IProtoBuf {
    public DisassembleEquipmentRequest() {}
    
    #region Field EquipmentId
    /// <summary>
    /// Field 1, key byte 8 (varint wire type); a negative value is sent as its two's-complement
    /// ulong and so takes ten varint bytes.
    /// </summary>
    public long EquipmentId;
    #endregion
    
    #region Field ConsumableWodId
    /// <summary>
    /// Field 2, key byte 16; read back as a ulong truncated to int, so a negative value written
    /// sign-extended returns unchanged.
    /// </summary>
    public int ConsumableWodId;
    #endregion
    
    #region Field PurchaseAndUse
    /// <summary>
    /// Field 3, key byte 24, a varint bool.
    /// </summary>
    public bool PurchaseAndUse;
    #endregion
    
    /// <summary>
    /// Decodes into this same object, so fields absent from buffer keep their current values.
    /// </summary>
    public pb::IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }
    
    public static DisassembleEquipmentRequest Deserialize(Stream stream) {
      var instance = new DisassembleEquipmentRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static DisassembleEquipmentRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new DisassembleEquipmentRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static DisassembleEquipmentRequest DeserializeLength(Stream stream, int length) {
      var instance = new DisassembleEquipmentRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static DisassembleEquipmentRequest Deserialize(byte[] buffer) {
      var instance = new DisassembleEquipmentRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static DisassembleEquipmentRequest Deserialize(byte[] buffer, DisassembleEquipmentRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads until ReadByte returns -1, so the rest of the stream is one message and an empty
    /// stream leaves the instance unchanged. Fields are assigned but never cleared, and a repeated
    /// field keeps its last value.
    /// </summary>
    public static DisassembleEquipmentRequest Deserialize(Stream stream, DisassembleEquipmentRequest instance) {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        
        switch (keyByte) {
          case 8:
            instance.EquipmentId = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ConsumableWodId = (int)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.PurchaseAndUse = pb::ProtocolParser.ReadBool(stream);
            continue;
          // Multi-byte keys, such as those for field numbers 16 and above, are decoded in full
          // here. Field 0 can only come from corrupt input, and any other unknown field is skipped
          // by its wire type.
          default:
            var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    
    public static DisassembleEquipmentRequest DeserializeLengthDelimited(Stream stream, DisassembleEquipmentRequest instance) {
      // The prefix counts the bytes after itself; for example, prefix 7 with Position then at 1
      // gives a limit of 8. The stream must report Position.
      long limit = pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Stopping exactly at the limit ends the message. Passing it means a value ran over the
        // prefix, and hitting end of stream earlier throws rather than returning a partial
        // message.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new pb::ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new EndOfStreamException();
        
        switch (keyByte) {
          case 8:
            instance.EquipmentId = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ConsumableWodId = (int)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.PurchaseAndUse = pb::ProtocolParser.ReadBool(stream);
            continue;
          default:
            var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    
    public static DisassembleEquipmentRequest DeserializeLength(Stream stream, int length, DisassembleEquipmentRequest instance) {
      // Same bounded loop as the length-delimited reader, with the byte count supplied instead of
      // read.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new pb::ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new EndOfStreamException();
        
        switch (keyByte) {
          case 8:
            instance.EquipmentId = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ConsumableWodId = (int)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.PurchaseAndUse = pb::ProtocolParser.ReadBool(stream);
            continue;
          default:
            var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    
    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }
    
    public static void Serialize(Stream stream, DisassembleEquipmentRequest instance) {
      var msField0 = pb::ProtocolParser.Stack.Pop();
      
      // All three fields are written even when zero or false, so the smallest output is six bytes:
      // 08 00 10 00 18 00. For example, EquipmentId 300 becomes 08 AC 02.
      stream.WriteByte(8);
      pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.EquipmentId);
      stream.WriteByte(16);
      pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.ConsumableWodId);
      
      stream.WriteByte(24);
      pb::ProtocolParser.WriteBool(stream, instance.PurchaseAndUse);
      
      pb::ProtocolParser.Stack.Push(msField0);
    }
    
    public static byte[] SerializeToBytes(DisassembleEquipmentRequest instance) {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, DisassembleEquipmentRequest instance) {
      // Buffered first because the length prefix goes before the body and is known only once the
      // body is built.
      byte[] protoBytes = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)protoBytes.Length);
      stream.Write(protoBytes, 0, protoBytes.Length);
    }
  }
  #endregion
}

#endregion Designer generated code
