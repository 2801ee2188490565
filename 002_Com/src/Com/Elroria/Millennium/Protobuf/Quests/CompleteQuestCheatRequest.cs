/*
 * Reads and writes a protocol buffer message that carries one integer, QuestWodId, as field 1
 * varint. Three reading loops share the same key dispatch and differ only in where they stop: at
 * end of stream, at a varint length prefix, or at a caller-given length. Serialize always writes
 * key byte 8 and the value, even when the value is 0, so a serialized instance is never empty.
 */
namespace Com.Elroria.Millennium.Protobuf.Quests
{
  [global::System.Serializable]
  public class CompleteQuestCheatRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    
    /// <summary>
    /// Stays 0 when the field is absent from the input; if the field appears more than once, the
    /// last value read wins.
    /// </summary>
    public int QuestWodId;
    
    public CompleteQuestCheatRequest() {}
    
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }

    public static Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest Deserialize(global::System.IO.Stream stream)
    {
      Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest instance = new Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest instance = new Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest DeserializeLength(global::System.IO.Stream stream, int length)
    {
      Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest instance = new Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest Deserialize(byte[] buffer)
    {
      Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest instance = new Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest();
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest instance)
    {
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest Deserialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest instance)
    {
      while (true)
      {
        // End of stream is the normal end of the message for this unbounded reader.
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        
        // Byte 8 is field 1 with wire type 0, varint ((1 << 3) | 0 = 8). Other bytes, such as
        // field 1 with a different wire type, go to the generic skip path.
        switch (keyByte)
        {
          case 8:
            // The varint is read as 64 bits and truncated to int, mirroring Serialize, which
            // widens the int to ulong. For example, 7 travels as the single byte 0x07, and -1
            // travels as a ten-byte varint of 0xFFFFFFFFFFFFFFFF that truncates back to -1.
            instance.QuestWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            // Unknown fields are skipped by wire type to keep the stream aligned; field number 0
            // never appears in valid data.
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    public static Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest instance)
    {
      // The limit is the prefix value plus the position after the prefix. For the bytes 0x02 0x08
      // 0x05 starting at position 0, the prefix ends at 1, the limit is 3, and reading field 1
      // lands exactly on 3.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Passing the limit means a value straddled the declared boundary; this is reported
        // instead of reading into the data that follows.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Running out of bytes before the limit is an error, since the prefix promised more.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        
        switch (keyByte)
        {
          case 8:
            instance.QuestWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
    
    public static Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest DeserializeLength(global::System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest instance)
    {
      // The caller gives the length, so no prefix is read; otherwise the loop is identical to the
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
          case 8:
            instance.QuestWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
    public byte[] ToBytes() { return Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest.SerializeToBytes(this); }
    
    public static void Serialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest instance)
    {
      global::System.IO.MemoryStream msField;
      msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      
      // The field is written unconditionally; QuestWodId 5 encodes as 0x08 0x05.
      stream.WriteByte(8);
      // Casting through ulong sign-extends negative values, so a negative id takes ten bytes on
      // the wire.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.QuestWodId);
      
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest instance)
    {
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Quests.CompleteQuestCheatRequest instance)
    {
      // The body is built first so its length can be written as the varint prefix; QuestWodId 5
      // gives 0x02 0x08 0x05.
      byte[] data = SerializeToBytes(instance);
      
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
    
  }
  
}
