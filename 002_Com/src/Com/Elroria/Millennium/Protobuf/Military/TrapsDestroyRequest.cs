/*
 * Reads and writes a request made of a 64-bit base id and a required quantity, in the protocol
 * buffer wire format. The three read loops differ only in how they find the end of the message:
 * end of stream, a varint length prefix, or a length the caller gives. Each loop matches the two
 * known keys as single bytes and skips anything else. Writing always emits the base id, then
 * requires the quantity and writes it behind a length prefix built in a scratch stream from
 * ProtocolParser.Stack.
 */
using D = global::System.Diagnostics;
using pr = global::System;
using prc = global::System.Collections;
using prcg = global::System.Collections.Generic;
using st = global::System.Text;
namespace Com.Elroria.Millennium.Protobuf.Military {
  [global::System.Serializable]
  public class TrapsDestroyRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Field 1, sent as a plain varint with key byte 8, which is field 1 with wire type 0.
    /// Serialize writes it even when it is zero.
    /// </summary>
    public long BaseId;
    /// <summary>
    /// Field 2, key byte 18. Serialize throws if this is null.
    /// </summary>
    public global::Com.Elroria.Millennium.Protobuf.Commons.Quantity Quantity;
    /// <summary>
    /// Reads into this object, so an existing Quantity is merged into rather than replaced.
    /// </summary>
    public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this);}
    public static TrapsDestroyRequest Deserialize(global::System.IO.Stream stream) {
      var instance = new TrapsDestroyRequest();
      Deserialize(stream, instance);
      return instance;
    }
    /// <summary>
    /// Reads a varint length prefix first, then exactly that many bytes.
    /// </summary>
    public static TrapsDestroyRequest DeserializeLengthDelimited(global::System.IO.Stream stream) {
      TrapsDestroyRequest instance = new TrapsDestroyRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static TrapsDestroyRequest DeserializeLength(global::System.IO.Stream stream, int length) {
      TrapsDestroyRequest instance = new TrapsDestroyRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    public static TrapsDestroyRequest Deserialize(byte[] buffer) {
      var instance = new TrapsDestroyRequest();
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static TrapsDestroyRequest Deserialize(byte[] buffer, TrapsDestroyRequest instance) {
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// Reads until end of stream. A field that never appears keeps its current value, so on a new
    /// instance BaseId stays 0.
    /// </summary>
    public static TrapsDestroyRequest Deserialize(global::System.IO.Stream stream, TrapsDestroyRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          break;
        switch(keyByte)
        {
          case 8:
            // The varint is read as unsigned and cast back, so a negative id survives a round
            // trip. For example, -1 is sent as ten varint bytes and read back as -1.
            instance.BaseId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            if(instance.Quantity == null)
              instance.Quantity = global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
            continue;
          default:
            // Decodes keys that are longer than one byte or carry another wire type. Field 0 is
            // rejected, and any other field is skipped.
            var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            switch(key.Field)
            {
              case 0:
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              default:
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
            }
        }
      }
      
      return instance;
    }
    public static TrapsDestroyRequest DeserializeLengthDelimited(global::System.IO.Stream stream, TrapsDestroyRequest instance) {
      // The prefix becomes an absolute end position. For example, 7 read with Position then at 1
      // gives a limit of 8.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(true)
      {
        // Ending exactly at limit is normal. Going past it means a nested read overran this
        // message.
        if(stream.Position >= limit)
        {
          if(stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // End of stream before limit means the body was truncated.
        if(keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch(keyByte)
        {
          case 8:
            instance.BaseId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            if(instance.Quantity == null)
              instance.Quantity = global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
            continue;
          default:
            var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            switch(key.Field)
            {
              case 0:
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              default:
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
            }
        }
      }
      
      return instance;
    }
    public static TrapsDestroyRequest DeserializeLength(global::System.IO.Stream stream, int length, TrapsDestroyRequest instance) {
      // The caller gives the length, so no prefix is consumed here.
      long limit = stream.Position + length;
      while(true)
      {
        if(stream.Position >= limit)
        {
          if(stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch(keyByte)
        {
          case 8:
            instance.BaseId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            if(instance.Quantity == null)
              instance.Quantity = global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
            continue;
          default:
            var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            switch(key.Field)
            {
              case 0:
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              default:
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
            }
        }
      }
      
      return instance;
    }
    public byte[] ToBytes() { return SerializeToBytes(this); }
    public static void Serialize(global::System.IO.Stream stream, TrapsDestroyRequest instance)
    {
      // The scratch stream holds the Quantity bytes until their length is known.
      var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      stream.WriteByte(0x8);
      // BaseId is cast to ulong and varint-encoded. For example, 150 becomes 0x96 0x01, and any
      // negative id takes ten bytes.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
      // This check runs after BaseId has been written, so when it throws, the stream already holds
      // the field-1 bytes.
      if(instance.Quantity == null)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Quantity is required by the proto specification.");
      stream.WriteByte(0x12);
      // Clears any bytes left from an earlier use of the shared buffer.
      msField.SetLength(0);
      global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, instance.Quantity);
      uint length = (uint)msField.Length;
      // The varint length goes ahead of the copied Quantity bytes, so a reader knows where the
      // nested message ends.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
      msField.WriteTo(stream);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    public static byte[] SerializeToBytes(TrapsDestroyRequest instance)
    {
      // Returns a new array holding the bare message, with no length prefix.
      using(var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, TrapsDestroyRequest instance)
    {
      // Serializes fully first so the prefix can give the exact byte count.
      byte[] buffer = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
  
}
