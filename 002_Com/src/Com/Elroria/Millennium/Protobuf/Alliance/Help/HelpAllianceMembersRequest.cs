/*
 * Encodes and decodes a protocol-buffer message with one alliance id (field 1) and a list of task
 * ids (field 2), both sent as varints. Every reading path ends in one of three loops that read a
 * key byte and branch on it. They stop at the end of input, at the limit set by a length prefix,
 * or at a length the caller gives. The static factories create a fresh instance and pass it to
 * these loops, while the overloads that take an instance fill that object. Writing goes through
 * Serialize, which SerializeToBytes and ToBytes wrap in a MemoryStream.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using scg = global::System.Collections.Generic;
#region Messages
namespace Com.Elroria.Millennium.Protobuf.Alliance.Help {
  [global::System.Serializable]
  public class HelpAllianceMembersRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Field 1, read and written through a ulong cast, so a negative id keeps its bit pattern: -1
    /// travels as ulong 18446744073709551615 and casts back to -1.
    /// </summary>
    public long AllianceId;
    /// <summary>
    /// Field 2, one varint per element; a null list is replaced by an empty one before any read,
    /// and Serialize writes nothing for a null or empty list.
    /// </summary>
    public global::System.Collections.Generic.List<long> TaskId;
    
    /// <summary>
    /// Fills this instance from the buffer; TaskId entries already present stay, and decoded ones
    /// are appended after them.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return  Deserialize(buffer, this);
    }
    
    public static Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersRequest Deserialize(global::System.IO.Stream stream) {
      var instance = new Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersRequest DeserializeLengthDelimited(global::System.IO.Stream stream) {
      var instance = new Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersRequest DeserializeLength(global::System.IO.Stream stream, int length) {
      var instance = new Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersRequest Deserialize(byte[] buffer) {
      var instance = new Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersRequest();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersRequest Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersRequest instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// The loop stops only when a key byte cannot be read, so the buffer or stream is consumed to
    /// its end and no length is needed.
    /// </summary>
    public static Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersRequest Deserialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersRequest instance) {
      // Creating the list here lets case 16 add without a null check; an existing list is kept, so
      // decoding into a used instance appends.
      if(instance.TaskId == null)
        instance.TaskId = new global::System.Collections.Generic.List<long>();
      while (true)
      {
        int key = stream.ReadByte();
        if (key == -1)
          break;
        switch (key)
        {
        // Any key byte other than 8 or 16, including the first byte of a multi-byte key, lands
        // here. ReadKey completes the key and SkipKey passes over its value by wire type.
        default:
          var keyStruct = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
          uint field = keyStruct.Field;
          if (field == 0)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyStruct);
          continue;
        // 8 is field 1 with wire type 0 (1 << 3 | 0); if field 1 appears twice, the later value
        // overwrites the earlier.
        case 8: {
            instance.AllianceId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
        // 16 is field 2 with wire type 0 (2 << 3 | 0); each occurrence adds one id, so ids 5 and 7
        // arrive as hex 10 05 10 07.
        case 16: {
            instance.TaskId.Add((long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
            continue;
          }
        }
      }
      return instance;
    }

    /// <summary>
    /// Reads a varint byte count, then stops exactly that many bytes past the prefix: a 4-byte body
    /// whose prefix ends at Position 1 gives limit 5. Overshooting the limit throws, and running
    /// out of input first throws EndOfStreamException.
    /// </summary>
    public static Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersRequest DeserializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersRequest instance) {
      if(instance.TaskId == null)
        instance.TaskId = new global::System.Collections.Generic.List<long>();
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int key = stream.ReadByte();
        if (key == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (key)
        {
        default:
          var keyStruct = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
          uint field = keyStruct.Field;
          if (field == 0)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyStruct);
          continue;
        case 8: {
            instance.AllianceId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
        case 16: {
            instance.TaskId.Add((long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
            continue;
          }
        }
      }
      return instance;
    }

    /// <summary>
    /// Same loop as the length-delimited form, but the caller supplies the byte count, so no prefix
    /// is read and the limit counts from the current Position.
    /// </summary>
    public static Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersRequest DeserializeLength(global::System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersRequest instance) {
      if(instance.TaskId == null)
        instance.TaskId = new global::System.Collections.Generic.List<long>();
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int key = stream.ReadByte();
        if (key == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (key)
        {
        default:
          var keyStruct = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
          uint field = keyStruct.Field;
          if (field == 0)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyStruct);
          continue;
        case 8: {
            instance.AllianceId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
        case 16: {
            instance.TaskId.Add((long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
            continue;
          }
        }
      }
      return instance;
    }

    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }
    
    /// <summary>
    /// Field 1 is written unconditionally, so AllianceId 0 with no tasks still yields 08 00, and
    /// AllianceId 300 gives 08 AC 02; fields go out in number order.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersRequest instance) {
      var ms = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
      // Each task id gets its own key 16, the one-value-per-key form the readers above accept.
      if (instance.TaskId != null)
      foreach (var element in instance.TaskId)
      {
        stream.WriteByte(16);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)element);
      }
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
    }
    
    /// <summary>
    /// Serializes into a fresh MemoryStream and returns its contents as a new array.
    /// </summary>
    public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersRequest instance) {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Writes the body length as a varint before the body, the layout DeserializeLengthDelimited
    /// reads: body 08 00 becomes 02 08 00.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Alliance.Help.HelpAllianceMembersRequest instance)
    {
      byte[] buffer = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
  
}
#endregion


#endregion Designer generated code
