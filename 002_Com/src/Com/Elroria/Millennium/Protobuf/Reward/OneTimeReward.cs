/*
 * Holds a reward record (a list of quantities, a trigger string, one number, a list of numbers and
 * an id) and converts it to and from protocol buffer bytes. The three readers share a switch on
 * the key byte for fields 1 to 5 and skip every other field. They differ only in whether reading
 * stops at end of stream, at a varint length prefix or at a length passed in. Deserializing into
 * an existing instance appends to its lists and overwrites its scalars. Serialize writes the
 * fields in number order and nests each quantity through a pooled scratch stream so its size can
 * be written before it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Reward
{
  [global::System.Serializable]
  public class OneTimeReward : pb::IProtoBuf
  {
    /// <summary>
    /// Repeated nested message, field 1; each element is written as its own length-prefixed entry.
    /// </summary>
    public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> Rewards;
    
    /// <summary>
    /// Field 2; left out of the output when null, so a null trigger reads back as null.
    /// </summary>
    public string Trigger;
    
    /// <summary>
    /// Field 3; always written, even when zero.
    /// </summary>
    public int AdditionalNumber;

    /// <summary>
    /// Field 4, repeated: each value is written and read as a separate varint entry with key byte
    /// 32.
    /// </summary>
    public List<int> AdditionalNumbers;

    /// <summary>
    /// Field 5; always written.
    /// </summary>
    public int OneTimeRewardId;

    public OneTimeReward() {}
    
    public pb::IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }
        
    public static OneTimeReward Deserialize(Stream stream)
    {
      OneTimeReward instance = new OneTimeReward();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static OneTimeReward DeserializeLengthDelimited(Stream stream)
    {
      OneTimeReward instance = new OneTimeReward();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static OneTimeReward DeserializeLength(Stream stream, int length)
    {
      OneTimeReward instance = new OneTimeReward();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static OneTimeReward Deserialize(byte[] buffer)
    {
      OneTimeReward instance = new OneTimeReward();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static OneTimeReward Deserialize(byte[] buffer, OneTimeReward instance)
    {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static OneTimeReward Deserialize(Stream stream, OneTimeReward instance)
    {
      // Both lists exist before the loop so the append cases need no null checks; lists already
      // present are kept and appended to.
      if(instance.Rewards == null)
        instance.Rewards = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.AdditionalNumbers == null)
        instance.AdditionalNumbers = new List<int>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // Key byte 10 is field 1, wire type 2 (1 << 3 | 2): one length-prefixed quantity per
          // occurrence.
          case 10:
              instance.Rewards.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          // Key byte 18 is field 2, wire type 2: a length-prefixed UTF-8 string.
          case 18:
            instance.Trigger = pb::ProtocolParser.ReadString(stream);
            continue;
          // Key byte 24 is field 3, wire type 0: a varint. The cast to int keeps the low 32 bits,
          // which restores negatives written by Serialize; e.g. -1 goes out as the 10-byte varint
          // of 0xFFFFFFFFFFFFFFFF and comes back as -1.
          case 24:
            instance.AdditionalNumber = (int) pb::ProtocolParser.ReadUInt64(stream);
            continue;
          // Key byte 32 is field 4, wire type 0, and each occurrence adds one number; a packed
          // encoding of this field would carry key byte 34 and fall to the default branch.
          case 32:
            instance.AdditionalNumbers.Add((int) pb::ProtocolParser.ReadUInt64(stream));
            continue;
          // Key byte 40 is field 5, wire type 0.
          case 40:
            instance.OneTimeRewardId = (int) pb::ProtocolParser.ReadUInt64(stream);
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
      
      return instance; 
    }
    
    public static OneTimeReward DeserializeLengthDelimited(Stream stream, OneTimeReward instance)
    {
      if(instance.Rewards == null)
        instance.Rewards = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.AdditionalNumbers == null)
        instance.AdditionalNumbers = new List<int>();
      // The varint length prefix plus the current Position gives the absolute end of this message,
      // so the stream must report Position.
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
              instance.Rewards.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 18:
            instance.Trigger = pb::ProtocolParser.ReadString(stream);
            continue;
          case 24:
            instance.AdditionalNumber = (int) pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            instance.AdditionalNumbers.Add((int) pb::ProtocolParser.ReadUInt64(stream));
            continue;
          case 40:
            instance.OneTimeRewardId = (int) pb::ProtocolParser.ReadUInt64(stream);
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
      // Ending past the limit means a field's value crossed the message boundary given by the
      // prefix.
      if(stream.Position != limit)
        throw new pb::ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    public static OneTimeReward DeserializeLength(Stream stream, int length, OneTimeReward instance)
    {
      if(instance.Rewards == null)
        instance.Rewards = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
      if(instance.AdditionalNumbers == null)
        instance.AdditionalNumbers = new List<int>();
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {  
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
              instance.Rewards.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
          case 18:
            instance.Trigger = pb::ProtocolParser.ReadString(stream);
            continue;
          case 24:
            instance.AdditionalNumber = (int) pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            instance.AdditionalNumbers.Add((int) pb::ProtocolParser.ReadUInt64(stream));
            continue;
          case 40:
            instance.OneTimeRewardId = (int) pb::ProtocolParser.ReadUInt64(stream);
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
    
    public static void Serialize(Stream stream, OneTimeReward instance)
    {
      // Borrowed from the parser's shared pool of scratch streams and pushed back at the end of
      // the method.
      MemoryStream tmpStream = pb::ProtocolParser.Stack.Pop();

      if(instance.Rewards != null)
      {
        foreach(Com.Elroria.Millennium.Protobuf.Commons.Quantity taRewards in instance.Rewards)
        {
          stream.WriteByte(10);
          // Cleared for each element so the length written is that quantity's alone.
          tmpStream.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(tmpStream, taRewards);
          uint trRewards = (uint)tmpStream.Length;
          pb::ProtocolParser.WriteUInt32(stream, trRewards);
          tmpStream.WriteTo(stream);
        }
      }
      if (instance.Trigger != null)
      {
        stream.WriteByte(18);
        // WriteBytes puts the byte count before the UTF-8 bytes; e.g. a 4-byte string gives key
        // 18, length 4, then the 4 bytes.
        pb::ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Trigger));
      }
      stream.WriteByte(24);
      // Written even when zero; a negative value is sign-extended by the cast to ulong and so
      // takes 10 bytes.
      pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.AdditionalNumber);
      if(instance.AdditionalNumbers != null)
      {
        foreach(int val in instance.AdditionalNumbers)
        {
          stream.WriteByte(32);
            // Each value gets its own key byte 32 rather than one packed block, which matches what
            // the readers accept.
            pb::ProtocolParser.WriteUInt64(stream, (ulong)val);
        }
      }
      stream.WriteByte(40);
      pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.OneTimeRewardId);
      pb::ProtocolParser.Stack.Push(tmpStream);
    }
    
    public static byte[] SerializeToBytes(OneTimeReward instance)
    {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, OneTimeReward instance)
    {
      // Encoded to an array first so its length can be written ahead of it as a varint.
      byte[] buffer = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
  
}

#endregion
