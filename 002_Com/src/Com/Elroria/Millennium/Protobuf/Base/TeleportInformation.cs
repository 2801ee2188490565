/*
 * Maps a three-field protobuf message, made of two 64-bit counters and a status, onto public
 * fields, and reads and writes it with SilentOrbit's ProtocolParser helpers. Each read path builds
 * or receives an instance and then runs the same key-dispatch loop. The loops differ only in where
 * they stop: at end of stream, at a varint length prefix, or at a length given by the caller.
 * Serialize always emits all three fields as varints in field order, and SerializeToBytes and
 * SerializeLengthDelimited wrap it for byte arrays and prefixed embedding.
 */
namespace Com.Elroria.Millennium.Protobuf.Base {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  [global::System.Serializable]
  public class TeleportInformation : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, sent as a varint. Negative values survive the round trip because both directions
    /// cast through ulong: -1 becomes a ten-byte varint and reads back as -1.
    /// </summary>
    public long SecondsUntilRandomTeleport;
    
    public long SecondsUntilBaseIsStabilized;
    
    /// <summary>
    /// Field 3. The decoded number is cast to the enum without being checked against the enum's
    /// named members.
    /// </summary>
    public TeleportStatus TeleportStatus;
    #endregion
    
    #region Constructors
    
    public TeleportInformation() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Fills this existing object in place rather than a new one, so fields absent from the buffer
    /// keep their current values.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)TeleportInformation.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static TeleportInformation Deserialize(Stream stream) {
      var instance = new TeleportInformation();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static TeleportInformation DeserializeLengthDelimited(Stream stream) {
      var instance = new TeleportInformation();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static TeleportInformation DeserializeLength(Stream stream, int length) {
      var instance = new TeleportInformation();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static TeleportInformation Deserialize(byte[] buffer) {
      var instance = new TeleportInformation();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static TeleportInformation Deserialize(byte[] buffer, TeleportInformation instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads until ReadByte reports end of stream, so it consumes everything left in the stream; a
    /// message embedded among other data needs one of the length-bounded variants. A later key for
    /// the same field overwrites the earlier value.
    /// </summary>
    public static TeleportInformation Deserialize(Stream stream, TeleportInformation instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // A key byte is the field number shifted left three bits plus the wire type, so 8, 16
          // and 24 are fields 1 to 3 with wire type 0 (varint). All field numbers here are below
          // 16, so each key fits in one byte.
          case 8:
            instance.SecondsUntilRandomTeleport = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SecondsUntilBaseIsStabilized = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.TeleportStatus = (TeleportStatus)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Keys not matched above, including multi-byte ones, are rebuilt from their first
            // byte. Field 0 cannot occur in valid data, and any other unknown field is skipped so
            // that messages carrying extra fields still decode.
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
    
    public static TeleportInformation DeserializeLengthDelimited(Stream stream, TeleportInformation instance) {
      // Turns the varint prefix into an absolute end position: a prefix of 6 that leaves Position
      // at 1 gives an end of 7. The stream must report Position.
      long length = ProtocolParser.ReadUInt32(stream);
      length += stream.Position;
      while(stream.Position < length)
      {
        int keyByte = stream.ReadByte();
        // Data ending before the declared end is an error here, unlike the unbounded loop, where
        // end of stream is the normal stop.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.SecondsUntilRandomTeleport = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SecondsUntilBaseIsStabilized = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.TeleportStatus = (TeleportStatus)ProtocolParser.ReadUInt64(stream);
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
      // A field whose bytes ran beyond the declared end leaves Position past it, and this check
      // rejects that.
      if (stream.Position != length)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static TeleportInformation DeserializeLength(Stream stream, int length, TeleportInformation instance) {
      // Same loop as DeserializeLengthDelimited, except that the caller supplies the length
      // instead of it being read from the stream.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.SecondsUntilRandomTeleport = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.SecondsUntilBaseIsStabilized = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.TeleportStatus = (TeleportStatus)ProtocolParser.ReadUInt64(stream);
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
    /// Writes every field unconditionally, zeros included, so an all-zero instance becomes the six
    /// bytes 08 00 10 00 18 00.
    /// </summary>
    public static void Serialize(Stream stream, TeleportInformation instance) {
      var msField = ProtocolParser.Stack.Pop();
      
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsUntilRandomTeleport);
      
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsUntilBaseIsStabilized);
      
      stream.WriteByte(24);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.TeleportStatus);
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(TeleportInformation instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Serializes to a buffer first to learn the length, then writes that length as a varint before
    /// the bytes, which is the layout DeserializeLengthDelimited reads back.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, TeleportInformation instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
