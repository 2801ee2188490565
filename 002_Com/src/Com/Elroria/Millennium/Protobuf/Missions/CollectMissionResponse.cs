/*
 * Carries an optional error, a mission id, a mission type and two lists of stats and quantities,
 * and converts them to and from the protocol buffers wire format. Fields are numbered 1 to 5. The
 * error, stats and quantities are nested length-prefixed messages, while the id and type are
 * varints. The three deserialize loops decode the same fields and differ only in where they stop,
 * and each first makes sure both lists exist so items can be appended. Serialize encodes each
 * nested message into a scratch stream taken from ProtocolParser.Stack, so its length can be
 * written before its bytes, and pushes the stream back at the end.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
namespace Com.Elroria.Millennium.Protobuf.Missions {
  [global::System.Serializable]
  public class CollectMissionResponse : pb::IProtoBuf {
    public CollectMissionResponse() {}
    public pb::IProtoBuf ToObject(byte[] buffer)
    {
      // Decoding into this object merges with what it already holds. List items are appended after
      // existing ones, and an existing Error is updated in place.
      return CollectMissionResponse.Deserialize(buffer, this);
    }
    
		/// <summary>
		/// Stays null when the stream has no field 1, and is then left out of the output.
		/// </summary>
		public ErrorMessage Error = default(ErrorMessage);
		public long Id = default(long);
		/// <summary>
		/// The enum cast accepts any number read from the stream, including values MissionType does
		/// not name, and such values are written back unchanged.
		/// </summary>
		public MissionType Type = default(MissionType);
    /// <summary>
    /// May be null on a newly constructed object. Serialize treats null like an empty list, and
    /// every deserialize method replaces null with an empty list before reading.
    /// </summary>
    public List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
    public List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity> ConsumableInventory;
  
    public static CollectMissionResponse Deserialize(global::System.IO.Stream stream)
    {
      CollectMissionResponse instance = new CollectMissionResponse();
      CollectMissionResponse.Deserialize(stream, instance);
      return instance;
    }

    public static CollectMissionResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      CollectMissionResponse instance = new CollectMissionResponse();
      CollectMissionResponse.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static CollectMissionResponse DeserializeLength(global::System.IO.Stream stream, int length)
    {
      CollectMissionResponse instance = new CollectMissionResponse();
      CollectMissionResponse.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static CollectMissionResponse Deserialize(byte[] buffer)
    {
      CollectMissionResponse instance = new CollectMissionResponse();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        CollectMissionResponse.Deserialize(ms, instance);
      return instance;
    }

    public static CollectMissionResponse Deserialize(byte[] buffer, CollectMissionResponse instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        CollectMissionResponse.Deserialize(ms, instance);
      return instance;
    }

    public static CollectMissionResponse Deserialize(global::System.IO.Stream stream, CollectMissionResponse instance)
    {
      // The lists are created here, before the loop, so cases 34 and 42 can call Add directly.
      // Lists that already exist are kept, not cleared.
      if(instance.StatList == null)
        instance.StatList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if(instance.ConsumableInventory == null)
        instance.ConsumableInventory = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        
        // Each case value is a whole single-byte key, (field << 3) | wire type. 10 is field 1,
        // length-delimited; 16 is field 2, varint; 24 is field 3, varint; 34 is field 4 and 42 is
        // field 5, both length-delimited.
        switch (keyByte)
        {
          default:
          {
            // Any other key is decoded in full, possibly over several bytes, and its field is
            // skipped by wire type, so unknown fields do not stop decoding.
            pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
          }
          case 10: {
            // A second field 1 in the same stream is merged into the first ErrorMessage rather
            // than replacing it, because the instance overload reads into the existing object.
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          }
          case 16: {
            // Id and Type are plain assignments, so when either appears twice the last value wins.
            instance.Id = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          }
          case 24: {
            instance.Type = (MissionType)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          }
          case 34: {
            // Each field 4 record is one Stat with its own length prefix, so stats arrive one
            // record per item and keep their stream order.
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          }
          case 42: {
            instance.ConsumableInventory.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          }
        }
      }
      return instance;
    }

    public static CollectMissionResponse DeserializeLengthDelimited(global::System.IO.Stream stream, CollectMissionResponse instance)
    {
      if(instance.StatList == null)
        instance.StatList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if(instance.ConsumableInventory == null)
        instance.ConsumableInventory = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      // The message ends at the position after the length prefix plus the prefix value. The lists
      // are prepared before the prefix is read, so even a zero-length message returns non-null
      // lists.
      long limit = (long)pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Stopping exactly at the limit ends the message. Overshooting means a nested record
        // crossed the boundary, and that is reported as an error.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new pb::ProtocolBufferException("Read past max limit");
        }
        
        int keyByte = stream.ReadByte();
        // Unlike in the unbounded Deserialize, reaching end of stream before the limit is an
        // error.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        
        switch (keyByte)
        {
          default:
          {
            pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
          }
          case 10: {
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          }
          case 16: {
            instance.Id = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          }
          case 24: {
            instance.Type = (MissionType)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          }
          case 34: {
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          }
          case 42: {
            instance.ConsumableInventory.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          }
        }
      }
      
      return instance;
    }

    public static CollectMissionResponse DeserializeLength(global::System.IO.Stream stream, int length, CollectMissionResponse instance)
    {
      if(instance.StatList == null)
        instance.StatList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      if(instance.ConsumableInventory == null)
        instance.ConsumableInventory = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      // The caller supplies the byte count instead of a prefix. With length 0 nothing is read, and
      // the instance returns with non-null lists and its other fields unchanged.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new pb::ProtocolBufferException("Read past max limit");
        }
        
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        
        switch (keyByte)
        {
          default:
          {
            pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
          }
          case 10: {
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          }
          case 16: {
            instance.Id = (long)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          }
          case 24: {
            instance.Type = (MissionType)pb::ProtocolParser.ReadUInt64(stream);
            continue;
          }
          case 34: {
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          }
          case 42: {
            instance.ConsumableInventory.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          }
        }
      }
      
      return instance;
    }

  
    public byte[] ToBytes()
    {
      return CollectMissionResponse.SerializeToBytes(this);
    }

    public static void Serialize(global::System.IO.Stream stream, CollectMissionResponse instance)
    {   
      // The scratch stream is borrowed for the whole call and pushed back only after every nested
      // record is written.
      var msField = pb::ProtocolParser.Stack.Pop();
      if (instance.Error != null) {
        stream.WriteByte(0xa);
        // Resetting the length discards bytes left from a previous nested record, so the length
        // written next covers only this one.
        msField.SetLength(0);
        ErrorMessage.Serialize(msField, instance.Error);
        // The nested bytes must be measured before they are copied, because the length prefix
        // comes before them on the wire. An ErrorMessage that encodes to 3 bytes is written as 0A
        // 03 followed by those bytes.
        uint msFieldLength = (uint)msField.Length;
        pb::ProtocolParser.WriteUInt32(stream, msFieldLength);
        msField.WriteTo(stream);
      }
      // Id and Type are always written, even when zero. A response with no error and no items, Id
      // 3 and Type 0, encodes as 10 03 18 00.
      stream.WriteByte(0x10);
      pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
      stream.WriteByte(0x18);
      pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.Type);
      // A null or empty list writes nothing, and it reads back as an empty list.
      if (instance.StatList != null)
      {
        foreach (global::Com.Elroria.Millennium.Protobuf.Commons.Stat i in instance.StatList)
        {
          // Every item gets its own 0x22 tag and length prefix, matching the one-item-per-record
          // reading in case 34.
          stream.WriteByte(0x22);
          msField.SetLength(0);
          global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, i);
          uint msFieldLength = (uint)msField.Length;
          pb::ProtocolParser.WriteUInt32(stream, msFieldLength);
          msField.WriteTo(stream);
        }
      }
      if (instance.ConsumableInventory != null)
      {
        foreach (global::Com.Elroria.Millennium.Protobuf.Commons.Quantity i in instance.ConsumableInventory)
        {
          stream.WriteByte(0x2a);
          // The same scratch stream is reused for each Quantity, so it is cleared before every
          // item to keep each length prefix exact.
          msField.SetLength(0);
          global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
          uint msFieldLength = (uint)msField.Length;
          pb::ProtocolParser.WriteUInt32(stream, msFieldLength);
          msField.WriteTo(stream);
        }
      }
      pb::ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(CollectMissionResponse instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        CollectMissionResponse.Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, CollectMissionResponse instance)
    {
      byte[] buffer = SerializeToBytes(instance);
      // Prefixing the full message length lets DeserializeLengthDelimited find where this response
      // ends in a stream that holds several messages.
      pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  
  }
  
}

#endregion

#pragma warning restore 1591, 0612
