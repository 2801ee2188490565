/*
 * Encodes and decodes a response that holds an optional error (field 1) and two repeated nested
 * messages: players (field 2) and candidates (field 3). The three readers share one key switch and
 * differ only in how the message end is found: end of stream, a varint length prefix, or a length
 * given by the caller. Each reader first makes sure both lists exist, so a decoded response never
 * has null lists even when no entries arrive. Serialize takes a MemoryStream from
 * ProtocolParser.Stack and writes each nested message into it to measure its size before copying
 * it out. It pushes the stream back when done.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Player;
using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
using System.Collections.Generic;
namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment {
  #region Messages
  [global::System.Serializable]
  public class FindPlayersToJoinAllianceResponse : pb::IProtoBuf {
    /// <summary>
    /// Field 1. It stays null when absent from the input, and nothing is written for it when it is
    /// null.
    /// </summary>
    public ErrorMessage Error;

    /// <summary>
    /// Field 2, repeated. Each entry is its own length-delimited record under key 18. Readers
    /// append, so decoding into an instance that already holds entries adds to them.
    /// </summary>
    public List<global::Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight> Players;

    /// <summary>
    /// Field 3, repeated under key 26. Entries are appended in the same way as for Players.
    /// </summary>
    public List<AlliancePlayerCandidate> Candidates;

    public FindPlayersToJoinAllianceResponse() {}

    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }

    public pb::IProtoBuf ToObject(byte[] buffer)
    {
      // Decodes into this object. The Error is read into any existing one, and list entries are
      // added after the current ones.
      return Deserialize(buffer, this);
    }

    public static FindPlayersToJoinAllianceResponse Deserialize(global::System.IO.Stream stream)
    {
      FindPlayersToJoinAllianceResponse instance = new FindPlayersToJoinAllianceResponse();
      Deserialize(stream, instance);
      return instance;
    }

    public static FindPlayersToJoinAllianceResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      FindPlayersToJoinAllianceResponse instance = new FindPlayersToJoinAllianceResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static FindPlayersToJoinAllianceResponse DeserializeLength(global::System.IO.Stream stream, int length)
    {
      FindPlayersToJoinAllianceResponse instance = new FindPlayersToJoinAllianceResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static FindPlayersToJoinAllianceResponse Deserialize(byte[] buffer)
    {
      FindPlayersToJoinAllianceResponse instance = new FindPlayersToJoinAllianceResponse();
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static FindPlayersToJoinAllianceResponse Deserialize(byte[] buffer, FindPlayersToJoinAllianceResponse instance)
    {
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static FindPlayersToJoinAllianceResponse Deserialize(global::System.IO.Stream stream, FindPlayersToJoinAllianceResponse instance)
    {
      // The lists are created here so the Add calls below never meet a null list. A list that
      // already exists is kept and extended.
      if(instance.Players == null)
        instance.Players = new List<global::Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight>();
      if(instance.Candidates == null)
        instance.Candidates = new List<AlliancePlayerCandidate>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        
        #region stream structure
        // All three keys use wire type 2: 10 is field 1, 18 is field 2 and 26 is field 3
        // (field<<3|2). Any other byte is decoded as a full key and skipped, and field 0 is
        // rejected.
        switch (keyByte)
        {
          default:
            pb::Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
case 10:
          // A repeated Error key does not replace the object. The later occurrence is read into
          // the existing instance, which is how protobuf merges a singular message field that
          // appears more than once.
          if(instance.Error == null)
            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
          else
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
          continue;
case 18:
          // Each key 18 adds one player, in stream order. Entries are not deduplicated.
          instance.Players.Add(PlayerWithMight.DeserializeLengthDelimited(stream));
          continue;
case 26:
          instance.Candidates.Add(AlliancePlayerCandidate.DeserializeLengthDelimited(stream));
          continue;
        }
        #endregion
      }
      return instance;
    }

    public static FindPlayersToJoinAllianceResponse DeserializeLengthDelimited(global::System.IO.Stream stream, FindPlayersToJoinAllianceResponse instance)
    {
      if(instance.Players == null)
        instance.Players = new List<global::Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight>();
      if(instance.Candidates == null)
        instance.Candidates = new List<AlliancePlayerCandidate>();
      long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      // limit marks where the body ends. For example, a prefix of 40 read at position 100 takes
      // one byte, so limit is 141. Reaching limit exactly ends the loop. Passing it throws, and so
      // does end of stream before it, with EndOfStreamException.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        
        #region stream structure
        switch (keyByte)
        {
          default:
            pb::Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
case 10:
          if(instance.Error == null)
            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
          else
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
          continue;
case 18:
          instance.Players.Add(PlayerWithMight.DeserializeLengthDelimited(stream));
          continue;
case 26:
          instance.Candidates.Add(AlliancePlayerCandidate.DeserializeLengthDelimited(stream));
          continue;
        }
        #endregion
      }
      return instance;
    }

    public static FindPlayersToJoinAllianceResponse DeserializeLength(global::System.IO.Stream stream, int length, FindPlayersToJoinAllianceResponse instance)
    {
      if(instance.Players == null)
        instance.Players = new List<global::Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight>();
      if(instance.Candidates == null)
        instance.Candidates = new List<AlliancePlayerCandidate>();
      // Bounded in the same way as the length-delimited reader, but the length is passed in rather
      // than read from the stream.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        
        #region stream structure
        switch (keyByte)
        {
          default:
            pb::Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
case 10:
          if(instance.Error == null)
            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
          else
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
          continue;
case 18:
          instance.Players.Add(PlayerWithMight.DeserializeLengthDelimited(stream));
          continue;
case 26:
          instance.Candidates.Add(AlliancePlayerCandidate.DeserializeLengthDelimited(stream));
          continue;
        }
        #endregion
      }
      return instance;
    }

    public static byte[] SerializeToBytes(FindPlayersToJoinAllianceResponse instance)
    {
      using(var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void Serialize(global::System.IO.Stream stream, FindPlayersToJoinAllianceResponse instance)
    {
      // Scratch buffer taken from ProtocolParser.Stack. It is pushed back once all fields have
      // been written, so later Serialize calls can reuse it.
      global::System.IO.MemoryStream __memStream = pb::ProtocolParser.Stack.Pop();
      
      if (instance.Error != null)
      {
        // SetLength(0) clears whatever the buffer held before, so the measured length covers only
        // this nested message.
        __memStream.SetLength(0);
        ErrorMessage.Serialize(__memStream, instance.Error);
        stream.WriteByte(10);
        // Nested messages are written as key, varint length, then body. Serializing into the
        // buffer first is what makes the length known before the body is copied to the output.
        uint __size = (uint)__memStream.Length;
        pb::ProtocolParser.WriteUInt32(stream, __size);
        __memStream.WriteTo(stream);
      }
      // A null list writes nothing, and so does an empty one. Both decode back as an empty list,
      // because the readers create the lists.
      if (instance.Players != null)
      {
        foreach (Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight ___PlayerWithMight in instance.Players)
        {  
          stream.WriteByte(18);
          // The buffer is cleared for each element, since every entry is measured and copied on
          // its own.
          __memStream.SetLength(0);
          PlayerWithMight.Serialize(__memStream, ___PlayerWithMight);
          uint __size = (uint)__memStream.Length;
          pb::ProtocolParser.WriteUInt32(stream, __size);
          __memStream.WriteTo(stream);
      }
      }
      if (instance.Candidates != null)
      {
        foreach (AlliancePlayerCandidate ___AlliancePlayerCandidate in instance.Candidates)
        {  
          stream.WriteByte(26);
          // Same per-element clear and measure as for Players, so the size written for each
          // candidate covers only that candidate.
          __memStream.SetLength(0);
          AlliancePlayerCandidate.Serialize(__memStream, ___AlliancePlayerCandidate);
          uint __size = (uint)__memStream.Length;
          pb::ProtocolParser.WriteUInt32(stream, __size);
          __memStream.WriteTo(stream);
      }
      }
      // Returns the scratch buffer to the stack for reuse.
      pb::ProtocolParser.Stack.Push(__memStream);
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, FindPlayersToJoinAllianceResponse instance)
    {
      // The whole message is serialized to bytes first, so its total length can be written ahead
      // of it as a varint prefix.
      byte[] buffer = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }

  }

    #endregion

}

#pragma warning restore 1591, 0612, 3021
#endregion
