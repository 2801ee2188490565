/*
 * Defines a protobuf message carrying two signed 64-bit counts, one with and one without the
 * hero's contribution, as varint fields 1 and 2. Three readers share one key-dispatch loop and
 * differ only in how they find the end: end of stream, a varint length prefix, or a caller-given
 * length. Fields missing from the input keep whatever the target instance already held. The writer
 * always emits both fields, even when they are zero.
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
  /// A deployment stat with and without the hero's bonus.
  /// </summary>
  [global::System.Serializable]
  public class DeploymentStatData : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Wire field 1, encoded as a plain varint of the value's two's-complement bits, not zigzag. A
    /// negative value therefore always takes the full ten bytes.
    /// </summary>
    public long ValueWithHero;
    
    /// <summary>
    /// Wire field 2, encoded the same way as ValueWithHero.
    /// </summary>
    public long ValueWithoutHero;
    
    #endregion
    
    #region Constructors
    
    public DeploymentStatData() {
    }
    
    #endregion
    
    #region Object methods
    
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)DeploymentStatData.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static DeploymentStatData Deserialize(Stream stream) {
      var instance = new DeploymentStatData();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static DeploymentStatData DeserializeLengthDelimited(Stream stream) {
      var instance = new DeploymentStatData();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static DeploymentStatData DeserializeLength(Stream stream, int length) {
      var instance = new DeploymentStatData();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static DeploymentStatData Deserialize(byte[] buffer) {
      var instance = new DeploymentStatData();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static DeploymentStatData Deserialize(byte[] buffer, DeploymentStatData instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static DeploymentStatData Deserialize(Stream stream, DeploymentStatData instance) {
      // Reads keys until ReadByte reports end of stream, so the whole remaining stream is taken as
      // this message.
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // 8 is (field 1 << 3) | wire type 0, a varint.
          case 8:
            // The cast back to long undoes the writer's cast to ulong, so -1 round-trips as -1.
            instance.ValueWithHero = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ValueWithoutHero = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          // Unknown keys, or fields 1 and 2 with an unexpected wire type, are decoded and their
          // values skipped without being kept.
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
      
      return instance;
    }
    
    public static DeploymentStatData DeserializeLengthDelimited(Stream stream, DeploymentStatData instance) {
      // The limit is the prefix value plus the position just after the prefix, the first byte past
      // this message.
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
            instance.ValueWithHero = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ValueWithoutHero = (long)ProtocolParser.ReadUInt64(stream);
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
      // A value read inside the loop can overrun the limit, and this check turns that into an
      // error.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static DeploymentStatData DeserializeLength(Stream stream, int length, DeploymentStatData instance) {
      // No prefix is read here; the caller's length sets the end.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.ValueWithHero = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ValueWithoutHero = (long)ProtocolParser.ReadUInt64(stream);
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
    
    public static void Serialize(Stream stream, DeploymentStatData instance) {
      
      // Both fields are written unconditionally, so zero values still cost two bytes each.
      stream.WriteByte(8);
      // -1 becomes 0xFFFFFFFFFFFFFFFF, which takes ten varint bytes, the largest a 64-bit varint
      // can need.
      ProtocolParser.WriteUInt64(stream, (ulong)instance.ValueWithHero);
      
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.ValueWithoutHero);
    }
    
    public static byte[] SerializeToBytes(DeploymentStatData instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, DeploymentStatData instance) {
      // Encoding into an array first gives the length for the varint prefix that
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
