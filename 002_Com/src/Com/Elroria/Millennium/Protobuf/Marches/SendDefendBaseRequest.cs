/*
 * Reads and writes a four-field Protocol Buffers message: two WorldMapObjectPosition values
 * (fields 1 and 2), a repeated list of Quantity entries (field 3) and a bool (field 4). The
 * parsing overloads all reach one of three loops that stop at end of stream, at a length prefix
 * read from the stream, or at a caller-given length, and each loop merges into the instance it is
 * given. Serialize insists that both positions are set and throws otherwise, but the parsers
 * accept input in which either position is absent. Nested messages are length-prefixed through a
 * scratch MemoryStream taken from ProtocolParser.Stack.
 */
#pragma warning disable 1591, 0612, 3021
                
using pb = global::SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Marches
{
  /// <summary>
  /// Instances produced by parsing may have OwningBase or TargetBase still null. Such instances
  /// cannot be written back until those fields are set.
  /// </summary>
  [global::System.Serializable]
  public class SendDefendBaseRequest : pb::IProtoBuf
  {
    public SendDefendBaseRequest() {}
    
    public Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition OwningBase;

    public Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition TargetBase;

    /// <summary>
    /// Each entry is written under its own tag 26. Parsing into an instance that already has a list
    /// appends to that list.
    /// </summary>
    public List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitList;

    /// <summary>
    /// Written as a varint under tag 32 on every Serialize call, so false is also present on the
    /// wire.
    /// </summary>
    public bool IsTargetUnderAttack;

    /// <summary>
    /// Parses into this object, so the positions it already holds are merged and UnitList keeps its
    /// existing entries.
    /// </summary>
    public pb::IProtoBuf ToObject(byte[] buffer)
    {
      return SendDefendBaseRequest.Deserialize(buffer, this);
    }
    public static SendDefendBaseRequest Deserialize(Stream stream)
    {
      var instance = new SendDefendBaseRequest();
      SendDefendBaseRequest.Deserialize(stream, instance);
      return instance;
    }
    public static SendDefendBaseRequest DeserializeLengthDelimited(Stream stream)
    {
      SendDefendBaseRequest instance = new SendDefendBaseRequest();
      SendDefendBaseRequest.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static SendDefendBaseRequest DeserializeLength(Stream stream, int length)
    {
      SendDefendBaseRequest instance = new SendDefendBaseRequest();
      SendDefendBaseRequest.DeserializeLength(stream, length, instance);
      return instance;
    }
    public static SendDefendBaseRequest Deserialize(byte[] buffer)
    {
      var instance = new SendDefendBaseRequest();
      using (var ms = new MemoryStream(buffer))
        SendDefendBaseRequest.Deserialize(ms, instance);
      return instance;
    }
    
    public static SendDefendBaseRequest Deserialize(byte[] buffer, SendDefendBaseRequest instance)
    {
      using (MemoryStream ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// Stops only when ReadByte returns -1, so the stream must end exactly where this message ends.
    /// </summary>
    public static SendDefendBaseRequest Deserialize(Stream stream, SendDefendBaseRequest instance)
    {
      // Guarantees that a list exists before any tag-26 entry calls Add on it.
      if(instance.UnitList == null)
        instance.UnitList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      while (true)
      {
        int num = stream.ReadByte();
        if (num == -1)
          break;
        switch (num)
        {
        
          // 10 is field 1 with wire type 2, the length-delimited type. 18 and 26 below are fields
          // 2 and 3 with the same wire type.
          case 10:
            // A repeated field-1 entry updates the existing position in place rather than
            // allocating a new one.
            if (instance.OwningBase == null)
              instance.OwningBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
          continue;
          case 18:
            if (instance.TargetBase == null)
              instance.TargetBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.TargetBase);
          continue;
          case 26:
  
            instance.UnitList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          // 32 is field 4 with wire type 0, a varint, read here as a bool.
          case 32:
          instance.IsTargetUnderAttack = pb::ProtocolParser.ReadBool(stream);
          continue;
        }
        
          // Any other byte starts a key that may span several bytes. A key for field 0 is
          // rejected. Other unknown fields are skipped, so newer senders can add fields without
          // breaking this parser.
          pb::Key key = pb::ProtocolParser.ReadKey((byte)num, stream);
          uint field_id = key.Field;
          if(field_id == 0)
            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          pb::ProtocolParser.SkipKey(stream, key);
          continue;
      }
        
             return instance;
          }
        public static SendDefendBaseRequest DeserializeLengthDelimited(Stream stream, SendDefendBaseRequest instance)
        {
          if(instance.UnitList == null)
            instance.UnitList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
          // The prefix is converted to an absolute end position. For example, prefix 0x0C read at
          // position 3 leaves Position at 4, which gives a limit of 16.
          long limit = pb::ProtocolParser.ReadUInt32(stream);
          limit += stream.Position;
          while (stream.Position < limit)
          {
            int num = stream.ReadByte();
            // End of stream inside the declared length means the message is truncated, so it is an
            // error here.
            if (num == -1)
              throw new EndOfStreamException();
            switch (num)
            {
            case 10:
              if (instance.OwningBase == null)
                instance.OwningBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
              else
                Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
            continue;
            case 18:
              if (instance.TargetBase == null)
                instance.TargetBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
              else
                Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.TargetBase);
            continue;
            case 26:
    
              instance.UnitList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
              continue;
            case 32:
            instance.IsTargetUnderAttack = pb::ProtocolParser.ReadBool(stream);
            continue;
            }
            
              pb::Key key = pb::ProtocolParser.ReadKey((byte)num, stream);
              uint field_id = key.Field;
              if (field_id == 0)
                throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              pb::ProtocolParser.SkipKey(stream, key);
              continue;
            }
          
          // Catches a nested value or a skipped field that ends beyond the declared length.
          if(stream.Position != limit)
            throw new pb::ProtocolBufferException("Read past max limit");
          return instance;
        }
    
    public static SendDefendBaseRequest DeserializeLength(Stream stream, int length, SendDefendBaseRequest instance)
    {
      if(instance.UnitList == null)
                instance.UnitList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
              // Used when the caller has already read or already knows the length. No prefix is
              // consumed here.
              long limit = stream.Position + length;
              while (stream.Position < limit)
              {
                int num = stream.ReadByte();
                if (num == -1)
                  throw new EndOfStreamException();
                switch (num)
                {
                  
                    case 10:
                      if (instance.OwningBase == null)
                        instance.OwningBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
                      else
                        Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
                    continue;
                    case 18:
                      if (instance.TargetBase == null)
                        instance.TargetBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
                      else
                        Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.TargetBase);
                    continue;
                    case 26:
            
                      instance.UnitList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                      continue;
                    case 32:
                    instance.IsTargetUnderAttack = pb::ProtocolParser.ReadBool(stream);
                    continue;
                }
                
                    pb::Key key = pb::ProtocolParser.ReadKey((byte)num, stream);
                    uint field_id = key.Field;
                    if(field_id == 0)
                      throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    pb::ProtocolParser.SkipKey(stream, key);
                    continue;
                  }
                
              if(stream.Position != limit)
                throw new pb::ProtocolBufferException("Read past max limit");
              return instance;
    }
    
    public byte[] ToBytes()
    {
      return SendDefendBaseRequest.SerializeToBytes(this);
    }
    
    public static void Serialize(Stream stream, SendDefendBaseRequest instance)
    {
      // Reused as the buffer for every nested field and pushed back to the stack once the last
      // field is written.
      var msField = pb::ProtocolParser.Stack.Pop();
      // Checked before anything is written for field 1. If TargetBase is null, the check below
      // throws after the field-1 bytes are already on the stream.
      if(instance.OwningBase == null)
        throw new pb::ProtocolBufferException("OwningBase is required by the proto specification.");
      stream.WriteByte(10);
      // Reset so that the length covers only the position being written now.
      msField.SetLength(0);
      Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.Serialize(msField, instance.OwningBase);
      // A separate variable per field keeps each length tied to its own buffer contents. Each
      // length is written as a varint before the copied bytes.
      uint owningBaseLength = (uint)msField.Length;
      pb::ProtocolParser.WriteUInt32(stream, owningBaseLength);
      msField.WriteTo(stream);
      if(instance.TargetBase == null)
        throw new pb::ProtocolBufferException("TargetBase is required by the proto specification.");
      stream.WriteByte(18);
      msField.SetLength(0);
      Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.Serialize(msField, instance.TargetBase);
      uint targetBaseLength = (uint)msField.Length;
      pb::ProtocolParser.WriteUInt32(stream, targetBaseLength);
      msField.WriteTo(stream);
      // Null skips the repeated field entirely. Each element gets its own tag and length prefix.
      if(instance.UnitList != null)
      {
        foreach(var element in instance.UnitList)
        {

          stream.WriteByte(26);
          msField.SetLength(0);
          global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, element);
          uint length = (uint)msField.Length;
          pb::ProtocolParser.WriteUInt32(stream, length);
          msField.WriteTo(stream);
        }
        
      }
      
        // The bool is written unconditionally, after all nested fields.
        stream.WriteByte(32);
        pb::ProtocolParser.WriteBool(stream, instance.IsTargetUnderAttack);
        pb::ProtocolParser.Stack.Push(msField);
      
    }
    public static byte[] SerializeToBytes(SendDefendBaseRequest instance)
    {
      using (MemoryStream ms = new MemoryStream())
      {
        SendDefendBaseRequest.Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    public static void SerializeLengthDelimited(Stream stream, SendDefendBaseRequest instance)
    {
      byte[] buffer;
      // Serializing to an array first gives the exact length needed for the varint prefix, which
      // DeserializeLengthDelimited reads back as its limit.
      buffer = SendDefendBaseRequest.SerializeToBytes(instance);
      uint length = (uint)buffer.Length;
      pb::ProtocolParser.WriteUInt32(stream, length);
      stream.Write(buffer, 0, buffer.Length);
    }

  }
  
}
                #pragma warning restore 1591, 0612, 3021
