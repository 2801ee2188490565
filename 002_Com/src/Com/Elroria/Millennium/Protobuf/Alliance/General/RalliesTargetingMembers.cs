/*
 * Reads and writes a message that carries one integer count as field 1 in the protocol buffers
 * wire format. Each static Deserialize overload either creates an instance or takes one, then runs
 * one of three loops. The first reads until the stream ends, the second first reads a varint
 * length prefix, and the third stops at a length the caller gives. Serialize always writes the
 * field, and the byte-array and length-delimited writers wrap it. ToObject and ToBytes reach the
 * same paths through the IProtoBuf instance.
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
  /// Number of hostile rallies aimed at members of the alliance.
  /// </summary>
  [global::System.Serializable]
  public class RalliesTargetingMembers : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Written as a varint even when it is zero, so a count of 0 still takes the two bytes 08 00.
    /// </summary>
    public int RallyCountTargetingMembers;
    
    #endregion
    
    #region Constructors
    
    public RalliesTargetingMembers() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Decodes into this same object and returns it, so a field missing from the buffer keeps the
    /// value it had before.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)RalliesTargetingMembers.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static RalliesTargetingMembers Deserialize(Stream stream) {
      var instance = new RalliesTargetingMembers();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static RalliesTargetingMembers DeserializeLengthDelimited(Stream stream) {
      var instance = new RalliesTargetingMembers();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static RalliesTargetingMembers DeserializeLength(Stream stream, int length) {
      var instance = new RalliesTargetingMembers();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static RalliesTargetingMembers Deserialize(byte[] buffer) {
      var instance = new RalliesTargetingMembers();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static RalliesTargetingMembers Deserialize(byte[] buffer, RalliesTargetingMembers instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Everything up to the end of the stream is read as one message. Two messages placed one after
    /// the other would merge, and the later value of a field wins.
    /// </summary>
    public static RalliesTargetingMembers Deserialize(Stream stream, RalliesTargetingMembers instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key byte 8 is (field 1 << 3) | wire type 0, a varint.
          case 8:
            // The varint is read as 64 bits and cast down, which keeps the low 32 bits. A negative
            // count written by Serialize therefore comes back intact: -1 is written as
            // 0xFFFFFFFFFFFFFFFF and is read back as -1.
            instance.RallyCountTargetingMembers = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // Any other key byte, including the first byte of a multi-byte key, is parsed as a
            // full key and its value is skipped, so unknown fields do not stop decoding.
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            // The format has no field number 0, so a key with field 0 means the reader is
            // misaligned or the data is corrupt.
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static RalliesTargetingMembers DeserializeLengthDelimited(Stream stream, RalliesTargetingMembers instance) {
      // The prefix gives the body length, and adding the current Position turns it into an
      // absolute end offset. This needs a stream that reports Position.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Inside a bounded body, reaching the end of the stream before the limit means the data
        // was cut short.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.RallyCountTargetingMembers = (int)ProtocolParser.ReadUInt64(stream);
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
      // A field whose bytes run past the limit leaves Position beyond it. That case is reported
      // here rather than letting the reader carry on into the next message.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static RalliesTargetingMembers DeserializeLength(Stream stream, int length, RalliesTargetingMembers instance) {
      // Uses the same bounds check as the length-delimited reader, but the caller supplies the
      // length and no prefix is read.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.RallyCountTargetingMembers = (int)ProtocolParser.ReadUInt64(stream);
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
    
    public static void Serialize(Stream stream, RalliesTargetingMembers instance) {
      
      stream.WriteByte(8);
      // A negative value is cast to ulong and takes the full ten varint bytes. As an example, 300
      // is written as 08 AC 02.
      ProtocolParser.WriteUInt64(stream, (ulong)instance.RallyCountTargetingMembers);
    }
    
    public static byte[] SerializeToBytes(RalliesTargetingMembers instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// The whole body is built first so that its length is known for the varint prefix.
    /// DeserializeLengthDelimited reads back exactly this layout.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, RalliesTargetingMembers instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
