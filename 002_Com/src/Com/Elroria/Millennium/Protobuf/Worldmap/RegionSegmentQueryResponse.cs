/*
 * Reads and writes one protocol-buffer message that holds an optional error and four repeated
 * nested messages: map objects, marches, players and alliances. Every deserialize entry point ends
 * in one of three loops: read to the end of the stream, read a varint length prefix first, or read
 * an explicit length. Each loop reads a key byte, sends fields 1 to 5 to the nested type's
 * length-delimited decoder and skips unknown fields. Decoding into an existing instance merges,
 * because repeated fields are appended and an existing Error is decoded into. Serialization writes
 * each present field as tag, varint length and body, using a scratch stream borrowed from
 * ProtocolParser.Stack.
 */
using System;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    [Serializable()]
	public class RegionSegmentQueryResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, singular. Null means absent: Serialize writes nothing for it, and decoding only
        /// creates it when a field-1 key is seen.
        /// </summary>
        public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
        /// <summary>
        /// Field 2, repeated. Decoding appends items in wire order and never clears the list, so
        /// the deserialize methods always leave this list non-null, even when it is empty.
        /// </summary>
        public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject> WorldMapObject;
        public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Marches.March> Marches;
        public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Player.Player> Players;
        public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance> Alliances;

        /// <summary>
        /// Decodes the buffer into this object rather than a new one, so items already in the lists
        /// stay and decoded items are added after them.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

        /// <summary>
        /// Treats everything up to the end of the stream as this one message, so the stream must
        /// not hold any trailing data.
        /// </summary>
        public static RegionSegmentQueryResponse Deserialize(Stream stream)
        {
            var instance = new RegionSegmentQueryResponse();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint byte count before the message body, as written by
        /// SerializeLengthDelimited.
        /// </summary>
        public static RegionSegmentQueryResponse DeserializeLengthDelimited(Stream stream)
        {
            var instance = new RegionSegmentQueryResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// The caller supplies the byte count, so no length prefix is read from the stream.
        /// </summary>
        public static RegionSegmentQueryResponse DeserializeLength(Stream stream, int length)
        {
            var instance = new RegionSegmentQueryResponse();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static RegionSegmentQueryResponse Deserialize(byte[] buffer)
        {
            var instance = new RegionSegmentQueryResponse();
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Merges into the given instance instead of replacing its contents, and returns that same
        /// instance.
        /// </summary>
        public static RegionSegmentQueryResponse Deserialize(byte[] buffer, RegionSegmentQueryResponse instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static RegionSegmentQueryResponse Deserialize(Stream stream, RegionSegmentQueryResponse instance)
        {
            // Lists are created up front so that the Add calls below never hit null and callers
            // get empty lists for absent fields.
            if (instance.WorldMapObject == null)
                instance.WorldMapObject = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject>();
            if (instance.Marches == null)
                instance.Marches = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Marches.March>();
            if (instance.Players == null)
                instance.Players = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Player.Player>();
            if (instance.Alliances == null)
                instance.Alliances = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>();
            while (true)
            {
                // Each known key fits in one byte because field numbers 1 to 5 with wire type 2
                // give (field << 3) | 2, which is 10, 18, 26, 34 and 42.
                int key = stream.ReadByte();
                switch (key)
                {
                    // In this variant only the end of the stream ends the message, and a clean end
                    // between fields is a normal return.
                    case -1:
                        return instance;
                    case 10:
                        // A second field-1 entry is decoded into the existing Error instead of
                        // replacing it, so the two are merged.
                        if (instance.Error == null)
                            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        instance.WorldMapObject.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream));
                        continue;
                    case 26:
                        instance.Marches.Add(Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
                        continue;
                    case 42:
                        instance.Alliances.Add(Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream));
                        continue;
                    default:
                        // Any other first byte may be only the start of a multi-byte varint key,
                        // for example field 16 and above, so ReadKey finishes decoding it from
                        // that byte.
                        var keyStruct = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                        uint fieldId = keyStruct.Field;
                        switch (fieldId)
                        {
                            // Field number 0 is never valid in protobuf, so a zero here means the
                            // stream is misaligned or corrupt.
                            case 0:
                                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            default:
                                // Unknown fields are read past according to their wire type and
                                // dropped, so messages carrying extra fields still decode.
                                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyStruct);
                                break;
                        }
                        continue;
                }
            }
        }

        public static RegionSegmentQueryResponse DeserializeLengthDelimited(Stream stream, RegionSegmentQueryResponse instance)
        {
            if (instance.WorldMapObject == null)
                instance.WorldMapObject = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject>();
            if (instance.Marches == null)
                instance.Marches = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Marches.March>();
            if (instance.Players == null)
                instance.Players = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Player.Player>();
            if (instance.Alliances == null)
                instance.Alliances = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>();
            // The end offset is absolute. A prefix of 20 read when Position is 5 gives a limit of
            // 25, so the stream must support Position.
            long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int key = stream.ReadByte();
                // Running out of data before the limit means the message was cut short, unlike the
                // open-ended variant, where end of stream is normal.
                if (key == -1)
                    throw new System.IO.EndOfStreamException();
                switch (key)
                {
                    case 10:
                        if (instance.Error == null)
                            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        instance.WorldMapObject.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream));
                        continue;
                    case 26:
                        instance.Marches.Add(Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
                        continue;
                    case 42:
                        instance.Alliances.Add(Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream));
                        continue;
                    default:
                        var keyStruct = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                        uint fieldId = keyStruct.Field;
                        switch (fieldId)
                        {
                            case 0:
                                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            default:
                                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyStruct);
                                break;
                        }
                        continue;
                }
            }
            // A nested field whose own length runs past this message's end leaves Position beyond
            // the limit, and that is rejected here.
            if (stream.Position != limit)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        public static RegionSegmentQueryResponse DeserializeLength(Stream stream, int length, RegionSegmentQueryResponse instance)
        {
            if (instance.WorldMapObject == null)
                instance.WorldMapObject = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject>();
            if (instance.Marches == null)
                instance.Marches = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Marches.March>();
            if (instance.Players == null)
                instance.Players = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Player.Player>();
            if (instance.Alliances == null)
                instance.Alliances = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>();
            // Same as the prefixed variant, except that the byte count comes from the caller, so
            // Position must already sit at the first key.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int key = stream.ReadByte();
                if (key == -1)
                    throw new System.IO.EndOfStreamException();
                switch (key)
                {
                    case 10:
                        if (instance.Error == null)
                            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        instance.WorldMapObject.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream));
                        continue;
                    case 26:
                        instance.Marches.Add(Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
                        continue;
                    case 42:
                        instance.Alliances.Add(Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream));
                        continue;
                    default:
                        var keyStruct = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
                        uint fieldId = keyStruct.Field;
                        switch (fieldId)
                        {
                            case 0:
                                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            default:
                                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyStruct);
                                break;
                        }
                        continue;
                }
            }
            if (stream.Position != limit)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Returns a new array holding the unprefixed encoding, which Deserialize(byte[]) reads
        /// back.
        /// </summary>
        public byte[] ToBytes()
        {
            return SerializeToBytes(this);
        }

        public static void Serialize(Stream stream, RegionSegmentQueryResponse instance)
        {
            // One borrowed scratch stream is reused for every nested field. Each body must be
            // fully encoded before its length can be written ahead of it.
            var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

            if (instance.Error != null)
            {
                // 0x0a is the field-1 key (1 << 3 | 2), the same value the decoder matches as 10.
                stream.WriteByte(0x0a);
                // Clears the previous field's bytes so the measured length covers only the body
                // about to be written.
                msField.SetLength(0);
                Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
                // The body length is written as a varint between the key and the body, which is
                // the layout DeserializeLengthDelimited on the nested type expects.
                uint sizeLeadInPos = (uint)msField.Length;
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, sizeLeadInPos);
                msField.WriteTo(stream);
            }
            // Null lists and empty lists both produce no bytes, so after a round trip either one
            // comes back as an empty list.
            if (instance.WorldMapObject != null)
            {
                foreach (var i in instance.WorldMapObject)
                {
                    // Each item gets its own key and length, so the decoder sees one field-2 entry
                    // per item and appends them in the same order.
                    stream.WriteByte(0x12);
                    msField.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.Serialize(msField, i);
                    uint sizeLeadInPos = (uint)msField.Length;
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, sizeLeadInPos);
                    msField.WriteTo(stream);
                }
            }
            if (instance.Marches != null)
            {
                foreach (var i in instance.Marches)
                {
                    // 0x1a is field 3 with wire type 2, matching case 26 in the decoders.
                    stream.WriteByte(0x1a);
                    msField.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(msField, i);
                    uint sizeLeadInPos = (uint)msField.Length;
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, sizeLeadInPos);
                    msField.WriteTo(stream);
                }
            }
            if (instance.Players != null)
            {
                foreach (var i in instance.Players)
                {
                    // 0x22 is field 4 with wire type 2, matching case 34 in the decoders.
                    stream.WriteByte(0x22);
                    msField.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Player.Player.Serialize(msField, i);
                    uint sizeLeadInPos = (uint)msField.Length;
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, sizeLeadInPos);
                    msField.WriteTo(stream);
                }
            }
            if (instance.Alliances != null)
            {
                foreach (var i in instance.Alliances)
                {
                    // 0x2a is field 5 with wire type 2, matching case 42 in the decoders.
                    stream.WriteByte(0x2a);
                    msField.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Alliance.Alliance.Serialize(msField, i);
                    uint sizeLeadInPos = (uint)msField.Length;
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, sizeLeadInPos);
                    msField.WriteTo(stream);
                }
            }
            // Returns the scratch stream to the shared pool for the next Serialize call to reuse.
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }

        public static byte[] SerializeToBytes(RegionSegmentQueryResponse instance)
        {
            // The whole message is built in memory, so its size is known before the bytes are
            // handed back.
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, RegionSegmentQueryResponse instance)
        {
            // The message is encoded to bytes first because its total length must be written as a
            // varint before the body.
            byte[] buffer = SerializeToBytes(instance);
            // This varint prefix is the count that DeserializeLengthDelimited reads to set its
            // limit.
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ((uint)buffer.Length));
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
