/*
 * Encodes and decodes a protobuf message with a required 64-bit BaseId (field 1, varint) and a
 * repeated list of Quantity messages (field 2, each length-prefixed). Three parse loops end at end
 * of stream, at a varint length prefix or at a caller-given length, and all share one dispatch.
 * Key byte 8 reads BaseId, 18 appends one Quantity, and ProtocolParser skips any other key. Each
 * loop first ensures Units is a list, so a parsed instance never has it null. Serialize writes
 * BaseId unconditionally, then one key, size and body for each list element in order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace Com.Elroria.Millennium.Protobuf.Military
{
  [System.Serializable]
  public class HospitalizeUnitsCheatRequest : IProtoBuf
  {
    
    /// <summary>
    /// Read as an unsigned varint and cast, so a negative id round-trips through its 64-bit
    /// two's-complement pattern; if field 1 is absent it keeps its previous value, 0 on a new
    /// instance.
    /// </summary>
    public long BaseId; // field id=1, required
    /// <summary>
    /// Each field-2 entry on the wire appends one element, so parsing into an existing instance
    /// adds to its list instead of replacing it.
    /// </summary>
    public List<Quantity> Units; // field id=2, repeated
  
    public HospitalizeUnitsCheatRequest()
    {}
    
    /// <summary>
    /// Because units are appended, calling this on an already filled object yields the old units
    /// followed by the new ones.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }

    public static HospitalizeUnitsCheatRequest Deserialize(Stream stream)
    {
      HospitalizeUnitsCheatRequest instance = new HospitalizeUnitsCheatRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static HospitalizeUnitsCheatRequest DeserializeLengthDelimited(Stream stream)
    {
      HospitalizeUnitsCheatRequest instance = new HospitalizeUnitsCheatRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static HospitalizeUnitsCheatRequest DeserializeLength(Stream stream, int length)
    {
      HospitalizeUnitsCheatRequest instance = new HospitalizeUnitsCheatRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// An empty buffer gives BaseId 0 and an empty, non-null Units list.
    /// </summary>
    public static HospitalizeUnitsCheatRequest Deserialize(byte[] buffer)
    {
      HospitalizeUnitsCheatRequest instance = new HospitalizeUnitsCheatRequest();
      using(var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

	public static HospitalizeUnitsCheatRequest Deserialize(byte[] buffer, HospitalizeUnitsCheatRequest instance)
	{
	  using(var ms = new MemoryStream(buffer))
		Deserialize(ms, instance);
	  return instance;
	}

	  public static HospitalizeUnitsCheatRequest Deserialize(Stream stream, HospitalizeUnitsCheatRequest instance)
	  {
      // Creating the list before the loop lets case 18 add without a null check, and leaves
      // callers an empty list when no units were sent.
      if(instance.Units == null)
        instance.Units = new List<Quantity>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          break;
        
        // Byte 8 is field 1 with varint wire type and byte 18 is field 2 with length-delimited
        // wire type; a later BaseId overwrites an earlier one.
        switch(keyByte)
        {
          case 8:
            
            instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.Units.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
            continue;
        }
        
        // Other keys, including field 1 or 2 with an unexpected wire type, are fully decoded and
        // skipped by wire type; field 0 aborts the parse.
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
	
	
		public static HospitalizeUnitsCheatRequest DeserializeLengthDelimited(Stream stream, HospitalizeUnitsCheatRequest instance)
		{
		    if(instance.Units == null)
        instance.Units = new List<Quantity>();
		  // The prefix is added to Position to get the absolute end; the loop stops exactly there
		  // and throws if reading an element carried it past.
		  long limit = ProtocolParser.ReadUInt32(stream);
		  limit += stream.Position;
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
        // Running out of bytes before the limit is treated as truncation, not as a normal finish.
        if(keyByte == -1)
          throw new System.IO.EndOfStreamException();
        
        switch(keyByte)
        {
          case 8:
            
            instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.Units.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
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


    public static HospitalizeUnitsCheatRequest DeserializeLength(Stream stream, int length, HospitalizeUnitsCheatRequest instance)
    {
      if(instance.Units == null)
        instance.Units = new List<Quantity>();
      // With Position 10 and length 6, reading stops at Position 16.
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
          case 8:
            
            instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.Units.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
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

    public static void Serialize(Stream stream, HospitalizeUnitsCheatRequest instance)
    {
      // Scratch stream from the shared pool, reused for every Quantity and pushed back at the end.
      MemoryStream msTemp = ProtocolParser.Stack.Pop();
    	
      	// BaseId is written even when it is 0: BaseId 5 produces bytes 08 05 and BaseId 0 produces
      	// 08 00.
      	stream.WriteByte(8);

			  ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
    	if(instance.Units != null)
      {
        // A null or empty Units list writes nothing for field 2; otherwise each element gets its
        // own key 18, size and body in list order, which parsing keeps by appending.
        foreach(var element in instance.Units)
        {
        	stream.WriteByte(18);

          // Reset for each element so that each size covers only the current Quantity.
          msTemp.SetLength(0);
          Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msTemp, element);
          
          uint sizeUnits = (uint)msTemp.Length;
			    ProtocolParser.WriteUInt32(stream, sizeUnits);
          msTemp.WriteTo(stream);
          
        }
      }
      
      ProtocolParser.Stack.Push(msTemp);
    }
    
    
    
    public static byte[] SerializeToBytes(HospitalizeUnitsCheatRequest instance)
    {
      using(var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
	
    /// <summary>
    /// Serializes to an array first so that its byte count can be written as a varint ahead of the
    /// body.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, HospitalizeUnitsCheatRequest instance)
    {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    
    
  }
  
}
