/*
 * Encodes and decodes a request message in protobuf form with the same five fields and tags as
 * ReplyAllianceMailRequest. MailId and Text must be non-null to serialize, ChangedSubject is
 * optional, and two lists hold repeated embedded messages. Deserialization funnels into three
 * loops ending at end of stream, at a length read from a varint prefix, or at a caller-supplied
 * length; each dispatches tags 10, 18, 26, 34 and 42 and skips the rest. Serialize sizes each
 * embedded message in a scratch MemoryStream borrowed from ProtocolParser.Stack.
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
  /// The constructor leaves every field null; the deserializers create the two lists on demand.
  /// </summary>
  [global::System.Serializable]
  public class ReplyPlayerMailRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Field 1, tag 10; a null value makes Serialize throw ProtocolBufferException.
    /// </summary>
    public string MailId;
    /// <summary>
    /// Field 2, tag 18; also checked for null by Serialize.
    /// </summary>
    public string Text;
    /// <summary>
    /// Field 3, tag 26; optional on write, and a repeated occurrence on read overwrites the earlier
    /// one.
    /// </summary>
    public string ChangedSubject;
    /// <summary>
    /// Field 4, tag 34; one length-delimited record per element.
    /// </summary>
    public List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition> Coordinates;
    public List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark> WorldMapBookmarks;
    public ReplyPlayerMailRequest()
    {
    }

    /// <summary>
    /// Reuses this object: parsed scalars replace current ones and parsed list items are added
    /// after existing ones.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer)
    {
      return ReplyPlayerMailRequest.Deserialize(buffer, this);
    }

    public static ReplyPlayerMailRequest Deserialize(Stream stream)
    {
      var instance = new ReplyPlayerMailRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static ReplyPlayerMailRequest DeserializeLengthDelimited(Stream stream)
    {
      var instance = new ReplyPlayerMailRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static ReplyPlayerMailRequest DeserializeLength(Stream stream, int length)
    {
      var instance = new ReplyPlayerMailRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ReplyPlayerMailRequest Deserialize(byte[] buffer)
    {
      var instance = new ReplyPlayerMailRequest();
      using(var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static ReplyPlayerMailRequest Deserialize(byte[] buffer, ReplyPlayerMailRequest instance)
    {
      using(var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads tags until ReadByte reports end of stream (-1), so only this message may remain in the
    /// stream.
    /// </summary>
    public static ReplyPlayerMailRequest Deserialize(Stream stream, ReplyPlayerMailRequest instance)
    {
        // Creating the lists up front lets each repeated record be appended as it appears; a
        // reused instance keeps its old entries.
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
          case 10:
            instance.MailId = ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.Text = ProtocolParser.ReadString(stream);
            continue;
          // Tag 26 is field 3 × 8 + wire type 2.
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
        // An unrecognized byte is parsed as the start of a possibly multi-byte key; field 0 is
        // rejected, and any other field is skipped by wire type.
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
    /// Bounded by a varint length read first: value 30 with the prefix ending at position 1 stops
    /// the loop at 31. Reading beyond that throws, as does an early end of stream.
    /// </summary>
    public static ReplyPlayerMailRequest DeserializeLengthDelimited(Stream stream, ReplyPlayerMailRequest instance)
    {
        if (instance.Coordinates == null)
        instance.Coordinates = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition>();
      if (instance.WorldMapBookmarks == null)
        instance.WorldMapBookmarks = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark>();
      long num1 = (long) ProtocolParser.ReadUInt32(stream);
      long num2 = num1 + stream.Position;
      while (true)
      {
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
    /// The caller supplies the length instead of a prefix; the limit is the current position plus
    /// that length.
    /// </summary>
    public static ReplyPlayerMailRequest DeserializeLength(Stream stream, int length, ReplyPlayerMailRequest instance)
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
      return ReplyPlayerMailRequest.SerializeToBytes(this);
    }

    /// <summary>
    /// Writes the body only; SerializeLengthDelimited adds the outer length.
    /// </summary>
    public static void Serialize(Stream stream, ReplyPlayerMailRequest instance)
    {
      // Pops a reusable buffer, which is pushed back once all fields are written.
      MemoryStream memoryStream = ProtocolParser.Stack.Pop();
      if (instance.MailId == null)
        throw new ProtocolBufferException("MailId is required by the proto specification.");
      // Tag first, then WriteBytes writes the varint byte count and the UTF-8 bytes.
      stream.WriteByte((byte) 10);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.MailId));
      if (instance.Text == null)
        throw new ProtocolBufferException("Text is required by the proto specification.");
      stream.WriteByte((byte) 18);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Text));
      // An empty ChangedSubject is written with length 0; only null omits the field.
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
          // Clear, serialize the element, then write its length and bytes: a 12-byte element
          // becomes 34, 12 and those 12 bytes.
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
          // The second list uses the same clear-serialize-measure sequence under tag 42.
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

    public static byte[] SerializeToBytes(ReplyPlayerMailRequest instance)
    {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// SerializeToBytes produces the body so its varint length can be written ahead of it, the
    /// layout DeserializeLengthDelimited expects.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, ReplyPlayerMailRequest instance)
    {
      byte[] bytes = ReplyPlayerMailRequest.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) bytes.Length);
      stream.Write(bytes, 0, bytes.Length);
    }
  }

}

#pragma warning restore 1591, 0612, 3021
