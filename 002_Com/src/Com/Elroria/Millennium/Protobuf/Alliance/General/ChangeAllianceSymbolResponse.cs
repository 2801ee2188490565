/*
 * Encodes and decodes the reply to a symbol change. It has an optional error and an optional
 * alliance as nested messages in fields 1 and 2, and repeated remaining quantities and stats in
 * fields 3 and 4. All four fields are length-delimited. Readers hand each nested field to that
 * type's DeserializeLengthDelimited, which reads the field's own length prefix. Serialize writes
 * each nested message into a scratch stream borrowed from ProtocolParser.Stack, so its length can
 * be written before its bytes, and returns the scratch stream when done. The two lists are created
 * on read when null and are appended to, never cleared.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.General {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// The changed alliance and what the change cost.
  /// </summary>
  [global::System.Serializable]
  public class ChangeAllianceSymbolResponse : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1. It is left out on write when null, and stays null after a read that carries no key
    /// 10.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    
    /// <summary>
    /// Field 2. It is skipped on write when null.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Alliance.Alliance Alliance;
    
    /// <summary>
    /// Field 3, repeated. Each element is written as its own length-delimited entry under key 26.
    /// </summary>
    public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> RemainingConsumable;
    
    /// <summary>
    /// Field 4, repeated, encoded the same way as RemainingConsumable but under key 34.
    /// </summary>
    public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
    
    #endregion
    
    #region Constructors
    
    public ChangeAllianceSymbolResponse() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Decodes into this instance and returns it. The lists keep what they already hold and grow,
    /// while Error and Alliance are merged into rather than replaced.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)ChangeAllianceSymbolResponse.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static ChangeAllianceSymbolResponse Deserialize(Stream stream) {
      var instance = new ChangeAllianceSymbolResponse();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ChangeAllianceSymbolResponse DeserializeLengthDelimited(Stream stream) {
      var instance = new ChangeAllianceSymbolResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ChangeAllianceSymbolResponse DeserializeLength(Stream stream, int length) {
      var instance = new ChangeAllianceSymbolResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static ChangeAllianceSymbolResponse Deserialize(byte[] buffer) {
      var instance = new ChangeAllianceSymbolResponse();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ChangeAllianceSymbolResponse Deserialize(byte[] buffer, ChangeAllianceSymbolResponse instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// The lists are created before the loop so repeated entries can be appended. A reply with no
    /// entries still ends with empty, non-null lists.
    /// </summary>
    public static ChangeAllianceSymbolResponse Deserialize(Stream stream, ChangeAllianceSymbolResponse instance) {
      if (instance.RemainingConsumable == null)
        instance.RemainingConsumable = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if (instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // Key 10 is field 1 with wire type 2. A first occurrence creates a new ErrorMessage. A
          // later one is read into the existing object, so fields it does not carry keep their
          // earlier values.
          case 10:
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // Key 18 is field 2. It follows the same create-or-merge rule as the error.
          case 18:
            if (instance.Alliance == null)
              instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            continue;
          // Each key 26 adds one new Quantity, read from its own length-prefixed block. The order
          // on the wire is kept in the list.
          case 26:
            instance.RemainingConsumable.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          default:
          {
            // An unknown key is decoded in full and its value skipped by wire type. Field number 0
            // is invalid and stops the parse.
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
    
    public static ChangeAllianceSymbolResponse DeserializeLengthDelimited(Stream stream, ChangeAllianceSymbolResponse instance) {
      if (instance.RemainingConsumable == null)
        instance.RemainingConsumable = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if (instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // The prefix gives the body length, and adding Position makes it an absolute end. The nested
      // readers called below use their own prefixes inside this range.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if (instance.Alliance == null)
              instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            continue;
          case 26:
            instance.RemainingConsumable.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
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
      // If a nested block overruns the stated end, Position lands beyond limit and the message is
      // rejected.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static ChangeAllianceSymbolResponse DeserializeLength(Stream stream, int length, ChangeAllianceSymbolResponse instance) {
      if (instance.RemainingConsumable == null)
        instance.RemainingConsumable = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if (instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // The end comes from the caller's length instead of a prefix. The field handling is the same
      // as in the other two readers.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if (instance.Alliance == null)
              instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            continue;
          case 26:
            instance.RemainingConsumable.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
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
    
    /// <summary>
    /// One scratch stream is taken and reused for every nested field. SetLength(0) empties it
    /// before each use, so bytes from the previous field never carry into the next.
    /// </summary>
    public static void Serialize(Stream stream, ChangeAllianceSymbolResponse instance) {
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        // The length must precede the body on the wire, and it is known only once the body has
        // been written into the scratch stream. Example: an ErrorMessage whose encoding is 5 bytes
        // goes out as 0A 05 followed by those 5 bytes.
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.Alliance != null)
      {
        stream.WriteByte(18);
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Alliance.Alliance.Serialize(msField, instance.Alliance);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      // Each list element gets its own key and length prefix. An empty or null list writes nothing
      // at all.
      if (instance.RemainingConsumable != null)
      {
        foreach (var i in instance.RemainingConsumable)
        {
          stream.WriteByte(26);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      
      if (instance.StatList != null)
      {
        foreach (var i in instance.StatList)
        {
          stream.WriteByte(34);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, i);
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      // Hands the scratch stream back to the shared stack so the next Serialize call can take it
      // again.
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(ChangeAllianceSymbolResponse instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// The nested fields are already length-prefixed inside the body. This adds one more prefix
    /// covering the whole message.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, ChangeAllianceSymbolResponse instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
