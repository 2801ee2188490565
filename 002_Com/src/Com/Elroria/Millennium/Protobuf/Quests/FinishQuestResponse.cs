/*
 * Reads and writes a quest-finish reply in the protocol buffer wire format: an optional nested
 * error (field 1), a quest id varint (field 2) and any number of nested Stat entries (field 3).
 * Every reading entry point leads into one of three loops, which differ only in where they stop:
 * at the end of the stream, at a varint length prefix, or at a length the caller gives. Writing
 * goes through Serialize, which borrows a scratch MemoryStream from ProtocolParser.Stack to
 * measure each nested message before writing its length prefix, then pushes it back.
 */
namespace Com.Elroria.Millennium.Protobuf.Quests
{
  [global::System.Serializable]
  public class FinishQuestResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Null means the field was absent, and Serialize then writes nothing for it.
    /// </summary>
    public ErrorMessage Error;
    /// <summary>
    /// Written on every serialize, zero included. A negative value cast to ulong becomes a ten-byte
    /// varint, and the (int) cast on reading truncates it back, so -1 goes out as
    /// 0xFFFFFFFFFFFFFFFF and returns as -1.
    /// </summary>
    public int FinishedQuestWodId;
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;

    public FinishQuestResponse() {}
    /// <summary>
    /// Fills this existing instance rather than a new one, so the decoded fields merge into
    /// whatever it already holds.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }

    public static FinishQuestResponse Deserialize(global::System.IO.Stream stream)
    {
      var instance = new FinishQuestResponse();
      Deserialize(stream, instance);
      return instance;
    }

    public static FinishQuestResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      var instance = new FinishQuestResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static FinishQuestResponse DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new FinishQuestResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static FinishQuestResponse Deserialize(byte[] buffer)
    {
      var instance = new FinishQuestResponse();
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static FinishQuestResponse Deserialize(byte[] buffer, FinishQuestResponse instance)
    {
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Reads until ReadByte returns -1, so the stream must hold only this message. Fields merge
    /// into the instance: a repeated Error merges into the existing one, and Stats are appended
    /// after any entries already in the list.
    /// </summary>
    public static FinishQuestResponse Deserialize(global::System.IO.Stream stream, FinishQuestResponse instance)
    {
      // The list is created before the loop so case 26 can add to it directly. An empty input
      // leaves an empty list, not null.
      if(instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // A key byte is the field number shifted left three bits, OR'd with the wire type: 10 is
        // field 1 length-delimited, 16 is field 2 varint, 26 is field 3 length-delimited. Only
        // these single-byte keys are matched here.
        switch (keyByte)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            instance.FinishedQuestWodId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
        }
          // Any other key, including a multi-byte one, is decoded in full by ReadKey and then
          // skipped, so unknown fields are ignored.
          var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          var field = key.Field;
          // Field number 0 is never valid in protobuf, so it means the reader has lost its place
          // in the stream.
          if (field == 0)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static FinishQuestResponse DeserializeLengthDelimited(global::System.IO.Stream stream, FinishQuestResponse instance)
    {
      if(instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // The prefix counts the bytes that follow it. Adding Position turns it into an absolute end
      // offset, so the stream must support Position.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Landing exactly on the limit ends the message. Going past it means a nested field
        // claimed more bytes than the prefix allowed.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Inside a bounded message, hitting end of stream before the limit means the input was cut
        // short, so this throws instead of stopping.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            instance.FinishedQuestWodId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
        }
          var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          var field = key.Field;
          if (field == 0)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static FinishQuestResponse DeserializeLength(global::System.IO.Stream stream, int length, FinishQuestResponse instance)
    {
      if(instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // Works like the length-delimited loop, except that the byte count comes from the caller
      // instead of from the stream.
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
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            instance.FinishedQuestWodId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
        }
          var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          var field = key.Field;
          if (field == 0)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }
    public byte[] ToBytes() { return SerializeToBytes(this); }
    public static void Serialize(global::System.IO.Stream stream, FinishQuestResponse instance)
    {
      // Each nested message is first written into this scratch stream, because its byte length has
      // to be written before its content.
      var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // Resetting the length to 0 keeps bytes from an earlier use from being counted in the
        // size.
        msField.SetLength(0);
        ErrorMessage.Serialize(msField, instance.Error);
        uint Errorsize = (uint)msField.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, Errorsize);
        msField.WriteTo(stream);
      }
      
      // There is no presence check here, so field 2 is emitted even when it is 0.
      stream.WriteByte(16);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.FinishedQuestWodId);
      // A null list writes nothing. Each Stat gets its own key byte and length prefix, and the
      // same scratch stream is reused for each one.
      if (instance.StatList != null)
        foreach(var i in instance.StatList)
        {
          stream.WriteByte(26);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, i);
          uint Statsize = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, Statsize);
          msField.WriteTo(stream);
        }
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(FinishQuestResponse instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// The whole message is serialized to an array first so its length is known, for example a
    /// 5-byte body is written as the prefix 5 followed by those 5 bytes. DeserializeLengthDelimited
    /// reads this form.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, FinishQuestResponse instance)
    {
      byte[] buffer = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
}
