/*
 * Converts a response that carries at most one error message to and from the protocol buffer wire
 * format. The only field is Error (field 1), encoded as a length-prefixed ErrorMessage. The three
 * Deserialize families differ only in where the message ends: at end of stream, after a varint
 * length prefix, or after a length the caller supplies. Serialize borrows a scratch MemoryStream
 * from ProtocolParser.Stack so the nested message's length is known before its bytes are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace Com.Elroria.Millennium.Protobuf.Account
{
  [global::System.Serializable]
  public class ApplicationDidEnterBackgroundResponse : IProtoBuf
  {
    /// <summary>
    /// Optional; null means the field is absent, and Serialize then writes no bytes at all, so an
    /// instance with no error serializes to an empty array.
    /// </summary>
    public global::Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
          
    /// <summary>
    /// Fills this existing instance rather than a new one, so an Error already present is merged
    /// with the incoming one instead of replaced.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }
    public static ApplicationDidEnterBackgroundResponse Deserialize(System.IO.Stream stream){ var instance = new ApplicationDidEnterBackgroundResponse(); Deserialize(stream, instance); return instance;} 
    public static ApplicationDidEnterBackgroundResponse DeserializeLengthDelimited(System.IO.Stream stream){ var instance = new ApplicationDidEnterBackgroundResponse(); DeserializeLengthDelimited(stream, instance); return instance;} 
    public static ApplicationDidEnterBackgroundResponse DeserializeLength(System.IO.Stream stream, int length){ var instance = new ApplicationDidEnterBackgroundResponse(); DeserializeLength(stream, length, instance); return instance;} 
    public static ApplicationDidEnterBackgroundResponse Deserialize(byte[] buffer) {using(var ms = new MemoryStream(buffer)) { return Deserialize(ms); }} 
    public static ApplicationDidEnterBackgroundResponse Deserialize(byte[] buffer, ApplicationDidEnterBackgroundResponse instance) {using(var ms = new MemoryStream(buffer)) return Deserialize(ms, instance);} 
    /// <summary>
    /// Reads keys until ReadByte returns -1, so the stream must hold this message and nothing after
    /// it; trailing bytes would be parsed as more fields.
    /// </summary>
    public static ApplicationDidEnterBackgroundResponse Deserialize(System.IO.Stream stream, ApplicationDidEnterBackgroundResponse instance) { 
      while(true) {
        var n = stream.ReadByte();
        switch(n) {
          case -1: return instance;
          // 10 is the single-byte key for field 1 with wire type 2 (length-delimited): (1 << 3) |
          // 2. A repeated occurrence is merged into the existing Error, which is protocol buffer
          // behaviour for embedded messages.
          case 10: if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            break;
          // Any other key may span several bytes, so ReadKey is handed the first byte and reads
          // the rest; a field number of 0 is never valid, and SkipKey discards the value according
          // to its wire type so unknown fields do not stop the read.
          default: var key = ProtocolParser.ReadKey((byte)n, stream); if (key.Field == 0) throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream"); ProtocolParser.SkipKey(stream, key); break;
        }
      }
    }

    public static ApplicationDidEnterBackgroundResponse DeserializeLengthDelimited(System.IO.Stream stream, ApplicationDidEnterBackgroundResponse   instance)
    { 
      // Reads the varint length prefix; for example a prefix of 5 read when Position becomes 3
      // gives a limit of 8, and the loop stops once Position reaches 8.
      long length = ProtocolParser.ReadUInt32(stream);
      long limit = stream.Position + length;
      while(limit > stream.Position) {
        var n = stream.ReadByte();
        switch(n) {
          // Stream ended inside the declared length, so the message is truncated.
          case -1: throw new System.IO.EndOfStreamException();
          case 10: if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            break;
          default: var key = ProtocolParser.ReadKey((byte)n, stream); if (key.Field == 0) throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream"); ProtocolParser.SkipKey(stream, key); break;
        }
      }
      // A nested ErrorMessage or a skipped field can read past the limit, leaving Position above
      // it; that case is rejected here instead of being silently accepted.
      if(stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }

    /// <summary>
    /// Same bounded loop as the length-delimited form, but the caller has already read or knows the
    /// length, so no prefix is consumed.
    /// </summary>
    public static ApplicationDidEnterBackgroundResponse DeserializeLength(System.IO.Stream stream, int length, ApplicationDidEnterBackgroundResponse   instance)
    { 
      long limit = stream.Position + length;
      while(limit > stream.Position) {
        var n = stream.ReadByte();
        switch(n) {
          case -1: throw new System.IO.EndOfStreamException();
          case 10: if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            break;
          default: var key = ProtocolParser.ReadKey((byte)n, stream); if (key.Field == 0) throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream"); ProtocolParser.SkipKey(stream, key); break;
        }
      }
      if(stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    public byte[] ToBytes() { return SerializeToBytes(this); }
    public static void Serialize(System.IO.Stream stream, ApplicationDidEnterBackgroundResponse instance)
    {
      // The scratch buffer is needed because the length prefix must be written before the nested
      // bytes; it goes back on the stack at the end of the method.
      var m = ProtocolParser.Stack.Pop(); 
      if(instance.Error != null)
      {
        stream.WriteByte(10);
        // Clears whatever an earlier user of this pooled buffer left in it.
        m.SetLength(0);
        ErrorMessage.Serialize(m, instance.Error);
        uint length = (uint)m.Length;
        ProtocolParser.WriteUInt32(stream, length);
        m.WriteTo(stream);
      }
      ProtocolParser.Stack.Push(m);
    }
    public static byte[] SerializeToBytes(ApplicationDidEnterBackgroundResponse instance) { using (var ms = new System.IO.MemoryStream()) { Serialize(ms, instance); return ms.ToArray(); } }
    /// <summary>
    /// Serializes to an array first because the outer length prefix must be known before any body
    /// byte is written.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, ApplicationDidEnterBackgroundResponse instance) { byte[] protobuf = SerializeToBytes(instance); ProtocolParser.WriteUInt32(stream, (uint)protobuf.Length); stream.Write(protobuf, 0, protobuf.Length); } 
  }
  
}
