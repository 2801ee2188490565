/*
 * Encodes and decodes a request holding one 64-bit alliance id as protocol-buffer field 1 of
 * varint type, through the SilentOrbit parser. Each Deserialize variant picks a framing (to end of
 * stream, after a length prefix, or within a given length) and runs the same key loop. Serialize
 * writes the id, and the length-delimited writer frames that output. Decoding into an existing
 * instance keeps the old id when the field is absent.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy {
  [global::System.Serializable]
  public class LeaveAllianceRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {

    /// <summary>
    /// Alliance ID
    /// </summary>
    public long AllianceId;

    public LeaveAllianceRequest() {
    }

    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      // Decodes into this object, overwriting AllianceId only if the buffer contains field 1, and
      // returns this.
      return Deserialize(buffer, this);
    }

    static public LeaveAllianceRequest Deserialize(global::System.IO.Stream stream)
    {
      var instance = new LeaveAllianceRequest();
      Deserialize(stream, instance);
      return instance;
    }

    
    static public LeaveAllianceRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      LeaveAllianceRequest instance = new LeaveAllianceRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    static public LeaveAllianceRequest DeserializeLength(global::System.IO.Stream stream, int length)
    {
      LeaveAllianceRequest instance = new LeaveAllianceRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static LeaveAllianceRequest Deserialize(byte[] buffer)
    {
      var instance = new LeaveAllianceRequest();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static LeaveAllianceRequest Deserialize(byte[] buffer, LeaveAllianceRequest instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;  
    }

    public static LeaveAllianceRequest Deserialize(global::System.IO.Stream stream, LeaveAllianceRequest instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Key byte 8 is field 1 with wire type 0 (1 << 3 | 0), matched directly without decoding
        // the key. Any other byte, including field 1 with a different wire type, falls through to
        // the generic path and is skipped.
        switch (keyByte)
        {
          case 8:
            // The varint is read as unsigned and cast back, so a negative id written by Serialize
            // round-trips to the same value.
            instance.AllianceId = (long)pb.ProtocolParser.ReadUInt64(stream);
            continue;
        }
        pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
        // Field number 0 never occurs in a valid message, so it signals corrupt or misaligned
        // input.
        if (key.Field == 0)
          throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        pb.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static LeaveAllianceRequest DeserializeLengthDelimited(global::System.IO.Stream stream, LeaveAllianceRequest instance)
    {
      // Turns the varint length prefix into an absolute end position: with a one-byte prefix of 3
      // read from position 0, reading stops at position 4.
      long limit = pb.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.AllianceId = (long)pb.ProtocolParser.ReadUInt64(stream);
            continue;
        }
        pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
        if(key.Field == 0)
          throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        pb.ProtocolParser.SkipKey(stream, key);
      }
      // A varint or skipped field that crosses the limit leaves the position past it, and that is
      // rejected here.
      if (stream.Position != limit)
        throw new pb.ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    public static LeaveAllianceRequest DeserializeLength(global::System.IO.Stream stream, int length, LeaveAllianceRequest instance)
    {
      long limit = stream.Position + length;
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.AllianceId = (long)pb.ProtocolParser.ReadUInt64(stream);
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

    public static void Serialize(global::System.IO.Stream stream, LeaveAllianceRequest instance)
    {
      // A scalar field does not need the shared scratch buffer, but it is still popped and pushed
      // back to keep the stack balanced.
      var msField_width_height = pb.ProtocolParser.Stack.Pop();
      // Key byte 8 is followed by the varint. For AllianceId 300 the output is 08 AC 02; a
      // negative id takes ten varint bytes.
      stream.WriteByte(8);
      pb.ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
      pb.ProtocolParser.Stack.Push(msField_width_height);
    }

    public static byte[] SerializeToBytes(LeaveAllianceRequest instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }   
    }
    
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, LeaveAllianceRequest instance)
    {
      // The body is built first so its length can prefix it: for AllianceId 300 the framed result
      // is 03 08 AC 02.
      var data = SerializeToBytes(instance);
      pb.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

  }
  
}

#endregion
#pragma warning restore 1591, 0612
