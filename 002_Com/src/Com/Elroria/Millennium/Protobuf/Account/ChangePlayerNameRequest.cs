/*
 * Holds a rename request: an optional new name, an integer item id and a purchase flag, and
 * converts them to and from protocol buffer bytes. The name is length-delimited, while the other
 * two are varints. Serialize writes the id and the flag every time, even at zero or false, and
 * writes the name only when it is not null. Reading runs through three loops that stop at the end
 * of the stream, at a prefixed length, or at a caller-given length. Each loop fills an instance
 * passed in.
 */
namespace Com.Elroria.Millennium.Protobuf.Account {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// Renames the player, using up a rename item (bought first when PurchaseAndUse is set).
  /// </summary>
  [global::System.Serializable]
  public class ChangePlayerNameRequest : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, length-delimited. When null, it is left out of the output.
    /// </summary>
    public string NewName;
    
    /// <summary>
    /// Field 2, a varint. It is always serialized, so 0 is sent explicitly.
    /// </summary>
    public int ConsumableWodId;
    
    /// <summary>
    /// Field 3, a varint bool. It is always serialized, so false is sent explicitly.
    /// </summary>
    public bool PurchaseAndUse;
    
    #endregion
    
    #region Constructors
    
    public ChangePlayerNameRequest() {
    }
    
    #endregion
    
    #region Object methods
    
    public IProtoBuf ToObject(byte[] buffer) {
      // Refills this instance. Fields missing from the buffer keep their previous values.
      return (IProtoBuf)ChangePlayerNameRequest.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static ChangePlayerNameRequest Deserialize(Stream stream) {
      var instance = new ChangePlayerNameRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ChangePlayerNameRequest DeserializeLengthDelimited(Stream stream) {
      var instance = new ChangePlayerNameRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ChangePlayerNameRequest DeserializeLength(Stream stream, int length) {
      var instance = new ChangePlayerNameRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static ChangePlayerNameRequest Deserialize(byte[] buffer) {
      var instance = new ChangePlayerNameRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ChangePlayerNameRequest Deserialize(byte[] buffer, ChangePlayerNameRequest instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads until the end of the stream, so the message must fill the rest of it.
    /// </summary>
    public static ChangePlayerNameRequest Deserialize(Stream stream, ChangePlayerNameRequest instance) {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // 10 = field 1 << 3 | wire type 2 (length-delimited).
          case 10:
            instance.NewName = ProtocolParser.ReadString(stream);
            continue;
          // 16 = field 2 << 3 | wire type 0 (varint).
          case 16:
            // The value is read as 64 bits and only the low 32 bits are kept. This undoes the sign
            // extension Serialize applies, so -1 goes out as a ten-byte varint and comes back as
            // -1.
            instance.ConsumableWodId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          // 24 = field 3 << 3 | wire type 0.
          case 24:
            instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
            continue;
          default:
          {
            // Any other key is decoded in full and its value skipped, which tolerates fields this
            // class does not define.
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            // Field number 0 only appears when the reader is misaligned.
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static ChangePlayerNameRequest DeserializeLengthDelimited(Stream stream, ChangePlayerNameRequest instance) {
      // Limit = prefix + Position after the prefix. For example, prefix 9 read up to Position 2
      // ends the message at 11.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Early end of stream inside a bounded message is an error, not a normal stop.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.NewName = ProtocolParser.ReadString(stream);
            continue;
          case 16:
            instance.ConsumableWodId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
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
      // Overrunning the declared end, for example with a long name string, is rejected.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static ChangePlayerNameRequest DeserializeLength(Stream stream, int length, ChangePlayerNameRequest instance) {
      // The caller has already supplied the byte count, so no prefix is read.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.NewName = ProtocolParser.ReadString(stream);
            continue;
          case 16:
            instance.ConsumableWodId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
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
    
    public static void Serialize(Stream stream, ChangePlayerNameRequest instance) {
      
      // A null name writes nothing. An empty name still writes key 10 and reads back as "".
      if (instance.NewName != null)
      {
        stream.WriteByte(10);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.NewName));
      }
      
      // The id and the flag have no null check, so they are written even at their defaults. The
      // smallest output is therefore 4 bytes: 16, 0, 24, 0.
      stream.WriteByte(16);
      // Casting a negative int to ulong sign-extends it to 64 bits, which the reader's cast to int
      // then truncates back.
      ProtocolParser.WriteUInt64(stream, (ulong)instance.ConsumableWodId);
      
      stream.WriteByte(24);
      ProtocolParser.WriteBool(stream, instance.PurchaseAndUse);
    }
    
    public static byte[] SerializeToBytes(ChangePlayerNameRequest instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, ChangePlayerNameRequest instance) {
      // Serializes to an array first so that its byte length can be written as the prefix.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
