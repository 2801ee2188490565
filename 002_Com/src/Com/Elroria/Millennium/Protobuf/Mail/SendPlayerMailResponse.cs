/*
 * Converts the reply to a mail send between objects and protocol buffer bytes. The message holds
 * an optional nested ErrorMessage as field 1 and a repeated list of names as field 2. The readers
 * share one field loop with three stopping rules: end of stream, a varint length prefix, or a
 * length the caller passes in. Serialize borrows a scratch MemoryStream from ProtocolParser.Stack
 * to size the error message before writing it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Mail {
  [global::System.Serializable]
  public class SendPlayerMailResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Stays null when the input has no field 1, and Serialize then writes no error field at all.
    /// </summary>
    public ErrorMessage Error;
    /// <summary>
    /// Each field-2 entry read adds one string here, in input order.
    /// </summary>
    public global::System.Collections.Generic.List<string> UnknownNames;
    public SendPlayerMailResponse() {}
  
      #region Implementation of SilentOrbit.ProtocolBuffers.IProtoBuf
      /// <summary>
      /// Deserializes into this object, so an existing Error is merged into and UnknownNames grows.
      /// </summary>
      public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject (byte[] buffer) {
        return Deserialize(buffer, this);
      }
      public static SendPlayerMailResponse Deserialize(global::System.IO.Stream stream) {
        SendPlayerMailResponse instance = new SendPlayerMailResponse();
        Deserialize(stream, instance);
        return instance;
      }
      public static SendPlayerMailResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
        SendPlayerMailResponse instance = new SendPlayerMailResponse();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }
      public static SendPlayerMailResponse DeserializeLength(global::System.IO.Stream stream, int length) {
        SendPlayerMailResponse instance = new SendPlayerMailResponse();
        DeserializeLength(stream, length, instance);
        return instance;
      }
      public static SendPlayerMailResponse Deserialize(byte[] buffer) {
   		SendPlayerMailResponse instance = new SendPlayerMailResponse();
   		using(global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
  			Deserialize(ms, instance);
   		return instance;
      }
      public static SendPlayerMailResponse Deserialize(byte[] buffer, SendPlayerMailResponse instance) {
   		using(global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
  			Deserialize(ms, instance);
   		return instance;
      }
      /// <summary>
      /// Reads until end of stream, so the stream must end exactly where the message does.
      /// </summary>
      public static SendPlayerMailResponse Deserialize(global::System.IO.Stream stream, SendPlayerMailResponse instance) {
        if(instance.UnknownNames == null)
          instance.UnknownNames = new global::System.Collections.Generic.List<string>();
        while (true) {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          switch (keyByte) {
            case 10:
              // A repeated field 1 does not replace Error. The second occurrence is read into the
              // object built from the first, which is protobuf's merge rule for embedded messages.
              if(instance.Error == null)
                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              else
                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
              continue;
            case 18:
              instance.UnknownNames.Add(pb::ProtocolParser.ReadString(stream));
              continue;
          }

          // Any other key, including field 1 or 2 with an unexpected wire type, is decoded and its
          // data skipped. Field 0 is never valid and throws.
          pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0)
            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

          pb::ProtocolParser.SkipKey(stream, key);
        }

        
        return instance;
      }
      public static SendPlayerMailResponse DeserializeLengthDelimited(global::System.IO.Stream stream, SendPlayerMailResponse instance) {
        if(instance.UnknownNames == null)
          instance.UnknownNames = new global::System.Collections.Generic.List<string>();
        // The limit is the end of the body: the value of the varint prefix plus the position just
        // after it.
        long limit = pb::ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while (stream.Position < limit)
        { 
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (keyByte) {
            case 10:
              if(instance.Error == null)
                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              else
                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
              continue;
            case 18:
              instance.UnknownNames.Add(pb::ProtocolParser.ReadString(stream));
              continue;
          }

          pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0)
            throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

          pb::ProtocolParser.SkipKey(stream, key);
        }

        
        // Rejects a last field that ran past the limit. Without this check, the caller's stream
        // would be left positioned inside the data that follows.
        if (stream.Position != limit)
          throw new pb::ProtocolBufferException("Read past max limit");
        return instance;
      }
      /// <summary>
      /// The caller supplies the body length, so no prefix is read and the limit is counted from
      /// the current position.
      /// </summary>
      public static SendPlayerMailResponse DeserializeLength(global::System.IO.Stream stream, int length, SendPlayerMailResponse instance) {
        if(instance.UnknownNames == null)
          instance.UnknownNames = new global::System.Collections.Generic.List<string>();
        long limit = stream.Position + length;
        while (stream.Position < limit)
        { 
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (keyByte) {
            case 10:
              if(instance.Error == null)
                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
              else
                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
              continue;
            case 18:
              instance.UnknownNames.Add(pb::ProtocolParser.ReadString(stream));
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
      /// Both fields are written only when present. So an instance with a null Error and a null or
      /// empty UnknownNames serializes to zero bytes.
      /// </summary>
      public static void Serialize(global::System.IO.Stream stream, SendPlayerMailResponse instance) {
        global::System.IO.MemoryStream msError = pb::ProtocolParser.Stack.Pop();
        if (instance.Error != null) {
          stream.WriteByte(0xA);
          // The error message is first written into the cleared scratch stream so that its length
          // can be emitted as a varint before its bytes.
          msError.SetLength(0L);
          ErrorMessage.Serialize(msError, instance.Error);
          uint sizeError = (uint)msError.Length;
          pb::ProtocolParser.WriteUInt32(stream, sizeError);
          msError.WriteTo(stream);
        }
        if (instance.UnknownNames != null)
        {
          foreach (string item in instance.UnknownNames)
          {
            stream.WriteByte(0x12);
            pb::ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(item));
          }

        }
        
        // The scratch stream is pushed back even when Error was null and the stream went unused.
        pb::ProtocolParser.Stack.Push(msError);
      }
      public static byte[] SerializeToBytes(SendPlayerMailResponse instance) {
        using (var stream = new global::System.IO.MemoryStream()) {
          Serialize(stream, instance);
          return stream.ToArray();
        }
      }
      /// <summary>
      /// Writes a varint size prefix and then the body, matching what DeserializeLengthDelimited
      /// expects.
      /// </summary>
      public static void SerializeLengthDelimited(global::System.IO.Stream stream, SendPlayerMailResponse instance)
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
