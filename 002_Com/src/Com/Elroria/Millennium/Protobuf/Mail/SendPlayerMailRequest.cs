/*
 * Converts a mail-sending request between objects and protocol buffer bytes. The message holds a
 * required body text and subject, plus repeated receiver names, map positions and map bookmarks.
 * The three static reader loops differ only in where they stop: at end of stream, at a length read
 * from a varint prefix, or at a length the caller passes in. The byte-array and stream overloads
 * all lead into these loops. Serialize writes fields 1 to 5 in order. It borrows one MemoryStream
 * from ProtocolParser.Stack to size each nested message before copying it out, and returns that
 * stream to the pool at the end.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Mail {
  /// <summary>
  /// Text and Subject are plain fields that a read overwrites. The three lists only grow, so
  /// reading into an instance that already holds items appends to them.
  /// </summary>
  [global::System.Serializable]
  public class SendPlayerMailRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {
    public string Text;
    public string Subject;
    public global::System.Collections.Generic.List<string> ReceiverNames;
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition> Coordinates;
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark> WorldMapBookmarks;
    public SendPlayerMailRequest() {}
  
      #region Implementation of SilentOrbit.ProtocolBuffers.IProtoBuf
      /// <summary>
      /// Reads the bytes into this object rather than a new one, so earlier values are overwritten
      /// and list items are added to.
      /// </summary>
      public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject (byte[] buffer) {
        return Deserialize(buffer, this);
      }
      public static SendPlayerMailRequest Deserialize(global::System.IO.Stream stream) {
        SendPlayerMailRequest instance = new SendPlayerMailRequest();
        Deserialize(stream, instance);
        return instance;
      }
      public static SendPlayerMailRequest DeserializeLengthDelimited(global::System.IO.Stream stream) {
        SendPlayerMailRequest instance = new SendPlayerMailRequest();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }
      public static SendPlayerMailRequest DeserializeLength(global::System.IO.Stream stream, int length) {
        SendPlayerMailRequest instance = new SendPlayerMailRequest();
        DeserializeLength(stream, length, instance);
        return instance;
      }
      /// <summary>
      /// The MemoryStream wraps the caller's array and is disposed after the read. An empty buffer
      /// still returns an instance, with Text and Subject null and three empty lists.
      /// </summary>
      public static SendPlayerMailRequest Deserialize(byte[] buffer) {
   		SendPlayerMailRequest instance = new SendPlayerMailRequest();
   		using(global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
  			Deserialize(ms, instance);
   		return instance;
      }
      public static SendPlayerMailRequest Deserialize(byte[] buffer, SendPlayerMailRequest instance) {
   		using(global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
  			Deserialize(ms, instance);
   		return instance;
      }
      /// <summary>
      /// Reads until the stream ends, so the stream must hold exactly one message; a second message
      /// after it would be merged in. Null lists are created here so the Add calls below never meet
      /// null.
      /// </summary>
      public static SendPlayerMailRequest Deserialize(global::System.IO.Stream stream, SendPlayerMailRequest instance) {
        if(instance.ReceiverNames == null)
          instance.ReceiverNames = new global::System.Collections.Generic.List<string>();
        if(instance.Coordinates == null)
          instance.Coordinates = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition>();
        if(instance.WorldMapBookmarks == null)
          instance.WorldMapBookmarks = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark>();
        while (true) {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          // Each case value is a one-byte key, equal to field number times eight plus wire type.
          // For example, 10 is field 1 with wire type 2 (length-delimited), and 42 is field 5. A
          // known field that arrives with another wire type does not match here and is skipped
          // below.
          switch (keyByte) {
            case 10:
              instance.Text = pb::ProtocolParser.ReadString(stream);
              continue;
            case 18:
              instance.Subject = pb::ProtocolParser.ReadString(stream);
              continue;
            case 26:
              instance.ReceiverNames.Add(pb::ProtocolParser.ReadString(stream));
              continue;
            case 34:
              instance.Coordinates.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream));
              continue;
            case 42:
              instance.WorldMapBookmarks.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream));
              continue;
          }

          // Unmatched keys, including the multi-byte keys of fields 16 and up, are decoded in
          // full. Field 0 never occurs in valid input, so it means the reader is out of step with
          // the data.
          pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0)
            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

          // Unknown fields are read past and dropped, so a later Serialize does not write them
          // back.
          pb::ProtocolParser.SkipKey(stream, key);
        }

        
        return instance;
      }
      public static SendPlayerMailRequest DeserializeLengthDelimited(global::System.IO.Stream stream, SendPlayerMailRequest instance) {
        if(instance.ReceiverNames == null)
          instance.ReceiverNames = new global::System.Collections.Generic.List<string>();
        if(instance.Coordinates == null)
          instance.Coordinates = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition>();
        if(instance.WorldMapBookmarks == null)
          instance.WorldMapBookmarks = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark>();
        // The varint prefix gives the body size, and adding the position after the prefix gives
        // the absolute end. For example, prefix 0x0A read at position 0 leaves position 1, so the
        // limit is 11.
        long limit = pb::ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while (stream.Position < limit)
        { 
          int keyByte = stream.ReadByte();
          // Reaching end of stream before the limit means the prefix promised more bytes than
          // exist. That is an error here, unlike the unbounded Deserialize, where end of stream
          // simply ends the message.
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (keyByte) {
            case 10:
              instance.Text = pb::ProtocolParser.ReadString(stream);
              continue;
            case 18:
              instance.Subject = pb::ProtocolParser.ReadString(stream);
              continue;
            case 26:
              instance.ReceiverNames.Add(pb::ProtocolParser.ReadString(stream));
              continue;
            case 34:
              instance.Coordinates.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream));
              continue;
            case 42:
              instance.WorldMapBookmarks.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream));
              continue;
          }

          pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0)
            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

          pb::ProtocolParser.SkipKey(stream, key);
        }

        
        // A field whose data crosses the limit leaves the position beyond it. The loop then stops,
        // and this check rejects the message rather than returning a half-read result.
        if (stream.Position != limit)
          throw new pb::ProtocolBufferException("Read past max limit");
        return instance;
      }
      /// <summary>
      /// Same loop as DeserializeLengthDelimited, but the caller supplies the body length, so no
      /// prefix is read from the stream.
      /// </summary>
      public static SendPlayerMailRequest DeserializeLength(global::System.IO.Stream stream, int length, SendPlayerMailRequest instance) {
        if(instance.ReceiverNames == null)
          instance.ReceiverNames = new global::System.Collections.Generic.List<string>();
        if(instance.Coordinates == null)
          instance.Coordinates = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition>();
        if(instance.WorldMapBookmarks == null)
          instance.WorldMapBookmarks = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark>();
        long limit = stream.Position + length;
        while (stream.Position < limit)
        { 
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (keyByte) {
            case 10:
              instance.Text = pb::ProtocolParser.ReadString(stream);
              continue;
            case 18:
              instance.Subject = pb::ProtocolParser.ReadString(stream);
              continue;
            case 26:
              instance.ReceiverNames.Add(pb::ProtocolParser.ReadString(stream));
              continue;
            case 34:
              instance.Coordinates.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream));
              continue;
            case 42:
              instance.WorldMapBookmarks.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream));
              continue;
          }

          pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0)
            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

          pb::ProtocolParser.SkipKey(stream, key);
        }

        
        if (stream.Position != limit)
          throw new pb::ProtocolBufferException("Read past max limit");
        return instance;
      }

      public byte[] ToBytes() {
        return SerializeToBytes(this);
      }
      /// <summary>
      /// Writes fields 1 to 5 in order, each with a one-byte key: 0xA and 0x12 for the strings,
      /// 0x1A per receiver name, 0x22 per position and 0x2A per bookmark.
      /// </summary>
      public static void Serialize(global::System.IO.Stream stream, SendPlayerMailRequest instance) {
        // One scratch stream from the shared pool serves every nested message, positions and
        // bookmarks alike. It is cleared before each use.
        global::System.IO.MemoryStream msWorldMapBookmarkspb__WorldMapBookmark = pb::ProtocolParser.Stack.Pop();
        if (instance.Text == null)
          throw new pb::ProtocolBufferException("Text is required by the proto specification.");
        stream.WriteByte(0xA);
        pb::ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Text));
        // Text and Subject are required, and a null one throws ProtocolBufferException. Text is
        // checked first, so a null Text throws before anything is written. A null Subject throws
        // after field 1 has already gone to the stream.
        if (instance.Subject == null)
          throw new pb::ProtocolBufferException("Subject is required by the proto specification.");
        stream.WriteByte(0x12);
        pb::ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Subject));
        // A null list is skipped the same as an empty one, and either sends nothing for field 3.
        // Each name is written in UTF-8 as its own field-3 entry.
        if (instance.ReceiverNames != null)
        {
          foreach (string item in instance.ReceiverNames)
          {
            stream.WriteByte(0x1A);
            pb::ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(item));
          }

        }
        
        if (instance.Coordinates != null)
        {
          foreach (Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition item in instance.Coordinates)
          {
            stream.WriteByte(0x22);
            // A nested message needs its byte size written before its bytes. So each item is first
            // serialized into the cleared scratch stream, then its length goes out as a varint,
            // followed by the buffered bytes.
            msWorldMapBookmarkspb__WorldMapBookmark.SetLength(0L);
            Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.Serialize(msWorldMapBookmarkspb__WorldMapBookmark, item);
            uint sizeCoordinatesitem = (uint)msWorldMapBookmarkspb__WorldMapBookmark.Length;
            pb::ProtocolParser.WriteUInt32(stream, sizeCoordinatesitem);
            msWorldMapBookmarkspb__WorldMapBookmark.WriteTo(stream);
          }

        }
        
        if (instance.WorldMapBookmarks != null)
        {
          foreach (Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark item in instance.WorldMapBookmarks)
          {
            stream.WriteByte(0x2A);
            msWorldMapBookmarkspb__WorldMapBookmark.SetLength(0L);
            Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.Serialize(msWorldMapBookmarkspb__WorldMapBookmark, item);
            uint sizeWorldMapBookmarksitem = (uint)msWorldMapBookmarkspb__WorldMapBookmark.Length;
            pb::ProtocolParser.WriteUInt32(stream, sizeWorldMapBookmarksitem);
            msWorldMapBookmarkspb__WorldMapBookmark.WriteTo(stream);
          }

        }
        
        // Returning the scratch stream lets later Serialize calls reuse it instead of allocating a
        // new one.
        pb::ProtocolParser.Stack.Push(msWorldMapBookmarkspb__WorldMapBookmark);
      }
      public static byte[] SerializeToBytes(SendPlayerMailRequest instance) {
        using (var stream = new global::System.IO.MemoryStream()) {
          Serialize(stream, instance);
          return stream.ToArray();
        }
      }
      /// <summary>
      /// Prefixes the message with its size as a varint, which is the framing
      /// DeserializeLengthDelimited reads. For example, a 5-byte body becomes 0x05 followed by
      /// those 5 bytes.
      /// </summary>
      public static void SerializeLengthDelimited(global::System.IO.Stream stream, SendPlayerMailRequest instance)
      {
        byte[] buffer = SerializeToBytes(instance);
        pb::ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
        stream.Write(buffer, 0, buffer.Length);
      }
      #endregion
  }
}

#endregion
#pragma warning restore 1591, 0612, 3021
