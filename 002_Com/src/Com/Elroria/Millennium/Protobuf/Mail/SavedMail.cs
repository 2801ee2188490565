/*
 * Reads and writes a protocol buffer message with four optional nested-message fields, numbers 1
 * to 4, holding a report, an inbox mail, a notice and a player mail header. Every Deserialize
 * overload ends in one of three parse loops. The loops share the same field dispatch and differ
 * only in their stopping rule: end of stream, a varint length prefix, or a length the caller
 * gives. Serialize writes each non-null field in field-number order through one pooled
 * MemoryStream, which it reuses for each field so that every nested body's length can be written
 * before the body. The code sets no rule that only one field is present, so any combination
 * round-trips.
 */
namespace Com.Elroria.Millennium.Protobuf.Mail {
  [global::System.Serializable]
  public class SavedMail : global::SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Field 1. Like the other three fields, null means absent, and Serialize leaves it out.
    /// </summary>
    public ReportMail Report;
    public InboxMail InboxMail;
    public NoticeMail Notice;
    /// <summary>
    /// Field 4, holding a PlayerMailHeader.
    /// </summary>
    public PlayerMailHeader AllianceMail;
    public SavedMail(){}
    /// <summary>
    /// Merges the buffer into this object. Fields already set are merged into, and fields missing
    /// from the buffer keep their current values.
    /// </summary>
    public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }
    public static SavedMail Deserialize(global::System.IO.Stream stream){
      var instance = new SavedMail();
      Deserialize(stream, instance);
      return instance;
    }
    public static SavedMail DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      var instance = new SavedMail();
      SavedMail.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static SavedMail DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new SavedMail();
      SavedMail.DeserializeLength(stream, length, instance);
      return instance;
    }
    /// <summary>
    /// Wraps the buffer in a MemoryStream, so the end of the array is what ends the message.
    /// </summary>
    public static SavedMail Deserialize(byte[] buffer)
    {
      var instance = new SavedMail();
      using(var ms = new global::System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }
    public static SavedMail Deserialize(byte[] buffer, SavedMail instance)
    {
      using(var ms = new global::System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// Stops only when ReadByte returns -1, so the rest of the stream is treated as this one
    /// message. Nested messages are still bounded by their own length prefixes.
    /// </summary>
    public static SavedMail Deserialize(global::System.IO.Stream stream, SavedMail instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // Keys 10, 18, 26 and 34 are fields 1 to 4, each with wire type 2; for example, 26 is 3
          // << 3 | 2. When a field occurs again, the later body is merged into the object already
          // built instead of replacing it.
          case 10:
            if(instance.Report == null)
              instance.Report = ReportMail.DeserializeLengthDelimited(stream);
            else
              ReportMail.DeserializeLengthDelimited(stream, instance.Report);
            continue;
          case 18:
            // The fully qualified name is needed because, inside this class, InboxMail alone would
            // mean the field rather than the type.
            if(instance.InboxMail == null)
              instance.InboxMail = Com.Elroria.Millennium.Protobuf.Mail.InboxMail.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Mail.InboxMail.DeserializeLengthDelimited(stream, instance.InboxMail);
            continue;
          case 26:
            if(instance.Notice == null)
              instance.Notice = NoticeMail.DeserializeLengthDelimited(stream);
            else
              NoticeMail.DeserializeLengthDelimited(stream, instance.Notice);
            continue;
          case 34:
            if(instance.AllianceMail == null)
              instance.AllianceMail = PlayerMailHeader.DeserializeLengthDelimited(stream);
            else
              PlayerMailHeader.DeserializeLengthDelimited(stream, instance.AllianceMail);
            continue;
        }
          // Keys not matched above, including multi-byte keys for field numbers 16 and up, are
          // decoded here and their values skipped, so unknown fields do not stop the parse.
          SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          // Field 0 cannot appear in valid input, so reaching it means the stream is corrupt or
          // out of step.
          if (field == 0)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
          continue;
      }
      return instance;
    }
    public static SavedMail DeserializeLengthDelimited(global::System.IO.Stream stream, SavedMail instance)
    {
      // limit is a long, so adding Position to the 32-bit length cannot overflow. For example, a
      // prefix of 40 read while Position becomes 100 gives a limit of 140.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        if(stream.Position >= limit)
        {
          // Ending past the limit means a nested message read beyond this message's declared
          // bytes, and that is reported rather than ignored.
          if(stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Inside a bounded message, end of stream before the limit means the input is truncated.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if(instance.Report == null)
              instance.Report = ReportMail.DeserializeLengthDelimited(stream);
            else
              ReportMail.DeserializeLengthDelimited(stream, instance.Report);
            continue;
          case 18:
            if(instance.InboxMail == null)
              instance.InboxMail = Com.Elroria.Millennium.Protobuf.Mail.InboxMail.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Mail.InboxMail.DeserializeLengthDelimited(stream, instance.InboxMail);
            continue;
          case 26:
            if(instance.Notice == null)
              instance.Notice = NoticeMail.DeserializeLengthDelimited(stream);
            else
              NoticeMail.DeserializeLengthDelimited(stream, instance.Notice);
            continue;
          case 34:
            if(instance.AllianceMail == null)
              instance.AllianceMail = PlayerMailHeader.DeserializeLengthDelimited(stream);
            else
              PlayerMailHeader.DeserializeLengthDelimited(stream, instance.AllianceMail);
            continue;
        }
          SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if (field == 0)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
          continue;
      }
      return instance;
    }
    public static SavedMail DeserializeLength(global::System.IO.Stream stream, int length, SavedMail instance)
    {
      // Uses a length given by the caller instead of reading a prefix; otherwise it matches the
      // length-delimited loop.
      long limit = stream.Position + length;
      while (true)
      {
        if(stream.Position >= limit)
        {
          if(stream.Position == limit)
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
            if(instance.Report == null)
              instance.Report = ReportMail.DeserializeLengthDelimited(stream);
            else
              ReportMail.DeserializeLengthDelimited(stream, instance.Report);
            continue;
          case 18:
            if(instance.InboxMail == null)
              instance.InboxMail = Com.Elroria.Millennium.Protobuf.Mail.InboxMail.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Mail.InboxMail.DeserializeLengthDelimited(stream, instance.InboxMail);
            continue;
          case 26:
            if(instance.Notice == null)
              instance.Notice = NoticeMail.DeserializeLengthDelimited(stream);
            else
              NoticeMail.DeserializeLengthDelimited(stream, instance.Notice);
            continue;
          case 34:
            if(instance.AllianceMail == null)
              instance.AllianceMail = PlayerMailHeader.DeserializeLengthDelimited(stream);
            else
              PlayerMailHeader.DeserializeLengthDelimited(stream, instance.AllianceMail);
            continue;
        }
          SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if (field == 0)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
          continue;
      }
      return instance;
    }
    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }
    public static void Serialize(global::System.IO.Stream stream, SavedMail instance)
    {
      // One scratch stream from the shared pool serves all four fields. It is cleared before each
      // field and returned to the pool after the last one.
      var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      if(instance.Report != null)
      {
        // The bytes 0xa, 0x12, 0x1a and 0x22 are the same keys as 10, 18, 26 and 34 in the parse
        // loops, so written bytes read back into the same fields.
        stream.WriteByte(0xa);
        ms.SetLength(0);
        ReportMail.Serialize(ms, instance.Report);
        uint length = (uint)ms.Length;
        // The body length goes out as a varint before the body. For example, a 200-byte report is
        // written as 0x0A, 0xC8, 0x01 and then the 200 bytes.
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        ms.WriteTo(stream);
      }
      if(instance.InboxMail != null)
      {
        stream.WriteByte(0x12);
        ms.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Mail.InboxMail.Serialize(ms, instance.InboxMail);
        uint length = (uint)ms.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        ms.WriteTo(stream);
      }
      if(instance.Notice != null)
      {
        stream.WriteByte(0x1a);
        ms.SetLength(0);
        NoticeMail.Serialize(ms, instance.Notice);
        uint length = (uint)ms.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        ms.WriteTo(stream);
      }
      // Fields are written in field-number order, although the parse loops accept them in any
      // order.
      if(instance.AllianceMail != null)
      {
        stream.WriteByte(0x22);
        ms.SetLength(0);
        PlayerMailHeader.Serialize(ms, instance.AllianceMail);
        uint length = (uint)ms.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        ms.WriteTo(stream);
      }
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
    }
    public static byte[] SerializeToBytes(SavedMail instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, SavedMail instance)
    {
      // The message is fully serialized into an array so its length is known before the prefix is
      // written.
      byte[] protobuf = SavedMail.SerializeToBytes(instance);
      uint length = (uint)protobuf.Length;
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
      stream.Write(protobuf, 0, protobuf.Length);
    }
  }
}
