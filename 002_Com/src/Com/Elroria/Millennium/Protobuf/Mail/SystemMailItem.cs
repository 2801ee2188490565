/*
 * Maps a nine-field mail item message onto public fields and reads and writes it with
 * SilentOrbit's ProtocolParser. The message holds strings, two lists of nested messages, two
 * scalars and a list of ints. Each read path first makes sure the three lists exist, then runs the
 * same key-dispatch loop, bounded by end of stream, by a varint length prefix, or by a length the
 * caller gives. Nested Quantity and Stat entries are decoded by their own
 * DeserializeLengthDelimited. Serialize writes fields in field-number order, requires Id, leaves
 * out null strings and lists, and borrows a scratch MemoryStream from ProtocolParser.Stack so it
 * can measure each nested message before writing it.
 */
namespace Com.Elroria.Millennium.Protobuf.Mail {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  [global::System.Serializable]
  public class SystemMailItem : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1 and the only required field: Serialize throws if it is null, while reading leaves it
    /// null when the data lacks it.
    /// </summary>
    public string Id;
    
    /// <summary>
    /// Repeated field 2. Each element travels as its own length-prefixed Quantity message.
    /// </summary>
    public List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity> Items;
    
    public string AllianceName;
    
    public string Name;
    
    /// <summary>
    /// Field 5, read by truncating the decoded 64-bit varint to int. A negative Rank is written
    /// sign-extended to ten bytes and truncates back to the same value.
    /// </summary>
    public int Rank;
    
    public long Amount;
    
    public string AllianceTag;
    
    public List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat> Resources;
    
    /// <summary>
    /// Repeated field 9, written as one key and one varint per element rather than packed.
    /// </summary>
    public List<int> IntList;
    #endregion
    
    #region Constructors
    
    public SystemMailItem() {
    }
    
    #endregion
    
    #region Object methods
    
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)SystemMailItem.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static SystemMailItem Deserialize(Stream stream) {
      var instance = new SystemMailItem();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static SystemMailItem DeserializeLengthDelimited(Stream stream) {
      var instance = new SystemMailItem();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static SystemMailItem DeserializeLength(Stream stream, int length) {
      var instance = new SystemMailItem();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static SystemMailItem Deserialize(byte[] buffer) {
      var instance = new SystemMailItem();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static SystemMailItem Deserialize(byte[] buffer, SystemMailItem instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Lists are created only when null. An instance reused through ToObject or this overload keeps
    /// its existing list elements and gets the decoded ones appended after them, while scalar and
    /// string fields are overwritten.
    /// </summary>
    public static SystemMailItem Deserialize(Stream stream, SystemMailItem instance) {
      if(instance.Items == null)
        instance.Items = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.Resources == null)
        instance.Resources = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if(instance.IntList == null)
        instance.IntList = new List<int>();
      // Stops only at end of stream, so the whole remainder of the stream is treated as this
      // message.
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // A key byte is the field number times eight plus the wire type. Here 10, 26, 34 and 58
          // are strings with wire type 2, 18 and 66 are length-prefixed nested messages, and 40,
          // 48 and 72 are varints.
          case 10:
            instance.Id = ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.Items.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            instance.AllianceName = ProtocolParser.ReadString(stream);
            continue;
          case 34:
            instance.Name = ProtocolParser.ReadString(stream);
            continue;
          case 40:
            instance.Rank = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 48:
            instance.Amount = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 58:
            instance.AllianceTag = ProtocolParser.ReadString(stream);
            continue;
          case 66:
            instance.Resources.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 72:
            // Each occurrence adds one element. A packed field 9 would carry key byte 74, which
            // matches no case and is skipped by the default branch.
            instance.IntList.Add((int)ProtocolParser.ReadUInt64(stream));
            continue;
          default:
          {
            // Rebuilds a key not matched above from its first byte, rejects field 0, and skips the
            // field's bytes according to its wire type.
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
    
    public static SystemMailItem DeserializeLengthDelimited(Stream stream, SystemMailItem instance) {
      if(instance.Items == null)
        instance.Items = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.Resources == null)
        instance.Resources = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if(instance.IntList == null)
        instance.IntList = new List<int>();
      // Converts the varint prefix into the absolute stream position at which the message must
      // end.
      long length = ProtocolParser.ReadUInt32(stream);
      length += stream.Position;
      while(stream.Position < length)
      {
        int keyByte = stream.ReadByte();
        // Running out of data before that position means the prefix promised more bytes than the
        // stream holds.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.Id = ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.Items.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            instance.AllianceName = ProtocolParser.ReadString(stream);
            continue;
          case 34:
            instance.Name = ProtocolParser.ReadString(stream);
            continue;
          case 40:
            instance.Rank = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 48:
            instance.Amount = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 58:
            instance.AllianceTag = ProtocolParser.ReadString(stream);
            continue;
          case 66:
            instance.Resources.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 72:
            instance.IntList.Add((int)ProtocolParser.ReadUInt64(stream));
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
      // A final field that overran the declared end leaves Position beyond it, and the read is
      // rejected here.
      if (stream.Position != length)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static SystemMailItem DeserializeLength(Stream stream, int length, SystemMailItem instance) {
      if(instance.Items == null)
        instance.Items = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.Resources == null)
        instance.Resources = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if(instance.IntList == null)
        instance.IntList = new List<int>();
      // The caller-given length replaces the prefix; otherwise this matches
      // DeserializeLengthDelimited.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.Id = ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.Items.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            instance.AllianceName = ProtocolParser.ReadString(stream);
            continue;
          case 34:
            instance.Name = ProtocolParser.ReadString(stream);
            continue;
          case 40:
            instance.Rank = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 48:
            instance.Amount = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 58:
            instance.AllianceTag = ProtocolParser.ReadString(stream);
            continue;
          case 66:
            instance.Resources.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 72:
            instance.IntList.Add((int)ProtocolParser.ReadUInt64(stream));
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
    
    public static void Serialize(Stream stream, SystemMailItem instance) {
      // Scratch stream taken from ProtocolParser.Stack and returned to it after the last field.
      // Nested messages are serialized into it so that their length is known before their bytes
      // are copied out.
      var msField = ProtocolParser.Stack.Pop();
      // The required-field check comes before any byte is written, so a missing Id leaves the
      // target stream untouched.
      if(instance.Id == null)
        throw new ProtocolBufferException("Id is required by the proto specification.");
      stream.WriteByte(10); //field=1, type=2
      // Strings go out as UTF-8 bytes behind a varint length.
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Id));
      if(instance.Items != null)
      {
        foreach(var elem in instance.Items)
        {
          stream.WriteByte(18);
          // Clearing the shared buffer before each element keeps bytes from the previous element,
          // or from the list above, out of this element's length and payload.
          msField.SetLength(0);
          global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, elem);
          // The length is the nested message size in bytes: a 4-byte Quantity is written as 12 04
          // followed by its four bytes.
          uint length = (uint)msField.Length;
          ProtocolParser.WriteUInt32(stream, length);
          msField.WriteTo(stream);
        }
      }
      if(instance.AllianceName != null)
      {
        stream.WriteByte(26);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.AllianceName));
      }
      if(instance.Name != null)
      {
        stream.WriteByte(34);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Name));
      }
      
      // Rank and Amount are always written, zero included, whereas the strings and lists are left
      // out when null.
      stream.WriteByte(40);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Rank);
      
      stream.WriteByte(48);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Amount);
      if(instance.AllianceTag != null)
      {
        stream.WriteByte(58);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.AllianceTag));
      }
      if(instance.Resources != null)
      {
        foreach(var elem in instance.Resources)
        {
          stream.WriteByte(66);
          msField.SetLength(0);
          global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, elem);
          uint length = (uint)msField.Length;
          ProtocolParser.WriteUInt32(stream, length);
          msField.WriteTo(stream);
        }
      }
      if(instance.IntList != null)
      {
        foreach(var elem in instance.IntList)
        {
          stream.WriteByte(72);
          // In an unchecked context each int element is sign-extended to ulong, so -1 is written
          // as a ten-byte varint while 5 takes one byte.
          ProtocolParser.WriteUInt64(stream, (ulong)elem);
        }
      }
      ProtocolParser.Stack.Push(msField);
    }
    
    /// <summary>
    /// Uses a fresh MemoryStream per call, and ToArray copies out exactly the bytes written.
    /// </summary>
    public static byte[] SerializeToBytes(SystemMailItem instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Writes the body's byte count as a varint ahead of the body, matching what
    /// DeserializeLengthDelimited expects to read.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, SystemMailItem instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
