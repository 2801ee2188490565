/*
 * Encodes and decodes one wished catalog item in protocol buffer wire format: an item id in field
 * 1 and the ids of the members who wished for it as repeated field 2. The byte-array and stream
 * readers all funnel into the three two-argument deserializers, which differ only in where they
 * stop: at end of stream, at a varint length prefix, or at a length the caller gives. Writing goes
 * through Serialize, which SerializeToBytes and SerializeLengthDelimited wrap. Readers fill an
 * instance in place, so a reused instance keeps the list entries it already had and new ones are
 * appended.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.Catalog {
  #region Global Usings

  using global::System;
  using global::System.Text;
  using global::System.IO;
  using global::System.Collections.Generic;
  using global::SilentOrbit.ProtocolBuffers;
  
  #endregion
  
  
  #region Messages
  
  /// <summary>
  /// A catalog item on the alliance wish list, with the members that wished for it.
  /// </summary>
  [global::System.Serializable]
  public class WishedItem : IProtoBuf {
    #region Fields
    
    /// <summary>
    /// Field 1, sent as a varint. Serialize writes it even when it is 0, and a read that never
    /// meets key 8 leaves the current value untouched.
    /// </summary>
    public int ItemWodId;
    
    /// <summary>
    /// Field 2, repeated. Each id travels under its own key byte rather than as one packed block.
    /// Every deserializer creates the list when it is null and then appends to it, so after a read
    /// it is never null.
    /// </summary>
    public List<long> MemberIdsWishedItem;
    
    #endregion
    
    #region Constructors
    
    public WishedItem() {
    }
    
    #endregion
    
    #region Object methods
    
    /// <summary>
    /// Parses the whole buffer into this same object and returns it. Earlier list entries stay and
    /// new ones are added after them.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) {
      return (IProtoBuf)WishedItem.Deserialize(buffer, this);
    }
    
    #region Deserialize
    
    public static WishedItem Deserialize(Stream stream) {
      var instance = new WishedItem();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static WishedItem DeserializeLengthDelimited(Stream stream) {
      var instance = new WishedItem();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static WishedItem DeserializeLength(Stream stream, int length) {
      var instance = new WishedItem();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static WishedItem Deserialize(byte[] buffer) {
      var instance = new WishedItem();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static WishedItem Deserialize(byte[] buffer, WishedItem instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads key/value pairs until ReadByte returns -1, so the stream must hold this message and
    /// nothing after it. A key byte is (field number &lt;&lt; 3) | wire type: 8 is field 1 as a
    /// varint and 16 is field 2 as a varint.
    /// </summary>
    public static WishedItem Deserialize(Stream stream, WishedItem instance) {
      if (instance.MemberIdsWishedItem == null)
        instance.MemberIdsWishedItem = new List<long>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          break;
        switch (keyByte)
        {
          case 8:
            // The value is read as 64 bits and cut to int. A negative id that Serialize wrote as a
            // 10-byte varint, such as -1, therefore comes back as -1.
            instance.ItemWodId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.MemberIdsWishedItem.Add((long)ProtocolParser.ReadUInt64(stream));
            continue;
          default:
          {
            // Any other key, including a multi-byte key for a high field number, is decoded in
            // full and its value is skipped according to its wire type. Field number 0 is never
            // valid in protocol buffers, so it stops the parse.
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
    
    public static WishedItem DeserializeLengthDelimited(Stream stream, WishedItem instance) {
      if (instance.MemberIdsWishedItem == null)
        instance.MemberIdsWishedItem = new List<long>();
      // The prefix gives the body's byte count, and adding Position turns it into an absolute end,
      // so the stream must support Position. Example: a prefix 04 read at position 10 leaves
      // Position at 11, so limit is 15.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Inside a known length, running out of stream early is an error, unlike in the open-ended
        // reader.
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.ItemWodId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.MemberIdsWishedItem.Add((long)ProtocolParser.ReadUInt64(stream));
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
      // A value that runs across the boundary leaves Position past limit. That case is caught here
      // rather than letting the read continue into whatever follows.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    public static WishedItem DeserializeLength(Stream stream, int length, WishedItem instance) {
      if (instance.MemberIdsWishedItem == null)
        instance.MemberIdsWishedItem = new List<long>();
      // Works like the length-delimited reader, but the body size comes from the caller instead of
      // from a prefix in the stream.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte==-1) 
          throw new EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.ItemWodId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.MemberIdsWishedItem.Add((long)ProtocolParser.ReadUInt64(stream));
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
    /// Writes field 1 unconditionally, then one key 16 and a varint for each list entry. A null
    /// list writes nothing for field 2. Example: ItemWodId 7 with members 3 and 4 gives 08 07 10 03
    /// 10 04.
    /// </summary>
    public static void Serialize(Stream stream, WishedItem instance) {
      
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemWodId);
      
      if (instance.MemberIdsWishedItem != null)
      {
        foreach (var i in instance.MemberIdsWishedItem)
        {
          stream.WriteByte(16);
          ProtocolParser.WriteUInt64(stream, (ulong)i);
        }
      }
    }
    
    public static byte[] SerializeToBytes(WishedItem instance) {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// The body is built in full first because its byte count has to come before it. The count is a
    /// varint, so a 6-byte body goes out as 06 followed by the six bytes.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, WishedItem instance) {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    
    #endregion
  }
  #endregion
}
