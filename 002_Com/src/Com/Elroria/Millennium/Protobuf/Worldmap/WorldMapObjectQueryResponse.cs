/*
 * Holds an optional nested error message, three repeated lists (nested objects, 64-bit ids and
 * nested capacity records) and two boolean flags, and converts them to and from protocol buffer
 * wire format through ProtocolParser. Deserialize overloads reach one of three loops: unbounded
 * until end of stream, bounded by a varint prefix, or bounded by a caller-given length. Nested
 * messages are read with their own DeserializeLengthDelimited. Serialize writes each nested
 * message into a borrowed MemoryStream first to learn its length, then writes the key, a varint
 * length and the bytes. ToBytes and SerializeLengthDelimited both go through SerializeToBytes.
 */
namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    [global::System.Serializable]
    public class WorldMapObjectQueryResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, key byte 10 (length-delimited). It stays null when absent and is written only
        /// when non-null.
        /// </summary>
        public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;

        /// <summary>
        /// Field 2, key byte 18. Each element is a separate length-prefixed nested message,
        /// appended in the order read.
        /// </summary>
        public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject> WorldMapObject;

        /// <summary>
        /// Field 3, key byte 24, one varint per element. Negative values round-trip through the
        /// unsigned cast.
        /// </summary>
        public global::System.Collections.Generic.List<long> WorldMapObjectsUnderAttackIds;

        /// <summary>
        /// Field 4, key byte 32. It is always written, and the last value read wins.
        /// </summary>
        public bool DidIndicateIfEntitiesAreUnderAttack;

        /// <summary>
        /// Field 5, key byte 42. Each element is a separate length-prefixed nested message.
        /// </summary>
        public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity> AllyMemberBaseCapacities;

        /// <summary>
        /// Field 6, key byte 48. It is always written, even when false.
        /// </summary>
        public bool DidQueryTroopCapacity;


        /// <summary>
        /// Deserializes the given byte buffer
        /// </summary>
        /// <param name="buffer">Available bytes</param>
        /// <returns>Deserialized object</returns>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            // Fills this object rather than a new one: list entries are appended, flags
            // overwritten, and an existing Error is read into in place.
            return WorldMapObjectQueryResponse.Deserialize(buffer, this);
        }


        /// <summary>
        /// Reads until end of stream, so the stream must hold this message and nothing after it.
        /// </summary>
        public static WorldMapObjectQueryResponse Deserialize(global::System.IO.Stream stream)
        {
            var instance = new WorldMapObjectQueryResponse();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Reads a varint byte count first and stops exactly there, leaving any later data in the
        /// stream unread.
        /// </summary>
        public static WorldMapObjectQueryResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            var instance = new WorldMapObjectQueryResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static WorldMapObjectQueryResponse DeserializeLength(global::System.IO.Stream stream, int length)
        {
            var instance = new WorldMapObjectQueryResponse();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static WorldMapObjectQueryResponse Deserialize(byte[] buffer)
        {
            var instance = new WorldMapObjectQueryResponse();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads into the given instance, keeping its existing list contents and Error object.
        /// </summary>
        public static WorldMapObjectQueryResponse Deserialize(byte[] buffer, WorldMapObjectQueryResponse instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static WorldMapObjectQueryResponse Deserialize(global::System.IO.Stream stream, WorldMapObjectQueryResponse instance)
        {
            // All three lists are created only if null, so after any Deserialize they are non-null
            // even when the data has no entries for them.
            if (instance.WorldMapObject == null)
                instance.WorldMapObject = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject>();
            if (instance.WorldMapObjectsUnderAttackIds == null)
                instance.WorldMapObjectsUnderAttackIds = new global::System.Collections.Generic.List<long>();
            if (instance.AllyMemberBaseCapacities == null)
                instance.AllyMemberBaseCapacities = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity>();
            while (true)
            {
                // Every key used here fits in one byte: field shifted left three bits ORed with
                // the wire type, e.g. field 5 length-delimited is 5*8+2 = 42.
                int keyByte = stream.ReadByte();
                // End of stream is the normal end of an unbounded message.
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                    case 10:
                        // A repeated Error key is merged into the object already read instead of
                        // replacing it, so its later fields overwrite earlier ones.
                        if (instance.Error == null)
                            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;
                    case 18:
                        // Each nested object reads its own varint length and stops at it, leaving
                        // the stream at the next key of this message.
                        instance.WorldMapObject.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream));
                        continue;
                    case 24:
                        // The unsigned varint is cast back to long, so -1, sent as ten bytes of
                        // 64-bit two's complement, comes back as -1.
                        instance.WorldMapObjectsUnderAttackIds.Add((long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 32:
                        instance.DidIndicateIfEntitiesAreUnderAttack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    case 42:
                        // Like the objects list, each capacity record is a fresh instance read up
                        // to its own length prefix.
                        instance.AllyMemberBaseCapacities.Add(Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity.DeserializeLengthDelimited(stream));
                        continue;
                    case 48:
                        instance.DidQueryTroopCapacity = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    default:
                        // Other keys go through the full ReadKey, so multi-byte keys for higher
                        // field numbers are handled. Their payload is then skipped by wire type.
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        // Field 0 is invalid in protocol buffers, so the reader has lost its place
                        // in the data.
                        if (key.Field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        break;
                }
            }

            return instance;
        }

        public static WorldMapObjectQueryResponse DeserializeLengthDelimited(global::System.IO.Stream stream, WorldMapObjectQueryResponse instance)
        {
            if (instance.WorldMapObject == null)
                instance.WorldMapObject = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject>();
            if (instance.WorldMapObjectsUnderAttackIds == null)
                instance.WorldMapObjectsUnderAttackIds = new global::System.Collections.Generic.List<long>();
            if (instance.AllyMemberBaseCapacities == null)
                instance.AllyMemberBaseCapacities = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity>();
            // The prefix gives the body length, and the position after it marks the start. For
            // example, prefix 200 takes two varint bytes, so from offset 0 the limit becomes 2 +
            // 200 = 202.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Stopping exactly on limit is the normal end. Overshooting means a nested length
                // or field ran past the declared size, which throws.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // Running out of data before reaching limit is an error in a bounded message.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                
                switch (keyByte)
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
                    case 24:
                        instance.WorldMapObjectsUnderAttackIds.Add((long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 32:
                        instance.DidIndicateIfEntitiesAreUnderAttack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    case 42:
                        instance.AllyMemberBaseCapacities.Add(Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity.DeserializeLengthDelimited(stream));
                        continue;
                    case 48:
                        instance.DidQueryTroopCapacity = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        break;
                }
            }

            return instance;
        }

        public static WorldMapObjectQueryResponse DeserializeLength(global::System.IO.Stream stream, int length, WorldMapObjectQueryResponse instance)
        {
            if (instance.WorldMapObject == null)
                instance.WorldMapObject = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject>();
            if (instance.WorldMapObjectsUnderAttackIds == null)
                instance.WorldMapObjectsUnderAttackIds = new global::System.Collections.Generic.List<long>();
            if (instance.AllyMemberBaseCapacities == null)
                instance.AllyMemberBaseCapacities = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity>();
            // The limit is measured from the current Position, so the caller must place the stream
            // at the start of the body.
            long limit = stream.Position + length;
			while(true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
					break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				
				switch (keyByte)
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
				    case 24:
					    instance.WorldMapObjectsUnderAttackIds.Add((long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
					    continue;
				    case 32:
					    instance.DidIndicateIfEntitiesAreUnderAttack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					    continue;
				    case 42:
					    instance.AllyMemberBaseCapacities.Add(Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity.DeserializeLengthDelimited(stream));
					    continue;
				    case 48:
					    instance.DidQueryTroopCapacity = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					    continue;
				    default:
					    global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					    if (key.Field == 0)
						    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					    break;
				}
			}
			
			return instance;
        }
			

        

        public byte[] ToBytes()
        {
            return WorldMapObjectQueryResponse.SerializeToBytes(this);
        }

        /// <summary>
        /// Writes fields in ascending field number. It borrows a MemoryStream from
        /// ProtocolParser.Stack as a scratch buffer for nested messages and pushes it back at the
        /// end.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, WorldMapObjectQueryResponse instance)
        {
            var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            if (instance.Error != null)
            {
                // Writes the key first, then clears the scratch buffer and serializes Error into
                // it. Its length must be known before the varint prefix can be written.
                stream.WriteByte(10);
                msField.SetLength(0L);
                Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
                uint msFieldLength = (uint)msField.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msFieldLength);
                // Copies the scratch buffer's whole contents after the prefix, so key, length and
                // body appear in that order.
                msField.WriteTo(stream);
            }

            // A null list writes nothing. Each element is handled separately and gets its own key,
            // length and body.
            if (instance.WorldMapObject != null)
            {
                foreach (var element in instance.WorldMapObject)
                {
                    stream.WriteByte(18);
                    // The buffer is cleared for every element. Without this, each element's bytes
                    // would include those of the elements before it.
                    msField.SetLength(0L);
                    Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.Serialize(msField, element);
                    uint msFieldLength = (uint)msField.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msFieldLength);
                    msField.WriteTo(stream);
                }
            }

            // Ids are written unpacked, one key byte 24 per element, matching the case 24 branch
            // of the readers.
            if (instance.WorldMapObjectsUnderAttackIds != null)
            {
                foreach (var element in instance.WorldMapObjectsUnderAttackIds)
                {
                    stream.WriteByte(24);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)element);
                }
            }

            // Field 4 is written unconditionally, between the id list and the capacity list, to
            // keep ascending field order.
            stream.WriteByte(32);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.DidIndicateIfEntitiesAreUnderAttack);
            if (instance.AllyMemberBaseCapacities != null)
            {
                foreach (var element in instance.AllyMemberBaseCapacities)
                {
                    stream.WriteByte(42);
                    // The scratch buffer is cleared again, because the same buffer is shared by
                    // all nested fields in this call.
                    msField.SetLength(0L);
                    Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity.Serialize(msField, element);
                    uint msFieldLength = (uint)msField.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msFieldLength);
                    msField.WriteTo(stream);
                }
            }

            // Field 6 is always written, as the last field.
            stream.WriteByte(48);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.DidQueryTroopCapacity);
            // Returns the borrowed buffer so later Serialize calls can take it from the stack
            // again.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }

        /// <summary>
        /// Returns a copy of the serialized bytes, which stays valid after the MemoryStream is
        /// disposed.
        /// </summary>
        public static byte[] SerializeToBytes(WorldMapObjectQueryResponse instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
            {
                WorldMapObjectQueryResponse.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Writes the total body length as a varint before the body, the layout
        /// DeserializeLengthDelimited and the nested readers above expect.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, WorldMapObjectQueryResponse instance)
        {
            byte[] data = WorldMapObjectQueryResponse.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }

}
