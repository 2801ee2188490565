/*
 * Converts a recall-march response message to and from the protobuf wire format, using the
 * SilentOrbit ProtocolParser helpers for varints, keys and skipping. The message carries an
 * optional Error and March as nested messages, and two repeated message lists. The static
 * Deserialize overloads all end in one of three loops. The Stream overload stops at end of stream,
 * DeserializeLengthDelimited first reads a varint length prefix, and DeserializeLength takes the
 * length from the caller. Serialize writes each nested message into a scratch MemoryStream
 * borrowed from ProtocolParser.Stack, so its length can be written before its bytes. The scratch
 * stream is returned to the stack when Serialize finishes.
 */
namespace Com.Elroria.Millennium.Protobuf.Marches {
    /// <summary>
    /// Every member field is embedded as a length-delimited message (wire type 2), so each key byte
    /// seen in the readers below carries the low bits 010.
    /// </summary>
    [global::System.Serializable]
    public class RecallMarchResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {
        /// <summary>
        /// Field 1. It stays null when absent from the input, and Serialize writes nothing for it
        /// while it is null.
        /// </summary>
        public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
        public Com.Elroria.Millennium.Protobuf.Marches.March March;
        /// <summary>
        /// Repeated field 3. Each occurrence in the input adds one element, and each element is
        /// written under its own key.
        /// </summary>
        public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> RemainingConsumable;
        /// <summary>
        /// Repeated field 5. Field number 4 has no member here, so a field-4 entry in the input is
        /// skipped like any other unknown field.
        /// </summary>
        public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;

        /// <summary>
        /// Reads the buffer into this instance rather than a new one. Any Error or March already
        /// set is merged into, and any list elements already present are kept, with decoded ones
        /// appended after them.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
            return Deserialize(buffer, this);
        }

        public static RecallMarchResponse Deserialize(global::System.IO.Stream stream) {
            var instance = new RecallMarchResponse();
            Deserialize(stream, instance);
            return instance;
        }

        public static RecallMarchResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
            var instance = new RecallMarchResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static RecallMarchResponse DeserializeLength(global::System.IO.Stream stream, int length) {
            var instance = new RecallMarchResponse();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// Treats the whole buffer as one message with no length prefix and reads until the buffer
        /// is exhausted.
        /// </summary>
        public static RecallMarchResponse Deserialize(byte[] buffer) {
            var instance = new RecallMarchResponse();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static RecallMarchResponse Deserialize(byte[] buffer, RecallMarchResponse instance) {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Merges the stream's fields into the given instance and reads until ReadByte reports end
        /// of stream. It therefore consumes everything left in the stream and must not be used on a
        /// stream holding more data after this message.
        /// </summary>
        public static RecallMarchResponse Deserialize(global::System.IO.Stream stream, RecallMarchResponse instance) {
            // The lists are created only when null, so Add below always has a target and existing
            // elements survive a merge.
            if(instance.RemainingConsumable == null)
                instance.RemainingConsumable = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            if(instance.StatList == null)
                instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            while (true)
            {
                // Reads just one byte as the key. That is enough for the known cases because field
                // numbers below 16 encode their whole key in a single byte.
                var key = stream.ReadByte();
                switch (key)
                {
                    // End of stream is the normal finish for this unprefixed overload, whether or
                    // not any field was seen.
                    case -1: return instance;
                    // 10 = (1 << 3) | 2, which is field 1, length-delimited.
                    case 10:
                        // A second occurrence of field 1 is merged into the existing ErrorMessage
                        // instead of replacing it.
                        if(instance.Error == null)
                            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        if(instance.March == null)
                            instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
                        continue;
                    case 26:
                        instance.RemainingConsumable.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    // 42 = (5 << 3) | 2, which is field 5, length-delimited.
                    case 42:
                        instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
                    default:
                        // Any other byte is treated as the first byte of a varint key. ReadKey
                        // finishes decoding it, and SkipKey then discards the value according to
                        // its wire type. For example, byte 34 = (4 << 3) | 2 is field 4, so the
                        // length-prefixed value that follows is skipped.
                        var k = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                        switch (k.Field)
                        {
                            // Field number 0 is not valid in protobuf, so a zero field here means
                            // the stream is out of step.
                            case 0: throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        }
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, k);
                        continue;
                }
            }
        }

        public static RecallMarchResponse DeserializeLengthDelimited(global::System.IO.Stream stream, RecallMarchResponse instance) {
            if(instance.RemainingConsumable == null)
                instance.RemainingConsumable = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            if(instance.StatList == null)
                instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            // The varint prefix gives the message size in bytes, and adding the position after the
            // prefix turns it into an absolute end offset. For example, prefix 5 read at position
            // 10 leaves the position at 11, which gives a limit of 16. The stream must support
            // Position.
            long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if(stream.Position < limit)
                {
                    var key = stream.ReadByte();
                    switch (key)
                    {
                        // Running out of data before reaching the limit means the message was
                        // truncated.
                        case -1: throw new global::System.IO.EndOfStreamException();
                        case 10:
                            if(instance.Error == null)
                                instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                            else
                                Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                            continue;
                        case 18:
                            if(instance.March == null)
                                instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
                            else
                                Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
                            continue;
                        case 26:
                            instance.RemainingConsumable.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                            continue;
                        case 42:
                            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                            continue;
                        default:
                            var k = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                            switch (k.Field)
                            {
                                case 0: throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            }
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, k);
                            continue;
                    }
                }
                
                // The loop ends only when the position lands exactly on the limit. If a nested
                // read overran the limit, the message is rejected rather than left partially read.
                if(stream.Position == limit)
                    return instance;
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            }
        }

        public static RecallMarchResponse DeserializeLength(global::System.IO.Stream stream, int length, RecallMarchResponse instance) {
            if(instance.RemainingConsumable == null)
                instance.RemainingConsumable = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            if(instance.StatList == null)
                instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            // Same bounded loop as DeserializeLengthDelimited, but the length comes from the
            // caller and no prefix is read from the stream.
            long limit = stream.Position + length;
            while (true)
            {
                if(stream.Position < limit)
                {
                    var key = stream.ReadByte();
                    switch (key)
                    {
                        case -1: throw new global::System.IO.EndOfStreamException();
                        case 10:
                            if(instance.Error == null)
                                instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                            else
                                Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                            continue;
                        case 18:
                            if(instance.March == null)
                                instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
                            else
                                Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
                            continue;
                        case 26:
                            instance.RemainingConsumable.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                            continue;
                        case 42:
                            instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                            continue;
                        default:
                            var k = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                            switch (k.Field)
                            {
                                case 0: throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            }
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, k);
                            continue;
                    }
                }
                
                if(stream.Position == limit)
                    return instance;
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            }
        }

        public byte[] ToBytes() {
            return SerializeToBytes(this);
        }
        /// <summary>
        /// Writes fields in the order 1, 2, 3, 5. A null Error, a null March or a null list
        /// produces no bytes, and an empty list also writes nothing.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, RecallMarchResponse instance) {
            // A single scratch stream is borrowed from the shared ProtocolParser.Stack and reused
            // for every nested message. It goes back on the stack at the end of this method.
            var msField_i = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            if(instance.Error != null) {
                stream.WriteByte(10);
                // Clears the bytes of the previous nested message before reuse, so the length
                // written below covers only the current one.
                msField_i.SetLength(0);
                Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField_i, instance.Error);
                // The length prefix must come before the payload, and it is known only after the
                // nested message has been serialized into the scratch stream.
                uint msLen_i = (uint)msField_i.Length;
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLen_i);
                msField_i.WriteTo(stream);
            }
            if(instance.March != null) {
                stream.WriteByte(18);
                msField_i.SetLength(0);
                Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(msField_i, instance.March);
                uint msLen_i = (uint)msField_i.Length;
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLen_i);
                msField_i.WriteTo(stream);
            }
            if(instance.RemainingConsumable != null)
            {
                // Each element is written as its own field-3 entry (key 26) rather than as one
                // packed block.
                foreach(var typeField_i in instance.RemainingConsumable)
                {
                    stream.WriteByte(26);
                    msField_i.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField_i, typeField_i);
                    uint msLen_i = (uint)msField_i.Length;
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLen_i);
                    msField_i.WriteTo(stream);
                }
            }
            if(instance.StatList != null)
            {
                // Each Stat is written as its own field-5 entry (key 42).
                foreach(var typeField_i in instance.StatList)
                {
                    stream.WriteByte(42);
                    msField_i.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField_i, typeField_i);
                    uint msLen_i = (uint)msField_i.Length;
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLen_i);
                    msField_i.WriteTo(stream);
                }
            }
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField_i);
        }

        /// <summary>
        /// Returns the unprefixed encoding, which the Deserialize(byte[]) overloads read back.
        /// </summary>
        public static byte[] SerializeToBytes(RecallMarchResponse instance) {
            using (var stream = new global::System.IO.MemoryStream()) {
                Serialize(stream, instance);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Serializes completely first so the byte count is known, then writes it as a varint
        /// prefix ahead of the data. This matches what DeserializeLengthDelimited expects.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, RecallMarchResponse instance) {
            var data = SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }

}
