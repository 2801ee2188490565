/*
 * Encodes and decodes, in protobuf wire format via SilentOrbit's ProtocolParser, a request holding
 * one int as field 1. The readers come in three forms that differ only in their stop condition:
 * end of stream, a varint length prefix read first, or a caller-given length. The other
 * Deserialize overloads and ToObject create or wrap their input and call one of them. Serialize
 * writes the single field, and SerializeToBytes and SerializeLengthDelimited build on it.
 */
namespace Com.Elroria.Millennium.Protobuf.Payment {
    /// <summary>
    /// OfferPriceWodId is field 1 on the wire, read and written as a varint.
    /// </summary>
    [global::System.Serializable]
    public class PayoutCheatRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// WOD-ID of the bought offer.
        /// </summary>
        public int OfferPriceWodId;

        /// <summary>
        /// Fills this object; if buffer holds no key 8, OfferPriceWodId keeps its current value.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }

        public static PayoutCheatRequest Deserialize(global::System.IO.Stream stream) {
            var instance = new PayoutCheatRequest();
            Deserialize(stream, instance);
            return instance;
        }

        public static PayoutCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream) {
            var instance = new PayoutCheatRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PayoutCheatRequest DeserializeLength(global::System.IO.Stream stream, int length) {
            var instance = new PayoutCheatRequest();
            DeserializeLength(stream, length, instance);
            return instance;
        }


        public static PayoutCheatRequest Deserialize(byte[] buffer) {
            var instance = new PayoutCheatRequest();
            using(var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static PayoutCheatRequest Deserialize(byte[] buffer, PayoutCheatRequest instance) {
            using(var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads keys until end of stream; an empty stream leaves the instance untouched, so a new
        /// one reads back with OfferPriceWodId 0.
        /// </summary>
        public static PayoutCheatRequest Deserialize(global::System.IO.Stream stream, PayoutCheatRequest instance) {
            while (true) {
                var val = stream.ReadByte();
                if(val == -1)
                    break;
                switch (val)
                {
                    // Key 8 is field 1, wire type 0; when it appears twice the later value wins.
                    case 8:
                        // The cast keeps the low 32 bits of the 64-bit varint, which restores
                        // negative values written by Serialize.
                        instance.OfferPriceWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        // Every other key, whether multi-byte or field 1 in another wire type, is
                        // decoded here; its value is then skipped, while field 0 throws because
                        // valid data never carries it.
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)val, stream);
                        switch (key.Field) {
                            case 0: throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                            default: global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key); break;
                        }
                        continue;
                }
            }
            return instance;
        }

        public static PayoutCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream, PayoutCheatRequest instance) {
            // The prefix is the body length; adding the position just after it gives the absolute
            // end, so prefix 2 read from position 0 sets the limit to 3.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;

            while (true) {
                // Stopping exactly at the limit is success; overshooting means a value crossed the
                // declared end.
                if(stream.Position >= limit)
                    if(stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                var val = stream.ReadByte();
                // Running out of data before the limit is an error, unlike in the unbounded
                // reader.
                if (val == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (val)
                {
                    case 8:
                        instance.OfferPriceWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)val, stream);
                        switch (key.Field) {
                            case 0: throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                            default: global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key); break;
                        }
                        continue;
                }
            }
            return instance;
        }

        public static PayoutCheatRequest DeserializeLength(global::System.IO.Stream stream, int length, PayoutCheatRequest instance) {
            // Same loop as the prefixed reader, but the caller supplies the length and no prefix
            // is consumed.
            long limit = stream.Position + length;

            while (true) {
                if(stream.Position >= limit)
                    if(stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                var val = stream.ReadByte();
                if (val == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (val)
                {
                    case 8:
                        instance.OfferPriceWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)val, stream);
                        switch (key.Field) {
                            case 0: throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                            default: global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key); break;
                        }
                        continue;
                }
            }
            return instance;
        }

        public byte[] ToBytes() { return SerializeToBytes(this); }

        public static void Serialize(global::System.IO.Stream stream, PayoutCheatRequest instance) {
            // Pops a scratch MemoryStream from the shared ProtocolParser.Stack and pushes it back
            // after the field is written.
            var msTemp = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // Field 1 is written even when 0: the value 0 serializes to 08 00 and 300 to 08 AC 02.
            stream.WriteByte(8);
            // A negative value is sign-extended to 64 bits and takes ten varint bytes.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.OfferPriceWodId);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msTemp);
        }

        public static byte[] SerializeToBytes(PayoutCheatRequest instance) {
            using (var ms = new global::System.IO.MemoryStream())
            {
                Com.Elroria.Millennium.Protobuf.Payment.PayoutCheatRequest.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Writes the body's byte count first so DeserializeLengthDelimited can find the end; a
        /// value of 0 goes out as 02 08 00.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, PayoutCheatRequest instance) {
            var data = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }
}
