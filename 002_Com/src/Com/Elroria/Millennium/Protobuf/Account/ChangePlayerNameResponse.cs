/*
 * Carries the outcome of a rename: an optional error, the player, and two repeated lists of
 * quantities and stats. It converts them to and from protocol buffer bytes. Each reader first
 * makes sure both lists exist, then matches keys for the four fields. Embedded messages are read
 * by their own length-delimited readers, and list items are appended one per key. Serialize
 * borrows one MemoryStream from ProtocolParser.Stack and reuses it for every embedded value. It
 * clears the stream, serializes the value into it to learn its length, writes the length, and
 * copies the bytes across. It pushes the stream back at the end.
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
  /// The renamed player and what the rename cost.
  /// </summary>
  [global::System.Serializable]
  public class ChangePlayerNameResponse : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, an embedded message. It is omitted while null.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    
    /// <summary>
    /// Field 2, an embedded message. It is omitted while null.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Player.Player Player;
    
    /// <summary>
    /// Field 3, repeated. Each element is written under its own key, and every occurrence on the
    /// wire adds one element.
    /// </summary>
    public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> RemainingConsumable;
    
    /// <summary>
    /// Field 4, repeated, handled the same way as RemainingConsumable.
    /// </summary>
    public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
    
    #endregion
    
    #region Constructors
    
    public ChangePlayerNameResponse() {
    }
    
    #endregion
    
    #region Object methods
    
    public IProtoBuf ToObject(byte[] buffer) {
      // Fills this instance. Lists that already have elements keep them and gain the newly read
      // ones, so decoding twice into the same object duplicates entries.
      return (IProtoBuf)ChangePlayerNameResponse.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static ChangePlayerNameResponse Deserialize(Stream stream) {
      var instance = new ChangePlayerNameResponse();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ChangePlayerNameResponse DeserializeLengthDelimited(Stream stream) {
      var instance = new ChangePlayerNameResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ChangePlayerNameResponse DeserializeLength(Stream stream, int length) {
      var instance = new ChangePlayerNameResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static ChangePlayerNameResponse Deserialize(byte[] buffer) {
      var instance = new ChangePlayerNameResponse();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ChangePlayerNameResponse Deserialize(byte[] buffer, ChangePlayerNameResponse instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Creates the lists before reading, so they are non-null even when the input holds no list
    /// fields, unlike a freshly constructed instance.
    /// </summary>
    public static ChangePlayerNameResponse Deserialize(Stream stream, ChangePlayerNameResponse instance) {
      if (instance.RemainingConsumable == null)
        instance.RemainingConsumable = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if (instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // Runs until the stream ends, so the message must be the last data in the stream.
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          // 10 = field 1 << 3 | wire type 2.
          case 10:
            // A repeated field 1 merges into the existing Error rather than replacing it.
            if (instance.Error == null)
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // 18 = field 2 << 3 | wire type 2. A repeated field 2 is merged into Player in the same
          // way.
          case 18:
            if (instance.Player == null)
              instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
            continue;
          // 26 = field 3 << 3 | wire type 2. Each occurrence is one length-prefixed Quantity that
          // is appended in order.
          case 26:
            instance.RemainingConsumable.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          // 34 = field 4 << 3 | wire type 2. Each occurrence appends one Stat.
          case 34:
            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          default:
          {
            // Unrecognised keys, including multi-byte ones, are decoded and their values skipped.
            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
            // A field number of 0 shows the stream is out of alignment.
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static ChangePlayerNameResponse DeserializeLengthDelimited(Stream stream, ChangePlayerNameResponse instance) {
      // The lists must exist before the loop because cases 26 and 34 call Add on them directly.
      if (instance.RemainingConsumable == null)
        instance.RemainingConsumable = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if (instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // Converts the prefix to an absolute end. For example, prefix 40 read up to Position 4 gives
      // a limit of 44.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // A stream that ends before the declared length is truncated input and throws.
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
            if (instance.Player == null)
              instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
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
      // Rejects an embedded message that ran past the outer message's end.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static ChangePlayerNameResponse DeserializeLength(Stream stream, int length, ChangePlayerNameResponse instance) {
      if (instance.RemainingConsumable == null)
        instance.RemainingConsumable = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if (instance.StatList == null)
        instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // Uses a length supplied by the caller in place of a prefix.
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
            if (instance.Player == null)
              instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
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
    
    public static void Serialize(Stream stream, ChangePlayerNameResponse instance) {
      // One pooled scratch stream serves every embedded field below. It is reset before each use
      // and returned after the last one.
      var msField = ProtocolParser.Stack.Pop();
      
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // Clearing the stream drops bytes from the previous field, so Length measures only the
        // current value.
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        // The prefix comes from the measured length. For example, a 5-byte Error is written as 10,
        // 5, then the 5 bytes.
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      if (instance.Player != null)
      {
        stream.WriteByte(18);
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Player.Player.Serialize(msField, instance.Player);
        ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
        msField.WriteTo(stream);
      }
      
      // A null list writes nothing, and so does an empty list, so both read back as an empty list.
      if (instance.RemainingConsumable != null)
      {
        foreach (var i in instance.RemainingConsumable)
        {
          // Every element repeats key 26, so a list of three Quantity items produces three
          // separate length-prefixed entries.
          stream.WriteByte(26);
          // The stream is reset per element, not once per list, so each prefix covers one item.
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
          // Each Stat gets its own key 34 and its own length prefix.
          stream.WriteByte(34);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, i);
          ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
          msField.WriteTo(stream);
        }
      }
      // Puts the scratch stream back on the shared stack so the next Serialize call can reuse it.
      ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(ChangePlayerNameResponse instance) {
      // Serializes into a fresh MemoryStream and copies its contents out as an array.
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, ChangePlayerNameResponse instance) {
      // Builds the whole body first, because the outer length prefix must precede it.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
