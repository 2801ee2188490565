/*
 * Reads and writes a protocol buffer response with an optional nested error as field 1 and four
 * repeated nested-message fields, 2 to 5, holding marches, players, alliances and base defence
 * capacities. The three decode loops share one body. Each first makes sure every list exists, then
 * hands single-byte keys for fields 1 to 5 to the nested types' DeserializeLengthDelimited and
 * skips any other field. Serialize encodes each nested message into a scratch stream from
 * ProtocolParser.Stack to learn its length. It then writes the key, a varint length and the
 * buffered bytes. Decoding into an existing instance appends to its lists and merges into its
 * Error.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.Rallies {
  [global::System.Serializable]
  public class GetAllianceIncomingAttacksResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Null means the field is absent. When set it is written as field 1, and on decode a second
    /// occurrence is merged into the existing object instead of replacing it.
    /// </summary>
    public ErrorMessage Error;
    /// <summary>
    /// After construction the lists are null. Serialize treats a null list as empty, and decoding
    /// replaces null with an empty list, so a decoded response has no null lists.
    /// </summary>
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Marches.March> Marches;
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Player.Player> Players;
    public global::System.Collections.Generic.List<Alliance> Alliances;
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity> AllyMemberBaseCapacities;
    public GetAllianceIncomingAttacksResponse() {}

    /// <summary>
    /// Decoding into this keeps its lists, so calling it on a response that already holds data
    /// appends the new elements after the old ones.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static GetAllianceIncomingAttacksResponse Deserialize(global::System.IO.Stream stream) {
      var instance = new GetAllianceIncomingAttacksResponse();
      Deserialize(stream, instance);
      return instance;
    }

    public static GetAllianceIncomingAttacksResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
      var instance = new GetAllianceIncomingAttacksResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static GetAllianceIncomingAttacksResponse DeserializeLength(global::System.IO.Stream stream, int length) {
      var instance = new GetAllianceIncomingAttacksResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static GetAllianceIncomingAttacksResponse Deserialize(byte[] buffer) {
      var instance = new GetAllianceIncomingAttacksResponse();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static GetAllianceIncomingAttacksResponse Deserialize(byte[] buffer, GetAllianceIncomingAttacksResponse instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static GetAllianceIncomingAttacksResponse Deserialize(global::System.IO.Stream stream, GetAllianceIncomingAttacksResponse instance) {
      // The lists are created before the loop so repeated fields missing from the input still come
      // back as empty lists.
      if(instance.Marches == null)
        instance.Marches = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Marches.March>();
      if(instance.Players == null)
        instance.Players = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Player.Player>();
      if(instance.Alliances == null)
        instance.Alliances = new global::System.Collections.Generic.List<Alliance>();
      if(instance.AllyMemberBaseCapacities == null)
        instance.AllyMemberBaseCapacities = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Each case key is (field << 3) | 2, a length-delimited value: 10, 18, 26, 34 and 42 are
        // fields 1 to 5. The nested reader consumes its own length prefix, so each case only
        // passes on the stream.
        switch(keyByte) {
          case 10:
            // A repeated field 1 merges into the Error already read instead of creating a new
            // object.
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            // Each occurrence of key 18 appends one March, so list order follows the order in the
            // stream.
            instance.Marches.Add(Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.Alliances.Add(Alliance.DeserializeLengthDelimited(stream));
            continue;
          case 42:
            instance.AllyMemberBaseCapacities.Add(Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity.DeserializeLengthDelimited(stream));
            continue;
        }
        // Keys not matched above, including fields 1 to 5 sent with another wire type (for example
        // 16, which is field 2 as a varint), fall through here and are skipped without error.
        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        switch (key.Field) {
          default:
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            break;
          case 0:
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
      }
      return instance;
    }
    public static GetAllianceIncomingAttacksResponse DeserializeLengthDelimited(global::System.IO.Stream stream, GetAllianceIncomingAttacksResponse instance) {
      if(instance.Marches == null)
        instance.Marches = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Marches.March>();
      if(instance.Players == null)
        instance.Players = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Player.Player>();
      if(instance.Alliances == null)
        instance.Alliances = new global::System.Collections.Generic.List<Alliance>();
      if(instance.AllyMemberBaseCapacities == null)
        instance.AllyMemberBaseCapacities = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity>();
      // The limit is an absolute end offset. Example: a one-byte prefix of 50 read at position 19
      // leaves Position at 20, so the limit becomes 70.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit)    
      {
        int keyByte = stream.ReadByte();
        // Reaching end of stream before the limit means the prefix claimed more bytes than the
        // stream holds.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch(keyByte) {
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            instance.Marches.Add(Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.Alliances.Add(Alliance.DeserializeLengthDelimited(stream));
            continue;
          case 42:
            instance.AllyMemberBaseCapacities.Add(Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity.DeserializeLengthDelimited(stream));
            continue;
        }
        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        switch (key.Field) {
          default:
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            break;
          case 0:
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
      }
      // A nested message whose own length ran past the limit leaves Position beyond it, and this
      // rejects the parse.
      if (stream.Position != limit)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    public static GetAllianceIncomingAttacksResponse DeserializeLength(global::System.IO.Stream stream, int length, GetAllianceIncomingAttacksResponse instance) {
      if(instance.Marches == null)
        instance.Marches = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Marches.March>();
      if(instance.Players == null)
        instance.Players = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Player.Player>();
      if(instance.Alliances == null)
        instance.Alliances = new global::System.Collections.Generic.List<Alliance>();
      if(instance.AllyMemberBaseCapacities == null)
        instance.AllyMemberBaseCapacities = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity>();
      // Same body as the length-delimited form, but the byte count comes from the caller instead
      // of a prefix in the stream.
      long limit = stream.Position + length;
      while (stream.Position < limit)    
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch(keyByte) {
          case 10:
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            instance.Marches.Add(Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream));
            continue;
          case 26:
            instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
            continue;
          case 34:
            instance.Alliances.Add(Alliance.DeserializeLengthDelimited(stream));
            continue;
          case 42:
            instance.AllyMemberBaseCapacities.Add(Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity.DeserializeLengthDelimited(stream));
            continue;
        }
        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        switch (key.Field) {
          default:
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            break;
          case 0:
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
      }
      if (stream.Position != limit)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }

    public static void Serialize(global::System.IO.Stream stream, GetAllianceIncomingAttacksResponse instance) {
      // Taken from the shared stack and pushed back at the end, this stream buffers each nested
      // message before it is copied to the output.
      var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // Error is written only when set, under key 10 (field 1, length-delimited).
      if(instance.Error != null)
      {
        stream.WriteByte(10);
        // Clearing the buffer before each nested message keeps bytes from the previous one out of
        // this one's length and payload.
        msField.SetLength(0);
        ErrorMessage.Serialize(msField, instance.Error);
        // The length has to come before the payload on the wire, which is why the nested message
        // is rendered into msField first.
        uint length = (uint)msField.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }
      // A null list and an empty list both write nothing. Each element gets its own key, length
      // and payload rather than one packed block.
      if (instance.Marches != null)
      {
        foreach(var element in instance.Marches)
        {
          stream.WriteByte(18);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(msField, element);
          // Example: a March that serializes to 5 bytes is emitted as 12 05 followed by those 5
          // bytes, since 18 is 0x12.
          uint length = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
          msField.WriteTo(stream);
        }
      }
      if (instance.Players != null)
      {
        foreach(var element in instance.Players)
        {
          stream.WriteByte(26);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Player.Player.Serialize(msField, element);
          uint length = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
          msField.WriteTo(stream);
        }
      }
      if (instance.Alliances != null)
      {
        foreach(var element in instance.Alliances)
        {
          stream.WriteByte(34);
          msField.SetLength(0);
          Alliance.Serialize(msField, element);
          uint length = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
          msField.WriteTo(stream);
        }
      }
      if (instance.AllyMemberBaseCapacities != null)
      {
        foreach(var element in instance.AllyMemberBaseCapacities)
        {
          stream.WriteByte(42);
          msField.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity.Serialize(msField, element);
          uint length = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
          msField.WriteTo(stream);
        }
      }
      // Returns the scratch stream to the stack once every field has been written.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(GetAllianceIncomingAttacksResponse instance) {
      using (var ms = new global::System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, GetAllianceIncomingAttacksResponse instance) {
      // Serializing to an array first gives the total byte count for the outer varint prefix;
      // nested lengths were already handled inside Serialize.
      byte[] data = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }

}
