/*
 * Holds the answer to an offers query (an optional error, a count of seconds and a list of offers)
 * and converts it to and from protocol buffer bytes. The three readers share one switch on the key
 * byte: field 1 is a nested error message, field 2 a varint, field 3 one offer per occurrence, and
 * any other field is skipped. They differ only in where reading stops. Serialize writes the same
 * fields back, encoding each nested message into a pooled scratch stream first so its length can
 * be written before it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Payment
{
  [global::System.Serializable]
  public class OffersAvailableQueryResponse : pb::IProtoBuf
  {
    /// <summary>
    /// Written only when non-null; on read, a second occurrence merges into the existing object
    /// instead of replacing it.
    /// </summary>
    public ErrorMessage Error;

    /// <summary>
    /// Always written, even when zero; read back as an unsigned varint and cast to long.
    /// </summary>
    public long SecondsUntilReset;

    /// <summary>
    /// Repeated field: each offer arrives as its own field-3 entry, and reading appends to whatever
    /// the list already holds.
    /// </summary>
    public List<Offer> OfferList;

    public OffersAvailableQueryResponse() {}
    
    public pb::IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }
        
    public static OffersAvailableQueryResponse Deserialize(Stream stream)
    {
      OffersAvailableQueryResponse instance = new OffersAvailableQueryResponse();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static OffersAvailableQueryResponse DeserializeLengthDelimited(Stream stream)
    {
      OffersAvailableQueryResponse instance = new OffersAvailableQueryResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static OffersAvailableQueryResponse DeserializeLength(Stream stream, int length)
    {
      OffersAvailableQueryResponse instance = new OffersAvailableQueryResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static OffersAvailableQueryResponse Deserialize(byte[] buffer)
    {
      OffersAvailableQueryResponse instance = new OffersAvailableQueryResponse();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static OffersAvailableQueryResponse Deserialize(byte[] buffer, OffersAvailableQueryResponse instance)
    {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static OffersAvailableQueryResponse Deserialize(Stream stream, OffersAvailableQueryResponse instance)
    {
      // The list is created before the loop so case 26 can append without a null check; an
      // existing list is kept, so deserializing into a reused instance adds to its offers.
      if(instance.OfferList == null)
        instance.OfferList = new List<Offer>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // Key byte 10 is field 1 with wire type 2 (1 << 3 | 2): a length-prefixed nested
          // message.
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // Key byte 16 is field 2 with wire type 0 (2 << 3 | 0): a varint.
          case 16:
            instance.SecondsUntilReset = (long) pb::ProtocolParser.ReadUInt64(stream);
            continue;
          // Key byte 26 is field 3 with wire type 2 (3 << 3 | 2); each occurrence adds one offer.
          case 26:
            instance.OfferList.Add(Offer.DeserializeLengthDelimited(stream));
            continue;
          // Unknown fields, and known fields sent with another wire type (and so another key
          // byte), are skipped according to their wire type.
          default:
            pb::Key key = pb::ProtocolParser.ReadKey((byte)(keyByte), stream);
            uint field = key.Field;
            if (field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance; 
    }
    
    public static OffersAvailableQueryResponse DeserializeLengthDelimited(Stream stream, OffersAvailableQueryResponse instance)
    {
      if(instance.OfferList == null)
        instance.OfferList = new List<Offer>();
      // The length prefix becomes an absolute end position; fields are consumed until Position
      // reaches it, and overshooting it throws after the loop.
      long limit = pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {  
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            instance.SecondsUntilReset = (long) pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            instance.OfferList.Add(Offer.DeserializeLengthDelimited(stream));
            continue;
          default:
            pb::Key key = pb::ProtocolParser.ReadKey((byte)(keyByte), stream);
            uint field = key.Field;
            if (field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      // Ending past the limit means a field's value crossed the message boundary set by the
      // prefix.
      if(stream.Position != limit)
        throw new pb::ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    public static OffersAvailableQueryResponse DeserializeLength(Stream stream, int length, OffersAvailableQueryResponse instance)
    {
      if(instance.OfferList == null)
        instance.OfferList = new List<Offer>();
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {  
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            instance.SecondsUntilReset = (long) pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            instance.OfferList.Add(Offer.DeserializeLengthDelimited(stream));
            continue;
          default:
            pb::Key key = pb::ProtocolParser.ReadKey((byte)(keyByte), stream);
            uint field = key.Field;
            if (field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      if(stream.Position != limit)
        throw new pb::ProtocolBufferException("Read past max limit");
      return instance;
    }
        
    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }
    
    public static void Serialize(Stream stream, OffersAvailableQueryResponse instance)
    {
      // The scratch stream comes from a pool kept by the parser and is pushed back at the end of
      // this method.
      MemoryStream tmpStream = pb::ProtocolParser.Stack.Pop();

      if(instance.Error != null)
      {
        stream.WriteByte(10);
        // Cleared before the nested message so its Length is that message's size alone; e.g. a
        // 7-byte error body is written as byte 10, varint 7, then those 7 bytes.
        tmpStream.SetLength(0);
        ErrorMessage.Serialize(tmpStream, instance.Error);
        uint tmpZ = (uint)tmpStream.Length;
        pb::ProtocolParser.WriteUInt32(stream, tmpZ);
        tmpStream.WriteTo(stream);
      }
      stream.WriteByte(16);
      // The cast to ulong keeps the bit pattern, so a negative value becomes a 10-byte varint, and
      // the reader's cast back to long restores it.
      pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsUntilReset);
      if(instance.OfferList != null)
      {
        foreach(Offer taOfferList in instance.OfferList)
        {
          stream.WriteByte(26);
          // The one scratch stream is reused for every offer; clearing it keeps one offer's bytes
          // out of the next offer's length.
          tmpStream.SetLength(0);
          Offer.Serialize(tmpStream, taOfferList);
          uint trOfferList = (uint)tmpStream.Length;
          pb::ProtocolParser.WriteUInt32(stream, trOfferList);
          tmpStream.WriteTo(stream);
        }
      }
      pb::ProtocolParser.Stack.Push(tmpStream);
    }
    
    public static byte[] SerializeToBytes(OffersAvailableQueryResponse instance)
    {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, OffersAvailableQueryResponse instance)
    {
      // The body is encoded to an array first since its length has to precede it as a varint.
      byte[] buffer = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
  
}

#endregion
