/*
 * Converts a response carrying an optional error, optional investment data and a list of changed
 * stats to and from protobuf wire format with the SilentOrbit ProtocolParser. All three fields are
 * length-delimited nested messages. The two single fields merge into existing objects when they
 * repeat, while each field-3 entry is decoded on its own and appended to ChangedStat. Every
 * reading entry point ends in one of three loops, which stop at end of stream, after a varint
 * length prefix, or after a byte count the caller gives; each loop first makes sure ChangedStat is
 * a list. Serialize writes each nested message into a shared scratch stream to learn its length
 * before copying it out.
 */
#pragma warning disable 1591, 0612, 3021
namespace Com.Elroria.Millennium.Protobuf.Vault
{

  [global::System.Serializable]
  public class VaultStartInvestmentResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Field 1; null when absent, and then not written.
    /// </summary>
    public global::Com.Elroria.Millennium.Protobuf.ErrorMessage Error;

    /// <summary>
    /// Field 2; null when absent, and then not written.
    /// </summary>
    public global::Com.Elroria.Millennium.Protobuf.Vault.VaultInvestmentData VaultInvestment;

    /// <summary>
    /// Field 3, repeated, with one key, length and body per entry. After any deserialize call it is
    /// non-null, though it may be empty; a null list serializes as no entries.
    /// </summary>
    public global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat> ChangedStat;

    public VaultStartInvestmentResponse() {}
/// <summary>
/// Decodes into this instance, so stats in buffer are appended to those already in ChangedStat
/// rather than replacing them.
/// </summary>
public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
{
  return global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentResponse.Deserialize(buffer,this);
}
    /// <summary>
    /// Reads to the end of the stream, so trailing bytes are parsed as more fields.
    /// </summary>
    public static VaultStartInvestmentResponse Deserialize(global::System.IO.Stream stream)
    {
      global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentResponse instance = new global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentResponse();
      Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Expects the varint length prefix that SerializeLengthDelimited writes.
    /// </summary>
    public static VaultStartInvestmentResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentResponse instance = new global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    /// <summary>
    /// Consumes exactly length bytes, with no prefix read.
    /// </summary>
    public static VaultStartInvestmentResponse DeserializeLength(global::System.IO.Stream stream, int length)
    {
      global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentResponse instance = new global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static VaultStartInvestmentResponse Deserialize(byte[] buffer)
    {
      global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentResponse instance = new global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentResponse();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static VaultStartInvestmentResponse Deserialize(byte[] buffer, VaultStartInvestmentResponse instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static VaultStartInvestmentResponse Deserialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentResponse instance)
    {
      // The list is created before reading so field-3 entries have somewhere to go. An existing
      // list is kept and appended to, so decoding a two-stat buffer twice into one instance leaves
      // four entries.
      if(instance.ChangedStat == null)
        instance.ChangedStat = new global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Key 10 is field 1, 18 is field 2 and 26 is field 3, all wire type 2 (length-delimited);
        // other bytes fall through to the generic key reader.
        switch (keyByte)
        {
          case 10:
            {
              // If field 1 appears again, its data is merged into the existing ErrorMessage.
              if(instance.Error == null)
                instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
              else
                global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
              continue;
            }
          case 18:
            {
              // If field 2 appears again, it likewise merges into the existing investment data.
              if(instance.VaultInvestment == null)
                instance.VaultInvestment = global::Com.Elroria.Millennium.Protobuf.Vault.VaultInvestmentData.DeserializeLengthDelimited(stream);
              else
                global::Com.Elroria.Millennium.Protobuf.Vault.VaultInvestmentData.DeserializeLengthDelimited(stream, instance.VaultInvestment);
              continue;
            }
          case 26:
            {
              // Each entry is a complete length-delimited Stat; entries are added in the order
              // they appear on the wire.
              instance.ChangedStat.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
              continue;
            }
        }
      
        // Unknown or multi-byte keys are decoded in full and their data skipped by wire type.
        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        uint field = key.Field;
        // Field number 0 cannot occur in valid data, so it marks a misaligned or corrupt stream.
        if (field == 0)
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }

      return instance;
    }

    public static VaultStartInvestmentResponse DeserializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentResponse instance)
    {
      if(instance.ChangedStat == null)
        instance.ChangedStat = new global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // The end position is the prefix plus the current position: a prefix of 11 read ending at
      // position 1 gives 12.
      long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Data ran out before the declared length was reached.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            {
              if(instance.Error == null)
                instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
              else
                global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
              continue;
            }
          case 18:
            {
              if(instance.VaultInvestment == null)
                instance.VaultInvestment = global::Com.Elroria.Millennium.Protobuf.Vault.VaultInvestmentData.DeserializeLengthDelimited(stream);
              else
                global::Com.Elroria.Millennium.Protobuf.Vault.VaultInvestmentData.DeserializeLengthDelimited(stream, instance.VaultInvestment);
              continue;
            }
          case 26:
            {
              instance.ChangedStat.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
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
    
    public static VaultStartInvestmentResponse DeserializeLength(global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentResponse instance)
    {
      if(instance.ChangedStat == null)
        instance.ChangedStat = new global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // The limit comes from the caller's length instead of a prefix.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            {
              if(instance.Error == null)
                instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
              else
                global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
              continue;
            }
          case 18:
            {
              if(instance.VaultInvestment == null)
                instance.VaultInvestment = global::Com.Elroria.Millennium.Protobuf.Vault.VaultInvestmentData.DeserializeLengthDelimited(stream);
              else
                global::Com.Elroria.Millennium.Protobuf.Vault.VaultInvestmentData.DeserializeLengthDelimited(stream, instance.VaultInvestment);
              continue;
            }
          case 26:
            {
              instance.ChangedStat.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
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
      
    public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentResponse instance)
    {
      // Borrows the shared scratch stream; it goes back onto the ProtocolParser stack after the
      // last field so other serializations can reuse it.
      var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // Reset before each nested message so bytes from earlier fields do not leak into this
        // one's length or body.
        msField.SetLength(0);
        global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        // The length is taken after the nested message has been written completely, so the prefix
        // can precede the body.
        uint length = (uint)msField.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }

      if (instance.VaultInvestment != null)
      {
        stream.WriteByte(18);
        msField.SetLength(0);
        global::Com.Elroria.Millennium.Protobuf.Vault.VaultInvestmentData.Serialize(msField, instance.VaultInvestment);
        uint length = (uint)msField.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }

      if (instance.ChangedStat != null)
      {
        // Every stat reuses the cleared scratch stream and gets its own key 26 (0x1A) and prefix.
        // Two stats of 3 and 4 bytes produce 1A 03 followed by three bytes, then 1A 04 followed by
        // four bytes: 11 bytes in all.
        foreach(var kvp in instance.ChangedStat)
        {
          stream.WriteByte(26);
          msField.SetLength(0);
          global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, kvp);
          uint length = (uint)msField.Length;
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
          msField.WriteTo(stream);
        }
      }

      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
      
    public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentResponse instance)
    {
      // ToArray returns only the bytes written.
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Vault.VaultStartInvestmentResponse instance)
    {
      // The body is built first because its length must be written before it.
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
