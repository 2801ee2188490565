/*
 * Encodes and decodes a protocol buffers response with three fields. Field 1 is an optional nested
 * ErrorMessage, field 2 is the IsCanceled flag, and field 3 is a repeated list of Stat records,
 * each of which is length-prefixed. The decoders follow the same pattern as other generated
 * messages: new-instance and byte-array overloads funnel into three loops that stop at end of
 * stream, at a read length, or at a given length. Serialize borrows a scratch MemoryStream from
 * the shared ProtocolParser.Stack. It uses that stream to measure each nested message before
 * writing the message's length and bytes, and it pushes the stream back when finished.
 */
namespace Com.Elroria.Millennium.Protobuf.Military {
  [global::System.Serializable]
  public class UnitsRevivalCancelResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Null means the field is absent. Serialize writes it only when it is set.
    /// </summary>
    public global::Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    /// <summary>
    /// Always written. When it is missing from the input, the decoders leave it false.
    /// </summary>
    public bool IsCanceled;
    /// <summary>
    /// Each element travels as its own field-3 record, so the order of the list is kept on the
    /// wire.
    /// </summary>
    public global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;

    public UnitsRevivalCancelResponse() {}

    /// <summary>
    /// Decodes into this existing object, so any Stat entries already in StatList stay and new ones
    /// are appended after them.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse.Deserialize(buffer, this);
    }

    public static global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse Deserialize(global::System.IO.Stream stream) {
      global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse instance = new global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse();
      global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse.Deserialize(stream, instance);
      return instance;
    }
    public static global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
      global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse instance = new global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse();
      global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse DeserializeLength(global::System.IO.Stream stream, int length) {
      global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse instance = new global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse();
      global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse.DeserializeLength(stream, length, instance);
      return instance;
    }
    /// <summary>
    /// The whole array is read as one message body with no length prefix.
    /// </summary>
    public static global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse Deserialize(byte[] buffer) {
      global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse instance = new global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse.Deserialize(ms, instance);
      return instance;
    }
    public static global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        return global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse.Deserialize(ms, instance);
    }

    public static global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse Deserialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse instance) {
      // IsCanceled is reset so that a missing field reads as false. StatList is created only if it
      // is null and is never cleared, and Error is not reset, so reusing an instance keeps its
      // earlier list entries and error.
      instance.IsCanceled = false;
      if (instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte) {
          // Key 10 is field 1 with wire type 2 (1 << 3 | 2), which carries a length-prefixed
          // nested message.
          case 10:
            // An existing ErrorMessage is filled in place rather than replaced, so fields it
            // already had but that are absent from this input survive.
            if (instance.Error == null)
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          // Key 16 is field 2 with wire type 0, a varint bool.
          case 16:
            instance.IsCanceled = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            continue;
          // Key 26 is field 3 with wire type 2. Each occurrence decodes one Stat and appends it.
          case 26:
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          default:
            // Other bytes may begin a multi-byte key. Field 0 is rejected, and any other unknown
            // field is skipped.
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            switch (key.Field) {
              case 0:
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              default:
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
            }
        }
      }
      return instance;
    }
    public static global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse DeserializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse instance) {
      // The same preparation as Deserialize runs before the length prefix is read.
      instance.IsCanceled = false;
      if (instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      // For example, prefix 2 read with Position then at 5 gives limit 7, and the bytes 10 01 set
      // IsCanceled to true and end exactly at 7.
      limit += stream.Position;
      while (true) {
        if (stream.Position >= limit) {
          // Stopping exactly on the limit is normal. Overshooting it means a nested value claimed
          // more bytes than the outer length allowed.
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte) {
          case 10:
            if (instance.Error == null)
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            instance.IsCanceled = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            continue;
          case 26:
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            switch (key.Field) {
              case 0:
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              default:
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
            }
        }
      }
      return instance;
    }
    public static global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse DeserializeLength(global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse instance) {
      instance.IsCanceled = false;
      if (instance.StatList == null)
        instance.StatList = new global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
      // The caller gives the length, so no prefix is read; the stream must report Position.
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position >= limit) {
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte) {
          case 10:
            if (instance.Error == null)
              instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            else
              global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 16:
            instance.IsCanceled = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            continue;
          case 26:
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            switch (key.Field) {
              case 0:
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              default:
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
            }
        }
      }
      return instance;
    }
    public byte[] ToBytes() {
      // Gives the body without a length prefix, in the form Deserialize(byte[]) expects.
      return global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse.SerializeToBytes(this);
    }
    public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse instance) {
      // The borrowed stream is a scratch buffer for nested messages. Their length has to be
      // written before their bytes, so each one is serialized into this buffer first.
      var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      if (instance.Error != null) {
        stream.WriteByte((byte)10);
        // Clearing the buffer first ensures that only this nested message's bytes are counted and
        // copied.
        msField.SetLength(0);
        global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        // Measured after the nested message is written. For example, a 3-byte ErrorMessage body
        // produces 0A 03 followed by those three bytes.
        uint keyFieldLength1 = (uint)msField.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, keyFieldLength1);
        msField.WriteTo(stream);
      }
      // Written even when false, so a false flag costs the two bytes 10 00.
      stream.WriteByte((byte)16);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsCanceled);
      // A null list and an empty list both write nothing, and the decoder turns either into an
      // empty list.
      if (instance.StatList != null) {
        foreach (var instanceField in instance.StatList) {
          stream.WriteByte((byte)26);
          // Reset for each Stat so that the bytes from the previous element are not repeated.
          msField.SetLength(0);
          global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, instanceField);
          uint keyFieldLength4 = (uint)msField.Length;
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, keyFieldLength4);
          msField.WriteTo(stream);
        }
      }
      // Returns the scratch buffer to the shared stack so that later Serialize calls can reuse it.
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse instance) {
      // A fresh MemoryStream isolates this message, so ToArray returns only its bytes.
      using (var ms = new global::System.IO.MemoryStream()) {
        global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse.Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse instance) {
      // The body is built first so its length can precede it. For example, IsCanceled true with no
      // Error and no stats gives the body 10 01 and the output 02 10 01.
      byte[] buffer = global::Com.Elroria.Millennium.Protobuf.Military.UnitsRevivalCancelResponse.SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
  
}
