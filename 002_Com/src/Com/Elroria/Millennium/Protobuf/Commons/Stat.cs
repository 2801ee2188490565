/*
 * Encodes and decodes a protobuf message with StatId as field 1 (a varint) and CurrentValue as
 * field 2 (a fixed 64-bit double). The three decoding loops end the message at end of stream, at a
 * varint length prefix, or at a length the caller gives. Each loop reads the double through a
 * BinaryReader wrapped around the same stream. Serialize always writes both fields, using a
 * BinaryWriter for the double.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.IO;
using System.Collections.Generic;

namespace Com.Elroria.Millennium.Protobuf.Commons
{
  [Serializable]
  public class Stat : IProtoBuf
  {
    /// <summary>
    /// Read as a 64-bit varint and cut to int. A negative value is written sign-extended, so -1
    /// goes out as the ulong with all bits set, and the (int) cast on read gives -1 again.
    /// </summary>
    public int StatId;
    /// <summary>
    /// Stored on the wire as eight little-endian bytes. BinaryReader and BinaryWriter always use
    /// that byte order, which matches protobuf's fixed64 layout.
    /// </summary>
    public double CurrentValue;

    public IProtoBuf ToObject(byte[] buffer)
    {
      return Stat.Deserialize(buffer, this);
    }

    public static Stat Deserialize(Stream stream)
    {
      Stat instance = new Stat();
      Stat.Deserialize(stream, instance);
      return instance;
    }

    public static Stat DeserializeLengthDelimited(Stream stream)
    {
      Stat instance = new Stat();
      Stat.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static Stat DeserializeLength(Stream stream, int length)
    {
      Stat instance = new Stat();
      Stat.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static Stat Deserialize(byte[] buffer)
    {
      Stat instance = new Stat();
      using(MemoryStream ms = new MemoryStream(buffer))
        Stat.Deserialize(ms, instance);
      return instance;
    }

    public static Stat Deserialize(byte[] buffer, Stat instance)
    {
      using(MemoryStream ms = new MemoryStream(buffer))
        Stat.Deserialize(ms, instance);
      return instance;
    }

    public static Stat Deserialize(Stream stream, Stat instance)
    {
      // The reader is not disposed, because disposing a BinaryReader also closes the stream the
      // caller is still reading.
      BinaryReader r = new BinaryReader(stream);
      while(true)
      {
        int keyByte = stream.ReadByte();
        switch(keyByte)
        {
          case -1:
            return instance;
          case 8:
            instance.StatId = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          // Key 17 is field 2 with wire type 1, so exactly eight bytes follow for the double.
          case 17:
            instance.CurrentValue = r.ReadDouble();
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            if(key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
    }

    /// <summary>
    /// StatCheatRequest calls this for each element of its list. The length prefix bounds this Stat
    /// so that the parent's later fields are not read as part of it.
    /// </summary>
    public static Stat DeserializeLengthDelimited(Stream stream, Stat instance)
    {
      BinaryReader binaryReader = new BinaryReader(stream);
      long length = (long) ProtocolParser.ReadUInt32(stream);
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        switch(keyByte)
        {
          case -1:
            throw new EndOfStreamException();
          case 8:
            instance.StatId = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 17:
            instance.CurrentValue = binaryReader.ReadDouble();
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            if(key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      // Position ends past limit only when a field overran this Stat's declared length.
      if(stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }

    public static Stat DeserializeLength(Stream stream, int length, Stat instance)
    {
      BinaryReader r = new BinaryReader(stream);
      long limit = stream.Position + (long) length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        switch(keyByte)
        {
          case -1:
            throw new EndOfStreamException();
          case 8:
            instance.StatId = (int) ProtocolParser.ReadUInt64(stream);
            continue;
          case 17:
            instance.CurrentValue = r.ReadDouble();
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            if(key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      if(stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }

    public byte[] ToBytes()
    {
      return Stat.SerializeToBytes(this);
    }

    /// <summary>
    /// Both fields are always written, so even a default Stat yields a key and value for each.
    /// Example: StatId 3 with CurrentValue 0 gives 08 03 11 and then eight zero bytes, 11 bytes in
    /// all.
    /// </summary>
    public static void Serialize(Stream stream, Stat instance)
    {
      BinaryWriter binaryWriter = new BinaryWriter(stream);
      MemoryStream memoryStream = ProtocolParser.Stack.Pop();
      stream.WriteByte((byte) 8);
      ProtocolParser.WriteUInt64(stream, (ulong) instance.StatId);
      stream.WriteByte((byte) 17);
      binaryWriter.Write(instance.CurrentValue);
      ProtocolParser.Stack.Push(memoryStream);
    }

    public static byte[] SerializeToBytes(Stat instance)
    {
      using(MemoryStream stream = new MemoryStream())
      {
        Stat.Serialize(stream, instance);
        return stream.ToArray();
      }
    }

    /// <summary>
    /// The body is built in an array first so its length can be written ahead of it as a varint.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, Stat instance)
    {
      byte[] bytes = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) bytes.Length);
      stream.Write(bytes, 0, bytes.Length);
    }

  }
}
