/*
 * Encodes and decodes the receipt-check request in protocol buffer wire format by hand: ToBytes
 * writes each set string as a tag byte, a length and its UTF-8 bytes, and Deserialize reads tags
 * one by one until the buffer ends.
 */
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Core.Payment
{
  /// <summary>
  /// Receipt check of a purchase the store reports paid: the store's name, its receipt and the
  /// purchase's custom data (the bought offer). Fields 1 to 3, strings; an unset one is not written.
  /// </summary>
  [global::System.Serializable]
  public class VPPRequest : IVPPRequest
  {
    public string Store { get; set; }
    public string Receipt { get; set; }
    public string CustomData { get; set; }

    /// <summary>
    /// Fills this same instance and returns it, so a reused object keeps the value of any field the
    /// buffer does not carry.
    /// </summary>
    public IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }

    public static VPPRequest Deserialize(byte[] buffer, VPPRequest instance)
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
            // Each tag byte is the field number times 8 plus wire type 2 (length-delimited): 10 is
            // field 1, 18 is field 2 and 26 is field 3.
            case 10:
              instance.Store = ProtocolParser.ReadString(stream);
              continue;
            case 18:
              instance.Receipt = ProtocolParser.ReadString(stream);
              continue;
            case 26:
              instance.CustomData = ProtocolParser.ReadString(stream);
              continue;
            // Any other key is read in full, possibly over several bytes, and its value is
            // skipped, so unknown fields pass through; a field number of 0 only comes from a
            // corrupt stream.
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
        if (Store != null)
        {
          stream.WriteByte(10);
          ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(Store));
        }
        if (Receipt != null)
        {
          stream.WriteByte(18);
          ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(Receipt));
        }
        if (CustomData != null)
        {
          stream.WriteByte(26);
          ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(CustomData));
        }
        return stream.ToArray();
      }
    }
  }
}
