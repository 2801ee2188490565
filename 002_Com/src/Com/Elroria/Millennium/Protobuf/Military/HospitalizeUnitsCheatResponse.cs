/*
 * Encodes and decodes a protobuf message with an optional ErrorMessage in field 1 and a repeated
 * list of Quantity messages in field 2, both written as length-prefixed embedded messages. Parsing
 * runs through one of three loops: to end of stream, to a varint length prefix or to a
 * caller-given length. Each creates the list if needed, merges a repeated Error into the existing
 * object, appends each Quantity and skips unknown keys through ProtocolParser. Serialize writes
 * Error only when it is non-null, then one entry for each list element, each body staged in a
 * pooled MemoryStream so its size precedes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace Com.Elroria.Millennium.Protobuf.Military
{
  [System.Serializable]
  public class HospitalizeUnitsCheatResponse : IProtoBuf
  {
    
    /// <summary>
    /// Null unless field 1 arrives; further occurrences are merged into the existing object.
    /// </summary>
    public ErrorMessage Error; // field id=1, optional
    /// <summary>
    /// Each parse loop creates this list before reading, so after any Deserialize it is non-null
    /// even when no entries arrived; each field-2 entry appends one element.
    /// </summary>
    public List<Quantity> HospitalizedUnitsList; // field id=2, repeated
  
    public HospitalizeUnitsCheatResponse()
    {}
    
    public IProtoBuf ToObject(byte[] buffer)
    {
      // Parses into this object, so existing units stay and new ones are appended after them.
      return Deserialize(buffer, this);
    }

    /// <summary>
    /// Consumes the stream to its end, so it only fits a message that is the last data in the
    /// stream.
    /// </summary>
    public static HospitalizeUnitsCheatResponse Deserialize(Stream stream)
    {
      HospitalizeUnitsCheatResponse instance = new HospitalizeUnitsCheatResponse();
      Deserialize(stream, instance);
      return instance;
    }

    public static HospitalizeUnitsCheatResponse DeserializeLengthDelimited(Stream stream)
    {
      HospitalizeUnitsCheatResponse instance = new HospitalizeUnitsCheatResponse();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    /// <summary>
    /// The caller supplies the body length; no prefix is read from the stream.
    /// </summary>
    public static HospitalizeUnitsCheatResponse DeserializeLength(Stream stream, int length)
    {
      HospitalizeUnitsCheatResponse instance = new HospitalizeUnitsCheatResponse();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static HospitalizeUnitsCheatResponse Deserialize(byte[] buffer)
    {
      HospitalizeUnitsCheatResponse instance = new HospitalizeUnitsCheatResponse();
      using(var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

	public static HospitalizeUnitsCheatResponse Deserialize(byte[] buffer, HospitalizeUnitsCheatResponse instance)
	{
	  using(var ms = new MemoryStream(buffer))
		Deserialize(ms, instance);
	  return instance;
	}

	  public static HospitalizeUnitsCheatResponse Deserialize(Stream stream, HospitalizeUnitsCheatResponse instance)
	  {
      // Ensures case 18 can append without a null check.
      if(instance.HospitalizedUnitsList == null)
        instance.HospitalizedUnitsList = new List<Quantity>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          break;
        
        // Byte 10 is field 1 and byte 18 is field 2, both with length-delimited wire type.
        switch(keyByte)
        {
          case 10:
            
            // An Error already present is updated in place rather than replaced.
            if(instance.Error == null)
                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
            else
                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            continue;
          case 18:
            // Elements keep wire order because each one is appended as it is read.
            instance.HospitalizedUnitsList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
        }
        
        // Any other key, or field 1 or 2 with another wire type, is skipped by its wire type;
        // field 0 means a corrupt stream and throws.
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
	
	
		public static HospitalizeUnitsCheatResponse DeserializeLengthDelimited(Stream stream, HospitalizeUnitsCheatResponse instance)
		{
		    if(instance.HospitalizedUnitsList == null)
        instance.HospitalizedUnitsList = new List<Quantity>();
		  // A prefix of 12 read with Position then at 1 gives limit 13; reading must stop exactly
		  // at 13.
		  long limit = ProtocolParser.ReadUInt32(stream);
		  limit += stream.Position;
		  while(true)
      {
        if(stream.Position >= limit)
        {
          // Stopping at exactly the limit is success, while overshooting it means an embedded
          // message overran this one.
          if(stream.Position == limit)
            break;
          else
            throw new ProtocolBufferException("Read past max limit");
        }

        int keyByte = stream.ReadByte();
        // End of stream inside the declared length means the data is truncated.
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
            instance.HospitalizedUnitsList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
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


    public static HospitalizeUnitsCheatResponse DeserializeLength(Stream stream, int length, HospitalizeUnitsCheatResponse instance)
    {
      if(instance.HospitalizedUnitsList == null)
        instance.HospitalizedUnitsList = new List<Quantity>();
      // Position must be readable on this stream; a length of 0 leaves the instance as it is,
      // apart from the list being created.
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
            instance.HospitalizedUnitsList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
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

    public static void Serialize(Stream stream, HospitalizeUnitsCheatResponse instance)
    {
      // Scratch buffer from the shared stack, reused for the Error and for every list element,
      // then pushed back.
      MemoryStream msTemp = ProtocolParser.Stack.Pop();
    	if(instance.Error != null)
      {
      	stream.WriteByte(10);

        msTemp.SetLength(0);
        ErrorMessage.Serialize(msTemp, instance.Error);
        
        // For example, a 4-byte Error body is written as 0A 04 followed by the 4 bytes.
        uint sizeError = (uint)msTemp.Length;
			  ProtocolParser.WriteUInt32(stream, sizeError);
        msTemp.WriteTo(stream);
        
      }
    	// A null or empty list emits nothing for field 2.
    	if(instance.HospitalizedUnitsList != null)
      {
        foreach(var element in instance.HospitalizedUnitsList)
        {
        	stream.WriteByte(18);

          // Cleared for each element so its size prefix counts only that element's bytes.
          msTemp.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msTemp, element);
          
          uint sizeHospitalizedUnits = (uint)msTemp.Length;
			    ProtocolParser.WriteUInt32(stream, sizeHospitalizedUnits);
          msTemp.WriteTo(stream);
          
        }
      }
      
      // Returning the buffer to the stack lets later Serialize calls reuse it.
      ProtocolParser.Stack.Push(msTemp);
    }
    
    
    
    /// <summary>
    /// With Error null and the list empty or null, the result is a zero-length array.
    /// </summary>
    public static byte[] SerializeToBytes(HospitalizeUnitsCheatResponse instance)
    {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
	
    /// <summary>
    /// Needs the whole body first to know its length, then writes the varint length and the body; a
    /// 3-byte body is written as 03 followed by the 3 bytes.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, HospitalizeUnitsCheatResponse instance)
    {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    
    
  }
  
}
