/*
 * Converts a request message between an object and protobuf wire bytes through SilentOrbit's
 * ProtocolParser. It has two strings that Serialize demands (MailId and Text), an optional
 * ChangedSubject, and two repeated embedded messages. Every Deserialize overload ends in one of
 * three loops that differ only in where they stop: at end of stream, after a varint length
 * prefix's worth of bytes, or after a caller-given length. Serialize writes fields in number order
 * and borrows a scratch MemoryStream from ProtocolParser.Stack to size each embedded message.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Com.Elroria.Millennium.Protobuf.Worldmap;

#pragma warning disable 1591, 0612, 3021
namespace Com.Elroria.Millennium.Protobuf.Mail
{
  /// <summary>
  /// Field numbers follow declaration order, 1 to 5; the two lists stay null after construction and
  /// are created by the deserializers, not the constructor.
  /// </summary>
  [global::System.Serializable]
  public class ReplyAllianceMailRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Field 1; Serialize throws ProtocolBufferException when it is null, so set it before writing.
    /// </summary>
    public string MailId;
    /// <summary>
    /// Field 2, with the same null check as MailId.
    /// </summary>
    public string Text;
    /// <summary>
    /// Field 3; skipped on write when null, and when read more than once the last value wins.
    /// </summary>
    public string ChangedSubject;
    /// <summary>
    /// Field 4; each element travels as its own length-delimited record, and a null list writes no
    /// records.
    /// </summary>
    public List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition> Coordinates;
    public List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark> WorldMapBookmarks;
    public ReplyAllianceMailRequest()
    {
    }

    /// <summary>
    /// Parses into this instance rather than a new one: scalars present in the buffer overwrite,
    /// and list entries are appended after any already held.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer)
    {
      return ReplyAllianceMailRequest.Deserialize(buffer, this);
    }

    public static ReplyAllianceMailRequest Deserialize(Stream stream)
    {
      var instance = new ReplyAllianceMailRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static ReplyAllianceMailRequest DeserializeLengthDelimited(Stream stream)
    {
      var instance = new ReplyAllianceMailRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static ReplyAllianceMailRequest DeserializeLength(Stream stream, int length)
    {
      var instance = new ReplyAllianceMailRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ReplyAllianceMailRequest Deserialize(byte[] buffer)
    {
      var instance = new ReplyAllianceMailRequest();
      using(var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static ReplyAllianceMailRequest Deserialize(byte[] buffer, ReplyAllianceMailRequest instance)
    {
      using(var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Stops only when ReadByte returns -1, so the stream must hold this message and nothing after
    /// it; any following bytes would be parsed as more fields.
    /// </summary>
    public static ReplyAllianceMailRequest Deserialize(Stream stream, ReplyAllianceMailRequest instance)
    {
        // The lists must exist before the loop because repeated fields are added one record at a
        // time; existing entries are kept, so reusing an instance accumulates.
        if (instance.Coordinates == null)
        instance.Coordinates = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition>();
      if (instance.WorldMapBookmarks == null)
        instance.WorldMapBookmarks = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark>();
      while (true)
      {
        int num = stream.ReadByte();
        if (num == -1)
          break;
        switch (num)
        {
          // A tag byte is field number × 8 + wire type, with wire type 2 for length-delimited
          // data: 10 is field 1, 18 field 2, up to 42 for field 5.
          case 10:
            instance.MailId = ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.Text = ProtocolParser.ReadString(stream);
            continue;
          case 26:
            instance.ChangedSubject = ProtocolParser.ReadString(stream);
            continue;
          case 34:
            instance.Coordinates.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream));
            continue;
          case 42:
            instance.WorldMapBookmarks.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream));
            continue;
        }
        // Any other byte starts a key that may span several varint bytes; field 0 cannot occur in
        // valid data, and other unrecognized fields are skipped by their wire type so the message
        // still parses.
        Key key = ProtocolParser.ReadKey((byte) num, stream);
        uint field = key.Field;
        if (field == 0U)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
        continue;
      }
      return instance;
    }

    /// <summary>
    /// Reads a varint length first and stops at the position right after it plus that length: a
    /// prefix ending at position 5 with value 12 ends the message at 17. Needs a stream that
    /// reports Position.
    /// </summary>
    public static ReplyAllianceMailRequest DeserializeLengthDelimited(Stream stream, ReplyAllianceMailRequest instance)
    {
        if (instance.Coordinates == null)
        instance.Coordinates = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition>();
      if (instance.WorldMapBookmarks == null)
        instance.WorldMapBookmarks = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark>();
      long num1 = (long) ProtocolParser.ReadUInt32(stream);
      long num2 = num1 + stream.Position;
      while (true)
      {
        // Landing exactly on the limit ends the message; going past it means a field ran across
        // the boundary, and running out of data before it throws EndOfStreamException.
        if (stream.Position >= num2)
        {
          if (stream.Position == num2)
            break;
          throw new ProtocolBufferException("Read past max limit");
        }
        int num3 = stream.ReadByte();
        if (num3 == -1)
          throw new EndOfStreamException();
        switch (num3)
        {
          case 10:
            instance.MailId = ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.Text = ProtocolParser.ReadString(stream);
            continue;
          case 26:
            instance.ChangedSubject = ProtocolParser.ReadString(stream);
            continue;
          case 34:
            instance.Coordinates.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream));
            continue;
          case 42:
            instance.WorldMapBookmarks.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream));
            continue;
        }
        Key key = ProtocolParser.ReadKey((byte) num3, stream);
        uint field = key.Field;
        if (field == 0U)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    /// <summary>
    /// Same loop, but the limit is the current position plus a length the caller already read, e.g.
    /// position 40 and length 8 stop at 48.
    /// </summary>
    public static ReplyAllianceMailRequest DeserializeLength(Stream stream, int length, ReplyAllianceMailRequest instance)
    {
        if (instance.Coordinates == null)
        instance.Coordinates = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition>();
      if (instance.WorldMapBookmarks == null)
        instance.WorldMapBookmarks = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark>();
      long num = stream.Position + (long) length;
      while (true)
      {
        if (stream.Position >= num)
        {
          if (stream.Position == num)
            break;
          throw new ProtocolBufferException("Read past max limit");
        }
        int num1 = stream.ReadByte();
        if (num1 == -1)
          throw new EndOfStreamException();
        switch (num1)
        {
          case 10:
            instance.MailId = ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.Text = ProtocolParser.ReadString(stream);
            continue;
          case 26:
            instance.ChangedSubject = ProtocolParser.ReadString(stream);
            continue;
          case 34:
            instance.Coordinates.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream));
            continue;
          case 42:
            instance.WorldMapBookmarks.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream));
            continue;
        }
        Key key = ProtocolParser.ReadKey((byte) num1, stream);
        uint field = key.Field;
        if (field == 0U)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }
    
    public byte[] ToBytes()
    {
      return ReplyAllianceMailRequest.SerializeToBytes(this);
    }

    /// <summary>
    /// Writes the message body with no outer length prefix; pair it with Deserialize(Stream), or
    /// use SerializeLengthDelimited when other data follows.
    /// </summary>
    public static void Serialize(Stream stream, ReplyAllianceMailRequest instance)
    {
      // Scratch buffer taken from the stack and pushed back at the end, so it is reused across
      // calls instead of allocated each time.
      MemoryStream memoryStream = ProtocolParser.Stack.Pop();
      if (instance.MailId == null)
        throw new ProtocolBufferException("MailId is required by the proto specification.");
      // Tag 10, then WriteBytes adds the varint byte count before the UTF-8 bytes; an empty string
      // still writes the tag and a zero length.
      stream.WriteByte((byte) 10);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.MailId));
      if (instance.Text == null)
        throw new ProtocolBufferException("Text is required by the proto specification.");
      stream.WriteByte((byte) 18);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Text));
      if (instance.ChangedSubject != null)
      {
        stream.WriteByte((byte) 26);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.ChangedSubject));
      }
      if (instance.Coordinates != null)
      {
        foreach (Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition coordinate in instance.Coordinates)
        {
          stream.WriteByte((byte) 34);
          // Clearing drops the previous element's bytes; the element is serialized here so its
          // size is known first. A 9-byte element is written as 34, 9, then the 9 bytes.
          memoryStream.SetLength(0L);
          Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.Serialize(memoryStream, coordinate);
          uint length = (uint) memoryStream.Length;
          ProtocolParser.WriteUInt32(stream, length);
          memoryStream.WriteTo(stream);
        }
      }
      if (instance.WorldMapBookmarks != null)
      {
        foreach (Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark worldMapBookmark in instance.WorldMapBookmarks)
        {
          stream.WriteByte((byte) 42);
          memoryStream.SetLength(0L);
          Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.Serialize(memoryStream, worldMapBookmark);
          uint length = (uint) memoryStream.Length;
          ProtocolParser.WriteUInt32(stream, length);
          memoryStream.WriteTo(stream);
        }
      }
      ProtocolParser.Stack.Push(memoryStream);
    }

    public static byte[] SerializeToBytes(ReplyAllianceMailRequest instance)
    {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Builds the full message in an array first because the varint length must precede it; a
    /// 20-byte message is written as 20 followed by those bytes, the form
    /// DeserializeLengthDelimited reads.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, ReplyAllianceMailRequest instance)
    {
      byte[] bytes = ReplyAllianceMailRequest.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) bytes.Length);
      stream.Write(bytes, 0, bytes.Length);
    }
  }

}

#pragma warning restore 1591, 0612, 3021
