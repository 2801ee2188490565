/*
 * Reads and writes a protocol buffer message with an optional nested ErrorMessage as field 1 and
 * an integer FinishedQuestWodId as field 2 varint. The three reading loops share one key dispatch
 * and differ only in where they stop: at end of stream, at a varint length prefix, or at a
 * caller-given length. Serialize writes Error only when it is non-null, going through a scratch
 * stream popped from ProtocolParser.Stack so its length can come first, and then always writes
 * FinishedQuestWodId. Readers accept the two fields in either order.
 */
namespace Com.Elroria.Millennium.Protobuf.Quests
{
  [global::System.Serializable]
  public class CompleteQuestCheatResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    
    /// <summary>
    /// Null when there is no error entry; Serialize omits the field in that case.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    
    /// <summary>
    /// Always written, so a reader cannot tell an explicit 0 from an unset value; on input the last
    /// occurrence wins.
    /// </summary>
    public int FinishedQuestWodId;
    
    public CompleteQuestCheatResponse() {}
    
    /// <summary>
    /// Decodes into this instance, so fields absent from the buffer keep their values and an
    /// existing Error object is read into rather than replaced.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }

    public static Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse Deserialize(global::System.IO.Stream stream)
    {
      Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse instance = new Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse();
      Deserialize(stream, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse instance = new Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse DeserializeLength(global::System.IO.Stream stream, int length)
    {
      Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse instance = new Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse Deserialize(byte[] buffer)
    {
      Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse instance = new Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse();
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse instance)
    {
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse Deserialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse instance)
    {
      while (true)
      {
        // Only end of stream ends this unbounded reader, so all remaining bytes belong to this
        // message.
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        
        // These are single-byte keys: 10 is field 1, length-delimited ((1 << 3) | 2), and 16 is
        // field 2, varint ((2 << 3) | 0). Anything else, including those field numbers with
        // unexpected wire types, takes the generic path.
        switch (keyByte)
        {
          case 10:
            // An existing Error is filled in place, so repeated field 1 entries are read into the
            // same object instead of a new one.
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            // The 64-bit varint is truncated to int to mirror Serialize's widening cast; for
            // example, 300 arrives as 0xAC 0x02 and reads back as 300.
            instance.FinishedQuestWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            // Unknown fields are skipped by wire type; field number 0 is invalid and means the
            // data is misaligned.
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    public static Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse instance)
    {
      // The limit is the prefix value plus the position right after the prefix; for example,
      // prefix 3 ending at position 8 gives limit 11.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Overshooting the limit means the nested Error or a skipped value ran past the declared
        // length.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Ending before the limit is an error because the prefix promised more bytes.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        
        switch (keyByte)
        {
          case 10:
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            instance.FinishedQuestWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
    	return instance;
    }
    
    public static Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse DeserializeLength(global::System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse instance)
    {
      // The length comes from the caller, so no prefix is read; otherwise the loop matches the
      // length-delimited one.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        
        switch (keyByte)
        {
          case 10:
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            instance.FinishedQuestWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
    	return instance;
    }
    public byte[] ToBytes() { return Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse.SerializeToBytes(this); }
    
    public static void Serialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse instance)
    {
      global::System.IO.MemoryStream msField;
      // The popped stream is scratch space for the nested ErrorMessage, whose byte length must be
      // written before its body.
      msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // Reset because the scratch stream may still hold bytes from an earlier use, which would
        // inflate the length.
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        // The length prefix counts only the nested body, not the key byte already written.
        uint length = (uint)msField.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);

        msField.WriteTo(stream);
      }
      
      // Key byte 16 marks field 2 as a varint; with no Error and FinishedQuestWodId 300, the whole
      // output is 0x10 0xAC 0x02.
      stream.WriteByte(16);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.FinishedQuestWodId);
      
      // Pushes the scratch stream back so later Serialize calls can pop it again; every Pop here
      // is matched by this Push.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse instance)
    {
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatResponse instance)
    {
      // Builds the body first because its total length must be known for the varint prefix written
      // before it.
      byte[] data = SerializeToBytes(instance);
      
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
    
  }
  
}
