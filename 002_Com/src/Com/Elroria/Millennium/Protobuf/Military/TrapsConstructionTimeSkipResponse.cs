/*
 * Reads and writes a response message in the protocol buffer wire format, holding an optional
 * error, a list of item quantities, a traps task, a traps quantity and a list of stats. Every read
 * entry point leads to one of three loops, which differ only in where they stop: at end of stream,
 * at a length read from a varint prefix, or at a length the caller gives. Each loop matches the
 * five known keys as single raw bytes and hands any other key to the SilentOrbit parser to be
 * decoded and skipped. Writing builds each nested message in a scratch stream borrowed from
 * ProtocolParser.Stack, so its byte length can be written before its bytes.
 */
using D = global::System.Diagnostics;
using pr = global::System;
using prc = global::System.Collections;
using prcg = global::System.Collections.Generic;
using st = global::System.Text;
namespace Com.Elroria.Millennium.Protobuf.Military {
  [global::System.Serializable]
  public class TrapsConstructionTimeSkipResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Field 1, key byte 10: field number 1 shifted left by three, plus wire type 2 for
    /// length-delimited. Null means absent, and Serialize then writes nothing for it.
    /// </summary>
    public ErrorMessage Error;
    /// <summary>
    /// Field 2, repeated: each element is its own key-18 record on the wire, and reading appends to
    /// this list rather than replacing it.
    /// </summary>
    public prcg::List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity> ItemList;
    /// <summary>
    /// Field 3, key byte 26.
    /// </summary>
    public TrapsTask TrapsTask;
    /// <summary>
    /// Field 4, key byte 34: a single Quantity, unlike the repeated ItemList entries of the same
    /// type.
    /// </summary>
    public global::Com.Elroria.Millennium.Protobuf.Commons.Quantity TrapsQuantity;
    /// <summary>
    /// Field 5, repeated, key byte 42.
    /// </summary>
    public prcg::List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
    /// <summary>
    /// Reads into this object itself. Fields that are already set are merged into, and both lists
    /// keep their old entries with the new ones appended after them.
    /// </summary>
    public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this);}
    /// <summary>
    /// Reads until the stream reports its end, so the stream must hold this message and nothing
    /// after it.
    /// </summary>
    public static TrapsConstructionTimeSkipResponse Deserialize(global::System.IO.Stream stream) {
      var instance = new TrapsConstructionTimeSkipResponse();
      Deserialize(stream, instance);
      return instance;
    }
    /// <summary>
    /// Expects a varint byte count before the message body, which lets several messages be packed
    /// back to back in one stream.
    /// </summary>
    public static TrapsConstructionTimeSkipResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
      TrapsConstructionTimeSkipResponse instance = new TrapsConstructionTimeSkipResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static TrapsConstructionTimeSkipResponse DeserializeLength(global::System.IO.Stream stream, int length) {
      TrapsConstructionTimeSkipResponse instance = new TrapsConstructionTimeSkipResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    public static TrapsConstructionTimeSkipResponse Deserialize(byte[] buffer) {
      var instance = new TrapsConstructionTimeSkipResponse();
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// Merges into the given instance. The MemoryStream is disposed as soon as reading ends.
    /// </summary>
    public static TrapsConstructionTimeSkipResponse Deserialize(byte[] buffer, TrapsConstructionTimeSkipResponse instance) {
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static TrapsConstructionTimeSkipResponse Deserialize(global::System.IO.Stream stream, TrapsConstructionTimeSkipResponse instance) {
      // The lists are created here so the cases below can Add without null checks. An instance
      // passed in with filled lists keeps its old entries.
      if(instance.ItemList == null)
        instance.ItemList = new prcg::List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.StatList == null)
        instance.StatList = new prcg::List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      while(true)
      {
        // ReadByte returns -1 at end of stream, and that is the only way this loop ends without an
        // exception.
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          break;
        // A key for a field from 1 to 15 fits in one byte, so the known fields are matched on the
        // raw byte without decoding a varint.
        switch(keyByte)
        {
          case 10:
            // A second field-1 record is merged into the existing ErrorMessage instead of
            // replacing it.
            if(instance.Error == null)
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            // Each key-18 record adds one Quantity, and wire order is kept.
            instance.ItemList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            if(instance.TrapsTask == null)
              instance.TrapsTask = global::Com.Elroria.Millennium.Protobuf.Military.TrapsTask.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.Military.TrapsTask.DeserializeLengthDelimited(stream, instance.TrapsTask);
            continue;
          case 34:
            if(instance.TrapsQuantity == null)
              instance.TrapsQuantity = global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.TrapsQuantity);
            continue;
          case 42:
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          default:
            // Any other byte starts a key that may span several bytes or carry a different wire
            // type. ReadKey finishes decoding it from the stream.
            var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            switch(key.Field)
            {
              case 0:
                // Field number 0 cannot occur in valid data, so getting it means the reader is
                // misaligned or the bytes are corrupt.
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              default:
                // Unknown fields are skipped according to their wire type, so a sender with extra
                // fields can still be read. Their data is discarded, not kept.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
            }
        }
      }
      
      return instance;
    }
    public static TrapsConstructionTimeSkipResponse DeserializeLengthDelimited(global::System.IO.Stream stream, TrapsConstructionTimeSkipResponse instance) {
      if(instance.ItemList == null)
        instance.ItemList = new prcg::List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.StatList == null)
        instance.StatList = new prcg::List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // Turns the varint prefix into an absolute end position. For example, a prefix of 12 that
      // leaves Position at 3 gives a limit of 15. The stream must be able to report Position.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(true)
      {
        // Stopping exactly at limit is the normal end. Landing past it means a nested read ran
        // beyond this message's bytes.
        if(stream.Position >= limit)
        {
          if(stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Inside a bounded body, reaching end of stream before limit means the data was cut short.
        // In Deserialize, the same -1 is the normal end.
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
            instance.ItemList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            if(instance.TrapsTask == null)
              instance.TrapsTask = global::Com.Elroria.Millennium.Protobuf.Military.TrapsTask.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.Military.TrapsTask.DeserializeLengthDelimited(stream, instance.TrapsTask);
            continue;
          case 34:
            if(instance.TrapsQuantity == null)
              instance.TrapsQuantity = global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.TrapsQuantity);
            continue;
          case 42:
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
    public static TrapsConstructionTimeSkipResponse DeserializeLength(global::System.IO.Stream stream, int length, TrapsConstructionTimeSkipResponse instance) {
      if(instance.ItemList == null)
        instance.ItemList = new prcg::List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.StatList == null)
        instance.StatList = new prcg::List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // Same bound check as DeserializeLengthDelimited, but the caller supplies the length and no
      // prefix is read. A length of 0 returns at once, with the lists just created.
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
            instance.ItemList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            if(instance.TrapsTask == null)
              instance.TrapsTask = global::Com.Elroria.Millennium.Protobuf.Military.TrapsTask.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.Military.TrapsTask.DeserializeLengthDelimited(stream, instance.TrapsTask);
            continue;
          case 34:
            if(instance.TrapsQuantity == null)
              instance.TrapsQuantity = global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.TrapsQuantity);
            continue;
          case 42:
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
    public static void Serialize(global::System.IO.Stream stream, TrapsConstructionTimeSkipResponse instance)
    {
      // Each nested message is written here first because its length prefix must come before its
      // bytes and is unknown until it is written. One buffer serves every field and goes back on
      // the stack after the last one.
      var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      if(instance.Error != null)
      {
        stream.WriteByte(0xa);
        // Truncating to zero drops what the previous field left behind, so the length below counts
        // only this field's bytes.
        msField.SetLength(0);
        global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        uint length = (uint)msField.Length;
        // The length is written as a varint. A 5-byte body gives 0x05 followed by the five bytes,
        // while 300 bytes gives the prefix 0xAC 0x02.
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }
      if(instance.ItemList != null)
      {
        // Each element becomes its own key-0x12 record. An empty list writes nothing, just like
        // null, so the two look the same after a round trip.
        foreach(var i in instance.ItemList)
        {
          stream.WriteByte(0x12);
          msField.SetLength(0);
          global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
          uint length = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
          msField.WriteTo(stream);
        }
      }
      if(instance.TrapsTask != null)
      {
        stream.WriteByte(0x1a);
        msField.SetLength(0);
        global::Com.Elroria.Millennium.Protobuf.Military.TrapsTask.Serialize(msField, instance.TrapsTask);
        uint length = (uint)msField.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }
      if(instance.TrapsQuantity != null)
      {
        stream.WriteByte(0x22);
        msField.SetLength(0);
        global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, instance.TrapsQuantity);
        uint length = (uint)msField.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }
      if(instance.StatList != null)
      {
        foreach(var i in instance.StatList)
        {
          stream.WriteByte(0x2a);
          msField.SetLength(0);
          global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, i);
          uint length = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
          msField.WriteTo(stream);
        }
      }
      // Returns the scratch buffer so the next Serialize call can reuse it.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    /// <summary>
    /// Writes into a fresh MemoryStream and returns a copy of its contents, with no length prefix.
    /// </summary>
    public static byte[] SerializeToBytes(TrapsConstructionTimeSkipResponse instance)
    {
      using(var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, TrapsConstructionTimeSkipResponse instance)
    {
      // The whole message is serialized first because the prefix needs the total byte count before
      // any body byte is written.
      byte[] buffer = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
  
}
