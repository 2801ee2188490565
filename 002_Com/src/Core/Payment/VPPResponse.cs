/*
 * Hand-written protocol buffer codec for the receipt-check reply: Deserialize reads tag by tag
 * into the given instance until the buffer ends, and ToBytes writes the fields in field order.
 */
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Core.Payment
{
  /// <summary>
  /// The server's answer to a receipt check: ResponseCode 0 when it granted the purchase, and
  /// its message. Field 1 varint, field 2 string.
  /// </summary>
  [global::System.Serializable]
  public class VPPResponse : IVPPResponse
  {
    public int ResponseCode { get; set; }
    public string PHPResponse { get; set; }

    public IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }

    public static VPPResponse Deserialize(byte[] buffer, VPPResponse instance)
    {
      using (var stream = new global::System.IO.MemoryStream(buffer))
      {
        while (true)
        {
          int val = stream.ReadByte();
          if (val == -1)
            break;
          switch (val)
          {
            // Tag 8 is field 1 with wire type 0 (varint); the 64-bit value read here is narrowed
            // to int.
            case 8:
              instance.ResponseCode = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 18:
              instance.PHPResponse = ProtocolParser.ReadString(stream);
              continue;
            // Unknown keys are skipped whole; a field number of 0 can only come from a corrupt
            // stream.
            default:
              var key = ProtocolParser.ReadKey((byte)val, stream);
              if (key.Field == 0)
                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              ProtocolParser.SkipKey(stream, key);
              continue;
          }
        }
      }
      return instance;
    }

    public byte[] ToBytes()
    {
      using (var stream = new global::System.IO.MemoryStream())
      {
        // ResponseCode is always written, even when it is 0, whereas the string is left out only
        // when null; an empty string is still written, with length 0.
        stream.WriteByte(8);
        ProtocolParser.WriteUInt64(stream, (ulong)ResponseCode);
        if (PHPResponse != null)
        {
          stream.WriteByte(18);
          ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(PHPResponse));
        }
        return stream.ToArray();
      }
    }
  }
}
