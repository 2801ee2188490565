/*
 * Three message classes read and write the protocol buffer wire format through the SilentOrbit
 * ProtocolParser helpers: an equip response with an error, stats and equipment ids, a
 * first-customization request with a numeric id and a name, and a first-customization response
 * with an error, a hero, stats and skills. Each class reads a message in one of three ways, which
 * differ only in how the end is found: end of stream, a varint length prefix, or a length given by
 * the caller. The byte array overloads wrap the array in a MemoryStream and read until its end.
 * Serialize writes fields in field-number order and borrows a MemoryStream from
 * ProtocolParser.Stack to measure nested messages before their length prefix is written.
 */
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Hero {
  
  /// <summary>
  /// Response carrying an optional error (field 1), repeated stats (field 2) and repeated equipment
  /// ids (field 3); ToBytes and ToObject fulfil the IProtoBuf contract by delegating to the static
  /// serializers below.
  /// </summary>
  [global::System.Serializable]
  public class HeroEquipResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Field 1; a null value means absent, and Serialize then writes nothing for it.
    /// </summary>
    public ErrorMessage Error = null;
    /// <summary>
    /// Field 2; stays null on a freshly constructed instance until one of the Deserialize methods
    /// creates it.
    /// </summary>
    public global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
    /// <summary>
    /// Field 3; every id is written as its own tagged varint rather than as one packed block.
    /// </summary>
    public global::System.Collections.Generic.List<long> EquipmentIdList;
    public HeroEquipResponse() {}
    /// <summary>
    /// Reads into this same object, so lists already filled are appended to rather than replaced.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return HeroEquipResponse.Deserialize(buffer, this);
    }
    
    /// <summary>
    /// Reads until the stream reports end, so the stream must hold exactly one message with nothing
    /// after it.
    /// </summary>
    public static HeroEquipResponse Deserialize(global::System.IO.Stream stream) {
      HeroEquipResponse instance = new HeroEquipResponse();
      HeroEquipResponse.Deserialize(stream, instance);
      return instance;
    }
    
    /// <summary>
    /// Expects a varint byte count first, the format written by SerializeLengthDelimited.
    /// </summary>
    public static HeroEquipResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
      HeroEquipResponse instance = new HeroEquipResponse();
      HeroEquipResponse.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    /// <summary>
    /// The caller already knows the message size, for example from an enclosing header.
    /// </summary>
    public static HeroEquipResponse DeserializeLength(global::System.IO.Stream stream, int length) {
      HeroEquipResponse instance = new HeroEquipResponse();
      HeroEquipResponse.DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static HeroEquipResponse Deserialize(byte[] buffer) {
      HeroEquipResponse instance = new HeroEquipResponse();
      using (var ms = new global::System.IO.MemoryStream(buffer))
      HeroEquipResponse.Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Merges into the given instance; a second call on the same object appends to its lists again.
    /// </summary>
    public static HeroEquipResponse Deserialize(byte[] buffer, HeroEquipResponse instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
      HeroEquipResponse.Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Core unbounded reader that the other unprefixed entry points end up calling.
    /// </summary>
    public static HeroEquipResponse Deserialize(global::System.IO.Stream stream, HeroEquipResponse instance) {
      // Lists are created before the loop so the repeated cases can Add without null checks;
      // existing contents are kept.
      if(instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if(instance.EquipmentIdList == null)
        instance.EquipmentIdList = new global::System.Collections.Generic.List<long>();
      while (true)
      {
        // A key byte equals field number shifted left by 3 plus the wire type, so keys of fields 1
        // to 15 fit in the single byte compared below.
        int i = stream.ReadByte();
        // Running out of bytes between fields is the normal end of an unprefixed message.
        if (i == -1) break;
        switch (i)
        {
          // 10 is field 1 with wire type 2 (length-delimited): 1 << 3 = 8, plus 2.
          case 10:
            // A second occurrence of field 1 merges into the existing ErrorMessage instead of
            // replacing it.
            if(instance.Error == null)
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // 18 is field 2 with wire type 2; each occurrence adds one Stat read from its own length
          // prefix.
          case 18:
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          // 24 is field 3 with wire type 0 (varint); the unsigned value is cast back to long, so
          // negative ids written as ten-byte varints come back unchanged.
          case 24:
            instance.EquipmentIdList.Add((long) ProtocolParser.ReadUInt64(stream));
            continue;
          default:
            // Any other byte is rebuilt into a full key, reading further bytes if the key is
            // longer than one byte.
            SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte)i, stream);
            uint field = key.Field;
            // Field number 0 is never valid on the wire, so it signals corrupt or misaligned
            // input.
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            // Unknown fields are skipped according to their wire type, so extra fields from a
            // sender are ignored.
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    
    public static HeroEquipResponse DeserializeLengthDelimited(global::System.IO.Stream stream, HeroEquipResponse instance) {
      if(instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if(instance.EquipmentIdList == null)
        instance.EquipmentIdList = new global::System.Collections.Generic.List<long>();
      // The prefix is turned into an absolute end position: a prefix of 5 read from position 0
      // leaves Position at 1, so reading stops at 6; the stream must support Position.
      long length = (long)ProtocolParser.ReadUInt32(stream);
      length += stream.Position;
      while (stream.Position < length)
      {
        int i = stream.ReadByte();
        // Reaching end of stream inside the announced length means the message was cut short.
        if (i == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (i)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 24:
            instance.EquipmentIdList.Add((long) ProtocolParser.ReadUInt64(stream));
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte)i, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      // Ending beyond the bound means a nested field ran past it; with end 6, a Stat whose own
      // prefix claims 10 bytes would leave Position past 6 and throw here.
      if (stream.Position != length) throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    public static HeroEquipResponse DeserializeLength(global::System.IO.Stream stream, int length, HeroEquipResponse instance) {
      if(instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if(instance.EquipmentIdList == null)
        instance.EquipmentIdList = new global::System.Collections.Generic.List<long>();
      // Same bound logic as the prefixed reader, with the length supplied instead of read from the
      // stream.
      long limit = stream.Position+length;
      while (stream.Position < limit)
      {
        int i = stream.ReadByte();
        if (i == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (i)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 24:
            instance.EquipmentIdList.Add((long) ProtocolParser.ReadUInt64(stream));
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte)i, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      // Same overrun check as the prefixed reader, against the caller's limit.
      if (stream.Position != limit) throw new ProtocolBufferException("Read past max limit");
      return instance;
    }public byte[] ToBytes() {
      // Produces the bare message bytes without any length prefix.
      return HeroEquipResponse.SerializeToBytes(this);
    }
    
    /// <summary>
    /// Writes fields in order 1, 2, 3; nested messages are first serialized into a scratch buffer
    /// because their length must precede their bytes.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, HeroEquipResponse instance) {
      // The scratch MemoryStream comes from a shared pool and goes back to it at the end of this
      // method.
      var msField = ProtocolParser.Stack.Pop();
      // Absent error means the field is simply left out; readers then keep Error null.
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // Clearing the reused buffer drops the bytes of the previous nested message before writing
        // the next.
        msField.SetLength(0);
        global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        // The length is only known after the nested serialize, which is why the tag goes out
        // first, then this varint, then the body.
        uint length = (uint)msField.Length;
        ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }
      if(instance.StatList != null)
      {
        // Each Stat gets its own tag 18 and length prefix, so an empty list writes nothing for
        // field 2.
        foreach(var item in instance.StatList)
        {
          stream.WriteByte(18);
          // Without this reset the second Stat would be written after the first and both would be
          // sent as one field.
          msField.SetLength(0);
          global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, item);
          uint length = (uint)msField.Length;
          ProtocolParser.WriteUInt32(stream, length);
          msField.WriteTo(stream);
        }
      }
      if(instance.EquipmentIdList != null)
      {
        foreach(var item in instance.EquipmentIdList)
        {
          // An id of 300 is written as 24, 0xAC, 0x02: the low seven bits with a continuation
          // flag, then the remaining bits.
          stream.WriteByte(24);
          ProtocolParser.WriteUInt64(stream, (ulong)item);
        }
      }
      // The buffer is only returned once every nested field above has been copied out of it.
      ProtocolParser.Stack.Push(msField);
    }
    
    /// <summary>
    /// Builds a fresh in-memory stream per call and returns its contents as a new array.
    /// </summary>
    public static byte[] SerializeToBytes(HeroEquipResponse instance) {
      using (var ms = new global::System.IO.MemoryStream())
      {
        HeroEquipResponse.Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    /// <summary>
    /// Serializes fully first to learn the size; a 7-byte message is written as the varint 7
    /// followed by those 7 bytes.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, HeroEquipResponse instance) {
      byte[] buffer = HeroEquipResponse.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
  
  /// <summary>
  /// Request with a numeric id as field 1 and a name as field 2, which must be set before
  /// serializing.
  /// </summary>
  [global::System.Serializable]
  public class HeroFirstCustomizationRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {
    
    /// <summary>
    /// Field 1 as a varint; it is always written, including when it is 0.
    /// </summary>
    public int VisualWodId;
    /// <summary>
    /// Field 2; Serialize throws if it is null, but reading does not check that it arrived.
    /// </summary>
    public string Name;
    public HeroFirstCustomizationRequest() {}
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return HeroFirstCustomizationRequest.Deserialize(buffer, this);
    }
    
    public static HeroFirstCustomizationRequest Deserialize(global::System.IO.Stream stream) {
      HeroFirstCustomizationRequest instance = new HeroFirstCustomizationRequest();
      HeroFirstCustomizationRequest.Deserialize(stream, instance);
      return instance;
    }
    
    public static HeroFirstCustomizationRequest DeserializeLengthDelimited(global::System.IO.Stream stream) {
      HeroFirstCustomizationRequest instance = new HeroFirstCustomizationRequest();
      HeroFirstCustomizationRequest.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static HeroFirstCustomizationRequest DeserializeLength(global::System.IO.Stream stream, int length) {
      HeroFirstCustomizationRequest instance = new HeroFirstCustomizationRequest();
      HeroFirstCustomizationRequest.DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static HeroFirstCustomizationRequest Deserialize(byte[] buffer) {
      HeroFirstCustomizationRequest instance = new HeroFirstCustomizationRequest();
      using (var ms = new global::System.IO.MemoryStream(buffer))
      HeroFirstCustomizationRequest.Deserialize(ms, instance);
      return instance;
    }
    
    public static HeroFirstCustomizationRequest Deserialize(byte[] buffer, HeroFirstCustomizationRequest instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
      HeroFirstCustomizationRequest.Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// No lists here, so a field missing from the input leaves whatever value the instance already
    /// had.
    /// </summary>
    public static HeroFirstCustomizationRequest Deserialize(global::System.IO.Stream stream, HeroFirstCustomizationRequest instance) {
      while (true)
      {
        int i = stream.ReadByte();
        if (i == -1) break;
        switch (i)
        {
          // 8 is field 1 with wire type 0; the cast keeps the low 32 bits, so a written -1 reads
          // back as -1.
          case 8:
            instance.VisualWodId = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          // 18 is field 2 with wire type 2; ReadString reads a length prefix then that many bytes
          // as UTF-8, and a repeated field keeps the last value.
          case 18:
            instance.Name = ProtocolParser.ReadString(stream);
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte)i, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    
    public static HeroFirstCustomizationRequest DeserializeLengthDelimited(global::System.IO.Stream stream, HeroFirstCustomizationRequest instance) {
      // Prefix plus current position gives the end: a prefix of 12 read ending at position 1
      // bounds reading to position 13.
      long length = (long)ProtocolParser.ReadUInt32(stream);
      length += stream.Position;
      while (stream.Position < length)
      {
        int i = stream.ReadByte();
        if (i == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (i)
        {
          case 8:
            instance.VisualWodId = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.Name = ProtocolParser.ReadString(stream);
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte)i, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      // A string or varint that ran past the announced end is reported here rather than silently
      // accepted.
      if (stream.Position != length) throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    public static HeroFirstCustomizationRequest DeserializeLength(global::System.IO.Stream stream, int length, HeroFirstCustomizationRequest instance) {
      // Bound taken from the caller's length rather than from the stream.
      long limit = stream.Position+length;
      while (stream.Position < limit)
      {
        int i = stream.ReadByte();
        if (i == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (i)
        {
          case 8:
            instance.VisualWodId = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.Name = ProtocolParser.ReadString(stream);
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte)i, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      if (stream.Position != limit) throw new ProtocolBufferException("Read past max limit");
      return instance;
    }public byte[] ToBytes() {
      // Bare message bytes, without a length prefix.
      return HeroFirstCustomizationRequest.SerializeToBytes(this);
    }
    
    /// <summary>
    /// Writes field 1 then field 2; no nested messages here, so the popped buffer is only taken and
    /// returned.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, HeroFirstCustomizationRequest instance) {
      var msField = ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      // A negative id is sign-extended by the cast, so -1 becomes ten 0xFF-style varint bytes
      // rather than five.
      ProtocolParser.WriteUInt64(stream, (ulong)instance.VisualWodId);
        // The check runs after field 1 has been written, so the stream already holds tag 8 and its
        // value when this throws.
        if(instance.Name == null)
          throw new ProtocolBufferException("Name is required by the proto specification.");
        stream.WriteByte(18);
        // The name goes out as a length-prefixed UTF-8 byte string: "abc" becomes 18, 3, 97, 98,
        // 99.
        ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(HeroFirstCustomizationRequest instance) {
      using (var ms = new global::System.IO.MemoryStream())
      {
        HeroFirstCustomizationRequest.Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, HeroFirstCustomizationRequest instance) {
      // Pairs with DeserializeLengthDelimited, which reads the size written here.
      byte[] buffer = HeroFirstCustomizationRequest.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
  
  /// <summary>
  /// Response carrying an optional error (field 1), an optional hero (field 2), repeated stats
  /// (field 3) and repeated skills (field 4).
  /// </summary>
  [global::System.Serializable]
  public class HeroFirstCustomizationResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Field 1; null means absent and is not serialized.
    /// </summary>
    public ErrorMessage Error = null;
    /// <summary>
    /// Field 2; merged into rather than replaced when it appears more than once on the wire.
    /// </summary>
    public Hero Hero = null;
    /// <summary>
    /// Field 3; created by Deserialize when null, so a read instance never leaves it null.
    /// </summary>
    public global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
    /// <summary>
    /// Field 4; same creation rule as StatList.
    /// </summary>
    public global::System.Collections.Generic.List<HeroSkill> Skills;
    public HeroFirstCustomizationResponse() {}
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return HeroFirstCustomizationResponse.Deserialize(buffer, this);
    }
    
    public static HeroFirstCustomizationResponse Deserialize(global::System.IO.Stream stream) {
      HeroFirstCustomizationResponse instance = new HeroFirstCustomizationResponse();
      HeroFirstCustomizationResponse.Deserialize(stream, instance);
      return instance;
    }
    
    public static HeroFirstCustomizationResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
      HeroFirstCustomizationResponse instance = new HeroFirstCustomizationResponse();
      HeroFirstCustomizationResponse.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static HeroFirstCustomizationResponse DeserializeLength(global::System.IO.Stream stream, int length) {
      HeroFirstCustomizationResponse instance = new HeroFirstCustomizationResponse();
      HeroFirstCustomizationResponse.DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static HeroFirstCustomizationResponse Deserialize(byte[] buffer) {
      HeroFirstCustomizationResponse instance = new HeroFirstCustomizationResponse();
      using (var ms = new global::System.IO.MemoryStream(buffer))
      HeroFirstCustomizationResponse.Deserialize(ms, instance);
      return instance;
    }
    
    public static HeroFirstCustomizationResponse Deserialize(byte[] buffer, HeroFirstCustomizationResponse instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
      HeroFirstCustomizationResponse.Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Same loop shape as the other readers, with one case per field and nested messages each read
    /// through their own length prefix.
    /// </summary>
    public static HeroFirstCustomizationResponse Deserialize(global::System.IO.Stream stream, HeroFirstCustomizationResponse instance) {
      // Both lists must exist before the loop, since cases 26 and 34 add without checking.
      if(instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if(instance.Skills == null)
        instance.Skills = new global::System.Collections.Generic.List<HeroSkill>();
      while (true)
      {
        int i = stream.ReadByte();
        if (i == -1) break;
        switch (i)
        {
          // 10 is field 1, length-delimited; a repeat merges into the existing error.
          case 10:
            if(instance.Error == null)
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // 18 is field 2, length-delimited; the hero is read into the existing object when one is
          // already present.
          case 18:
            if(instance.Hero == null)
              instance.Hero = Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream, instance.Hero);
            continue;
          // 26 is field 3 with wire type 2 (3 << 3 = 24, plus 2).
          case 26:
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          // 34 is field 4 with wire type 2 (4 << 3 = 32, plus 2); each occurrence adds one skill.
          case 34:
            instance.Skills.Add(HeroSkill.DeserializeLengthDelimited(stream));
            continue;
          default:
            // Unrecognised keys, including longer multi-byte ones, are decoded here and their
            // values skipped.
            SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte)i, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    
    public static HeroFirstCustomizationResponse DeserializeLengthDelimited(global::System.IO.Stream stream, HeroFirstCustomizationResponse instance) {
      if(instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if(instance.Skills == null)
        instance.Skills = new global::System.Collections.Generic.List<HeroSkill>();
      // The announced length is relative to the position right after the prefix, hence the
      // addition.
      long length = (long)ProtocolParser.ReadUInt32(stream);
      length += stream.Position;
      while (stream.Position < length)
      {
        int i = stream.ReadByte();
        if (i == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (i)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if(instance.Hero == null)
              instance.Hero = Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream, instance.Hero);
            continue;
          case 26:
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.Skills.Add(HeroSkill.DeserializeLengthDelimited(stream));
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte)i, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      // Any nested hero, stat or skill that ran past the announced end is reported here.
      if (stream.Position != length) throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    public static HeroFirstCustomizationResponse DeserializeLength(global::System.IO.Stream stream, int length, HeroFirstCustomizationResponse instance) {
      if(instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if(instance.Skills == null)
        instance.Skills = new global::System.Collections.Generic.List<HeroSkill>();
      // Bounded by the caller's length; the stream must support Position for this and the final
      // check.
      long limit = stream.Position+length;
      while (stream.Position < limit)
      {
        int i = stream.ReadByte();
        if (i == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (i)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if(instance.Hero == null)
              instance.Hero = Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream, instance.Hero);
            continue;
          case 26:
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.Skills.Add(HeroSkill.DeserializeLengthDelimited(stream));
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte)i, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      // Position must land exactly on the limit for the message to be accepted.
      if (stream.Position != limit) throw new ProtocolBufferException("Read past max limit");
      return instance;
    }public byte[] ToBytes() {
      return HeroFirstCustomizationResponse.SerializeToBytes(this);
    }
    
    /// <summary>
    /// Writes fields 1 to 4 in order, reusing one scratch buffer for every nested message.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, HeroFirstCustomizationResponse instance) {
      var msField = ProtocolParser.Stack.Pop();
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        msField.SetLength(0);
        global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        uint length = (uint)msField.Length;
        ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }
      // An absent hero writes nothing, so readers leave Hero null.
      if (instance.Hero != null)
      {
        stream.WriteByte(18);
        // Reset needed because the buffer may still hold the error bytes written just above.
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Hero.Hero.Serialize(msField, instance.Hero);
        uint length = (uint)msField.Length;
        ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }
      if(instance.StatList != null)
      {
        // Each stat is written as its own tag 26, length and body, in list order.
        foreach(var item in instance.StatList)
        {
          stream.WriteByte(26);
          msField.SetLength(0);
          global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, item);
          uint length = (uint)msField.Length;
          ProtocolParser.WriteUInt32(stream, length);
          msField.WriteTo(stream);
        }
      }
      if(instance.Skills != null)
      {
        // Skills follow all stats, each with tag 34; list order is kept, so readers rebuild the
        // same order.
        foreach(var item in instance.Skills)
        {
          stream.WriteByte(34);
          msField.SetLength(0);
          HeroSkill.Serialize(msField, item);
          uint length = (uint)msField.Length;
          ProtocolParser.WriteUInt32(stream, length);
          msField.WriteTo(stream);
        }
      }
      // Returned to the pool only after the last nested field has been copied to the output.
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(HeroFirstCustomizationResponse instance) {
      using (var ms = new global::System.IO.MemoryStream())
      {
        HeroFirstCustomizationResponse.Serialize(ms, instance);
        // The whole message is built in memory before the array is returned.
        return ms.ToArray();
      }
    }
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, HeroFirstCustomizationResponse instance) {
      // Serialized once in full so its byte count can be written as the prefix before the body.
      byte[] buffer = HeroFirstCustomizationResponse.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
  
}
