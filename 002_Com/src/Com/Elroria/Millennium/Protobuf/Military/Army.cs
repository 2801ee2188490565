/*
 * Converts a list of Quantity entries to and from the protocol buffer wire format as repeated
 * field 1. Each reader first makes sure Units is a list, then appends one Quantity for every
 * field-1 occurrence and skips other keys. Serialize emits one key, length and body per entry,
 * measuring each body in a scratch stream borrowed from ProtocolParser.Stack. Because reading
 * appends, decoding into an instance that already has units adds to them rather than replacing
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace Com.Elroria.Millennium.Protobuf.Military
{
  [global::System.Serializable]
  public class Army : IProtoBuf
  {
    /// <summary>
    /// May be null on a new instance; after any Deserialize call it is a list, empty when the input
    /// held no units.
    /// </summary>
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> Units;
          
    /// <summary>
    /// Units already in this instance stay, and the decoded ones are added after them.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }
    public static Army Deserialize(System.IO.Stream stream){ var instance = new Army(); Deserialize(stream, instance); return instance;} 
    public static Army DeserializeLengthDelimited(System.IO.Stream stream){ var instance = new Army(); DeserializeLengthDelimited(stream, instance); return instance;} 
    public static Army DeserializeLength(System.IO.Stream stream, int length){ var instance = new Army(); DeserializeLength(stream, length, instance); return instance;} 
    public static Army Deserialize(byte[] buffer) {using(var ms = new MemoryStream(buffer)) { return Deserialize(ms); }} 
    public static Army Deserialize(byte[] buffer, Army instance) {using(var ms = new MemoryStream(buffer)) return Deserialize(ms, instance);} 
    public static Army Deserialize(System.IO.Stream stream, Army instance) { 
      // The list is created before the loop so an empty input still leaves Units non-null; a null
      // list therefore becomes an empty one after a round trip.
      if(instance.Units == null)
        instance.Units = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      while(true) {
        var n = stream.ReadByte();
        switch(n) {
          case -1: return instance;
          // Each occurrence of key 10 (field 1, wire type 2) is a separate length-prefixed
          // Quantity, so entry order in the stream is kept in the list.
          case 10: instance.Units.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            break;
          // Unknown keys are read in full and their values skipped; a field number of 0 means the
          // bytes are not a valid key and stops the read.
          default: var key = ProtocolParser.ReadKey((byte)n, stream); if (key.Field == 0) throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream"); ProtocolParser.SkipKey(stream, key); break;
        }
      }
    }

    public static Army DeserializeLengthDelimited(System.IO.Stream stream, Army   instance)
    { 
      if(instance.Units == null)
        instance.Units = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      // The varint prefix bounds this message; entries whose bytes start before the limit are
      // read, and the check after the loop catches any that end past it.
      long length = ProtocolParser.ReadUInt32(stream);
      long limit = stream.Position + length;
      while(limit > stream.Position) {
        var n = stream.ReadByte();
        switch(n) {
          // A stream that ends before the limit is truncated mid-message.
          case -1: throw new System.IO.EndOfStreamException();
          case 10: instance.Units.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            break;
          default: var key = ProtocolParser.ReadKey((byte)n, stream); if (key.Field == 0) throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream"); ProtocolParser.SkipKey(stream, key); break;
        }
      }
      // An entry's own length can carry Position beyond the limit; that mismatch is rejected
      // rather than returned as a partial result.
      if(stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }

    public static Army DeserializeLength(System.IO.Stream stream, int length, Army   instance)
    { 
      if(instance.Units == null)
        instance.Units = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      // Same as the prefixed reader, except the caller supplies the byte count.
      long limit = stream.Position + length;
      while(limit > stream.Position) {
        var n = stream.ReadByte();
        switch(n) {
          case -1: throw new System.IO.EndOfStreamException();
          case 10: instance.Units.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            break;
          default: var key = ProtocolParser.ReadKey((byte)n, stream); if (key.Field == 0) throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream"); ProtocolParser.SkipKey(stream, key); break;
        }
      }
      if(stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    public byte[] ToBytes() { return SerializeToBytes(this); }
    public static void Serialize(System.IO.Stream stream, Army instance)
    {
      // One buffer is shared by every entry in the loop and returned to the stack afterwards.
      var m = ProtocolParser.Stack.Pop(); 
      // A null list writes nothing, the same output as an empty one.
      if(instance.Units != null)
        foreach(var element in instance.Units)
        {
          stream.WriteByte(10);
          // Reset for each entry so one Quantity's bytes do not carry into the next.
          m.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(m, element);
          // For two entries of 3 and 4 bytes the output is 0x0A 0x03, three bytes, then 0x0A 0x04,
          // four bytes.
          uint length = (uint)m.Length;
          ProtocolParser.WriteUInt32(stream, length);
          m.WriteTo(stream);
        }
      ProtocolParser.Stack.Push(m);
    }
    public static byte[] SerializeToBytes(Army instance) { using (var ms = new System.IO.MemoryStream()) { Serialize(ms, instance); return ms.ToArray(); } }
    /// <summary>
    /// The whole army is serialized first so its total length can be written as the leading varint.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, Army instance) { byte[] protobuf = SerializeToBytes(instance); ProtocolParser.WriteUInt32(stream, (uint)protobuf.Length); stream.Write(protobuf, 0, protobuf.Length); } 
  }
  
}
