/*
 * Reads and writes a ranking reply in protocol buffer wire format with the same four fields and
 * key bytes as GetScheduledEventMemberRankingResponse, so bytes from either class parse into the
 * other. Error, EventId and Ranking are optional nested messages in fields 1 to 3, and
 * IsAllianceMemberRanking is the field 4 flag. Parse entry points build or take an instance, then
 * run one of three loops that stop at the end of the stream, after a varint length prefix, or
 * after a length the caller gives. All writing funnels into Serialize, which pops a scratch stream
 * from ProtocolParser.Stack to measure each nested message and pushes it back at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;
namespace Com.Elroria.Millennium.Protobuf.Events
{
  /// <summary>
  /// Reply to a ranking request. On failure Error is set; the other message fields are written only
  /// when not null.
  /// </summary>
  [System.Serializable()]
  public class GetScheduledEventRankingResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Field 1; left null by a parse that meets no key byte 10.
    /// </summary>
    public ErrorMessage Error;

    /// <summary>
    /// Field 2; null unless key byte 18 is read.
    /// </summary>
    public ScheduledEventId EventId;

    /// <summary>
    /// Field 3; null when the bytes hold no key byte 26.
    /// </summary>
    public ScheduledEventRanking Ranking;

    /// <summary>
    /// Field 4; false unless a parse reads key byte 32 with a true value.
    /// </summary>
    public bool IsAllianceMemberRanking;

    /// <summary>
    /// All references start null and the flag false; each static create-and-parse helper begins
    /// from this state.
    /// </summary>
    public GetScheduledEventRankingResponse()
    {
    }

    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      // Merges the buffer into this object, so values from an earlier parse remain wherever the
      // new bytes do not replace them.
      return Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse.Deserialize(buffer, this);
    }

    public static Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse Deserialize(System.IO.Stream stream)
    {
      // A new instance here, so the result holds only what this stream contains.
      Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse instance = new Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse();
      Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse.Deserialize(stream, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse DeserializeLengthDelimited(System.IO.Stream stream)
    {
      // Reads the varint length first, then the body it covers.
      Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse instance = new Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse();
      Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse DeserializeLength(System.IO.Stream stream, int length)
    {
      // The body length comes from the caller, not from the stream.
      Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse instance = new Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse();
      Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse Deserialize(byte[] buffer)
    {
      Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse instance = new Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse();
      // The array is wrapped as an unprefixed body; an empty array yields nulls and false.
      using (var ms = new System.IO.MemoryStream(buffer))
        Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse.Deserialize(ms, instance);
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse instance)
    {
      // Parses into the given instance, which is how ToObject reaches the loop.
      using (var ms = new System.IO.MemoryStream(buffer))
        Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Reads until the stream ends, so any trailing bytes become fields of this message.
    /// </summary>
    public static Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse Deserialize(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse instance)
    {
      while(true)
      {
        // Every pass begins on a key byte; the matching case reads the value after it.
        int keyByte = stream.ReadByte();
        // Running out of bytes between fields is the normal end; mid-value truncation surfaces
        // inside the nested readers instead.
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // Unknown or multi-byte keys are skipped using their wire type. Field 0 is treated as
          // corrupt input.
          default:
            // The byte already read becomes the start of the key varint; ReadKey reads any
            // remaining key bytes and splits out field and wire type.
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint fieldId = key.Field;
            if (fieldId == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            // Skipping by wire type keeps the stream aligned on the next key.
            ProtocolParser.SkipKey(stream, key);
            continue;
          // Key bytes: 10, 18 and 26 are fields 1 to 3 as length-delimited nested messages, and 32
          // is field 4 as a varint bool.
          case 10:
            {
              // A repeated nested field merges into the existing object, so reusing an instance
              // can mix in data from an earlier reply.
              if (instance.Error == null)
                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              else
                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
              continue;
            }
          // 18 = (2 << 3) | 2, field 2 with wire type 2.
          case 18:
            {
              if (instance.EventId == null)
                instance.EventId = ScheduledEventId.DeserializeLengthDelimited(stream);
              else
                ScheduledEventId.DeserializeLengthDelimited(stream, instance.EventId);
              continue;
            }
          // 26 = (3 << 3) | 2, field 3 with wire type 2.
          case 26:
            {
              if (instance.Ranking == null)
                instance.Ranking = ScheduledEventRanking.DeserializeLengthDelimited(stream);
              else
                ScheduledEventRanking.DeserializeLengthDelimited(stream, instance.Ranking);
              continue;
            }
          // 32 = (4 << 3) | 0, wire type 0. A second occurrence overwrites the first rather than
          // merging.
          case 32:
            instance.IsAllianceMemberRanking = ProtocolParser.ReadBool(stream);
            continue;
        }
      }
      // The caller's instance is returned, not a copy.
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse DeserializeLengthDelimited(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse instance)
    {
      // The length prefix plus the current position give the absolute end of this message.
      long limit = ProtocolParser.ReadUInt32(stream);
      // The stream must expose Position. Example: a prefix of 5 read up to position 11 gives a
      // limit of 16.
      limit += stream.Position;
      while(true)
      {
        // An exact match on the limit ends the message. Going past it means an inner length did
        // not fit inside this one.
        if (stream.Position >= limit)
        {
          // With a zero prefix the limit equals the current position, so nothing is read and the
          // instance is unchanged.
          if (stream.Position == limit)
            break;
          else
            throw new ProtocolBufferException("Read past max limit");
        }
        // Hitting the end of the stream before the limit is reported as truncation.
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte)
        {
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint fieldId = key.Field;
            if (fieldId == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          // A nested read advances the position past its own prefix and body before the limit is
          // checked again.
          case 10:
            {
              if (instance.Error == null)
                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              else
                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
              continue;
            }
          case 18:
            {
              if (instance.EventId == null)
                instance.EventId = ScheduledEventId.DeserializeLengthDelimited(stream);
              else
                ScheduledEventId.DeserializeLengthDelimited(stream, instance.EventId);
              continue;
            }
          case 26:
            {
              if (instance.Ranking == null)
                instance.Ranking = ScheduledEventRanking.DeserializeLengthDelimited(stream);
              else
                ScheduledEventRanking.DeserializeLengthDelimited(stream, instance.Ranking);
              continue;
            }
          case 32:
            instance.IsAllianceMemberRanking = ProtocolParser.ReadBool(stream);
            continue;
        }
      }
      return instance;
    }

    public static Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse DeserializeLength(System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse instance)
    {
      // The caller supplies the byte count. Reading must end exactly on position plus length.
      long limit = stream.Position + length;
      while(true)
      {
        // A negative length sets the limit before the current position, so the first check throws
        // Read past max limit.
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
        switch (keyByte)
        {
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint fieldId = key.Field;
            if (fieldId == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          case 10:
            {
              if (instance.Error == null)
                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              else
                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
              continue;
            }
          case 18:
            {
              if (instance.EventId == null)
                instance.EventId = ScheduledEventId.DeserializeLengthDelimited(stream);
              else
                ScheduledEventId.DeserializeLengthDelimited(stream, instance.EventId);
              continue;
            }
          case 26:
            {
              if (instance.Ranking == null)
                instance.Ranking = ScheduledEventRanking.DeserializeLengthDelimited(stream);
              else
                ScheduledEventRanking.DeserializeLengthDelimited(stream, instance.Ranking);
              continue;
            }
          case 32:
            instance.IsAllianceMemberRanking = ProtocolParser.ReadBool(stream);
            continue;
        }
      }
      // Anything after the limit is left unread in the stream.
      return instance;
    }

    /// <summary>
    /// Returns a newly allocated array on each call.
    /// </summary>
    public byte[] ToBytes()
    {
      return Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse.SerializeToBytes(this);
    }

    /// <summary>
    /// Nested fields are optional here and left out when null. The bool is always written, so even
    /// an empty reply is 2 bytes.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse instance)
    {
      // The popped buffer is shared by the three nested fields one after another and pushed back
      // at the end.
      var msField = ProtocolParser.Stack.Pop();
            if (instance.Error != null)
      {
        // The key byte goes out before the length and body, matching what the reader's key 10 case
        // expects.
        stream.WriteByte(10);
        // Each nested message is built in the cleared scratch stream first, because its byte
        // length has to come before its bytes.
        msField.SetLength(0);
        ErrorMessage.Serialize(msField, instance.Error);
        // Length is a long on the stream and becomes a uint for the varint prefix.
        uint lengthError = (uint)msField.Length;
        // Example: a 3-byte ErrorMessage body is written as 10, 3, then the 3 bytes.
        ProtocolParser.WriteUInt32(stream, lengthError);
        // Because the buffer was cleared, WriteTo copies just this field's bytes.
        msField.WriteTo(stream);
      }
      if (instance.EventId != null)
      {
        stream.WriteByte(18);
        msField.SetLength(0);
        ScheduledEventId.Serialize(msField, instance.EventId);
        uint lengthEventId = (uint)msField.Length;
        ProtocolParser.WriteUInt32(stream, lengthEventId);
        msField.WriteTo(stream);
      }
      // Ranking is last of the nested fields; the reader does not depend on this order.
      if (instance.Ranking != null)
      {
        stream.WriteByte(26);
        msField.SetLength(0);
        ScheduledEventRanking.Serialize(msField, instance.Ranking);
        uint lengthRanking = (uint)msField.Length;
        ProtocolParser.WriteUInt32(stream, lengthRanking);
        msField.WriteTo(stream);
      }
      // Written even when false, so the reader always sees field 4.
      stream.WriteByte(32);
      // One value byte follows key 32: 0 for false, 1 for true.
      ProtocolParser.WriteBool(stream, instance.IsAllianceMemberRanking);
      // Returning the buffer to the stack makes it available to the next Serialize call.
      ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse instance)
    {
      using (var ms = new System.IO.MemoryStream())
        {
          Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse.Serialize(ms, instance);
          // ToArray returns just the written bytes as a new array.
          return ms.ToArray();
        }
    }

    /// <summary>
    /// Adds a varint length prefix so several messages can share one stream.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse instance)
    {
      // Serializing fully first gives the exact length needed for the prefix.
      byte[] buffer = Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse.SerializeToBytes(instance);
      // Example: a 300-byte body gets the prefix 0xAC 0x02, 7 bits per varint byte.
      ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }

}
