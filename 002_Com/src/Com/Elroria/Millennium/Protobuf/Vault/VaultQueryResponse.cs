/*
 * Converts a message holding an optional error, an integer level and optional investment data to
 * and from the protobuf wire format, using the SilentOrbit ProtocolParser helpers for varints,
 * keys and skipping. Each byte-array and stream entry point creates or takes an instance and then
 * runs one of three reading loops. The loops differ only in where they stop: at end of stream,
 * after a varint length prefix, or after a byte count the caller gives. Reading merges into
 * whatever the instance already holds, so nested messages are updated in place and the level takes
 * the last value seen. Serialize writes each nested message into a shared scratch stream first, so
 * its length can be written ahead of it.
 */
#pragma warning disable 1591, 0612, 3021
namespace Com.Elroria.Millennium.Protobuf.Vault
{

  [global::System.Serializable]
  public class VaultQueryResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Field 1, length-delimited; it is null when the message carries none, and Serialize then
    /// omits it.
    /// </summary>
    public global::Com.Elroria.Millennium.Protobuf.ErrorMessage Error;

    /// <summary>
    /// Field 2, varint; Serialize writes it on every call, zero included.
    /// </summary>
    public int VaultLevel;

    /// <summary>
    /// Field 3, length-delimited; as with Error, null means absent.
    /// </summary>
    public global::Com.Elroria.Millennium.Protobuf.Vault.VaultInvestmentData VaultInvestment;

    public VaultQueryResponse() {}
/// <summary>
/// Decodes buffer into this instance rather than a new one, so decoded fields merge with or
/// overwrite those already set; returns this.
/// </summary>
public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
{
  return global::Com.Elroria.Millennium.Protobuf.Vault.VaultQueryResponse.Deserialize(buffer,this);
}
    /// <summary>
    /// Reads to the end of the stream, so any bytes after the message are parsed as more fields of
    /// it.
    /// </summary>
    public static VaultQueryResponse Deserialize(global::System.IO.Stream stream)
    {
      global::Com.Elroria.Millennium.Protobuf.Vault.VaultQueryResponse instance = new global::Com.Elroria.Millennium.Protobuf.Vault.VaultQueryResponse();
      Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Expects a varint byte count before the body, the form SerializeLengthDelimited writes.
    /// </summary>
    public static VaultQueryResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      global::Com.Elroria.Millennium.Protobuf.Vault.VaultQueryResponse instance = new global::Com.Elroria.Millennium.Protobuf.Vault.VaultQueryResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads exactly length bytes from the current position; the caller supplies the count instead
    /// of a prefix.
    /// </summary>
    public static VaultQueryResponse DeserializeLength(global::System.IO.Stream stream, int length)
    {
      global::Com.Elroria.Millennium.Protobuf.Vault.VaultQueryResponse instance = new global::Com.Elroria.Millennium.Protobuf.Vault.VaultQueryResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static VaultQueryResponse Deserialize(byte[] buffer)
    {
      global::Com.Elroria.Millennium.Protobuf.Vault.VaultQueryResponse instance = new global::Com.Elroria.Millennium.Protobuf.Vault.VaultQueryResponse();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// The buffer must hold the whole message; the MemoryStream is disposed once decoding ends.
    /// </summary>
    public static VaultQueryResponse Deserialize(byte[] buffer, VaultQueryResponse instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static VaultQueryResponse Deserialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Vault.VaultQueryResponse instance)
    {
      // Stops only when ReadByte returns -1; an empty stream returns the instance unchanged.
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Each case is a whole one-byte key: the field number shifted left three bits plus the
        // wire type. So 10 is field 1 length-delimited, 16 is field 2 varint and 26 is field 3
        // length-delimited; any other byte falls through to the generic key reader below.
        switch (keyByte)
        {
          case 10:
            {
              // A second occurrence of field 1 merges into the existing ErrorMessage instead of
              // replacing it.
              if(instance.Error == null)
                instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
              else
                global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
              continue;
            }
          case 16:
            {
              // The varint is read as 64 bits and narrowed to int in an unchecked context. So a
              // level of -1, written as a ten-byte sign-extended varint, reads back as -1.
              instance.VaultLevel = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
          case 26:
            {
              if(instance.VaultInvestment == null)
                instance.VaultInvestment = global::Com.Elroria.Millennium.Protobuf.Vault.VaultInvestmentData.DeserializeLengthDelimited(stream);
              else
                global::Com.Elroria.Millennium.Protobuf.Vault.VaultInvestmentData.DeserializeLengthDelimited(stream, instance.VaultInvestment);
              continue;
            }
        }
      
        // ReadKey finishes decoding a key that may span several bytes. Fields this class does not
        // handle are then skipped according to their wire type instead of failing.
        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        uint field = key.Field;
        // Field number 0 is not valid in protobuf, so reaching it means the reader is misaligned
        // or the data is corrupt.
        if (field == 0)
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }

      return instance;
    }

    public static VaultQueryResponse DeserializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Vault.VaultQueryResponse instance)
    {
      // limit becomes the absolute end position: a prefix of 5 read while the stream sits at 20
      // gives 25. The stream's Position must be readable.
      long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Data ran out before limit, so the prefix promised more bytes than exist.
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
          case 16:
            {
              instance.VaultLevel = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
          case 26:
            {
              if(instance.VaultInvestment == null)
                instance.VaultInvestment = global::Com.Elroria.Millennium.Protobuf.Vault.VaultInvestmentData.DeserializeLengthDelimited(stream);
              else
                global::Com.Elroria.Millennium.Protobuf.Vault.VaultInvestmentData.DeserializeLengthDelimited(stream, instance.VaultInvestment);
              continue;
            }
        }
      
        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        uint field = key.Field;
        if (field == 0)
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }

      // A field that ran across limit leaves Position beyond it, and the message is then rejected.
      if (stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    public static VaultQueryResponse DeserializeLength(global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Vault.VaultQueryResponse instance)
    {
      // The limit comes from length instead of a prefix; otherwise the loop matches the prefixed
      // variant.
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
          case 16:
            {
              instance.VaultLevel = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
          case 26:
            {
              if(instance.VaultInvestment == null)
                instance.VaultInvestment = global::Com.Elroria.Millennium.Protobuf.Vault.VaultInvestmentData.DeserializeLengthDelimited(stream);
              else
                global::Com.Elroria.Millennium.Protobuf.Vault.VaultInvestmentData.DeserializeLengthDelimited(stream, instance.VaultInvestment);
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
      
    public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Vault.VaultQueryResponse instance)
    {
      // Borrows a scratch stream from the shared ProtocolParser stack; it is pushed back at the
      // end so later serializations can reuse it.
      var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // Clearing the scratch stream keeps bytes from an earlier field out of this one's length
        // and body.
        msField.SetLength(0);
        global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        // The nested message is written completely to the scratch stream first, so its byte count
        // is known and can go out as the varint prefix before the body.
        uint length = (uint)msField.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }

      
      // The level is written with no zero check: a level of 3 with both messages null encodes as
      // the two bytes 0x10 0x03.
      stream.WriteByte(16);
      // Casting a negative int to ulong sign-extends it, so the varint takes ten bytes.
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.VaultLevel);
      if (instance.VaultInvestment != null)
      {
        stream.WriteByte(26);
        msField.SetLength(0);
        global::Com.Elroria.Millennium.Protobuf.Vault.VaultInvestmentData.Serialize(msField, instance.VaultInvestment);
        uint length = (uint)msField.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }

      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
      
    public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Vault.VaultQueryResponse instance)
    {
      // ToArray copies only the bytes written, not the stream's spare capacity.
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Vault.VaultQueryResponse instance)
    {
      // The body is built first because the length prefix must come before it: a 2-byte body
      // becomes prefix 2 plus the body, 3 bytes in all.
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
