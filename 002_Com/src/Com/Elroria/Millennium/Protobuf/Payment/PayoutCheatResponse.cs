/*
 * Encodes and decodes, in protobuf wire format via SilentOrbit's ProtocolParser, a response whose
 * only content is an optional nested ErrorMessage at field 1. Three readers differ only in their
 * stop condition: end of stream, a varint length prefix read first, or a caller-given length; the
 * other Deserialize overloads and ToObject route into them. Serialize writes the error only when
 * it is set. It measures the error in a scratch stream from ProtocolParser.Stack so its length can
 * precede it, and a response without an error is zero bytes long.
 */
namespace Com.Elroria.Millennium.Protobuf.Payment {
    /// <summary>
    /// An absent error round-trips as nothing: Serialize emits no bytes for Error null, and an
    /// empty buffer deserializes to Error null.
    /// </summary>
    [global::System.Serializable]
    public class PayoutCheatResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Will contain an error if the offer was not completable.
        /// </summary>
        public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;

        /// <summary>
        /// Fills this object; when buffer has no key 10, an Error already set is left as it was.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }

        public static PayoutCheatResponse Deserialize(global::System.IO.Stream stream) {
            var instance = new PayoutCheatResponse();
            Deserialize(stream, instance);
            return instance;
        }

        public static PayoutCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
            var instance = new PayoutCheatResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PayoutCheatResponse DeserializeLength(global::System.IO.Stream stream, int length) {
            var instance = new PayoutCheatResponse();
            DeserializeLength(stream, length, instance);
            return instance;
        }


        public static PayoutCheatResponse Deserialize(byte[] buffer) {
            var instance = new PayoutCheatResponse();
            using(var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static PayoutCheatResponse Deserialize(byte[] buffer, PayoutCheatResponse instance) {
            using(var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Stops only when ReadByte reports end of stream, so bytes following the message would be
        /// read as more fields.
        /// </summary>
        public static PayoutCheatResponse Deserialize(global::System.IO.Stream stream, PayoutCheatResponse instance) {
            while (true) {
                var val = stream.ReadByte();
                if(val == -1)
                    break;
                switch (val)
                {
                    // Key 10 is field 1 with wire type 2, a length-prefixed nested message.
                    case 10:
                        // If Error is already set, the existing ErrorMessage goes to the
                        // instance-taking overload instead of a new one being allocated.
                        if(instance.Error == null)
                            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    default:
                        // Other keys are read in full, possibly over several bytes, and their
                        // values skipped by wire type; field 0 throws since valid data never uses
                        // it.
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

        public static PayoutCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream, PayoutCheatResponse instance) {
            // Adds the position after the prefix to make an absolute end; the stream must support
            // Position.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;

            while (true) {
                // Reaching the limit exactly ends the message; passing it means a value ran beyond
                // the declared length.
                if(stream.Position >= limit)
                    if(stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                var val = stream.ReadByte();
                // Data ending before the limit is an error in this bounded reader.
                if (val == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (val)
                {
                    case 10:
                        if(instance.Error == null)
                            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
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

        public static PayoutCheatResponse DeserializeLength(global::System.IO.Stream stream, int length, PayoutCheatResponse instance) {
            // The caller supplies the length, so no prefix is consumed; otherwise identical to
            // DeserializeLengthDelimited.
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
                    case 10:
                        if(instance.Error == null)
                            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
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

        public static void Serialize(global::System.IO.Stream stream, PayoutCheatResponse instance) {
            // Borrows a scratch MemoryStream from the shared ProtocolParser.Stack; it is pushed
            // back at the end.
            var msTemp = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            if (instance.Error != null)
            {
                stream.WriteByte(10);
                // The scratch stream may still hold an earlier message's bytes; truncating it
                // keeps them out of both the length and the output.
                msTemp.SetLength(0);
                Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msTemp, instance.Error);
                // The error's byte count becomes the varint after key 10: a 3-byte error yields 0A
                // 03 and then those 3 bytes, 5 in total.
                var bytesError = (uint)msTemp.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, bytesError);
                msTemp.WriteTo(stream);
            }
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msTemp);
        }

        /// <summary>
        /// Serializes into a fresh MemoryStream and copies it out with ToArray; with Error null the
        /// array is empty.
        /// </summary>
        public static byte[] SerializeToBytes(PayoutCheatResponse instance) {
            using (var ms = new global::System.IO.MemoryStream())
            {
                Com.Elroria.Millennium.Protobuf.Payment.PayoutCheatResponse.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(global::System.IO.Stream stream, PayoutCheatResponse instance) {
            var data = SerializeToBytes(instance);
            // With no error the body is empty, so this writes the single byte 00, which
            // DeserializeLengthDelimited reads back as an empty message.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }
}
