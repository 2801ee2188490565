/*
 * Holds a stat cheat result (an optional error, a base id and a list of stats) and converts it to
 * and from protocol buffer wire format using the SilentOrbit runtime. Each Deserialize overload
 * either creates a new instance or fills one it is given. It then runs one of three read loops,
 * which differ only in where they stop: at the end of the stream, at a varint length prefix, or at
 * a length the caller passes in. Serialize writes the fields in field-number order. It borrows a
 * MemoryStream from ProtocolParser.Stack to measure each nested message before writing that
 * message's length prefix.
 */
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Building
{
  /// <summary>
  /// Fields are public and not validated; StatList stays null until a Deserialize call creates it.
  /// </summary>
  [global::System.Serializable]
  public class StatCheatResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    public ErrorMessage Error;
    public long BaseId;
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
    
    public StatCheatResponse() {}
    /// <summary>
    /// Fills this existing instance rather than a new one, so an Error already present is merged
    /// into and StatList is appended to.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return StatCheatResponse.Deserialize(buffer, this); }



    public static Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse Deserialize(global::System.IO.Stream stream)
    {
      Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse instance = new Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse();
      Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse.Deserialize(stream, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse instance = new Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse();
      Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse DeserializeLength(global::System.IO.Stream stream, int length)
    {
      Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse instance = new Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse();
      Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse.DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// Wraps the buffer in a MemoryStream, so the whole array is read as one message that ends
    /// where the array ends.
    /// </summary>
    public static Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse Deserialize(byte[] buffer)
    {
      Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse instance = new Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse.Deserialize(ms, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Reads until ReadByte returns -1, so the stream must hold this message alone; an empty stream
    /// yields an instance with an empty StatList and BaseId 0.
    /// </summary>
    public static Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse Deserialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse instance)
    {
      // StatList is created up front so case 26 can add without a null check; an existing list is
      // kept, so repeated reads into one instance accumulate stats.
      if(instance.StatList==null)
        instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          break;
        // Key byte = (field number << 3) | wire type: 10 = field 1 length-delimited, 16 = field 2
        // varint, 26 = field 3 length-delimited. Fields 1 to 15 fit in one key byte, which covers
        // all three.
        switch(keyByte)
        {
          
            case 10:
            // A repeated field 1 is merged into the existing ErrorMessage instead of replacing it.
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            // The varint is read as unsigned and then cast, which keeps the bits: a negative id
            // written as a 10-byte varint comes back unchanged.
            instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
        }
        // Any other key byte is a field this class does not know. ReadKey decodes the full key,
        // and SkipKey discards the value according to its wire type, so the field is ignored.
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        uint fieldId = key.Field;
        // Field number 0 never occurs in valid protobuf, so seeing it means the reader is out of
        // step with the data.
        if(fieldId == 0)
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse instance)
    {
      if(instance.StatList==null)
        instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // Reads the varint byte count and turns it into an absolute end position; this needs a
      // stream whose Position can be read.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(true)
      {
        // Stopping exactly at limit is the normal exit. Passing it means a nested read consumed
        // bytes beyond this message, which is reported as an error.
        if(stream.Position >= limit)
        {
          if(stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Inside a length-limited message, running out of bytes before limit means the data is
        // truncated. In the unbounded loop, by contrast, -1 simply ends the message.
        if(keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch(keyByte)
        {
          
            case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
        }
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        uint fieldId = key.Field;
        if(fieldId == 0)
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse DeserializeLength(global::System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse instance)
    {
      if(instance.StatList==null)
        instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // Same bounded loop as DeserializeLengthDelimited, but the byte count comes from the caller
      // instead of a prefix in the stream.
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
          throw new global::System.IO.EndOfStreamException();
        switch(keyByte)
        {
          
            case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
        }
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        uint fieldId = key.Field;
        if(fieldId == 0)
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }
    public byte[] ToBytes() { return SerializeToBytes(this); }

    public static void Serialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse instance)
    {
            // One borrowed buffer is reused for Error and for every stat element. It is cleared
            // with SetLength(0) before each use and returned at the end.
            var msField_Error = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            if(instance.Error != null)
            {
              stream.WriteByte(10);
              msField_Error.SetLength(0);
              Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField_Error, instance.Error);
              // Nested messages are written as key, varint length, then bytes; the length is only
              // known after serializing into the scratch buffer.
              uint sizeField_Error = (uint)msField_Error.Length;
              ProtocolParser.WriteUInt32(stream, sizeField_Error);
              msField_Error.WriteTo(stream);
            }
          
              // BaseId is written every time, even when zero; a negative value cast to ulong takes
              // ten varint bytes.
              stream.WriteByte(16);
              ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
          // A null list writes nothing, and so does an empty one, so both produce the same bytes;
          // each element gets its own key 26 and length prefix.
          if(instance.StatList != null)
          {
            foreach (Com.Elroria.Millennium.Protobuf.Commons.Stat elem in instance.StatList)
            {
              stream.WriteByte(26);
              msField_Error.SetLength(0);
              Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField_Error, elem);
              uint sizeField_StatList = (uint)msField_Error.Length;
              ProtocolParser.WriteUInt32(stream, sizeField_StatList);
              msField_Error.WriteTo(stream);
            }
          }
      // Returns the scratch buffer so later Serialize calls, including nested ones, can borrow it.
      ProtocolParser.Stack.Push(msField_Error);
    }

    public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse instance)
    {
      using(var ms = new global::System.IO.MemoryStream())
      {
        Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse.Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Serializes to a temporary array first to learn the size. It then writes that size as a
    /// varint before the bytes, which is the layout DeserializeLengthDelimited reads.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse instance)
    {
      var data = Com.Elroria.Millennium.Protobuf.Building.StatCheatResponse.SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

  }

}
