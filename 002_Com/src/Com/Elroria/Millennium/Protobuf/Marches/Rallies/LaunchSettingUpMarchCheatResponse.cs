/*
 * Encodes and decodes a response whose only content is an optional nested ErrorMessage, held as
 * protocol-buffer field 1 with the length-delimited wire type. Decoding matches key byte 10 and
 * hands the following bytes to ErrorMessage, either creating a new object or merging into one
 * already present; other fields are skipped. Serializing writes the nested message into a scratch
 * buffer borrowed from the parser's shared stack to learn its size, then writes the key, the size
 * and the bytes. A null Error produces empty output.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Marches.Rallies {
  [global::System.Serializable]
  public class LaunchSettingUpMarchCheatResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {

    /// <summary>
    /// Error message
    /// </summary>
    public ErrorMessage Error;

    public LaunchSettingUpMarchCheatResponse() {
    }

    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      // Decodes into this object; an existing Error is merged into rather than replaced.
      return Deserialize(buffer, this);
    }

    static public LaunchSettingUpMarchCheatResponse Deserialize(global::System.IO.Stream stream)
    {
      var instance = new LaunchSettingUpMarchCheatResponse();
      Deserialize(stream, instance);
      return instance;
    }

    
    static public LaunchSettingUpMarchCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      LaunchSettingUpMarchCheatResponse instance = new LaunchSettingUpMarchCheatResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    static public LaunchSettingUpMarchCheatResponse DeserializeLength(global::System.IO.Stream stream, int length)
    {
      LaunchSettingUpMarchCheatResponse instance = new LaunchSettingUpMarchCheatResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static LaunchSettingUpMarchCheatResponse Deserialize(byte[] buffer)
    {
      var instance = new LaunchSettingUpMarchCheatResponse();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static LaunchSettingUpMarchCheatResponse Deserialize(byte[] buffer, LaunchSettingUpMarchCheatResponse instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;  
    }

    public static LaunchSettingUpMarchCheatResponse Deserialize(global::System.IO.Stream stream, LaunchSettingUpMarchCheatResponse instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // Key byte 10 is field 1 with wire type 2 (1 << 3 | 2): a varint length followed by that
          // many bytes of the nested message.
          case 10:
            // When Error already exists, as on a reused instance or a repeated field, the nested
            // fields are merged into it instead of allocating a new object.
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
        }
        pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        // Any other field is skipped by its wire type, after the check above rejects field number
        // 0 as malformed input.
        pb.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static LaunchSettingUpMarchCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream, LaunchSettingUpMarchCheatResponse instance)
    {
      // The outer frame's end offset; the bytes consumed while reading Error count toward this
      // limit.
      long limit = pb.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
        }
        pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
        if(key.Field == 0)
          throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        pb.ProtocolParser.SkipKey(stream, key);
      }
      // Fails if the nested message or a skipped field ran beyond the outer frame.
      if (stream.Position != limit)
        throw new pb.ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    public static LaunchSettingUpMarchCheatResponse DeserializeLength(global::System.IO.Stream stream, int length, LaunchSettingUpMarchCheatResponse instance)
    {
      // The caller-supplied length is measured from the current position.
      long limit = stream.Position + length;
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
        }
        pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
        if(key.Field == 0)
          throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        pb.ProtocolParser.SkipKey(stream, key);
      }
      if (stream.Position != limit)
        throw new pb.ProtocolBufferException("Read past max limit");
      return instance;
    }


    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }

    public static void Serialize(global::System.IO.Stream stream, LaunchSettingUpMarchCheatResponse instance)
    {
      // The scratch MemoryStream is pushed back onto the stack below whether or not Error was set,
      // keeping the stack balanced.
      var msField_width_height = pb.ProtocolParser.Stack.Pop();
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // Clears whatever a previous user of the pooled buffer left in it, so the measured length
        // covers only this ErrorMessage.
        msField_width_height.SetLength(0);
        ErrorMessage.Serialize(msField_width_height, instance.Error);
        // The size must be known before the bytes are copied, because the wire format puts the
        // length ahead of the body. An ErrorMessage that serializes to 4 bytes is written as 0A 04
        // followed by those 4 bytes.
        uint Errorlength_for_width_height = (uint)msField_width_height.Length;
        pb.ProtocolParser.WriteUInt32(stream, Errorlength_for_width_height);
        // Copies the nested bytes from the scratch buffer into the output after the prefix.
        msField_width_height.WriteTo(stream);
      }
      pb.ProtocolParser.Stack.Push(msField_width_height);
    }

    public static byte[] SerializeToBytes(LaunchSettingUpMarchCheatResponse instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }   
    }
    
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, LaunchSettingUpMarchCheatResponse instance)
    {
      // Frames the whole response with its length; a null Error gives an empty body and the single
      // byte 0.
      var data = SerializeToBytes(instance);
      pb.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

  }
  
}

#endregion
#pragma warning restore 1591, 0612
