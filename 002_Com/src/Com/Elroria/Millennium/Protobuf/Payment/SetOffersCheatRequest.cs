/*
 * Encodes and decodes two protocol buffer messages. The request carries a repeated list of ints in
 * field 1, one varint each; the response carries an ErrorMessage in field 1 as a nested
 * length-delimited message. Both classes have the same shape: static factory overloads build a
 * fresh instance and pass it to one of three readers, which differ only in where reading stops
 * (end of stream, a varint length prefix, or a caller-given length). Serialize writes the fields
 * directly, and SerializeToBytes and SerializeLengthDelimited wrap it to produce a byte array or a
 * length-prefixed copy.
 */
#pragma warning disable 1591

#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using pbc = global::System.Collections.Generic;
#endregion
namespace Com.Elroria.Millennium.Protobuf.Payment {

  #region Messages
  [global::System.Serializable]
  public class SetOffersCheatRequest : pb::IProtoBuf {
    /// <summary>
    /// Holds one element per field-1 entry read. A null list and an empty list both serialize to no
    /// bytes, and every reader replaces null with an empty list, so either one decodes back as an
    /// empty list.
    /// </summary>
    public pbc::List<int> OfferCharacteristicWodId;

    /// <summary>
    /// Decodes into this instance, so the values read are appended to whatever the list already
    /// holds rather than replacing it.
    /// </summary>
    public pb::IProtoBuf ToObject(byte[] buffer)
    {
      return SetOffersCheatRequest.Deserialize (buffer, this);
    }

    public static SetOffersCheatRequest Deserialize(global::System.IO.Stream stream)
    {
      SetOffersCheatRequest instance = new SetOffersCheatRequest();
      SetOffersCheatRequest.Deserialize(stream, instance);
      return instance;
    }

    public static SetOffersCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      SetOffersCheatRequest instance = new SetOffersCheatRequest();
      SetOffersCheatRequest.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static SetOffersCheatRequest DeserializeLength(global::System.IO.Stream stream, int length)
    {
      SetOffersCheatRequest instance = new SetOffersCheatRequest();
      SetOffersCheatRequest.DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// Uses the read-to-end reader, so the buffer must contain one unprefixed message and nothing
    /// after it.
    /// </summary>
    public static SetOffersCheatRequest Deserialize(byte[] buffer)
    {
      SetOffersCheatRequest instance = new SetOffersCheatRequest();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        SetOffersCheatRequest.Deserialize(ms, instance);
      return instance;
    }

    public static SetOffersCheatRequest Deserialize(byte[] buffer, SetOffersCheatRequest instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        SetOffersCheatRequest.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// The list is created before reading, so input with no field 1 still gives an empty list
    /// rather than null. Reading ends when ReadByte returns -1: the inner break leaves the switch
    /// and the outer break leaves the loop.
    /// </summary>
    public static SetOffersCheatRequest Deserialize(global::System.IO.Stream stream, SetOffersCheatRequest instance)
    {
      if (instance.OfferCharacteristicWodId == null)
        instance.OfferCharacteristicWodId = new pbc::List<int>();
      while (true)
      {
        int key = stream.ReadByte();
        switch (key)
        {
          case -1:
            break;
          // Key 8 is field 1 with wire type 0 (1 << 3 | 0), which carries one varint per element.
          case 8:
            // The varint is read as 64 bits and narrowed, which reverses how Serialize widens
            // negative values. For example, -1 is written as the ulong 0xFFFFFFFFFFFFFFFF, a
            // ten-byte varint, and an unchecked cast back to int gives -1 again.
            instance.OfferCharacteristicWodId.Add((int) pb::ProtocolParser.ReadUInt64(stream));
            continue;
          default:
            // Any other byte starts a key that ReadKey may extend with more bytes. Field 0 is
            // invalid in protocol buffers and aborts the read, while other unknown fields are
            // skipped according to their wire type.
            pb::Key keyObj = pb::ProtocolParser.ReadKey((byte) key, stream);
            uint field = keyObj.Field;
            if (field == 0U)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, keyObj);
            continue;
        }
        break;
      }
      return instance;
    }

    public static SetOffersCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream, SetOffersCheatRequest instance)
    {
      if (instance.OfferCharacteristicWodId == null)
        instance.OfferCharacteristicWodId = new pbc::List<int>();
      // The varint byte count is read first, so the limit is measured from just after the prefix.
      // For example, a prefix of 3 read at position 10 leaves Position at 11 and sets limit to 14.
      long limit = (long) pb::ProtocolParser.ReadUInt32(stream) + stream.Position;
      while (stream.Position < limit)
      {
        int key = stream.ReadByte();
        switch (key)
        {
          case -1:
            // The stream ended before the declared length was used up.
            throw new global::System.IO.EndOfStreamException();
          case 8:
            instance.OfferCharacteristicWodId.Add((int) pb::ProtocolParser.ReadUInt64(stream));
            continue;
          default:
            pb::Key keyObj = pb::ProtocolParser.ReadKey((byte) key, stream);
            uint field = keyObj.Field;
            if (field == 0U)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, keyObj);
            continue;
        }
      }
      // A varint or skipped field that crosses the limit leaves Position past it, and that case is
      // reported here instead of being accepted.
      if (stream.Position != limit)
         throw new pb::ProtocolBufferException("Read past max limit");
      return instance;
    }

    public static SetOffersCheatRequest DeserializeLength(global::System.IO.Stream stream, int length, SetOffersCheatRequest instance)
    {
      if (instance.OfferCharacteristicWodId == null)
        instance.OfferCharacteristicWodId = new pbc::List<int>();
      // Same as DeserializeLengthDelimited, except that the length comes from the caller and no
      // prefix is read.
      long limit = stream.Position + (long) length;
      while (stream.Position < limit)
      {
        int key = stream.ReadByte();
        switch (key)
        {
          case -1:
            throw new global::System.IO.EndOfStreamException();
          case 8:
            instance.OfferCharacteristicWodId.Add((int) pb::ProtocolParser.ReadUInt64(stream));
            continue;
          default:
            pb::Key keyObj = pb::ProtocolParser.ReadKey((byte) key, stream);
            uint field = keyObj.Field;
            if (field == 0U)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, keyObj);
            continue;
        }
      }
      if (stream.Position != limit)
         throw new pb::ProtocolBufferException("Read past max limit");
      return instance;
    }

    public byte[] ToBytes()
    {
      return SetOffersCheatRequest.SerializeToBytes(this);
    }

    public static void Serialize(global::System.IO.Stream stream, SetOffersCheatRequest instance)
    {
      global::System.IO.MemoryStream memoryStream = pb::ProtocolParser.Stack.Pop();
      // Writes a key byte 8 and a varint for each element in list order, without packing, and
      // writes nothing for a null or empty list. The casts to ulong sign-extend negative ints to
      // 64 bits, which the reader later narrows back.
      if (instance.OfferCharacteristicWodId != null)
      {
        foreach (int characteristicWodId in instance.OfferCharacteristicWodId)
        {
          stream.WriteByte((byte) 8);
          pb::ProtocolParser.WriteUInt64(stream, (ulong) characteristicWodId);
        }
      }
      pb::ProtocolParser.Stack.Push(memoryStream);
    }


    /// <summary>
    /// Serializes into a growable MemoryStream and copies its contents out; for a null or empty
    /// list the returned array is empty.
    /// </summary>
    public static byte[] SerializeToBytes(SetOffersCheatRequest instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        SetOffersCheatRequest.Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, SetOffersCheatRequest instance)
    {
      // The body is built as an array first so that its length is known for the varint prefix
      // written ahead of it.
      byte[] buffer = SetOffersCheatRequest.SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }

  /// <summary>
  /// Response message holding only an optional ErrorMessage in field 1. Its readers and writers
  /// follow the same stopping rules as SetOffersCheatRequest and differ only in how the field is
  /// handled.
  /// </summary>
  [global::System.Serializable]
  public class SetOffersCheatResponse : pb::IProtoBuf {
    /// <summary>
    /// Stays null when field 1 is absent. Serialize writes nothing for null, so an empty payload
    /// round-trips to a null Error.
    /// </summary>
    public ErrorMessage Error;

    public pb::IProtoBuf ToObject(byte[] buffer)
    {
      return SetOffersCheatResponse.Deserialize (buffer, this);
    }

    public static SetOffersCheatResponse Deserialize(global::System.IO.Stream stream)
    {
      SetOffersCheatResponse instance = new SetOffersCheatResponse();
      SetOffersCheatResponse.Deserialize(stream, instance);
      return instance;
    }

    public static SetOffersCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      SetOffersCheatResponse instance = new SetOffersCheatResponse();
      SetOffersCheatResponse.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static SetOffersCheatResponse DeserializeLength(global::System.IO.Stream stream, int length)
    {
      SetOffersCheatResponse instance = new SetOffersCheatResponse();
      SetOffersCheatResponse.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static SetOffersCheatResponse Deserialize(byte[] buffer)
    {
      SetOffersCheatResponse instance = new SetOffersCheatResponse();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        SetOffersCheatResponse.Deserialize(ms, instance);
      return instance;
    }

    public static SetOffersCheatResponse Deserialize(byte[] buffer, SetOffersCheatResponse instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        SetOffersCheatResponse.Deserialize(ms, instance);
      return instance;
    }

    public static SetOffersCheatResponse Deserialize(global::System.IO.Stream stream, SetOffersCheatResponse instance)
    {
      // Reads until ReadByte returns -1. Key 10 is field 1 with wire type 2 (1 << 3 | 2), and a
      // second occurrence is merged into the existing ErrorMessage instead of replacing it.
      while (true)
      {
        int key = stream.ReadByte();
        switch (key)
        {
          case -1:
            break;
          case 10:
            if (instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          default:
            // Keys other than 10 are completed by ReadKey. Field 0 throws, and any other unknown
            // field is skipped.
            pb::Key keyObj = pb::ProtocolParser.ReadKey((byte) key, stream);
            uint field = keyObj.Field;
            if (field == 0U)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, keyObj);
            continue;
        }
        break;
      }
      return instance;
    }

    public static SetOffersCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream, SetOffersCheatResponse instance)
    {
      // The limit is the varint prefix plus the position after reading it, so the stream must
      // support Position.
      long limit = (long) pb::ProtocolParser.ReadUInt32(stream) + stream.Position;
      while (stream.Position < limit)
      {
        int key = stream.ReadByte();
        switch (key)
        {
          case -1:
            throw new global::System.IO.EndOfStreamException();
          case 10:
            if (instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          default:
            pb::Key keyObj = pb::ProtocolParser.ReadKey((byte) key, stream);
            uint field = keyObj.Field;
            if (field == 0U)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, keyObj);
            continue;
        }
      }
      // Catches a nested ErrorMessage or skipped field that read beyond the declared length.
      if (stream.Position != limit)
         throw new pb::ProtocolBufferException("Read past max limit");
      return instance;
    }

    public static SetOffersCheatResponse DeserializeLength(global::System.IO.Stream stream, int length, SetOffersCheatResponse instance)
    {
      // The caller gives the length, so no prefix is read before the loop.
      long limit = stream.Position + (long) length;
      while (stream.Position < limit)
      {
        int key = stream.ReadByte();
        switch (key)
        {
          case -1:
            throw new global::System.IO.EndOfStreamException();
          case 10:
            if (instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          default:
            pb::Key keyObj = pb::ProtocolParser.ReadKey((byte) key, stream);
            uint field = keyObj.Field;
            if (field == 0U)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, keyObj);
            continue;
        }
      }
      if (stream.Position != limit)
         throw new pb::ProtocolBufferException("Read past max limit");
      return instance;
    }

    public byte[] ToBytes()
    {
      return SetOffersCheatResponse.SerializeToBytes(this);
    }

    public static void Serialize(global::System.IO.Stream stream, SetOffersCheatResponse instance)
    {
      // The nested message's length has to come before its bytes, so the message is first written
      // to a scratch MemoryStream borrowed from ProtocolParser.Stack. The key byte goes to the
      // output before that, followed by the length varint and then the buffered bytes.
      global::System.IO.MemoryStream memoryStream = pb::ProtocolParser.Stack.Pop();
      if (instance.Error != null)
      {
        stream.WriteByte((byte) 10);
        // The borrowed stream may still hold another message's bytes, so it is emptied before
        // reuse.
        memoryStream.SetLength(0L);
        ErrorMessage.Serialize((global::System.IO.Stream) memoryStream, instance.Error);
        uint length = (uint) memoryStream.Length;
        pb::ProtocolParser.WriteUInt32(stream, length);
        memoryStream.WriteTo(stream);
      }
      // Returns the scratch stream to the stack so that later Serialize calls can reuse it.
      pb::ProtocolParser.Stack.Push(memoryStream);
    }


    public static byte[] SerializeToBytes(SetOffersCheatResponse instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        SetOffersCheatResponse.Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, SetOffersCheatResponse instance)
    {
      // The length prefix needs the finished body, which is why the output goes through
      // SerializeToBytes first.
      byte[] buffer = SetOffersCheatResponse.SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }


  #endregion
  
}

#pragma warning restore 1591
