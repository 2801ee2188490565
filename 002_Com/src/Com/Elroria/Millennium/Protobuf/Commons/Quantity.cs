/*
 * Encodes and decodes a two-field protocol buffer message holding an int WodId and a long Amount,
 * both as varints. The readers share one loop shape: read until end of stream, up to a varint
 * length prefix, or up to a caller-supplied length. Unknown fields are skipped, and field number 0
 * aborts. Writing always emits both fields, even when they are zero. Other messages embed it
 * length-delimited through DeserializeLengthDelimited and Serialize.
 */
#pragma warning disable 1591, 0612, 3021, 8981
using pb = global::SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Commons
{
  [global::System.Serializable]
    public class Quantity : SilentOrbit.ProtocolBuffers.IProtoBuf
  {

    /// <summary>
    /// Field 1, key byte 8 = (1 &lt;&lt; 3) | 0, varint.
    /// </summary>
    public int WodId;

    /// <summary>
    /// Field 2, key byte 16 = (2 &lt;&lt; 3) | 0, varint.
    /// </summary>
    public long Amount;

        #region IProtoBuf implemented

    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return Quantity.Deserialize(buffer, this);
    }

    public static Quantity Deserialize(global::System.IO.Stream stream)
    {
      global::Com.Elroria.Millennium.Protobuf.Commons.Quantity instance = new Com.Elroria.Millennium.Protobuf.Commons.Quantity();
      Deserialize(stream, instance);
      return instance;
    }

    public static Quantity DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      global::Com.Elroria.Millennium.Protobuf.Commons.Quantity instance = new Com.Elroria.Millennium.Protobuf.Commons.Quantity();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static Quantity DeserializeLength(global::System.IO.Stream stream, int length)
    {
      global::Com.Elroria.Millennium.Protobuf.Commons.Quantity instance = new Com.Elroria.Millennium.Protobuf.Commons.Quantity();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static global::Com.Elroria.Millennium.Protobuf.Commons.Quantity Deserialize(byte[] buffer)
    {
      global::Com.Elroria.Millennium.Protobuf.Commons.Quantity instance = new Com.Elroria.Millennium.Protobuf.Commons.Quantity();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static Quantity Deserialize(byte[] buffer, Quantity instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Quantity.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Fields absent from the input keep their previous values on a reused instance. A field seen
    /// twice keeps the last value read.
    /// </summary>
    public static global::Com.Elroria.Millennium.Protobuf.Commons.Quantity Deserialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Commons.Quantity instance)
    {
      while (true)
      {
        int num = stream.ReadByte();
        if (num == -1)
          break;
        switch (num)
        {
          default:
            pb::Key key = pb::ProtocolParser.ReadKey((byte) num, stream);
            if (key.Field == 0U)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
          case 8:
            // The varint is read as 64 bits and truncated to int. So (ulong)(-1), written as ten
            // 0xFF-style bytes, comes back as -1.
            instance.WodId = (int) pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.Amount = (long) pb::ProtocolParser.ReadUInt64(stream);
            continue;
        }
      }
      return instance;
    }

    public static global::Com.Elroria.Millennium.Protobuf.Commons.Quantity DeserializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Commons.Quantity instance)
    {
      // The varint prefix plus the position after it sets the absolute end. For example, prefix 5
      // with Position 40 gives limit 45, and reading must stop exactly there or an error is
      // thrown.
      long limit = (long) pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          throw new pb::ProtocolBufferException("Read past max limit");
        }
        int num = stream.ReadByte();
        // End of stream inside the declared length is a truncated message, not a normal stop.
        if (num == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (num)
        {
          default:
            pb::Key key = pb::ProtocolParser.ReadKey((byte) num, stream);
            if (key.Field == 0U)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
          case 8:
            instance.WodId = (int) pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.Amount = (long) pb::ProtocolParser.ReadUInt64(stream);
            continue;
        }
      }
      return instance;
    }

    public static global::Com.Elroria.Millennium.Protobuf.Commons.Quantity DeserializeLength(global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Commons.Quantity instance)
    {
      // The caller provides the byte count, so no prefix is read.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          throw new pb::ProtocolBufferException("Read past max limit");
        }
        int num = stream.ReadByte();
        if (num == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (num)
        {
          default:
            pb::Key key = pb::ProtocolParser.ReadKey((byte) num, stream);
            if (key.Field == 0U)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
          case 8:
            instance.WodId = (int) pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.Amount = (long) pb::ProtocolParser.ReadUInt64(stream);
            continue;
        }
      }
      return instance;
    }

    public byte[] ToBytes()
    {
      return Quantity.SerializeToBytes(this);
    }

    public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Commons.Quantity instance)
    {
      // Output is fixed in order: WodId then Amount. For example, WodId 5 and Amount 300 encode as
      // 08 05 10 AC 02, where 300 takes two varint bytes. A negative value is sign-extended to 64
      // bits and takes ten bytes.
      global::System.IO.MemoryStream memStream = pb::ProtocolParser.Stack.Pop();
      stream.WriteByte((byte) 8);
      pb::ProtocolParser.WriteUInt64(stream, (ulong) instance.WodId);
      stream.WriteByte((byte) 16);
      pb::ProtocolParser.WriteUInt64(stream, (ulong) instance.Amount);
      pb::ProtocolParser.Stack.Push(memStream);
    }

    public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Commons.Quantity instance)
    {
      // Builds the body first so its byte count can be written as the varint prefix ahead of it.
      byte[] data = global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint) data.Length);
      stream.Write(data, 0, data.Length);
    }
    #endregion

  }

}
