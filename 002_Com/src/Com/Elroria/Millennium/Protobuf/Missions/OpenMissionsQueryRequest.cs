/*
 * Reads and writes a message type that has no fields of its own. Every deserialize path walks the
 * key bytes and skips each field through the parser, so incoming data is read and discarded as
 * long as its keys are well formed. Serialize writes nothing, so an instance encodes to zero
 * bytes, and its length-delimited form is a single varint 0 byte. The entry points differ only in
 * where reading stops: at end of stream, at a varint length prefix, or at a length passed in.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Missions
{
  [global::System.Serializable]
  public class OpenMissionsQueryRequest : pb::IProtoBuf
  {
    public OpenMissionsQueryRequest() {}
    
    /// <summary>
    /// Implements the interface method by decoding the buffer into this same instance and returning
    /// it.
    /// </summary>
    public pb::IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }
        
    public static OpenMissionsQueryRequest Deserialize(Stream stream)
    {
      OpenMissionsQueryRequest instance = new OpenMissionsQueryRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static OpenMissionsQueryRequest DeserializeLengthDelimited(Stream stream)
    {
      OpenMissionsQueryRequest instance = new OpenMissionsQueryRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static OpenMissionsQueryRequest DeserializeLength(Stream stream, int length)
    {
      OpenMissionsQueryRequest instance = new OpenMissionsQueryRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static OpenMissionsQueryRequest Deserialize(byte[] buffer)
    {
      OpenMissionsQueryRequest instance = new OpenMissionsQueryRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static OpenMissionsQueryRequest Deserialize(byte[] buffer, OpenMissionsQueryRequest instance)
    {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static OpenMissionsQueryRequest Deserialize(Stream stream, OpenMissionsQueryRequest instance)
    {
      // Reads until ReadByte reports end of stream, so the message must fill the rest of the
      // stream; any bytes after it would be read as more fields.
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          default:
            pb::Key key = pb::ProtocolParser.ReadKey((byte)(keyByte), stream);
            uint field = key.Field;
            // Field number 0 is not allowed in the protocol buffer format, so a key that decodes
            // to it means the reader is out of step with the data; it is rejected rather than
            // skipped.
            if (field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            // With no known fields, every key lands here: SkipKey moves past the value according
            // to the wire type in the key, such as a varint, a length-prefixed block or a fixed 4
            // or 8 bytes.
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance; 
    }
    
    public static OpenMissionsQueryRequest DeserializeLengthDelimited(Stream stream, OpenMissionsQueryRequest instance)
    {
      // The varint prefix is turned into an absolute end position, so the stream must support
      // Position; e.g. prefix 5 read when Position becomes 12 gives limit 17.
      long limit = pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(stream.Position < limit)
      {  
        int keyByte = stream.ReadByte();
        // Inside a known length, running out of bytes means the data is truncated, so this reader
        // throws where the unbounded one simply stops.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          default:
            pb::Key key = pb::ProtocolParser.ReadKey((byte)(keyByte), stream);
            uint field = key.Field;
            if (field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      // A skipped value can run past the end it was given; finishing anywhere but exactly on the
      // limit means the length and the fields disagree.
      if(stream.Position != limit)
        throw new pb::ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    public static OpenMissionsQueryRequest DeserializeLength(Stream stream, int length, OpenMissionsQueryRequest instance)
    {
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {  
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          default:
            pb::Key key = pb::ProtocolParser.ReadKey((byte)(keyByte), stream);
            uint field = key.Field;
            if (field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      if(stream.Position != limit)
        throw new pb::ProtocolBufferException("Read past max limit");
      return instance;
    }
        
    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }
    
    public static void Serialize(Stream stream, OpenMissionsQueryRequest instance)
    {
      // Borrows a scratch stream from the parser's shared pool and returns it at once; nothing is
      // written to either stream.
      MemoryStream tmpStream = pb::ProtocolParser.Stack.Pop();

      pb::ProtocolParser.Stack.Push(tmpStream);
    }
    
    public static byte[] SerializeToBytes(OpenMissionsQueryRequest instance)
    {
      // Encodes into a fresh MemoryStream and copies it out, so the array has exactly the encoded
      // size.
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, OpenMissionsQueryRequest instance)
    {
      // The body is encoded to an array first because its length must be written as a varint ahead
      // of the body bytes.
      byte[] buffer = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
  
}

#endregion
