/*
 * Holds one vault investment's plan, amount, interest, length in seconds and seconds left, and
 * converts it to and from protobuf wire bytes. Every read path ends in one of three key-byte
 * loops. Those loops stop at the end of the stream, at a varint length prefix, or at a length the
 * caller gives. The convenience overloads only create an instance or wrap a byte array in a
 * MemoryStream before calling them. All writing goes through Serialize, so a change to the field
 * layout must be made in Serialize and in all three loops.
 */
namespace Com.Elroria.Millennium.Protobuf.Vault {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// A running or finished vault investment.
  /// </summary>
  [global::System.Serializable]
  public class VaultInvestmentData : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, a varint with key byte 8. Reading casts the number straight to the enum, so a
    /// number other than 1 to 3 is kept as an unnamed enum value. The default 0 names no option.
    /// </summary>
    public InvestmentOption InvestmentOption;
    
    /// <summary>
    /// Field 2, a varint with key byte 16. A negative amount is written as a large ulong, and the
    /// long cast on reading gives back the same value.
    /// </summary>
    public long InvestmentAmount;
    
    /// <summary>
    /// Field 3, the only fixed-width field. It is written as 8 bytes of a double with wire type 1,
    /// which gives key byte 25.
    /// </summary>
    public double InvestmentInterest;
    
    /// <summary>
    /// Field 4, a varint with key byte 32. A negative int goes out through the ulong cast and comes
    /// back unchanged from the int cast.
    /// </summary>
    public int InvestmentSeconds;
    
    public long InvestmentSecondsRemaining;
    
    #endregion
    
    #region Constructors
    
    public VaultInvestmentData() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Deserializes into this same object rather than a new one, so any field missing from buffer
    /// keeps its current value.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)VaultInvestmentData.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static VaultInvestmentData Deserialize(Stream stream) {
      var instance = new VaultInvestmentData();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static VaultInvestmentData DeserializeLengthDelimited(Stream stream) {
      var instance = new VaultInvestmentData();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static VaultInvestmentData DeserializeLength(Stream stream, int length) {
      var instance = new VaultInvestmentData();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static VaultInvestmentData Deserialize(byte[] buffer) {
      var instance = new VaultInvestmentData();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static VaultInvestmentData Deserialize(byte[] buffer, VaultInvestmentData instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads until ReadByte returns -1, so the rest of the stream must belong to this message. Each
    /// known field has a one-byte key (field number shifted left 3, plus wire type), so a switch on
    /// the first byte finds it. A field that appears twice keeps its last value.
    /// </summary>
    public static VaultInvestmentData Deserialize(Stream stream, VaultInvestmentData instance) {
      // Used only for the double. It is not disposed, so the caller's stream stays open after the
      // call.
      BinaryReader br = new BinaryReader(stream);
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          case 8:
            instance.InvestmentOption = (InvestmentOption)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.InvestmentAmount = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 25:
            instance.InvestmentInterest = br.ReadDouble();
            continue;
          case 32:
            instance.InvestmentSeconds = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 40:
            instance.InvestmentSecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            // An unknown key is handled here. ReadKey finishes decoding the key from its first
            // byte, SkipKey passes over the value by its wire type, and a field number of 0 stops
            // the read as corrupt input.
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static VaultInvestmentData DeserializeLengthDelimited(Stream stream, VaultInvestmentData instance) {
      BinaryReader br = new BinaryReader(stream);
      // The varint byte count of the message. Adding the position after the prefix gives an
      // absolute end offset. Example: prefix 20 read at offset 0 leaves Position 1, so limit is
      // 21. The stream must report Position.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.InvestmentOption = (InvestmentOption)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.InvestmentAmount = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 25:
            instance.InvestmentInterest = br.ReadDouble();
            continue;
          case 32:
            instance.InvestmentSeconds = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 40:
            instance.InvestmentSecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      // Reached when a field's value ran past limit, meaning the prefix and the content disagree.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static VaultInvestmentData DeserializeLength(Stream stream, int length, VaultInvestmentData instance) {
      BinaryReader br = new BinaryReader(stream);
      // The caller has already read the length, so limit is counted from the current position.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.InvestmentOption = (InvestmentOption)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.InvestmentAmount = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 25:
            instance.InvestmentInterest = br.ReadDouble();
            continue;
          case 32:
            instance.InvestmentSeconds = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 40:
            instance.InvestmentSecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
          {
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    #endregion
    
    
    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }
    #region Serialize
    
    public static void Serialize(Stream stream, VaultInvestmentData instance) {
      BinaryWriter bw = new BinaryWriter(stream);
      
      // All five fields are written, even when they are zero. Example: InvestmentAmount 300
      // becomes key 16 followed by the varint AC 02.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.InvestmentOption);
      
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.InvestmentAmount);
      
      stream.WriteByte(25);
      // BinaryWriter writes the double as 8 little-endian bytes, the same layout br.ReadDouble
      // expects when reading.
      bw.Write(instance.InvestmentInterest);
      
      stream.WriteByte(32);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.InvestmentSeconds);
      
      stream.WriteByte(40);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.InvestmentSecondsRemaining);
      // Flushes the writer and its stream so the double has reached the stream before the method
      // returns.
      bw.Flush();
    }
    
    /// <summary>
    /// Serializes into a fresh MemoryStream and copies its bytes out. The stream is disposed on
    /// return.
    /// </summary>
    public static byte[] SerializeToBytes(VaultInvestmentData instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Serializes first so the byte count is known, then writes that count as a varint ahead of the
    /// bytes. This is the layout DeserializeLengthDelimited reads.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, VaultInvestmentData instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
