/*
 * Converts a request that has no fields to and from the protocol buffer wire format. Deserializing
 * still walks every key in the input and skips it, so malformed keys or truncated values raise
 * exceptions even though nothing is stored. Serializing always produces zero bytes; the
 * length-delimited form writes just a zero length prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace Com.Elroria.Millennium.Protobuf.Account
{
  /// <summary>
  /// Carries no data; the message type alone is its content.
  /// </summary>
  [global::System.Serializable]
  public class ApplicationDidEnterForegroundRequest : IProtoBuf
  {
    /// <summary>
    /// Nothing is stored, so this only checks and consumes the buffer, then returns this same
    /// instance.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }
    public static ApplicationDidEnterForegroundRequest Deserialize(System.IO.Stream stream){ var instance = new ApplicationDidEnterForegroundRequest(); Deserialize(stream, instance); return instance;} 
    public static ApplicationDidEnterForegroundRequest DeserializeLengthDelimited(System.IO.Stream stream){ var instance = new ApplicationDidEnterForegroundRequest(); DeserializeLengthDelimited(stream, instance); return instance;} 
    public static ApplicationDidEnterForegroundRequest DeserializeLength(System.IO.Stream stream, int length){ var instance = new ApplicationDidEnterForegroundRequest(); DeserializeLength(stream, length, instance); return instance;} 
    public static ApplicationDidEnterForegroundRequest Deserialize(byte[] buffer) {using(var ms = new MemoryStream(buffer)) { return Deserialize(ms); }} 
    public static ApplicationDidEnterForegroundRequest Deserialize(byte[] buffer, ApplicationDidEnterForegroundRequest instance) {using(var ms = new MemoryStream(buffer)) return Deserialize(ms, instance);} 
    /// <summary>
    /// Every key reaches the default branch because the message declares no fields; an empty stream
    /// returns the instance at once.
    /// </summary>
    public static ApplicationDidEnterForegroundRequest Deserialize(System.IO.Stream stream, ApplicationDidEnterForegroundRequest instance) { 
      while(true) {
        var n = stream.ReadByte();
        switch(n) {
          case -1: return instance;
          // ReadKey may read further bytes of a multi-byte key; field 0 is rejected, and SkipKey
          // consumes the value so the next byte read is the following key.
          default: var key = ProtocolParser.ReadKey((byte)n, stream); if (key.Field == 0) throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream"); ProtocolParser.SkipKey(stream, key); break;
        }
      }
    }

    public static ApplicationDidEnterForegroundRequest DeserializeLengthDelimited(System.IO.Stream stream, ApplicationDidEnterForegroundRequest   instance)
    { 
      // The varint prefix tells how many bytes belong to this message; a prefix of 0 makes the
      // limit equal to Position, so the loop body never runs.
      long length = ProtocolParser.ReadUInt32(stream);
      long limit = stream.Position + length;
      while(limit > stream.Position) {
        var n = stream.ReadByte();
        switch(n) {
          // End of stream before the limit means the declared length was longer than the data
          // present.
          case -1: throw new System.IO.EndOfStreamException();
          default: var key = ProtocolParser.ReadKey((byte)n, stream); if (key.Field == 0) throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream"); ProtocolParser.SkipKey(stream, key); break;
        }
      }
      // Skipping a value can overshoot the limit when a field's own length runs past it; that
      // leaves Position greater than limit and is reported here.
      if(stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }

    public static ApplicationDidEnterForegroundRequest DeserializeLength(System.IO.Stream stream, int length, ApplicationDidEnterForegroundRequest   instance)
    { 
      // The limit comes from the caller's length rather than from a prefix in the stream.
      long limit = stream.Position + length;
      while(limit > stream.Position) {
        var n = stream.ReadByte();
        switch(n) {
          case -1: throw new System.IO.EndOfStreamException();
          default: var key = ProtocolParser.ReadKey((byte)n, stream); if (key.Field == 0) throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream"); ProtocolParser.SkipKey(stream, key); break;
        }
      }
      if(stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    public byte[] ToBytes() { return SerializeToBytes(this); }
    /// <summary>
    /// Writes nothing; the pop and push only leave ProtocolParser.Stack as it was found.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, ApplicationDidEnterForegroundRequest instance)
    {
      var m = ProtocolParser.Stack.Pop(); 
      ProtocolParser.Stack.Push(m);
    }
    /// <summary>
    /// Always returns an empty array, since Serialize writes no bytes.
    /// </summary>
    public static byte[] SerializeToBytes(ApplicationDidEnterForegroundRequest instance) { using (var ms = new System.IO.MemoryStream()) { Serialize(ms, instance); return ms.ToArray(); } }
    /// <summary>
    /// With an empty body the prefix is the varint 0, a single zero byte, and nothing follows it.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, ApplicationDidEnterForegroundRequest instance) { byte[] protobuf = SerializeToBytes(instance); ProtocolParser.WriteUInt32(stream, (uint)protobuf.Length); stream.Write(protobuf, 0, protobuf.Length); } 
  }
  
}
