/*
 * Maps a purchase response message to and from the protocol buffer wire format. The fields are an
 * optional ErrorMessage (field 1), a repeated Quantity list (field 2), an optional Stat (field 3)
 * and a second repeated Quantity list (field 4). Every reader overload funnels into one of three
 * loops: read to end of stream, read up to a varint length prefix, or read up to a caller-given
 * length. Nested messages are read and written length-delimited through the nested types' own
 * methods. Writing borrows a scratch MemoryStream from ProtocolParser.Stack and returns it at the
 * end.
 */
#pragma warning disable 1591, 0612, 3021, 8981
using pb = global::SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Catalog
{
  [global::System.Serializable]
    public class PurchaseItemFromAllianceStoreResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
  {

    /// <summary>
    /// Field 1, key byte 10. A null value is left off the wire, and a read into an instance that
    /// already holds one merges into it rather than replacing it.
    /// </summary>
    public ErrorMessage Error;

    /// <summary>
    /// Field 2, key byte 18. Each element is its own key-plus-length record, so reading appends one
    /// Quantity per record found.
    /// </summary>
    public System.Collections.Generic.List<Commons.Quantity> UpdatedAllianceStoreItems;

    /// <summary>
    /// Field 3, key byte 26. It is optional and merged like Error.
    /// </summary>
    public Commons.Stat LoyaltyPointsStat;

    /// <summary>
    /// Field 4, key byte 34. It is encoded and read exactly like UpdatedAllianceStoreItems.
    /// </summary>
    public System.Collections.Generic.List<Commons.Quantity> InventoryList;

        #region IProtoBuf implemented

    /// <summary>
    /// Merges the buffer into this object rather than a fresh one, so list fields grow and returns
    /// this same instance.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return PurchaseItemFromAllianceStoreResponse.Deserialize(buffer, this);
    }

    /// <summary>
    /// Consumes the stream until ReadByte returns -1. The stream must therefore hold exactly one
    /// message and nothing after it.
    /// </summary>
    public static PurchaseItemFromAllianceStoreResponse Deserialize(global::System.IO.Stream stream)
    {
      global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.PurchaseItemFromAllianceStoreResponse instance = new Com.Elroria.Millennium.Protobuf.Alliance.Catalog.PurchaseItemFromAllianceStoreResponse();
      Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Expects a varint byte count before the message body. This is the form used when the message
    /// is nested or several are packed into one stream.
    /// </summary>
    public static PurchaseItemFromAllianceStoreResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.PurchaseItemFromAllianceStoreResponse instance = new Com.Elroria.Millennium.Protobuf.Alliance.Catalog.PurchaseItemFromAllianceStoreResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    /// <summary>
    /// The caller supplies the byte count instead of reading a prefix from the stream.
    /// </summary>
    public static PurchaseItemFromAllianceStoreResponse DeserializeLength(global::System.IO.Stream stream, int length)
    {
      global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.PurchaseItemFromAllianceStoreResponse instance = new Com.Elroria.Millennium.Protobuf.Alliance.Catalog.PurchaseItemFromAllianceStoreResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.PurchaseItemFromAllianceStoreResponse Deserialize(byte[] buffer)
    {
      global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.PurchaseItemFromAllianceStoreResponse instance = new Com.Elroria.Millennium.Protobuf.Alliance.Catalog.PurchaseItemFromAllianceStoreResponse();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Fills the given instance with merge semantics, so repeated fields append to whatever the
    /// lists already contain.
    /// </summary>
    public static PurchaseItemFromAllianceStoreResponse Deserialize(byte[] buffer, PurchaseItemFromAllianceStoreResponse instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        PurchaseItemFromAllianceStoreResponse.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Unbounded reader: end of stream is the only normal stop, and unknown fields are skipped
    /// rather than rejected.
    /// </summary>
    public static global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.PurchaseItemFromAllianceStoreResponse Deserialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.PurchaseItemFromAllianceStoreResponse instance)
    {
      // Creating the lists up front lets cases 18 and 34 call Add without null checks. Existing
      // lists are kept, so reusing an instance accumulates entries.
      if(instance.UpdatedAllianceStoreItems == null)
        instance.UpdatedAllianceStoreItems = new System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.InventoryList == null)
        instance.InventoryList = new System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      while (true)
      {
        // The first key byte is matched directly. Keys that fit in one byte with the expected wire
        // type hit the numbered cases.
        int num = stream.ReadByte();
        if (num == -1)
          break;
        switch (num)
        {
          default:
            // Reached for unknown fields, multi-byte keys, or a known field number with an
            // unexpected wire type (for example byte 8, field 1 as a varint), which is skipped,
            // not read. Field number 0 is never valid, so it is treated as corruption.
            pb::Key key = pb::ProtocolParser.ReadKey((byte) num, stream);
            if (key.Field == 0U)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
          // 10 = (1 << 3) | 2, meaning field 1 with length-delimited wire type.
          case 10:
            if (instance.Error == null)
            {
                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            }
            else
            {
                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            }
            continue;
          case 18:
            // 18 = (2 << 3) | 2. The nested reader consumes its own length prefix.
            instance.UpdatedAllianceStoreItems.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            if (instance.LoyaltyPointsStat == null)
            {
                instance.LoyaltyPointsStat = Commons.Stat.DeserializeLengthDelimited(stream);
            }
            else
            {
                Commons.Stat.DeserializeLengthDelimited(stream, instance.LoyaltyPointsStat);
            }
            continue;
          case 34:
            // 34 = (4 << 3) | 2, which appends to the inventory list.
            instance.InventoryList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
        }
      }
      return instance;
    }

    public static global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.PurchaseItemFromAllianceStoreResponse DeserializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.PurchaseItemFromAllianceStoreResponse instance)
    {
      if(instance.UpdatedAllianceStoreItems == null)
        instance.UpdatedAllianceStoreItems = new System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.InventoryList == null)
        instance.InventoryList = new System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      // The prefix gives the body size, and adding the position after the prefix gives an absolute
      // end. For example, a prefix of 7 read leaving Position at 100 gives limit 107. This needs a
      // stream that reports Position.
      long limit = (long) pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Reading must land exactly on the limit. Overshooting means a field straddled the
        // declared boundary and is reported as an error.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          throw new pb::ProtocolBufferException("Read past max limit");
        }
        int num = stream.ReadByte();
        // Running out of bytes before the limit means the stream is truncated, unlike the
        // unbounded reader, where end of stream is the normal stop.
        if (num == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (num)
        {
          default:
            pb::Key key = pb::ProtocolParser.ReadKey((byte) num, stream);
            if (key.Field == 0U)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
          case 10:
            if (instance.Error == null)
            {
                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            }
            else
            {
                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            }
            continue;
          case 18:
            instance.UpdatedAllianceStoreItems.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            if (instance.LoyaltyPointsStat == null)
            {
                instance.LoyaltyPointsStat = Commons.Stat.DeserializeLengthDelimited(stream);
            }
            else
            {
                Commons.Stat.DeserializeLengthDelimited(stream, instance.LoyaltyPointsStat);
            }
            continue;
          case 34:
            instance.InventoryList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
        }
      }
      return instance;
    }

    public static global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.PurchaseItemFromAllianceStoreResponse DeserializeLength(global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.PurchaseItemFromAllianceStoreResponse instance)
    {
      if(instance.UpdatedAllianceStoreItems == null)
        instance.UpdatedAllianceStoreItems = new System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.InventoryList == null)
        instance.InventoryList = new System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      // Same bounded loop as the prefixed reader, but the end is Position plus the given length,
      // with no prefix read.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          throw new pb::ProtocolBufferException("Read past max limit");
        }
        int num = stream.ReadByte();
        if (num == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (num)
        {
          default:
            pb::Key key = pb::ProtocolParser.ReadKey((byte) num, stream);
            if (key.Field == 0U)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
          case 10:
            if (instance.Error == null)
            {
                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            }
            else
            {
                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            }
            continue;
          case 18:
            instance.UpdatedAllianceStoreItems.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            if (instance.LoyaltyPointsStat == null)
            {
                instance.LoyaltyPointsStat = Commons.Stat.DeserializeLengthDelimited(stream);
            }
            else
            {
                Commons.Stat.DeserializeLengthDelimited(stream, instance.LoyaltyPointsStat);
            }
            continue;
          case 34:
            instance.InventoryList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
        }
      }
      return instance;
    }

    public byte[] ToBytes()
    {
      return PurchaseItemFromAllianceStoreResponse.SerializeToBytes(this);
    }

    public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.PurchaseItemFromAllianceStoreResponse instance)
    {
      // One pooled scratch stream is reused for every nested message in this call and is pushed
      // back at the end.
      global::System.IO.MemoryStream memStream = pb::ProtocolParser.Stack.Pop();
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // Clearing first matters because the length written next is memStream.Length. Leftover
        // bytes from a previous nested message would inflate it and get copied out.
        memStream.SetLength(0L);
        ErrorMessage.Serialize(memStream, instance.Error);
        // For example, a nested body of 5 bytes produces key 10, varint 5, then those 5 bytes on
        // the outer stream.
        uint num = (uint) memStream.Length;
        pb::ProtocolParser.WriteUInt32(stream, num);
        memStream.WriteTo(stream);
      }
      // A null or empty list writes nothing, and reading that back yields an empty list, not null.
      if (instance.UpdatedAllianceStoreItems != null)
      {
        foreach (global::Com.Elroria.Millennium.Protobuf.Commons.Quantity updatedAllianceStoreItem in instance.UpdatedAllianceStoreItems)
        {
          stream.WriteByte(18);
          memStream.SetLength(0L);
          global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(memStream, updatedAllianceStoreItem);
          uint num = (uint) memStream.Length;
          pb::ProtocolParser.WriteUInt32(stream, num);
          memStream.WriteTo(stream);
        }
      }
      if (instance.LoyaltyPointsStat != null)
      {
        stream.WriteByte(26);
        memStream.SetLength(0L);
        Commons.Stat.Serialize(memStream, instance.LoyaltyPointsStat);
        uint num = (uint) memStream.Length;
        pb::ProtocolParser.WriteUInt32(stream, num);
        memStream.WriteTo(stream);
      }
      if (instance.InventoryList != null)
      {
        foreach (global::Com.Elroria.Millennium.Protobuf.Commons.Quantity inventoryListItem in instance.InventoryList)
        {
          stream.WriteByte(34);
          memStream.SetLength(0L);
          global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(memStream, inventoryListItem);
          uint num = (uint) memStream.Length;
          pb::ProtocolParser.WriteUInt32(stream, num);
          memStream.WriteTo(stream);
        }
      }
      // Returns the borrowed buffer to the shared pool for the next Serialize call.
      pb::ProtocolParser.Stack.Push(memStream);
    }

    public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.PurchaseItemFromAllianceStoreResponse instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.PurchaseItemFromAllianceStoreResponse.Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.PurchaseItemFromAllianceStoreResponse instance)
    {
      // Serializes into a temporary array first, because the length prefix must be known before
      // the body is written.
      byte[] data = global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.PurchaseItemFromAllianceStoreResponse.SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint) data.Length);
      stream.Write(data, 0, data.Length);
    }
    #endregion

  }

}
