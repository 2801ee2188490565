/*
 * Converts a request holding an owning base position, a spaceport id, a resource quantity, a
 * repeated list of quantities and a hero id to and from the protocol buffer wire format, using
 * SilentOrbit's ProtocolParser helpers. The static factories and byte-array overloads delegate to
 * three stream readers that differ only in where the message ends: at end of stream, at a varint
 * length prefix, or at a caller-given length. The readers fill the instance passed in and do not
 * check that any field is present. Serialize requires OwningBase and Resources and writes all five
 * fields in tag order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Com.Elroria.Millennium.Protobuf.Marches;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Marches {
[global::System.Serializable]
public class SendDeliveryMarchRequest : IProtoBuf
{
  /// <summary>
  /// Field 1, a nested message. Serialize throws if it is null, but the readers leave it null when
  /// the data lacks it.
  /// </summary>
  public Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition OwningBase;
  /// <summary>
  /// Field 2, a varint, written even when zero.
  /// </summary>
  public long SpaceportId;
  /// <summary>
  /// Field 3, a single nested message that is required on write, just like OwningBase.
  /// </summary>
  public Com.Elroria.Millennium.Protobuf.Commons.Quantity Resources;
  /// <summary>
  /// Field 4, repeated. The readers create the list when needed and append to it, so elements from
  /// earlier reads into the same instance remain.
  /// </summary>
  public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitList;
  /// <summary>
  /// Field 5, a varint written unconditionally.
  /// </summary>
  public long HeroId;
  
  public SendDeliveryMarchRequest()
  {
  }

  /// <summary>
  /// Deserializes into this object, reading into whatever nested objects and list it already holds.
  /// </summary>
  public IProtoBuf ToObject(byte[] buffer)
  {
    return (IProtoBuf) SendDeliveryMarchRequest.Deserialize(buffer, this);
  }

  /// <summary>
  /// Each of these three factories passes a fresh instance, so the stream readers start from empty
  /// fields.
  /// </summary>
  public static SendDeliveryMarchRequest Deserialize(Stream stream) => SendDeliveryMarchRequest.Deserialize(stream, new SendDeliveryMarchRequest());
  
  public static SendDeliveryMarchRequest DeserializeLengthDelimited(Stream stream) => SendDeliveryMarchRequest.DeserializeLengthDelimited(stream, new SendDeliveryMarchRequest());
  
  public static SendDeliveryMarchRequest DeserializeLength(Stream stream, int length) => SendDeliveryMarchRequest.DeserializeLength(stream, length, new SendDeliveryMarchRequest());
  
  public static SendDeliveryMarchRequest Deserialize(byte[] buffer) 
  {
    SendDeliveryMarchRequest sendDeliveryMarchRequest = new SendDeliveryMarchRequest();
    using (MemoryStream memoryStream = new MemoryStream(buffer))
      SendDeliveryMarchRequest.Deserialize((Stream) memoryStream, sendDeliveryMarchRequest);
    
    return sendDeliveryMarchRequest;
  }

  public static SendDeliveryMarchRequest Deserialize(byte[] buffer, SendDeliveryMarchRequest instance) 
  {
    using (MemoryStream memoryStream = new MemoryStream(buffer))
      SendDeliveryMarchRequest.Deserialize((Stream) memoryStream, instance);
    
    return instance;
  }

  /// <summary>
  /// Loops until ReadByte returns -1, so the whole rest of the stream is taken as one message. A
  /// trailing byte belonging to another message would be read as a tag.
  /// </summary>
  public static SendDeliveryMarchRequest Deserialize(Stream stream, SendDeliveryMarchRequest instance)
  {
    if (instance.UnitList == null)
      instance.UnitList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
    while (true)
    {
      int num1 = stream.ReadByte();
      if (num1 != -1)
      {
        switch (num1)
        {
          // Tag 10 is field 1 with wire type 2 (1 << 3 | 2). A repeated occurrence is read into
          // the existing position object.
          case 10:
            if (instance.OwningBase == null)
              instance.OwningBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
            continue;
          // Tag 16 is field 2 with wire type 0. The ulong read is reinterpreted as long, so a
          // value sent as all ones comes back as -1.
          case 16:
            instance.SpaceportId = (long) ProtocolParser.ReadUInt64(stream);
            continue;
          // Tag 26 is field 3 with wire type 2. If it appears twice, the second is read into the
          // existing object, as with field 1.
          case 26:
            if (instance.Resources == null)
              instance.Resources = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Resources);
            continue;
          // Tag 34 is field 4 with wire type 2. Each occurrence adds one element.
          case 34:
            instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          // Tag 40 is field 5 with wire type 0 (5 << 3 | 0).
          case 40:
            instance.HeroId = (long) ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            // Tags not matched above are decoded as full keys, including any that need more than
            // one byte, and their values are skipped by wire type. Field zero means the bytes are
            // not valid protobuf.
            Key key = ProtocolParser.ReadKey((byte) num1, stream);
            uint field = key.Field;
            if ((long) field == 0L)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      else
        break;
    }
    return instance;
  }

  public static SendDeliveryMarchRequest DeserializeLengthDelimited(Stream stream, SendDeliveryMarchRequest instance)
  {
    if (instance.UnitList == null)
      instance.UnitList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
    // The prefix is read before Position is sampled, so the bound counts from the first byte after
    // the prefix. For example, a two-byte prefix encoding 300, starting at position 10, gives 12 +
    // 300 = 312.
    long num1 = (long) ProtocolParser.ReadUInt32(stream) + stream.Position;
    while (stream.Position < num1)
    {
      int num2 = stream.ReadByte();
      // A bounded message must not hit end of stream before its end position.
      if (num2 == -1)
        throw new EndOfStreamException();
      switch (num2)
      {
        case 10:
          if (instance.OwningBase == null)
          {
            instance.OwningBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
            continue;
          }
          Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
          continue;
        case 16:
          instance.SpaceportId = (long) ProtocolParser.ReadUInt64(stream);
          continue;
        case 26:
          if (instance.Resources == null)
          {
            instance.Resources = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            continue;
          }
          Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Resources);
          continue;
        case 34:
          instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
          continue;
        case 40:
          instance.HeroId = (long) ProtocolParser.ReadUInt64(stream);
          continue;
        default:
          Key key = ProtocolParser.ReadKey((byte) num2, stream);
          uint field = key.Field;
          if ((long) field == 0L)
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          ProtocolParser.SkipKey(stream, key);
          continue;
      }
    }
    // Reaching the bound exactly is the only success. A nested field whose own length ran past the
    // bound leaves Position beyond num1 and raises the exception.
    if (stream.Position == num1)
      return instance;
    throw new ProtocolBufferException("Read past max limit");
  }

  public static SendDeliveryMarchRequest DeserializeLength(Stream stream, int length, SendDeliveryMarchRequest instance)
  {
    if (instance.UnitList == null)
      instance.UnitList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
    // The end comes from the current position plus the caller's length, and no prefix is consumed.
    // A length of 0 skips the loop and returns the instance with only UnitList ensured.
    long num = stream.Position + (long) length;
    while (stream.Position < num)
    {
      int num1 = stream.ReadByte();
      if (num1 == -1)
        throw new EndOfStreamException();
      switch (num1)
      {
        case 10:
          if (instance.OwningBase == null)
          {
            instance.OwningBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
            continue;
          }
          Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
          continue;
        case 16:
          instance.SpaceportId = (long) ProtocolParser.ReadUInt64(stream);
          continue;
        case 26:
          if (instance.Resources == null)
          {
            instance.Resources = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
            continue;
          }
          Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Resources);
          continue;
        case 34:
          instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
          continue;
        case 40:
          instance.HeroId = (long) ProtocolParser.ReadUInt64(stream);
          continue;
        default:
          Key key = ProtocolParser.ReadKey((byte) num1, stream);
          uint field = key.Field;
          if ((long) field == 0L)
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          ProtocolParser.SkipKey(stream, key);
          continue;
      }
    }
    if (stream.Position == num)
      return instance;
    throw new ProtocolBufferException("Read past max limit");
  }

  /// <summary>
  /// Produces the same bytes as Serialize, collected into a new array.
  /// </summary>
  public byte[] ToBytes() => SendDeliveryMarchRequest.SerializeToBytes(this);
  
  public static void Serialize(Stream stream, SendDeliveryMarchRequest instance)
  {
    // Takes a pooled scratch stream, used to measure each nested message before its length prefix
    // is written.
    MemoryStream memoryStream = ProtocolParser.Stack.Pop();
    // OwningBase is required: a null value raises ProtocolBufferException instead of being left
    // out.
    if (instance.OwningBase == null)
    {
        throw new ProtocolBufferException("OwningBase is required by the proto specification.");
    }

    // Writes the tag, the varint length, then the body copied from the scratch stream.
    // SetLength(0) first discards the scratch stream's earlier contents.
    stream.WriteByte((byte) 10);
    memoryStream.SetLength(0L);
      Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.Serialize(memoryStream, instance.OwningBase);
      uint count = (uint) memoryStream.Length;
      ProtocolParser.WriteUInt32(stream, count);
      memoryStream.WriteTo(stream);

    
    // SpaceportId is always written. Its long bits are sent as an unsigned varint, so a negative
    // id takes ten bytes.
    stream.WriteByte((byte) 16);
    ProtocolParser.WriteUInt64(stream, (ulong) instance.SpaceportId);

    // Resources is required in the same way as OwningBase.
    if (instance.Resources == null)
    {
        throw new ProtocolBufferException("Resources is required by the proto specification.");
    }

    stream.WriteByte((byte) 26);
    memoryStream.SetLength(0L);
      Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(memoryStream, instance.Resources);
      uint count2 = (uint) memoryStream.Length;
      ProtocolParser.WriteUInt32(stream, count2);
      memoryStream.WriteTo(stream);


    // Null and empty lists both produce no bytes. Each element is framed separately under tag 34.
    if (instance.UnitList != null)
    {
      foreach (Com.Elroria.Millennium.Protobuf.Commons.Quantity quantity in instance.UnitList)
      {
        stream.WriteByte((byte) 34);
        memoryStream.SetLength(0L);
        Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(memoryStream, quantity);
        uint count3 = (uint) memoryStream.Length;
        ProtocolParser.WriteUInt32(stream, count3);
        memoryStream.WriteTo(stream);
      }
    }
    
    // HeroId, like SpaceportId, is written even when zero.
    stream.WriteByte((byte) 40);
    ProtocolParser.WriteUInt64(stream, (ulong) instance.HeroId);
    // Returns the scratch stream to the pool for the next Serialize call.
    ProtocolParser.Stack.Push(memoryStream);
  }

  /// <summary>
  /// Serializes into a fresh MemoryStream and copies out its contents. Exceptions from the
  /// required-field checks propagate out of this method.
  /// </summary>
  public static byte[] SerializeToBytes(SendDeliveryMarchRequest instance) 
  {
    using (MemoryStream memoryStream = new MemoryStream())
    {
      SendDeliveryMarchRequest.Serialize((Stream) memoryStream, instance);
      return memoryStream.ToArray();
    }
  }

  /// <summary>
  /// Builds the whole body first, because its byte count must be written as the varint prefix
  /// before it.
  /// </summary>
  public static void SerializeLengthDelimited(Stream stream, SendDeliveryMarchRequest instance)
  {
    byte[] bytes = SendDeliveryMarchRequest.SerializeToBytes(instance);
    ProtocolParser.WriteUInt32(stream, (uint) bytes.Length);
    stream.Write(bytes, 0, bytes.Length);
  }
}

}
