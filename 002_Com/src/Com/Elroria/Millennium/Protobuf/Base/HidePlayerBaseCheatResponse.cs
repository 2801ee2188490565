/*
 * Reads and writes a protobuf message with an optional ErrorMessage in field 1 and an optional
 * WorldMapObject in field 2, both stored as length-prefixed embedded messages. Every deserialize
 * entry point ends in one of three loops. They differ only in where reading stops: at end of
 * stream, at a varint length prefix read first, or at a byte count the caller supplies. Each loop
 * matches the single-byte keys 10 and 18 directly and hands any other key to ProtocolParser to
 * skip or reject. Serialization writes each non-null field as key, varint size and body, staging
 * the body in a pooled MemoryStream so its size is known first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Worldmap;

namespace Com.Elroria.Millennium.Protobuf.Base
{
  [System.Serializable]
  public class HidePlayerBaseCheatResponse : IProtoBuf
  {
    
    /// <summary>
    /// Stays null when field 1 is absent; if field 1 occurs more than once, later copies are merged
    /// into this object instead of replacing it.
    /// </summary>
    public ErrorMessage Error; // field id=1, optional
    /// <summary>
    /// Serialize omits this field while it is null, so a null here and a missing field 2 on the
    /// wire mean the same thing.
    /// </summary>
    public WorldMapObject HiddenBase; // field id=2, optional
  
    public HidePlayerBaseCheatResponse()
    {}
    
    /// <summary>
    /// Parses into this object itself, so fields already set survive unless the buffer overwrites
    /// or merges into them; returns this.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }

    /// <summary>
    /// Reads until the stream reports end, so it consumes everything after the current position;
    /// use a length-bounded form when other data follows the message.
    /// </summary>
    public static HidePlayerBaseCheatResponse Deserialize(Stream stream)
    {
      HidePlayerBaseCheatResponse instance = new HidePlayerBaseCheatResponse();
      Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Expects a varint byte count before the body, in the layout SerializeLengthDelimited writes.
    /// </summary>
    public static HidePlayerBaseCheatResponse DeserializeLengthDelimited(Stream stream)
    {
      HidePlayerBaseCheatResponse instance = new HidePlayerBaseCheatResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    /// <summary>
    /// Like the length-delimited form, except the caller gives the byte count and no prefix is
    /// read.
    /// </summary>
    public static HidePlayerBaseCheatResponse DeserializeLength(Stream stream, int length)
    {
      HidePlayerBaseCheatResponse instance = new HidePlayerBaseCheatResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// An empty buffer yields a new instance with both fields null.
    /// </summary>
    public static HidePlayerBaseCheatResponse Deserialize(byte[] buffer)
    {
      HidePlayerBaseCheatResponse instance = new HidePlayerBaseCheatResponse();
      using(var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

	public static HidePlayerBaseCheatResponse Deserialize(byte[] buffer, HidePlayerBaseCheatResponse instance)
	{
	  using(var ms = new MemoryStream(buffer))
		Deserialize(ms, instance);
	  return instance;
	}

	  /// <summary>
	  /// ReadByte returning -1 is the normal exit here, whereas the bounded variants treat it as
	  /// truncated input.
	  /// </summary>
	  public static HidePlayerBaseCheatResponse Deserialize(Stream stream, HidePlayerBaseCheatResponse instance)
	  {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          break;
        
        // Byte 10 is field 1 with wire type 2 (length-delimited) and 18 is field 2 with wire type
        // 2; matching the raw byte avoids a full key decode for the expected fields.
        switch(keyByte)
        {
          case 10:
            
            // An existing Error is filled in place, so repeated occurrences merge field by field.
            if(instance.Error == null)
                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            
            if(instance.HiddenBase == null)
                instance.HiddenBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream);
            else
                Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream, instance.HiddenBase);
            continue;
        }
        
        // Any other first byte, including field 1 or 2 sent with a different wire type, is decoded
        // as a full varint key and its payload skipped; field 0 is invalid in protobuf and aborts
        // the parse.
        SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        switch(key.Field)
        {
                              default:
            if(key.Field == 0)
                              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            break;
        }
      }
		  return instance;
	  }
	
	
		public static HidePlayerBaseCheatResponse DeserializeLengthDelimited(Stream stream, HidePlayerBaseCheatResponse instance)
		{
		  // The prefix plus the current Position gives an absolute end: a prefix of 5 read with
		  // Position then at 3 sets limit to 8, and the loop ends exactly when Position reaches 8.
		  long limit = ProtocolParser.ReadUInt32(stream);
		  limit += stream.Position;
		  while(true)
      {
        if(stream.Position >= limit)
        {
          // A Position beyond limit means a nested read ran over this message's boundary, which
          // raises an error instead of being accepted.
          if(stream.Position == limit)
            break;
          else
            throw new ProtocolBufferException("Read past max limit");
        }

        int keyByte = stream.ReadByte();
        // End of stream before the limit means the input is truncated.
        if(keyByte == -1)
          throw new System.IO.EndOfStreamException();
        
        switch(keyByte)
        {
          case 10:
            
            if(instance.Error == null)
                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            
            if(instance.HiddenBase == null)
                instance.HiddenBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream);
            else
                Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream, instance.HiddenBase);
            continue;
        }
        
        SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        switch(key.Field)
        {
                              default:
            if(key.Field == 0)
                              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            break;
        }
      }
      return instance;
    }


    public static HidePlayerBaseCheatResponse DeserializeLength(Stream stream, int length, HidePlayerBaseCheatResponse instance)
    {
      // Reads stream.Position, so the stream must support it; a length of 0 returns at once with
      // the instance unchanged.
      long limit = stream.Position + length;
      while(true)
      {
        if(stream.Position >= limit)
        {
          if(stream.Position == limit)
            break;
          else
            throw new ProtocolBufferException("Read past max limit");
        }

        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          throw new System.IO.EndOfStreamException();
        
        switch(keyByte)
        {
          case 10:
            
            if(instance.Error == null)
                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            
            if(instance.HiddenBase == null)
                instance.HiddenBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream);
            else
                Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream, instance.HiddenBase);
            continue;
        }
        
        SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        switch(key.Field)
        {
                              default:
            if(key.Field == 0)
                              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            break;
        }
      }
      return instance;
    }
    
    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }

    public static void Serialize(Stream stream, HidePlayerBaseCheatResponse instance)
    {
      // Borrows a scratch MemoryStream from ProtocolParser's shared stack, which holds each
      // embedded message so its size can be written ahead of it.
      MemoryStream msTemp = ProtocolParser.Stack.Pop();
    	if(instance.Error != null)
      {
      	stream.WriteByte(10);

        // Clearing before each field keeps a previous field's bytes out of this field's size and
        // body.
        msTemp.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msTemp, instance.Error);
        
        // For example, an Error body of 4 bytes is written as 0A 04 followed by those 4 bytes.
        uint sizeError = (uint)msTemp.Length;
			  ProtocolParser.WriteUInt32(stream, sizeError);
        msTemp.WriteTo(stream);
        
      }
    	if(instance.HiddenBase != null)
      {
      	stream.WriteByte(18);

        msTemp.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.Serialize(msTemp, instance.HiddenBase);
        
        uint sizeHiddenBase = (uint)msTemp.Length;
			  ProtocolParser.WriteUInt32(stream, sizeHiddenBase);
        msTemp.WriteTo(stream);
        
      }
      
      // Returning the scratch stream lets later Serialize calls reuse it instead of allocating.
      ProtocolParser.Stack.Push(msTemp);
    }
    
    
    
    /// <summary>
    /// A response with both fields null serializes to an empty array.
    /// </summary>
    public static byte[] SerializeToBytes(HidePlayerBaseCheatResponse instance)
    {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
	
    /// <summary>
    /// The body is serialized in full first because its length must precede it; a 3-byte body is
    /// written as 03 followed by the 3 bytes.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, HidePlayerBaseCheatResponse instance)
    {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    
    
  }
  
}
