/*
 * Pairs an int Stage (field 1, varint) with a repeated list of Quantity messages (field 2, each
 * length-delimited) and reads and writes them with the SilentOrbit ProtocolBuffers parser. Each
 * Deserialize overload first makes sure Resources exists, then runs a read loop that stops at the
 * end of the stream, at a varint length prefix, or at a length the caller gives. Each field 2
 * entry is parsed by Quantity.DeserializeLengthDelimited and appended in stream order. Serialize
 * writes Stage first, then writes each Quantity through a pooled scratch stream so its length can
 * come before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
  [global::System.Serializable]
  public class ResourceModule : global::SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Written as the 64-bit varint of (ulong)Stage. For example, -1 becomes ten bytes and reads
    /// back as -1 when the (int) cast keeps the low 32 bits in an unchecked context.
    /// </summary>
    public int Stage;
    /// <summary>
    /// May be null on an instance built in code. Every Deserialize path creates the list, and
    /// Serialize treats null like an empty list.
    /// </summary>
    public List<Quantity> Resources;
    public ResourceModule()
    {
    }

    /// <summary>
    /// Reads into this instance. Resources is appended to, not cleared, so entries already present
    /// stay in front of the new ones.
    /// </summary>
    public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return ResourceModule.Deserialize(buffer, this);
    }

    public static ResourceModule Deserialize(Stream stream)
    {
      ResourceModule resourceModule = new ResourceModule();
      ResourceModule.Deserialize(stream, resourceModule);
      return resourceModule;
    }

    public static ResourceModule DeserializeLengthDelimited(Stream stream)
    {
      ResourceModule resourceModule = new ResourceModule();
      ResourceModule.DeserializeLengthDelimited(stream, resourceModule);
      return resourceModule;
    }

    public static ResourceModule DeserializeLength(Stream stream, int length)
    {
      ResourceModule resourceModule = new ResourceModule();
      ResourceModule.DeserializeLength(stream, length, resourceModule);
      return resourceModule;
    }

    public static ResourceModule Deserialize(byte[] buffer)
    {
      ResourceModule resourceModule = new ResourceModule();
      using (MemoryStream memoryStream = new MemoryStream(buffer))
        ResourceModule.Deserialize(memoryStream, resourceModule);
      return resourceModule;
    }

    public static ResourceModule Deserialize(byte[] buffer, ResourceModule instance)
    {
      using (MemoryStream memoryStream = new MemoryStream(buffer))
        ResourceModule.Deserialize(memoryStream, instance);
      return instance;
    }

    public static ResourceModule Deserialize(Stream stream, ResourceModule instance)
    {
      // Creating the list before reading means a message with no field 2 entries still yields an
      // empty list rather than null.
      if (instance.Resources == null)
        instance.Resources = new List<Quantity>();
      while (true)
      {
        int num = stream.ReadByte();
        if (num != -1)
        {
          // Byte 8 is field 1 as a varint. Byte 18 is field 2 as a length-delimited message.
          switch (num)
          {
            case 8:
              // The last occurrence of Stage wins. A Stage missing from the stream leaves the
              // instance's current value unchanged.
              instance.Stage = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 18:
              // Each tag 18 adds one element, because protobuf encodes repeated messages as one
              // tag per element.
              instance.Resources.Add(Quantity.DeserializeLengthDelimited(stream));
              continue;
            default:
              // Any other byte is decoded as a full key, which may span several bytes. Unknown
              // fields are skipped, and field number 0 raises an error.
              global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num, stream);
              if (key.Field != 0)
              {
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
              }
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          }
        }
        else
          break;
      }
      return instance;
    }

    public static ResourceModule DeserializeLengthDelimited(Stream stream, ResourceModule instance)
    {
      if (instance.Resources == null)
        instance.Resources = new List<Quantity>();
      // The end is measured from just after the prefix. For example, a one-byte prefix of 7 read
      // at position 3 gives maxPosition 11.
      long maxPosition = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      maxPosition += stream.Position;
      while (true)
      {
        // Ending exactly at maxPosition finishes the read. Ending past it means a Quantity overran
        // the declared length.
        if (stream.Position >= maxPosition)
        {
          if (stream.Position == maxPosition)
            break;
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int num2 = stream.ReadByte();
        if (num2 == -1)
          throw new EndOfStreamException();
        switch (num2)
        {
          case 8:
            instance.Stage = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.Resources.Add(Quantity.DeserializeLengthDelimited(stream));
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num2, stream);
            if (key.Field != 0)
            {
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
            }
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
      }
      return instance;
    }

    public static ResourceModule DeserializeLength(Stream stream, int length, ResourceModule instance)
    {
      if (instance.Resources == null)
        instance.Resources = new List<Quantity>();
      // The caller supplies the length, so no prefix is read and the limit starts at the current
      // position.
      long maxPosition = stream.Position + length;
      while (true)
      {
        if (stream.Position >= maxPosition)
        {
          if (stream.Position == maxPosition)
            break;
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int num = stream.ReadByte();
        if (num == -1)
          throw new EndOfStreamException();
        switch (num)
        {
          case 8:
            instance.Stage = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.Resources.Add(Quantity.DeserializeLengthDelimited(stream));
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num, stream);
            if (key.Field != 0)
            {
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
            }
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
      }
      return instance;
    }

    public byte[] ToBytes()
    {
      return ResourceModule.SerializeToBytes(this);
    }

    public static void Serialize(Stream stream, ResourceModule instance)
    {
      MemoryStream instance1 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // Stage is always written, even when it is zero, so a module with no resources still encodes
      // as the bytes 8, 0.
      stream.WriteByte((byte) 8);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Stage);
      if (instance.Resources != null)
      {
        // Each Quantity gets its own tag and length, in list order, so reading the bytes back
        // rebuilds the same order.
        foreach (Quantity instance2 in instance.Resources)
        {
          stream.WriteByte((byte) 18);
          // Clears the previous element's bytes so that each length prefix covers only the current
          // Quantity.
          instance1.SetLength(0L);
          Quantity.Serialize(instance1, instance2);
          uint num = (uint) instance1.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, num);
          instance1.WriteTo(stream);
        }
      }
      // Returns the scratch stream to the parser's pool for later Serialize calls.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(instance1);
    }

    public static byte[] SerializeToBytes(ResourceModule instance)
    {
      using (MemoryStream memoryStream = new MemoryStream())
      {
        ResourceModule.Serialize(memoryStream, instance);
        return memoryStream.ToArray();
      }
    }

    /// <summary>
    /// Serializes the body fully first so its byte count can be written as the varint prefix ahead
    /// of it.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, ResourceModule instance)
    {
      byte[] bytes = ResourceModule.SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) bytes.Length);
      stream.Write(bytes, 0, bytes.Length);
    }
  }
}
