/*
 * Reads and writes a four-field Protocol Buffers message: an optional nested ErrorMessage (field
 * 1), an optional March (field 2), a repeated list of Quantity entries (field 3) and a 64-bit
 * varint (field 4). Every convenience overload creates or wraps an instance and ends in one of
 * three parsing loops, which differ only in where they stop: at end of stream, at a varint length
 * prefix read from the stream, or at a length the caller gives. Parsing merges into the instance
 * passed in, so nested messages are updated in place and list entries are appended. Writing
 * borrows a scratch MemoryStream from ProtocolParser.Stack to length-prefix each nested message,
 * then returns it.
 */
#pragma warning disable 1591, 0612, 3021
                
using pb = global::SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Marches
{
  /// <summary>
  /// A field left null or empty is simply not written. A field that is missing from the input keeps
  /// whatever value the instance already held.
  /// </summary>
  [global::System.Serializable]
  public class SendAttackStationedMarchResponse : pb::IProtoBuf
  {
    public SendAttackStationedMarchResponse() {}
    
    public ErrorMessage Error;

    public March March;

    /// <summary>
    /// Each element goes on the wire as its own tag-26 entry. A null list and an empty list both
    /// produce no bytes.
    /// </summary>
    public List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitList;

    /// <summary>
    /// Always written, even when zero. The long is cast to ulong for writing and back to long when
    /// reading, so a negative value such as -1 keeps its bits: it becomes a ten-byte varint on the
    /// wire and reads back as -1.
    /// </summary>
    public long ShieldSecondsRemaining;

    /// <summary>
    /// Parses into this object rather than a new one, so existing nested messages are merged and
    /// UnitList grows. The returned object is this.
    /// </summary>
    public pb::IProtoBuf ToObject(byte[] buffer)
    {
      return SendAttackStationedMarchResponse.Deserialize(buffer, this);
    }
    public static SendAttackStationedMarchResponse Deserialize(Stream stream)
    {
      var instance = new SendAttackStationedMarchResponse();
      SendAttackStationedMarchResponse.Deserialize(stream, instance);
      return instance;
    }
    public static SendAttackStationedMarchResponse DeserializeLengthDelimited(Stream stream)
    {
      SendAttackStationedMarchResponse instance = new SendAttackStationedMarchResponse();
      SendAttackStationedMarchResponse.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static SendAttackStationedMarchResponse DeserializeLength(Stream stream, int length)
    {
      SendAttackStationedMarchResponse instance = new SendAttackStationedMarchResponse();
      SendAttackStationedMarchResponse.DeserializeLength(stream, length, instance);
      return instance;
    }
    public static SendAttackStationedMarchResponse Deserialize(byte[] buffer)
    {
      var instance = new SendAttackStationedMarchResponse();
      using (var ms = new MemoryStream(buffer))
        SendAttackStationedMarchResponse.Deserialize(ms, instance);
      return instance;
    }
    
    public static SendAttackStationedMarchResponse Deserialize(byte[] buffer, SendAttackStationedMarchResponse instance)
    {
      using (MemoryStream ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// Reads tags until ReadByte returns -1, so the stream must hold nothing after this message. A
    /// truncated stream that ends on a tag boundary is accepted as a complete message.
    /// </summary>
    public static SendAttackStationedMarchResponse Deserialize(Stream stream, SendAttackStationedMarchResponse instance)
    {
      // Created up front so the tag-26 case can call Add directly. If a list already exists, new
      // entries are appended to it, and the old ones are not cleared.
      if(instance.UnitList == null)
        instance.UnitList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      while (true)
      {
        int num = stream.ReadByte();
        if (num == -1)
          break;
        switch (num)
        {
        
          // Tags are (field << 3) | wire type. Here 10 = (1 << 3) | 2, which means field 1 with a
          // length-delimited payload.
          case 10:
            // A second field-1 entry merges into the ErrorMessage already parsed rather than
            // replacing it.
            if (instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
          continue;
          case 18:
            if (instance.March == null)
              instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
            else
              Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
          continue;
          case 26:
  
            instance.UnitList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          // 32 = (4 << 3) | 0, which means field 4 as a plain varint.
          case 32:
          instance.ShieldSecondsRemaining = (long)pb::ProtocolParser.ReadUInt64(stream);
          continue;
        }
        
          // A byte that does not match a known tag may be the first byte of a multi-byte key.
          // ReadKey finishes decoding the key, and SkipKey then skips the payload according to its
          // wire type.
          pb::Key key = pb::ProtocolParser.ReadKey((byte)num, stream);
          uint field_id = key.Field;
          if(field_id == 0)
            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          pb::ProtocolParser.SkipKey(stream, key);
          continue;
      }
        
             return instance;
          }
        public static SendAttackStationedMarchResponse DeserializeLengthDelimited(Stream stream, SendAttackStationedMarchResponse instance)
        {
          if(instance.UnitList == null)
            instance.UnitList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
          // The limit is an absolute stream position. For example, a prefix byte 0x07 read at
          // position 0 leaves Position at 1, so the loop reads up to position 8. The stream must
          // support Position.
          long limit = pb::ProtocolParser.ReadUInt32(stream);
          limit += stream.Position;
          while (stream.Position < limit)
          {
            int num = stream.ReadByte();
            // End of stream before the limit means the data is truncated, which is why this loop
            // throws here while the end-of-stream loop simply stops.
            if (num == -1)
              throw new EndOfStreamException();
            switch (num)
            {
            case 10:
              if (instance.Error == null)
                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              else
                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
            case 18:
              if (instance.March == null)
                instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
              else
                Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
            continue;
            case 26:
    
              instance.UnitList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
              continue;
            case 32:
            instance.ShieldSecondsRemaining = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
            }
            
              pb::Key key = pb::ProtocolParser.ReadKey((byte)num, stream);
              uint field_id = key.Field;
              if (field_id == 0)
                throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              pb::ProtocolParser.SkipKey(stream, key);
              continue;
            }
          
          // A nested read or a skipped field can run past the limit. The loop then exits with
          // Position beyond it, and this check rejects the result.
          if(stream.Position != limit)
            throw new pb::ProtocolBufferException("Read past max limit");
          return instance;
        }
    
    public static SendAttackStationedMarchResponse DeserializeLength(Stream stream, int length, SendAttackStationedMarchResponse instance)
    {
      if(instance.UnitList == null)
                instance.UnitList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
              // The caller has already consumed any length prefix, so the limit counts from the
              // current position.
              long limit = stream.Position + length;
              while (stream.Position < limit)
              {
                int num = stream.ReadByte();
                if (num == -1)
                  throw new EndOfStreamException();
                switch (num)
                {
                  
                    case 10:
                      if (instance.Error == null)
                        instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                      else
                        ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                    continue;
                    case 18:
                      if (instance.March == null)
                        instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
                      else
                        Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
                    continue;
                    case 26:
            
                      instance.UnitList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                      continue;
                    case 32:
                    instance.ShieldSecondsRemaining = (long)pb::ProtocolParser.ReadUInt64(stream);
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
      return SendAttackStationedMarchResponse.SerializeToBytes(this);
    }
    
    public static void Serialize(Stream stream, SendAttackStationedMarchResponse instance)
    {
      // One scratch stream is shared by all nested fields. It is pushed back to the stack at the
      // end.
      var msField = pb::ProtocolParser.Stack.Pop();
      if(instance.Error != null)
      {
        stream.WriteByte(10);
        // Clears what the previous nested field left behind, so that the length written next
        // covers only this field.
        msField.SetLength(0);
        ErrorMessage.Serialize(msField, instance.Error);
        // The nested message has to be fully built before its byte count is known. The count is
        // written as a varint ahead of the copied bytes.
        uint length = (uint)msField.Length;
        pb::ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }
      if(instance.March != null)
      {
        stream.WriteByte(18);
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(msField, instance.March);
        uint length = (uint)msField.Length;
        pb::ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }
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
      
        stream.WriteByte(32);
        pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.ShieldSecondsRemaining);
        pb::ProtocolParser.Stack.Push(msField);
      
    }
    public static byte[] SerializeToBytes(SendAttackStationedMarchResponse instance)
    {
      using (MemoryStream ms = new MemoryStream())
      {
        SendAttackStationedMarchResponse.Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    public static void SerializeLengthDelimited(Stream stream, SendAttackStationedMarchResponse instance)
    {
      byte[] buffer;
      // The whole message is built into an array first so that its length can be written before
      // it. For example, a five-byte body is written as the prefix 0x05 followed by the five
      // bytes.
      buffer = SendAttackStationedMarchResponse.SerializeToBytes(instance);
      uint length = (uint)buffer.Length;
      pb::ProtocolParser.WriteUInt32(stream, length);
      stream.Write(buffer, 0, buffer.Length);
    }

  }
  
}
                #pragma warning restore 1591, 0612, 3021
