/*
 * Reads and writes a protocol buffer message that holds one required string, MailId, as field 1.
 * Each Deserialize overload ends in one of three loops. Each loop reads key bytes, stores field 1
 * and skips any other field. The loops differ only in where the message ends: at end of stream, at
 * a varint length prefix, or at a length the caller gives. Serialize goes the other way, and
 * SerializeToBytes buffers its output so SerializeLengthDelimited can write the length first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
	[global::System.Serializable]
	public class GetPlayerMailItemRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
{
		public string MailId;

		public GetPlayerMailItemRequest()
		{
		}

/// <summary>
/// Overwrites MailId on this same instance when the buffer carries field 1, then returns this.
/// Fields absent from the buffer keep their earlier values.
/// </summary>
public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
{
	return GetPlayerMailItemRequest.Deserialize (buffer, this);
}

public static GetPlayerMailItemRequest Deserialize(Stream stream)
{
            var instance = new GetPlayerMailItemRequest();
            Deserialize(stream, instance);
            return instance; 
}


public static GetPlayerMailItemRequest DeserializeLengthDelimited(Stream stream)
{
            var instance = new GetPlayerMailItemRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance; 
}


public static GetPlayerMailItemRequest DeserializeLength(Stream stream, int length)
{
            var instance = new GetPlayerMailItemRequest();
            DeserializeLength(stream, length, instance);
            return instance; 
}


public static GetPlayerMailItemRequest Deserialize(byte[] buffer)
{
            var instance = new GetPlayerMailItemRequest();
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
}


public static GetPlayerMailItemRequest Deserialize(byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Mail.GetPlayerMailItemRequest instance)
{
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }


/// <summary>
/// Reads until ReadByte returns -1, so the stream must hold only this message. If field 1 appears
/// more than once, the last value wins.
/// </summary>
public static GetPlayerMailItemRequest Deserialize(Stream stream, global::Com.Elroria.Millennium.Protobuf.Mail.GetPlayerMailItemRequest instance)

{
  while (true)
  {
    int keyByte = stream.ReadByte();
    if(keyByte == -1)
      break;
    switch (keyByte)
	{
	  
	    // Key byte 10 is field 1 with wire type 2 (length-delimited), since 1 << 3 | 2 = 10.
	    case 10:
              instance.MailId = ProtocolParser.ReadString(stream);
              continue;
	    default:
        // Any other key is decoded and its value skipped, so unknown fields do not stop parsing.
        // Field number 0 is never valid in protobuf, so it marks a corrupt stream.
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if(key.Field == 0)
        	throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        
global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
continue;
	}
   }

  
	return instance;
}


public static GetPlayerMailItemRequest DeserializeLengthDelimited(Stream stream, global::Com.Elroria.Millennium.Protobuf.Mail.GetPlayerMailItemRequest instance)

{
  // Turns the varint prefix into an absolute end position. For example, prefix 5 read with the
  // stream then at position 1 gives len 6, and the bytes 10, 3, 'a', 'b', 'c' end exactly at 6.
  long len = (long)ProtocolParser.ReadUInt32(stream);
  len += stream.Position;
  while (true)
  {
    // Landing exactly on len ends the message. Landing past it means a field ran over the declared
    // length, which is reported as an error.
    if (stream.Position >= len)
      if(stream.Position == len)
      	break;
      else
      	throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
    int keyByte = stream.ReadByte();
    // Reaching end of stream before len is an error here, because the prefix promised more bytes.
    if (keyByte == -1)
      throw new EndOfStreamException();
    switch (keyByte)
    {
      
	    case 10:
              instance.MailId = ProtocolParser.ReadString(stream);
              continue;
	    default:
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if(key.Field == 0)
        	throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        
global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
continue;
    }
  }

  
      return instance;
}

public static GetPlayerMailItemRequest DeserializeLength(Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Mail.GetPlayerMailItemRequest instance)

{
  // Same bounded loop as above, but the end comes from the caller's length instead of a prefix in
  // the stream.
  long len = stream.Position + length;
  while (true)
  {
    if (stream.Position >= len)
      if(stream.Position == len)
      	break;
      else
      	throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
    int keyByte = stream.ReadByte();
    if (keyByte == -1)
      throw new EndOfStreamException();
    switch (keyByte)
    {
      
	    case 10:
              instance.MailId = ProtocolParser.ReadString(stream);
              continue;
	    default:
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if(key.Field == 0)
        	throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        
global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
continue;
    }
  }

  
      return instance;
}

public byte[] ToBytes()
{
    return GetPlayerMailItemRequest.SerializeToBytes(this);
}

public static void Serialize(Stream stream, global::Com.Elroria.Millennium.Protobuf.Mail.GetPlayerMailItemRequest instance)

{
      var ms = ProtocolParser.Stack.Pop();
      // MailId is required, so a null value aborts serialization; an empty string is still
      // written.
      if(instance.MailId == null)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("MailId is required by the proto specification.");
      // Writes key 10, then the UTF-8 bytes after their varint length, so "abc" becomes 10, 3, 97,
      // 98, 99.
      stream.WriteByte((byte)10);
      ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.MailId));
      ProtocolParser.Stack.Push(ms);
}


public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Mail.GetPlayerMailItemRequest instance)
{
    using(var ms = new MemoryStream())
    {
			Serialize(ms, instance);
			return ms.ToArray();
    }
}


public static void SerializeLengthDelimited(Stream stream, global::Com.Elroria.Millennium.Protobuf.Mail.GetPlayerMailItemRequest instance)
{
      // The whole message is serialized first because its byte count must be written as the prefix
      // before the body.
      byte[] data = global::Com.Elroria.Millennium.Protobuf.Mail.GetPlayerMailItemRequest.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
}



	}
	
}
