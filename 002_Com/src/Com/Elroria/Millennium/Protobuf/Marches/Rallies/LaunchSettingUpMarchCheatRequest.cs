/*
 * Encodes and decodes a request carrying a single 64-bit march id, stored as protocol-buffer field
 * 1 with varint encoding, via the SilentOrbit parser. Three decode framings (rest of stream,
 * varint length prefix, caller-given length) share one key loop that reads field 1 into MarchId
 * and skips everything else. Serializing always emits the id, so even a default object produces
 * the two bytes 08 00.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Marches.Rallies {
  [global::System.Serializable]
  public class LaunchSettingUpMarchCheatRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {

    /// <summary>
    /// March ID
    /// </summary>
    public long MarchId;

    public LaunchSettingUpMarchCheatRequest() {
    }

    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      // Merges the buffer into this object rather than creating a new one, then returns it.
      return Deserialize(buffer, this);
    }

    static public LaunchSettingUpMarchCheatRequest Deserialize(global::System.IO.Stream stream)
    {
      var instance = new LaunchSettingUpMarchCheatRequest();
      Deserialize(stream, instance);
      return instance;
    }

    
    static public LaunchSettingUpMarchCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      LaunchSettingUpMarchCheatRequest instance = new LaunchSettingUpMarchCheatRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    static public LaunchSettingUpMarchCheatRequest DeserializeLength(global::System.IO.Stream stream, int length)
    {
      LaunchSettingUpMarchCheatRequest instance = new LaunchSettingUpMarchCheatRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static LaunchSettingUpMarchCheatRequest Deserialize(byte[] buffer)
    {
      var instance = new LaunchSettingUpMarchCheatRequest();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static LaunchSettingUpMarchCheatRequest Deserialize(byte[] buffer, LaunchSettingUpMarchCheatRequest instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;  
    }

    public static LaunchSettingUpMarchCheatRequest Deserialize(global::System.IO.Stream stream, LaunchSettingUpMarchCheatRequest instance)
    {
      // Stops only at the end of the stream, so this overload consumes any bytes that follow this
      // message as if they belonged to it.
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // 8 is the key byte for field 1 with wire type 0 (varint); matching the raw byte avoids
          // decoding the key for this field.
          case 8:
            // Casts the unsigned varint back to long; a repeated field 1 overwrites the earlier
            // value.
            instance.MarchId = (long)pb.ProtocolParser.ReadUInt64(stream);
            continue;
        }
        pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        // Unrecognized fields are skipped by wire type, so their presence does not stop decoding.
        pb.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static LaunchSettingUpMarchCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream, LaunchSettingUpMarchCheatRequest instance)
    {
      // The length prefix plus the position after it gives the end offset. A one-byte prefix of 2
      // read at position 10 leaves the position at 11, so the limit is 13.
      long limit = pb.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        // Inside a framed message, running out of bytes is an error, unlike the unframed overload,
        // which treats -1 as the end.
        if(keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.MarchId = (long)pb.ProtocolParser.ReadUInt64(stream);
            continue;
        }
        pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
        if(key.Field == 0)
          throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        pb.ProtocolParser.SkipKey(stream, key);
      }
      // Overshooting the limit, caused by a field longer than the frame, is reported rather than
      // silently consumed.
      if (stream.Position != limit)
        throw new pb.ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    public static LaunchSettingUpMarchCheatRequest DeserializeLength(global::System.IO.Stream stream, int length, LaunchSettingUpMarchCheatRequest instance)
    {
      // The caller's length is relative to the current position; a length of 0 reads nothing and
      // returns the instance as given.
      long limit = stream.Position + length;
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.MarchId = (long)pb.ProtocolParser.ReadUInt64(stream);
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

    public static void Serialize(global::System.IO.Stream stream, LaunchSettingUpMarchCheatRequest instance)
    {
      // A scratch buffer is taken from the shared stack and returned unused; the pop and push must
      // stay balanced.
      var msField_width_height = pb.ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      // For MarchId 5 the output is 08 05; the unsigned cast lets negative ids be recovered on
      // read.
      pb.ProtocolParser.WriteUInt64(stream, (ulong)instance.MarchId);
      pb.ProtocolParser.Stack.Push(msField_width_height);
    }

    public static byte[] SerializeToBytes(LaunchSettingUpMarchCheatRequest instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }   
    }
    
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, LaunchSettingUpMarchCheatRequest instance)
    {
      // Prefixes the serialized body with its length, so MarchId 5 gives 02 08 05.
      var data = SerializeToBytes(instance);
      pb.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

  }
  
}

#endregion
#pragma warning restore 1591, 0612
