/*
 * Reads and writes the protocol buffer form of the reply to an alliance application decision. The
 * reply carries an error message, the alliance, a new member, a repeated list of rejected player
 * ids and a rally-count message. Nested messages are parsed by their own types' length-delimited
 * readers. If the instance already holds a nested object, the new data is merged into it instead
 * of replacing it. The rejected-id list is created before any parsing so that each id can be
 * appended as it is read. Serialize borrows a scratch MemoryStream from the ProtocolParser.Stack
 * pool to measure each nested message, and pushes it back when done.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;
using Com.Elroria.Millennium.Protobuf.Alliance.General;
namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment
{
  [Serializable]
  public class DecideAllianceCandidateApplicationResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Field 1, written under tag byte 10 (wire type 2, length-delimited). It is left out of the
    /// output when null.
    /// </summary>
    public ErrorMessage Error;

    /// <summary>
    /// Field 2 under tag 18, also length-delimited. It is fully qualified because the type shares
    /// its name with this field.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Alliance.Alliance Alliance;

    /// <summary>
    /// Field 3 under tag 26, length-delimited.
    /// </summary>
    public AllianceMember NewAllianceMember;

    /// <summary>
    /// Repeated field 4. Each id has its own tag byte 32 and varint, so the same tag recurs once
    /// per element.
    /// </summary>
    public System.Collections.Generic.List<long> RejectedPlayerIds;

    /// <summary>
    /// Field 5 under tag 42, length-delimited.
    /// </summary>
    public RalliesTargetingMembers RallyCountTargetingMembers;

    public IProtoBuf ToObject(byte[] buffer)
    {
      return (IProtoBuf) DecideAllianceCandidateApplicationResponse.Deserialize(buffer, this);
    }

    public static DecideAllianceCandidateApplicationResponse Deserialize(Stream stream)
    {
      DecideAllianceCandidateApplicationResponse instance = new DecideAllianceCandidateApplicationResponse();
      DecideAllianceCandidateApplicationResponse.Deserialize(stream, instance);
      return instance;
    }

    public static DecideAllianceCandidateApplicationResponse DeserializeLengthDelimited(Stream stream)
    {
      DecideAllianceCandidateApplicationResponse instance = new DecideAllianceCandidateApplicationResponse();
      DecideAllianceCandidateApplicationResponse.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static DecideAllianceCandidateApplicationResponse DeserializeLength(Stream stream, int length)
    {
      DecideAllianceCandidateApplicationResponse instance = new DecideAllianceCandidateApplicationResponse();
      DecideAllianceCandidateApplicationResponse.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static DecideAllianceCandidateApplicationResponse Deserialize(byte[] buffer)
    {
      DecideAllianceCandidateApplicationResponse instance = new DecideAllianceCandidateApplicationResponse();
      using (MemoryStream memoryStream = new MemoryStream(buffer))
        DecideAllianceCandidateApplicationResponse.Deserialize((Stream) memoryStream, instance);
      return instance;
    }

    public static DecideAllianceCandidateApplicationResponse Deserialize(byte[] buffer, DecideAllianceCandidateApplicationResponse instance)
    {
      using (MemoryStream memoryStream = new MemoryStream(buffer))
        DecideAllianceCandidateApplicationResponse.Deserialize((Stream) memoryStream, instance);
      return instance;
    }

    public static DecideAllianceCandidateApplicationResponse Deserialize(Stream stream, DecideAllianceCandidateApplicationResponse instance)
    {
      // The list has to exist before case 32 adds to it. When an instance is reused, new ids are
      // added after the ones already present instead of replacing them.
      if (instance.RejectedPlayerIds == null)
        instance.RejectedPlayerIds = new List<long>();
      while (true)
      {
        int num = stream.ReadByte();
        switch (num)
        {
          case -1:
            return instance;
          // Each nested message carries its own length prefix, which the nested reader consumes. A
          // null field gets a new object. An existing object is filled in place, so its fields
          // that are absent from the stream keep their values.
          case 10:
            if (instance.Error == null)
            {
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              continue;
            }
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if (instance.Alliance == null)
            {
              instance.Alliance = global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
              continue;
            }
            global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            continue;
          case 26:
            if (instance.NewAllianceMember == null)
            {
              instance.NewAllianceMember = AllianceMember.DeserializeLengthDelimited(stream);
              continue;
            }
            AllianceMember.DeserializeLengthDelimited(stream, instance.NewAllianceMember);
            continue;
          // Only the one-id-per-tag form is read here. Any other wire type for field 4 reaches the
          // default branch and is skipped.
          case 32:
            instance.RejectedPlayerIds.Add((long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
            continue;
          case 42:
            if (instance.RallyCountTargetingMembers == null)
            {
              instance.RallyCountTargetingMembers = RalliesTargetingMembers.DeserializeLengthDelimited(stream);
              continue;
            }
            RalliesTargetingMembers.DeserializeLengthDelimited(stream, instance.RallyCountTargetingMembers);
            continue;
          // Unknown tags are decoded in full, and field 0 is rejected as a lost position.
          // Otherwise SkipKey discards the payload so unfamiliar fields do not stop the parse.
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num, stream);
            uint num1 = key.Field;
            if (num1 == 0U)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
    }

    /// <summary>
    /// Stops at a boundary given by a varint prefix instead of at the end of the stream. This lets
    /// the reply be read when other data follows it.
    /// </summary>
    public static DecideAllianceCandidateApplicationResponse DeserializeLengthDelimited(Stream stream, DecideAllianceCandidateApplicationResponse instance)
    {
      if (instance.RejectedPlayerIds == null)
        instance.RejectedPlayerIds = new List<long>();
      // The body end is the prefix value plus the Position after the prefix. For example, a prefix
      // of 20 read at offset 0 ends at offset 21.
      long num1 = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      long num2 = num1 + stream.Position;
      while (stream.Position < num2)
      {
        int num3 = stream.ReadByte();
        switch (num3)
        {
          case -1:
            // Running out of bytes inside the declared length means the reply is truncated.
            throw new EndOfStreamException();
          case 10:
            if (instance.Error == null)
            {
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              continue;
            }
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if (instance.Alliance == null)
            {
              instance.Alliance = global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
              continue;
            }
            global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            continue;
          case 26:
            if (instance.NewAllianceMember == null)
            {
              instance.NewAllianceMember = AllianceMember.DeserializeLengthDelimited(stream);
              continue;
            }
            AllianceMember.DeserializeLengthDelimited(stream, instance.NewAllianceMember);
            continue;
          case 32:
            instance.RejectedPlayerIds.Add((long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
            continue;
          case 42:
            if (instance.RallyCountTargetingMembers == null)
            {
              instance.RallyCountTargetingMembers = RalliesTargetingMembers.DeserializeLengthDelimited(stream);
              continue;
            }
            RalliesTargetingMembers.DeserializeLengthDelimited(stream, instance.RallyCountTargetingMembers);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num3, stream);
            uint num4 = key.Field;
            if (num4 == 0U)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      // A nested message or varint that runs past the declared end leaves Position beyond it. Such
      // input is rejected.
      if (stream.Position == num2)
        return instance;
      throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
    }

    public static DecideAllianceCandidateApplicationResponse DeserializeLength(Stream stream, int length, DecideAllianceCandidateApplicationResponse instance)
    {
      if (instance.RejectedPlayerIds == null)
        instance.RejectedPlayerIds = new List<long>();
      // The caller supplies the body length directly, so no prefix is read. The loop and end
      // checks match the length-delimited reader.
      long num = stream.Position + (long) length;
      while (stream.Position < num)
      {
        int num1 = stream.ReadByte();
        switch (num1)
        {
          case -1:
            throw new EndOfStreamException();
          case 10:
            if (instance.Error == null)
            {
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              continue;
            }
            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            if (instance.Alliance == null)
            {
              instance.Alliance = global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
              continue;
            }
            global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            continue;
          case 26:
            if (instance.NewAllianceMember == null)
            {
              instance.NewAllianceMember = AllianceMember.DeserializeLengthDelimited(stream);
              continue;
            }
            AllianceMember.DeserializeLengthDelimited(stream, instance.NewAllianceMember);
            continue;
          case 32:
            instance.RejectedPlayerIds.Add((long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
            continue;
          case 42:
            if (instance.RallyCountTargetingMembers == null)
            {
              instance.RallyCountTargetingMembers = RalliesTargetingMembers.DeserializeLengthDelimited(stream);
              continue;
            }
            RalliesTargetingMembers.DeserializeLengthDelimited(stream, instance.RallyCountTargetingMembers);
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
      return DecideAllianceCandidateApplicationResponse.SerializeToBytes(this);
    }

    /// <summary>
    /// Fields are written in field-number order, and any null reference is simply omitted. The
    /// pooled scratch stream is used for the nested messages, whose length must be written before
    /// their bytes.
    /// </summary>
    public static void Serialize(Stream stream, DecideAllianceCandidateApplicationResponse instance)
    {
      MemoryStream memoryStream = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      if (instance.Error != null)
      {
        stream.WriteByte((byte) 10);
        // Clearing the scratch stream before each nested message is what keeps bytes from an
        // earlier field out of this one's body and length.
        memoryStream.SetLength(0L);
        ErrorMessage.Serialize((Stream) memoryStream, instance.Error);
        // The measured length goes out as a varint, followed by the buffered bytes. For example,
        // an error message of 5 bytes is written as 0A 05 and then those 5 bytes.
        uint length = (uint) memoryStream.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        memoryStream.WriteTo(stream);
      }
      if (instance.Alliance != null)
      {
        stream.WriteByte((byte) 18);
        memoryStream.SetLength(0L);
        global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.Serialize((Stream) memoryStream, instance.Alliance);
        uint length = (uint) memoryStream.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        memoryStream.WriteTo(stream);
      }
      if (instance.NewAllianceMember != null)
      {
        stream.WriteByte((byte) 26);
        memoryStream.SetLength(0L);
        AllianceMember.Serialize((Stream) memoryStream, instance.NewAllianceMember);
        uint length = (uint) memoryStream.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        memoryStream.WriteTo(stream);
      }
      // An empty list writes nothing, just as a null list does. Either way a later read yields an
      // empty, non-null list.
      if (instance.RejectedPlayerIds != null)
      {
        using (List<long>.Enumerator enumerator = instance.RejectedPlayerIds.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            long current = enumerator.Current;
            stream.WriteByte((byte) 32);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) current);
          }
        }
      }
      if (instance.RallyCountTargetingMembers != null)
      {
        stream.WriteByte((byte) 42);
        memoryStream.SetLength(0L);
        RalliesTargetingMembers.Serialize((Stream) memoryStream, instance.RallyCountTargetingMembers);
        uint length = (uint) memoryStream.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        memoryStream.WriteTo(stream);
      }
      // The scratch stream is returned to the pool so later Serialize calls can reuse it.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(memoryStream);
    }

    /// <summary>
    /// Serializes into a fresh MemoryStream and returns its contents as a new array, with no length
    /// prefix.
    /// </summary>
    public static byte[] SerializeToBytes(DecideAllianceCandidateApplicationResponse instance)
    {
      using (MemoryStream memoryStream = new MemoryStream())
      {
        DecideAllianceCandidateApplicationResponse.Serialize((Stream) memoryStream, instance);
        return memoryStream.ToArray();
      }
    }

    /// <summary>
    /// Writes the body length as a varint prefix, then the body. This is the framing
    /// DeserializeLengthDelimited and the nested readers expect.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, DecideAllianceCandidateApplicationResponse instance)
    {
      byte[] buffer = DecideAllianceCandidateApplicationResponse.SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
}
