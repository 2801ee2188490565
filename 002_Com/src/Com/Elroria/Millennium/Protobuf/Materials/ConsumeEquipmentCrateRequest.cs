/*
 * Carries a request to consume an equipment crate: a protocol buffer message with one required
 * nested Quantity at field 1. It converts to and from bytes with the SilentOrbit ProtocolBuffers
 * runtime. The Deserialize overloads create or reuse an instance and run one of three loops,
 * bounded by the end of the stream, by a varint length prefix, or by a length the caller gives.
 * Each loop merges key 10 into CrateConsumable and skips any other field. Serialize rejects a
 * missing CrateConsumable and writes it length-prefixed through a pooled scratch MemoryStream.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Materials
{
  [global::System.Serializable]
  public class ConsumeEquipmentCrateRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Required when serializing, but parsing does not check for it. A message without field 1
    /// deserializes with this left null.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Commons.Quantity CrateConsumable;

    public ConsumeEquipmentCrateRequest()
    {
    }

    /// <summary>
    /// Parses buffer into this object, merging into any CrateConsumable that is already set.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }

    public static ConsumeEquipmentCrateRequest Deserialize(Stream stream)
    {
      ConsumeEquipmentCrateRequest instance = new ConsumeEquipmentCrateRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static ConsumeEquipmentCrateRequest DeserializeLengthDelimited(Stream stream)
    {
      ConsumeEquipmentCrateRequest instance = new ConsumeEquipmentCrateRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static ConsumeEquipmentCrateRequest DeserializeLength(Stream stream, int length)
    {
      ConsumeEquipmentCrateRequest instance = new ConsumeEquipmentCrateRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ConsumeEquipmentCrateRequest Deserialize(byte[] buffer)
    {
      ConsumeEquipmentCrateRequest instance = new ConsumeEquipmentCrateRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static ConsumeEquipmentCrateRequest Deserialize(byte[] buffer, ConsumeEquipmentCrateRequest instance)
    {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Reads until the end of the stream. Key 10 is field 1 with wire type 2 (length-delimited). A
    /// repeated entry is merged into the existing Quantity instead of replacing it.
    /// </summary>
    public static ConsumeEquipmentCrateRequest Deserialize(Stream stream, ConsumeEquipmentCrateRequest instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        if (keyByte == 10)
        {
          if (instance.CrateConsumable == null)
            instance.CrateConsumable = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
          else
            Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.CrateConsumable);
          continue;
        }
        // ReadKey completes any other key and SkipKey consumes its payload, so fields this class
        // does not define are ignored.
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        uint field = key.Field;
        if (field == 0u)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static ConsumeEquipmentCrateRequest DeserializeLengthDelimited(Stream stream, ConsumeEquipmentCrateRequest instance)
    {
      // Turns the varint length prefix into an absolute end position. The loop stops exactly
      // there, or throws if a nested read went past it.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new ProtocolBufferException("Read past max limit");
        }

        int keyByte = stream.ReadByte();
        // Reaching the end of the stream before the declared length means the input was truncated.
        if (keyByte == -1)
          throw new EndOfStreamException();
        if (keyByte == 10)
        {
          if (instance.CrateConsumable == null)
            instance.CrateConsumable = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
          else
            Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.CrateConsumable);
          continue;
        }
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        uint field = key.Field;
        if (field == 0u)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static ConsumeEquipmentCrateRequest DeserializeLength(Stream stream, int length, ConsumeEquipmentCrateRequest instance)
    {
      // The caller supplies the byte count, so no prefix is read from the stream.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new ProtocolBufferException("Read past max limit");
        }

        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new EndOfStreamException();

        if (keyByte == 10)
        {
          if (instance.CrateConsumable == null)
            instance.CrateConsumable = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
          else
            Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.CrateConsumable);
          continue;
        }
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        uint field = key.Field;
        if (field == 0u)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }

    /// <summary>
    /// Throws when CrateConsumable is null, before anything is written to stream.
    /// </summary>
    public static void Serialize(Stream stream, ConsumeEquipmentCrateRequest instance)
    {
      // Borrowed scratch buffer that holds the nested Quantity so its length can be written before
      // its bytes. It is pushed back afterwards.
      MemoryStream msField = ProtocolParser.Stack.Pop();
      if (instance.CrateConsumable == null)
        throw new ProtocolBufferException("CrateConsumable is required by the proto specification.");
      stream.WriteByte(10);
      // Clears the bytes left by the previous user of the pooled buffer.
      msField.SetLength(0L);
      Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, instance.CrateConsumable);
      uint msFieldLength = (uint)msField.Length;
      ProtocolParser.WriteUInt32(stream, msFieldLength);
      msField.WriteTo(stream);
      ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(ConsumeEquipmentCrateRequest instance)
    {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(Stream stream, ConsumeEquipmentCrateRequest instance)
    {
      // The body is serialized in full first so its length is known for the varint prefix.
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
}
