/*
 * Converts a two-field request, an integer amount and an InvestmentOption value, to and from
 * protobuf wire format through the SilentOrbit ProtocolParser. Both fields are plain varints, so
 * reading calls no nested decoders and writing emits the two keys and values directly. The three
 * reading loops handle fields the same way and differ only in their stop rule: end of stream, a
 * varint length prefix, or a byte count the caller gives. Decoding into an existing instance
 * overwrites each field that appears and keeps the old value of a field that is absent.
 */
#pragma warning disable 1591, 0612, 3021
namespace Com.Elroria.Millennium.Protobuf.Vault
{

  [global::System.Serializable]
  public class VaultStartInvestmentRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Field 1, varint; Serialize writes it on every call, zero included.
    /// </summary>
    public int InvestmentAmount;

    /// <summary>
    /// Field 2, varint carrying the enum's numeric value; Serialize also writes it unconditionally.
    /// </summary>
    public global::Com.Elroria.Millennium.Protobuf.Vault.InvestmentOption Option;

    public VaultStartInvestmentRequest() {}
/// <summary>
/// Decodes into this instance and returns it, so fields missing from buffer keep their current
/// values.
/// </summary>
public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
{
  return global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentRequest.Deserialize(buffer,this);
}
    /// <summary>
    /// Reads until end of stream, so bytes after the message are taken as more fields.
    /// </summary>
    public static VaultStartInvestmentRequest Deserialize(global::System.IO.Stream stream)
    {
      global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentRequest instance = new global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentRequest();
      Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Reads a varint byte count first, as SerializeLengthDelimited writes it.
    /// </summary>
    public static VaultStartInvestmentRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentRequest instance = new global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    /// <summary>
    /// Consumes exactly length bytes, with the count supplied by the caller.
    /// </summary>
    public static VaultStartInvestmentRequest DeserializeLength(global::System.IO.Stream stream, int length)
    {
      global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentRequest instance = new global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static VaultStartInvestmentRequest Deserialize(byte[] buffer)
    {
      global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentRequest instance = new global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentRequest();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// The buffer must contain the complete message; reading stops at its end.
    /// </summary>
    public static VaultStartInvestmentRequest Deserialize(byte[] buffer, VaultStartInvestmentRequest instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static VaultStartInvestmentRequest Deserialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentRequest instance)
    {
      // Ends only at end of stream; an empty stream leaves both fields as they were.
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Key 8 is field 1 and key 16 is field 2, both wire type 0 (varint); if a field repeats,
        // the later value overwrites the earlier one.
        switch (keyByte)
        {
          case 8:
            {
              instance.InvestmentAmount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
          case 16:
            {
              // The number is cast to the enum with no check that it names a defined member, so
              // unknown values are kept as they are.
              instance.Option = (global::Com.Elroria.Millennium.Protobuf.Vault.InvestmentOption)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
        }
      
        // Every other key goes here, including a known field sent with another wire type. For
        // example, key byte 10 (field 1 as length-delimited) is decoded and skipped rather than
        // read into InvestmentAmount.
        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        uint field = key.Field;
        // Field number 0 cannot occur in valid protobuf data, so reading stops with an error.
        if (field == 0)
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }

      return instance;
    }

    public static VaultStartInvestmentRequest DeserializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentRequest instance)
    {
      // The end is the prefix plus the current position: a prefix of 4 read ending at position 1
      // gives limit 5.
      long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // The stream ended before limit, so the prefix claimed more bytes than exist.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            {
              instance.InvestmentAmount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
          case 16:
            {
              instance.Option = (global::Com.Elroria.Millennium.Protobuf.Vault.InvestmentOption)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
        }
      
        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        uint field = key.Field;
        if (field == 0)
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }

      // Position beyond limit means the last field crossed the declared boundary.
      if (stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    public static VaultStartInvestmentRequest DeserializeLength(global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentRequest instance)
    {
      // The limit is the current position plus the caller's length, with no prefix read.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            {
              instance.InvestmentAmount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
          case 16:
            {
              instance.Option = (global::Com.Elroria.Millennium.Protobuf.Vault.InvestmentOption)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
        }
      
        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        uint field = key.Field;
        if (field == 0)
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }

      if (stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }


    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }
      
    public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentRequest instance)
    {
      var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // Key 8, then the amount as a varint: an amount of 5 with an option value of 1 encodes as 08
      // 05 10 01, four bytes.
      stream.WriteByte(8);
      // A negative amount is sign-extended to 64 bits and takes ten bytes.
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.InvestmentAmount);
      stream.WriteByte(16);
      // The enum is written as its numeric value.
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Option);
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
      
    public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentRequest instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentRequest instance)
    {
      // The body is built first so its length is known; the four-byte example above goes out as 04
      // 08 05 10 01.
      byte[] data = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
    

  }
  
}

#pragma warning restore 1591, 0612, 3021
#region Designer generated code
#pragma warning disable 414, 649
#endregion
