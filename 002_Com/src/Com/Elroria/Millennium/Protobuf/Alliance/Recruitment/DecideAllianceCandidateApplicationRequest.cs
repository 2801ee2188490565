/*
 * Converts a request with two 64-bit ids and an accept-or-reject decision to and from the protocol
 * buffer wire format. Every reader fills an instance by reading one tag byte at a time and
 * dispatching on it. The three readers differ only in where they stop: at the end of the stream,
 * at a varint length prefix, or at a length the caller passes in. The byte and stream overloads
 * create or wrap an instance and delegate to these readers. Serialize writes all three fields in
 * order, and the byte-array and length-delimited writers build on it.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;
namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment
{
  [Serializable]
  public class DecideAllianceCandidateApplicationRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Sent under tag byte 8 (field 1, varint). A negative id is cast to ulong and so takes ten
    /// varint bytes. The cast back to long on read restores the same value.
    /// </summary>
    public long AllianceId;

    public long CandidateId;

    /// <summary>
    /// Sent as its integer value under tag 24 (field 3, varint). On read the varint is narrowed to
    /// int before the enum cast, so numbers outside the named members are still stored.
    /// </summary>
    public AllianceApplicationDecision ShouldAcceptApplication;

    /// <summary>
    /// Parses into this instance and returns it. Any field missing from the buffer keeps the value
    /// it already had.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer)
    {
      return (IProtoBuf) DecideAllianceCandidateApplicationRequest.Deserialize(buffer, this);
    }

    public static DecideAllianceCandidateApplicationRequest Deserialize(Stream stream)
    {
      DecideAllianceCandidateApplicationRequest instance = new DecideAllianceCandidateApplicationRequest();
      DecideAllianceCandidateApplicationRequest.Deserialize(stream, instance);
      return instance;
    }

    public static DecideAllianceCandidateApplicationRequest DeserializeLengthDelimited(Stream stream)
    {
      DecideAllianceCandidateApplicationRequest instance = new DecideAllianceCandidateApplicationRequest();
      DecideAllianceCandidateApplicationRequest.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static DecideAllianceCandidateApplicationRequest DeserializeLength(Stream stream, int length)
    {
      DecideAllianceCandidateApplicationRequest instance = new DecideAllianceCandidateApplicationRequest();
      DecideAllianceCandidateApplicationRequest.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static DecideAllianceCandidateApplicationRequest Deserialize(byte[] buffer)
    {
      DecideAllianceCandidateApplicationRequest instance = new DecideAllianceCandidateApplicationRequest();
      using (MemoryStream memoryStream = new MemoryStream(buffer))
        DecideAllianceCandidateApplicationRequest.Deserialize((Stream) memoryStream, instance);
      return instance;
    }

    public static DecideAllianceCandidateApplicationRequest Deserialize(byte[] buffer, DecideAllianceCandidateApplicationRequest instance)
    {
      using (MemoryStream memoryStream = new MemoryStream(buffer))
        DecideAllianceCandidateApplicationRequest.Deserialize((Stream) memoryStream, instance);
      return instance;
    }

    /// <summary>
    /// Reads until the stream ends, so the stream must end exactly where the message ends. If a tag
    /// occurs twice, the later value overwrites the earlier one.
    /// </summary>
    public static DecideAllianceCandidateApplicationRequest Deserialize(Stream stream, DecideAllianceCandidateApplicationRequest instance)
    {
      while (true)
      {
        int num = stream.ReadByte();
        switch (num)
        {
          // Running out of bytes between fields is the only normal way out of this loop.
          case -1:
            return instance;
          case 8:
            instance.AllianceId = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.CandidateId = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.ShouldAcceptApplication = (AllianceApplicationDecision) (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          // Any tag other than the three known ones is decoded in full by ReadKey, starting from
          // the byte already consumed. SkipKey then discards its payload by wire type, so fields
          // this class does not know are passed over instead of breaking the parse.
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num, stream);
            uint num1 = key.Field;
            // Field number 0 is never valid in the format, so it can only mean the reader has lost
            // its place in the stream.
            if (num1 == 0U)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
    }

    public static DecideAllianceCandidateApplicationRequest DeserializeLengthDelimited(Stream stream, DecideAllianceCandidateApplicationRequest instance)
    {
      // The varint prefix gives the body length, and the end offset is that length plus the
      // current Position. For example, a prefix of 7 read from offset 0 leaves Position at 1 and
      // sets the end at 8. This needs a stream that reports Position.
      long num1 = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      long num2 = num1 + stream.Position;
      while (stream.Position < num2)
      {
        int num3 = stream.ReadByte();
        switch (num3)
        {
          case -1:
            // Hitting the end of the stream before the declared length is used up means the
            // message is truncated, so it is an error here rather than a normal stop.
            throw new EndOfStreamException();
          case 8:
            instance.AllianceId = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.CandidateId = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.ShouldAcceptApplication = (AllianceApplicationDecision) (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num3, stream);
            uint num4 = key.Field;
            if (num4 == 0U)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      // A field whose bytes run past the declared end leaves Position beyond it. That case is
      // rejected instead of being returned as a parsed message.
      if (stream.Position == num2)
        return instance;
      throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
    }

    public static DecideAllianceCandidateApplicationRequest DeserializeLength(Stream stream, int length, DecideAllianceCandidateApplicationRequest instance)
    {
      // Same as the length-delimited reader, except the caller supplies the body length and no
      // prefix is read from the stream.
      long num = stream.Position + (long) length;
      while (stream.Position < num)
      {
        int num1 = stream.ReadByte();
        switch (num1)
        {
          case -1:
            throw new EndOfStreamException();
          case 8:
            instance.AllianceId = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.CandidateId = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.ShouldAcceptApplication = (AllianceApplicationDecision) (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num1, stream);
            uint num2 = key.Field;
            if (num2 == 0U)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      if (stream.Position == num)
        return instance;
      throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
    }

    public byte[] ToBytes()
    {
      return DecideAllianceCandidateApplicationRequest.SerializeToBytes(this);
    }

    /// <summary>
    /// All three fields are written on every call, zeros included, in field order. For example,
    /// AllianceId 300, CandidateId 5 and decision value 1 give 08 AC 02 10 05 18 01, which is seven
    /// bytes.
    /// </summary>
    public static void Serialize(Stream stream, DecideAllianceCandidateApplicationRequest instance)
    {
      MemoryStream memoryStream = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      stream.WriteByte((byte) 8);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.AllianceId);
      stream.WriteByte((byte) 16);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.CandidateId);
      stream.WriteByte((byte) 24);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.ShouldAcceptApplication);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(memoryStream);
    }

    public static byte[] SerializeToBytes(DecideAllianceCandidateApplicationRequest instance)
    {
      using (MemoryStream memoryStream = new MemoryStream())
      {
        DecideAllianceCandidateApplicationRequest.Serialize((Stream) memoryStream, instance);
        return memoryStream.ToArray();
      }
    }

    /// <summary>
    /// The message is first serialized to an array so its length is known. That length is then
    /// written as a varint prefix ahead of the body, which is the shape DeserializeLengthDelimited
    /// expects.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, DecideAllianceCandidateApplicationRequest instance)
    {
      byte[] buffer = DecideAllianceCandidateApplicationRequest.SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
}
