/*
 * Wraps one optional ErrorMessage and converts it to and from the protocol buffers wire format as
 * field 1, a length-delimited nested message under key byte 0x0A. The three deserialize loops stop
 * at end of stream, after the number of bytes given by a varint length prefix, or after a
 * caller-given count. Each loop hands field 1 to ErrorMessage's own length-delimited reader.
 * Serialize encodes the error into a scratch stream from ProtocolParser.Stack so its length can be
 * written first, then copies the bytes to the output and pushes the stream back.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
namespace Com.Elroria.Millennium.Protobuf.Missions {
  [global::System.Serializable]
  public class CompleteMissionResponse : pb::IProtoBuf {
    public CompleteMissionResponse() {}
    public pb::IProtoBuf ToObject(byte[] buffer)
    {
      // Decoding into this object updates an existing Error in place instead of replacing it.
      return CompleteMissionResponse.Deserialize(buffer, this);
    }
    
		/// <summary>
		/// Null means no error record was present. A response with a null Error serializes to zero
		/// bytes, and an empty buffer reads back with Error still null.
		/// </summary>
		public ErrorMessage Error = default(ErrorMessage);
  
    public static CompleteMissionResponse Deserialize(global::System.IO.Stream stream)
    {
      CompleteMissionResponse instance = new CompleteMissionResponse();
      CompleteMissionResponse.Deserialize(stream, instance);
      return instance;
    }

    public static CompleteMissionResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      CompleteMissionResponse instance = new CompleteMissionResponse();
      CompleteMissionResponse.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static CompleteMissionResponse DeserializeLength(global::System.IO.Stream stream, int length)
    {
      CompleteMissionResponse instance = new CompleteMissionResponse();
      CompleteMissionResponse.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static CompleteMissionResponse Deserialize(byte[] buffer)
    {
      CompleteMissionResponse instance = new CompleteMissionResponse();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        CompleteMissionResponse.Deserialize(ms, instance);
      return instance;
    }

    public static CompleteMissionResponse Deserialize(byte[] buffer, CompleteMissionResponse instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        CompleteMissionResponse.Deserialize(ms, instance);
      return instance;
    }

    public static CompleteMissionResponse Deserialize(global::System.IO.Stream stream, CompleteMissionResponse instance)
    {
      while (true)
      {
        // Only end of stream ends this loop, so all remaining bytes are taken as this message.
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        
        switch (keyByte)
        {
          default:
          {
            // Keys other than 10 are decoded in full and skipped by wire type, and field number 0
            // is rejected.
            pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
          }
          // 10 is (field 1 << 3) | wire type 2, meaning the nested message starts with its own
          // length prefix, which ErrorMessage.DeserializeLengthDelimited consumes.
          case 10: {
            // When field 1 appears again, the second record is read into the same ErrorMessage, so
            // its fields merge with the first rather than replacing the object.
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          }
        }
      }
      return instance;
    }

    public static CompleteMissionResponse DeserializeLengthDelimited(global::System.IO.Stream stream, CompleteMissionResponse instance)
    {
      // The limit counts from just after the prefix. A prefix of 0 ends the loop immediately and
      // leaves Error unchanged.
      long limit = (long)pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        if (stream.Position >= limit)
        {
          // Going past the limit means the nested error record ran beyond this message, which is
          // raised as an error.
          if (stream.Position == limit)
            break;
          else
            throw new pb::ProtocolBufferException("Read past max limit");
        }
        
        int keyByte = stream.ReadByte();
        // Data ending before the limit is an error here.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        
        switch (keyByte)
        {
          default:
          {
            pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
          }
          case 10: {
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          }
        }
      }
      
      return instance;
    }

    public static CompleteMissionResponse DeserializeLength(global::System.IO.Stream stream, int length, CompleteMissionResponse instance)
    {
      // This is the same bounded loop, with the length given by the caller instead of read from
      // the stream.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new pb::ProtocolBufferException("Read past max limit");
        }
        
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        
        switch (keyByte)
        {
          default:
          {
            pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
          }
          case 10: {
            if(instance.Error == null)
              instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
              ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          }
        }
      }
      
      return instance;
    }

  
    public byte[] ToBytes()
    {
      return CompleteMissionResponse.SerializeToBytes(this);
    }

    public static void Serialize(global::System.IO.Stream stream, CompleteMissionResponse instance)
    {   
      // The scratch stream stays borrowed until the end of the call and is pushed back afterwards.
      var msField = pb::ProtocolParser.Stack.Pop();
      if (instance.Error != null) {
        stream.WriteByte(0xa);
        // Clearing the scratch stream before use makes the measured length cover only this error's
        // bytes.
        msField.SetLength(0);
        ErrorMessage.Serialize(msField, instance.Error);
        // The length must be known before writing, because the prefix comes before the nested
        // bytes. An error that encodes to 4 bytes comes out as 0A 04 followed by those 4 bytes.
        uint msFieldLength = (uint)msField.Length;
        pb::ProtocolParser.WriteUInt32(stream, msFieldLength);
        msField.WriteTo(stream);
      }
      pb::ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(CompleteMissionResponse instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        CompleteMissionResponse.Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, CompleteMissionResponse instance)
    {
      byte[] buffer = SerializeToBytes(instance);
      // The length prefix lets a reader of a stream that holds several messages find where this
      // one ends, matching DeserializeLengthDelimited.
      pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  
  }
  
}

#endregion

#pragma warning restore 1591, 0612
