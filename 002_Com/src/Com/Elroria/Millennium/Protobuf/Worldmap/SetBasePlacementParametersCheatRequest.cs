/*
 * Reads and writes a protocol buffer message whose only field, number 1, is a repeated list of
 * BasePlacementParameterCheat entries. Every Deserialize overload reaches one of three loops: one
 * runs to end of stream, one to a length prefix read from the stream, and one to a length the
 * caller passes. Each loop adds one decoded entry to Parameters for every field 1 record and skips
 * unknown fields. Serialize writes each entry through a scratch stream borrowed from
 * ProtocolParser.Stack, so the entry's size can be written before its bytes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using scg = global::System.Collections.Generic;
namespace Com.Elroria.Millennium.Protobuf.Worldmap {
  #region Messages

  [global::System.Serializable]
  public class SetBasePlacementParametersCheatRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {

    /// <summary>
    /// List of parameters to update
    /// </summary>
    public scg::List<Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementParameterCheat> Parameters;
    /// <summary>
    /// Decodes into this same object, so entries already in Parameters stay and the decoded ones
    /// are appended after them.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return SetBasePlacementParametersCheatRequest.Deserialize(buffer, this);
    }
    public static SetBasePlacementParametersCheatRequest Deserialize(global::System.IO.Stream stream)
    {
      var instance = new SetBasePlacementParametersCheatRequest();
      SetBasePlacementParametersCheatRequest.Deserialize(stream, instance);
      return instance;
    }

    public static SetBasePlacementParametersCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      SetBasePlacementParametersCheatRequest instance = new SetBasePlacementParametersCheatRequest();
      SetBasePlacementParametersCheatRequest.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static SetBasePlacementParametersCheatRequest DeserializeLength(global::System.IO.Stream stream, int length)
    {
      SetBasePlacementParametersCheatRequest instance = new SetBasePlacementParametersCheatRequest();
      SetBasePlacementParametersCheatRequest.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static SetBasePlacementParametersCheatRequest Deserialize(byte[] buffer)
    {
      SetBasePlacementParametersCheatRequest instance = new SetBasePlacementParametersCheatRequest();
      // The buffer is taken as one unframed message, so all of its bytes are read as fields of
      // this message.
      using (var ms = new global::System.IO.MemoryStream(buffer))
        SetBasePlacementParametersCheatRequest.Deserialize(ms, instance);
      return instance;
    }

    public static SetBasePlacementParametersCheatRequest Deserialize(byte[] buffer, SetBasePlacementParametersCheatRequest instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        SetBasePlacementParametersCheatRequest.Deserialize(ms, instance);
      return instance;
    }

    public static SetBasePlacementParametersCheatRequest Deserialize(global::System.IO.Stream stream, SetBasePlacementParametersCheatRequest instance)
    {
      // The list is created only when missing and is never cleared, so decoding into a reused
      // instance appends, and an empty input still leaves an empty list rather than null.
      if(instance.Parameters == null)
        instance.Parameters = new scg::List<Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementParameterCheat>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        // In the unframed form, end of stream is the normal end of the message, so this message
        // must be the last thing in the stream.
        if (keyByte == -1)
          break;
        // The switch tests the raw first key byte: 10 is (1 << 3) | 2, field 1 with wire type 2
        // (length-delimited), the only field this message knows.
        switch (keyByte) {
          default:
            //Id 0 is invalid and should never occour
            //Default unknown field handler
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            // Skipping by wire type lets a message carrying fields this class does not know still
            // decode.
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
          case 10:
            // Each field 1 record holds one entry with its own length prefix, so repeated records
            // add entries in wire order.
            instance.Parameters.Add(Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementParameterCheat.DeserializeLengthDelimited(stream));
            continue;
        }
      }
      
      return instance;
    }

    public static SetBasePlacementParametersCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream, SetBasePlacementParametersCheatRequest instance)
    {
      if(instance.Parameters == null)
        instance.Parameters = new scg::List<Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementParameterCheat>();
      // The limit is the prefix value plus the position just after the prefix: a prefix of 12 read
      // from position 0 leaves Position at 1, so reading stops at 13. This needs a stream that
      // reports Position.
      long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Running out of bytes before the declared length is an error here, unlike the unframed
        // loop.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte) {
          default:
            //Id 0 is invalid and should never occour
            //Default unknown field handler
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
          case 10:
            instance.Parameters.Add(Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementParameterCheat.DeserializeLengthDelimited(stream));
            continue;
        }
      }
      // A nested entry whose own length runs past the limit leaves Position beyond it, and this
      // check turns that into an exception.
      if (stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

      
      return instance;
    }

    public static SetBasePlacementParametersCheatRequest DeserializeLength(global::System.IO.Stream stream, int length, SetBasePlacementParametersCheatRequest instance)
    {
      if(instance.Parameters == null)
        instance.Parameters = new scg::List<Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementParameterCheat>();
      // Same bounded loop as the length-delimited form, but the caller supplies the length, so no
      // prefix is read.
      long limit = stream.Position + length;
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte) {
          default:
            //Id 0 is invalid and should never occour
            //Default unknown field handler
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
          case 10:
            instance.Parameters.Add(Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementParameterCheat.DeserializeLengthDelimited(stream));
            continue;
        }
      }
      if (stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

      
      return instance;
    }

    public byte[] ToBytes()
    {
      return SetBasePlacementParametersCheatRequest.SerializeToBytes(this);
    }

    public static void Serialize(global::System.IO.Stream stream, SetBasePlacementParametersCheatRequest instance)
    {
      // The scratch stream is returned to ProtocolParser.Stack at the end of the method so later
      // serializations can reuse it.
      var msParameters = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // A null list writes nothing, giving an empty message that decodes back to an empty list.
      if (instance.Parameters != null) {
        foreach (var temp in instance.Parameters)
        {
          //Key, VarInt ((FieldId << 3) | type)
          stream.WriteByte(0x0A);
          // Resetting the scratch stream for each entry makes its Length the size of that entry
          // alone.
          msParameters.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementParameterCheat.Serialize(msParameters, temp);
          uint sizeParameters = (uint)msParameters.Length;
          // The size goes out as a varint before the entry bytes, which is why each entry is first
          // built in the scratch stream.
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, sizeParameters);
          msParameters.WriteTo(stream);
        }
      }
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msParameters);
    }

    public static byte[] SerializeToBytes(SetBasePlacementParametersCheatRequest instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        SetBasePlacementParametersCheatRequest.Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Writes the varint byte count and then the body, the framing that DeserializeLengthDelimited
    /// expects.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, SetBasePlacementParametersCheatRequest instance)
    {
      byte[] buffer = SetBasePlacementParametersCheatRequest.SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }

  }

  #endregion

}

#endregion Designer generated code
