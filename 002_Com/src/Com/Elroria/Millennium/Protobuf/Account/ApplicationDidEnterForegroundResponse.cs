/*
 * Converts a response holding an optional error message to and from the protocol buffer wire
 * format. Field 1 carries a length-prefixed ErrorMessage, and every reader routes that field into
 * ErrorMessage.DeserializeLengthDelimited while skipping all other keys. Readers differ in how the
 * end is found: end of stream, a varint prefix read first, or a length from the caller. Serialize
 * writes the nested message into a pooled scratch stream to learn its length before writing the
 * prefix.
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
  public class ApplicationDidEnterForegroundResponse : IProtoBuf
  {
    /// <summary>
    /// Null when the response carries no error; only a non-null value is written by Serialize.
    /// </summary>
    public global::Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
          
    /// <summary>
    /// Reads into this instance, so calling it twice merges the second buffer's Error into the
    /// first one's.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }
    public static ApplicationDidEnterForegroundResponse Deserialize(System.IO.Stream stream){ var instance = new ApplicationDidEnterForegroundResponse(); Deserialize(stream, instance); return instance;} 
    public static ApplicationDidEnterForegroundResponse DeserializeLengthDelimited(System.IO.Stream stream){ var instance = new ApplicationDidEnterForegroundResponse(); DeserializeLengthDelimited(stream, instance); return instance;} 
    public static ApplicationDidEnterForegroundResponse DeserializeLength(System.IO.Stream stream, int length){ var instance = new ApplicationDidEnterForegroundResponse(); DeserializeLength(stream, length, instance); return instance;} 
    /// <summary>
    /// The whole array is taken as one message, since the stream read runs until its end.
    /// </summary>
    public static ApplicationDidEnterForegroundResponse Deserialize(byte[] buffer) {using(var ms = new MemoryStream(buffer)) { return Deserialize(ms); }} 
    public static ApplicationDidEnterForegroundResponse Deserialize(byte[] buffer, ApplicationDidEnterForegroundResponse instance) {using(var ms = new MemoryStream(buffer)) return Deserialize(ms, instance);} 
    /// <summary>
    /// No length bound applies here; the loop ends only when ReadByte reports end of stream.
    /// </summary>
    public static ApplicationDidEnterForegroundResponse Deserialize(System.IO.Stream stream, ApplicationDidEnterForegroundResponse instance) { 
      while(true) {
        var n = stream.ReadByte();
        switch(n) {
          case -1: return instance;
          // Key byte 10 means field 1, wire type 2. When Error is already set, the nested fields
          // are merged into that object rather than replacing it.
          case 10: if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            break;
          // Keys other than 10 are decoded in full, checked for the invalid field number 0, and
          // their values skipped, so fields this class does not know are passed over.
          default: var key = ProtocolParser.ReadKey((byte)n, stream); if (key.Field == 0) throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream"); ProtocolParser.SkipKey(stream, key); break;
        }
      }
    }

    public static ApplicationDidEnterForegroundResponse DeserializeLengthDelimited(System.IO.Stream stream, ApplicationDidEnterForegroundResponse   instance)
    { 
      // For example, a prefix byte 0x04 gives length 4; if Position is then 1, the limit is 5.
      long length = ProtocolParser.ReadUInt32(stream);
      long limit = stream.Position + length;
      while(limit > stream.Position) {
        var n = stream.ReadByte();
        switch(n) {
          // Hitting end of stream before the limit means the data is shorter than its prefix said.
          case -1: throw new System.IO.EndOfStreamException();
          case 10: if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            break;
          default: var key = ProtocolParser.ReadKey((byte)n, stream); if (key.Field == 0) throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream"); ProtocolParser.SkipKey(stream, key); break;
        }
      }
      // Position can only differ from the limit here if a nested read went beyond it, which means
      // the prefix and the content disagree.
      if(stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }

    public static ApplicationDidEnterForegroundResponse DeserializeLength(System.IO.Stream stream, int length, ApplicationDidEnterForegroundResponse   instance)
    { 
      // Used when the length is known without a prefix in the stream, so Position at entry must be
      // the first key byte.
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
    public static void Serialize(System.IO.Stream stream, ApplicationDidEnterForegroundResponse instance)
    {
      // Borrowed so the ErrorMessage length can be measured first; it is pushed back at the end of
      // the method.
      var m = ProtocolParser.Stack.Pop(); 
      if(instance.Error != null)
      {
        stream.WriteByte(10);
        // The pooled buffer may still hold bytes from a previous call, so it is emptied before
        // reuse.
        m.SetLength(0);
        ErrorMessage.Serialize(m, instance.Error);
        // The nested length is written as a varint between the key byte and the copied body.
        uint length = (uint)m.Length;
        ProtocolParser.WriteUInt32(stream, length);
        m.WriteTo(stream);
      }
      ProtocolParser.Stack.Push(m);
    }
    public static byte[] SerializeToBytes(ApplicationDidEnterForegroundResponse instance) { using (var ms = new System.IO.MemoryStream()) { Serialize(ms, instance); return ms.ToArray(); } }
    /// <summary>
    /// The prefix counts only this message's bytes; an instance with Error null gets a prefix of 0
    /// and no body.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, ApplicationDidEnterForegroundResponse instance) { byte[] protobuf = SerializeToBytes(instance); ProtocolParser.WriteUInt32(stream, (uint)protobuf.Length); stream.Write(protobuf, 0, protobuf.Length); } 
  }
  
}
