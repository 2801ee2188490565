/*
 * Holds the five fields of a request to change an alliance's name and tag, and converts them to
 * and from the protocol buffer wire format with the SilentOrbit ProtocolParser helpers. The static
 * Deserialize overloads differ only in where the message ends: at the end of the stream, at a
 * length given by a varint prefix they read first, or at a length the caller passes. Each overload
 * fills an instance field by field as keys arrive. Serialize writes the fields in field-number
 * order, and SerializeToBytes, ToBytes and SerializeLengthDelimited are built on it.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.General
{
  [global::System.Serializable]
  public class ChangeAllianceNameTagRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Field 1, varint, written on every Serialize even when zero. A negative value is cast to
    /// ulong and so takes ten bytes on the wire.
    /// </summary>
    public long AllianceId;

    /// <summary>
    /// Field 2 is left out of the output when null. An empty string is still written, as key 18
    /// followed by length 0.
    /// </summary>
    public string Name;

    public string Tag;

    /// <summary>
    /// Field 4, varint. A negative value is sign-extended through ulong to ten bytes, and reading
    /// casts the 64-bit value back to int, which keeps the low 32 bits, so -1 comes back as -1.
    /// </summary>
    public int ConsumableWodId;

    public bool PurchaseAndUse;
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      // Merges the bytes into this instance rather than into a new one, so fields absent from the
      // buffer keep their current values.
      return (SilentOrbit.ProtocolBuffers.IProtoBuf)Deserialize(buffer, this);
    }
    public static ChangeAllianceNameTagRequest Deserialize(global::System.IO.Stream stream) 
    { 
      ChangeAllianceNameTagRequest instance = new ChangeAllianceNameTagRequest(); 
      Deserialize(stream, instance); 
      return instance; 
    }
    public static ChangeAllianceNameTagRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      ChangeAllianceNameTagRequest instance = new ChangeAllianceNameTagRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static ChangeAllianceNameTagRequest DeserializeLength(global::System.IO.Stream stream, int length)
    {
      ChangeAllianceNameTagRequest instance = new ChangeAllianceNameTagRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    public static ChangeAllianceNameTagRequest Deserialize(byte[] buffer)
    {
      ChangeAllianceNameTagRequest instance = new ChangeAllianceNameTagRequest();
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static ChangeAllianceNameTagRequest Deserialize(byte[] buffer, ChangeAllianceNameTagRequest instance)
    {
      using(global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static ChangeAllianceNameTagRequest Deserialize(global::System.IO.Stream stream, ChangeAllianceNameTagRequest instance)
    {
      // Reads until ReadByte reports the end of the stream, so the whole rest of the stream must
      // belong to this message. A field that appears twice keeps its last value.
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Each case is a one-byte key, made of the field number shifted left three bits plus the
        // wire type: 8 is field 1 varint, 18 is field 2 length-delimited, 26 is field 3
        // length-delimited, 32 is field 4 varint and 40 is field 5 varint.
        switch (keyByte)
        {
          case 8:
            instance.AllianceId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 26:
            instance.Tag = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 32:
            instance.ConsumableWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 40:
            instance.PurchaseAndUse = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            continue;
          default:
            // Any other key is decoded in full, including the multi-byte keys for field numbers 16
            // and above, so that SkipKey can step over its value by wire type. Field number 0 is
            // never valid in the wire format.
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    public static ChangeAllianceNameTagRequest DeserializeLengthDelimited(global::System.IO.Stream stream, ChangeAllianceNameTagRequest instance)
    {
      // The varint prefix gives the body length, which is turned into an absolute stream position,
      // so the stream must support Position. Example: a prefix of 5 read at position 0 leaves
      // Position at 1 and sets limit to 6.
      long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit)
      {
      	int keyByte = stream.ReadByte();
        // Running out of bytes before the limit is an error here, unlike in the open-ended
        // Deserialize.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.AllianceId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 26:
            instance.Tag = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 32:
            instance.ConsumableWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 40:
            instance.PurchaseAndUse = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      // A value whose length runs past the limit leaves Position beyond it. This check turns that
      // into an exception instead of letting the read continue into the next message.
      if (stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    public static ChangeAllianceNameTagRequest DeserializeLength(global::System.IO.Stream stream, int length, ChangeAllianceNameTagRequest instance)
    {
      // Same loop as DeserializeLengthDelimited, but the caller supplies the length instead of it
      // being read from the stream.
      long limit = stream.Position + length;
      while (stream.Position < limit)
      {
      	int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.AllianceId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 26:
            instance.Tag = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 32:
            instance.ConsumableWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 40:
            instance.PurchaseAndUse = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      if (stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }
    public static void Serialize(global::System.IO.Stream stream, ChangeAllianceNameTagRequest instance)
    {
      global::System.IO.MemoryStream memStream = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // Fields are written in field-number order. The three scalar fields are written
      // unconditionally, so a default request still produces keys 8, 32 and 40, each with a zero
      // value.
      stream.WriteByte(8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
      if (instance.Name != null)
      {
        stream.WriteByte(18);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
      }
      if (instance.Tag != null)
      {
        stream.WriteByte(26);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Tag));
      }
      stream.WriteByte(32);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ConsumableWodId);
      stream.WriteByte(40);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.PurchaseAndUse);
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(memStream);
    }
    public static byte[] SerializeToBytes(ChangeAllianceNameTagRequest instance)
    {
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        // ToArray copies only the bytes written, so the array has exactly the serialized length.
        return ms.ToArray();
      }
    }
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ChangeAllianceNameTagRequest instance)
    {
      // The body is serialized in full first because its length must come before it. Example: a
      // 200-byte body gets the two-byte varint prefix 0xC8 0x01, followed by the 200 bytes.
      byte[] buffer = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
}
