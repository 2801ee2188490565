/*
 * Reads and writes a response holding an optional error, an optional quantity and a list of stats,
 * in the protocol buffer wire format. All read entry points lead to three loops, which stop at end
 * of stream, at a length taken from a varint prefix, or at a length the caller gives. Each loop
 * matches keys 10, 18 and 26 as single bytes and skips any other field. StatList is created before
 * reading so records can be appended, and reading never clears it. Serialize writes only non-null
 * fields, building each nested message first in a scratch stream from ProtocolParser.Stack so its
 * length can be written ahead of it.
 */
using D = global::System.Diagnostics;
using pr = global::System;
using prc = global::System.Collections;
using prcg = global::System.Collections.Generic;
using st = global::System.Text;
namespace Com.Elroria.Millennium.Protobuf.Military {
  [global::System.Serializable]
  public class TrapsDestroyResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Field 1, key byte 10. When it is null, no error record is written.
    /// </summary>
    public ErrorMessage Error;
    /// <summary>
    /// Field 2, key byte 18. When it is null, it is left out of the output.
    /// </summary>
    public global::Com.Elroria.Millennium.Protobuf.Commons.Quantity Quantity;
    /// <summary>
    /// Field 3, repeated, key byte 26: one record per element, in list order.
    /// </summary>
    public prcg::List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
    /// <summary>
    /// Reads into this object itself, so Error and Quantity are merged into and StatList grows
    /// rather than being replaced.
    /// </summary>
    public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this);}
    public static TrapsDestroyResponse Deserialize(global::System.IO.Stream stream) {
      var instance = new TrapsDestroyResponse();
      Deserialize(stream, instance);
      return instance;
    }
    /// <summary>
    /// Reads a varint length prefix and then exactly that many bytes of body.
    /// </summary>
    public static TrapsDestroyResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
      TrapsDestroyResponse instance = new TrapsDestroyResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    /// <summary>
    /// Reads exactly length bytes, with no prefix.
    /// </summary>
    public static TrapsDestroyResponse DeserializeLength(global::System.IO.Stream stream, int length) {
      TrapsDestroyResponse instance = new TrapsDestroyResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    public static TrapsDestroyResponse Deserialize(byte[] buffer) {
      var instance = new TrapsDestroyResponse();
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// Merges into the given instance. The MemoryStream is disposed when reading ends.
    /// </summary>
    public static TrapsDestroyResponse Deserialize(byte[] buffer, TrapsDestroyResponse instance) {
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static TrapsDestroyResponse Deserialize(global::System.IO.Stream stream, TrapsDestroyResponse instance) {
      // Created here so the field-3 case can Add directly. An existing list keeps its entries.
      if(instance.StatList == null)
        instance.StatList = new prcg::List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      while(true)
      {
        // -1 marks end of stream, which is the normal end for this unbounded read.
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          break;
        // Keys for fields 1 to 15 fit in one byte, so known fields are matched on the raw byte.
        switch(keyByte)
        {
          case 10:
            // A repeated field-1 record merges into the existing ErrorMessage.
            if(instance.Error == null)
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if(instance.Quantity == null)
              instance.Quantity = global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
            continue;
          case 26:
            // Each key-26 record adds one Stat.
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          default:
            // Any other byte starts a key that may be longer or use another wire type. ReadKey
            // completes it.
            var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            switch(key.Field)
            {
              case 0:
                // Field 0 never occurs in valid data, so it signals a misaligned or corrupt
                // stream.
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              default:
                // Unknown fields are skipped by wire type and their contents discarded.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
            }
        }
      }
      
      return instance;
    }
    public static TrapsDestroyResponse DeserializeLengthDelimited(global::System.IO.Stream stream, TrapsDestroyResponse instance) {
      if(instance.StatList == null)
        instance.StatList = new prcg::List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // Converts the prefix into an end position. For example, 20 read with Position at 5 gives a
      // limit of 25.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(true)
      {
        // Reaching limit exactly ends the message. Passing it means a nested read overran the
        // bytes it was given.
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
          case 10:
            if(instance.Error == null)
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if(instance.Quantity == null)
              instance.Quantity = global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
            continue;
          case 26:
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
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
    public static TrapsDestroyResponse DeserializeLength(global::System.IO.Stream stream, int length, TrapsDestroyResponse instance) {
      if(instance.StatList == null)
        instance.StatList = new prcg::List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // Same bounded loop, but the limit comes from the caller's length. A length of 0 returns
      // immediately.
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
          case 10:
            if(instance.Error == null)
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if(instance.Quantity == null)
              instance.Quantity = global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Quantity);
            continue;
          case 26:
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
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
    public static void Serialize(global::System.IO.Stream stream, TrapsDestroyResponse instance)
    {
      // Nested messages are built here first because their length prefix is unknown until they are
      // written.
      var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      if(instance.Error != null)
      {
        stream.WriteByte(0xa);
        // Clearing the buffer makes the length below count only the error's bytes.
        msField.SetLength(0);
        global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        uint length = (uint)msField.Length;
        // The length goes as a varint ahead of the body. For example, 3 bytes gives the prefix
        // 0x03.
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }
      if(instance.Quantity != null)
      {
        stream.WriteByte(0x12);
        msField.SetLength(0);
        global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, instance.Quantity);
        uint length = (uint)msField.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }
      if(instance.StatList != null)
      {
        // Each element is written as its own key-0x1a record. An empty list and a null list both
        // write nothing.
        foreach(var i in instance.StatList)
        {
          stream.WriteByte(0x1a);
          msField.SetLength(0);
          global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, i);
          uint length = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
          msField.WriteTo(stream);
        }
      }
      // Returns the shared scratch buffer for the next Serialize call.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    public static byte[] SerializeToBytes(TrapsDestroyResponse instance)
    {
      // Returns a fresh array with the bare message and no length prefix.
      using(var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, TrapsDestroyResponse instance)
    {
      // Serializes fully first because the prefix needs the total length before the body.
      byte[] buffer = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
  
}
