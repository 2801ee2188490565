/*
 * Holds a list of 64-bit object ids and two boolean flags, and converts them to and from protocol
 * buffer wire format with the SilentOrbit ProtocolParser helpers. Every Deserialize overload ends
 * in one of three loops. Deserialize(Stream, instance) reads until the stream ends,
 * DeserializeLengthDelimited first reads a varint byte count, and DeserializeLength takes that
 * count as an argument. The byte-array overloads wrap the buffer in a MemoryStream, and ToObject
 * fills the current object. On the write side, ToBytes and SerializeLengthDelimited both go
 * through SerializeToBytes, which runs Serialize into a MemoryStream.
 */
namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    [global::System.Serializable]
    public class WorldMapObjectQueryRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, written as one key byte 8 and one varint per element. The readers append to
        /// this list, so reading into an instance that already holds ids keeps the old entries.
        /// </summary>
        public global::System.Collections.Generic.List<long> WorldMapObjectIds;

        /// <summary>
        /// Field 2, key byte 16. Serialize writes it even when false, and when the key appears more
        /// than once the last value read wins.
        /// </summary>
        public bool ShouldIndicateIfEntitiesAreUnderAttack;

        /// <summary>
        /// Field 3, key byte 24. Like field 2, it is always written and later values overwrite
        /// earlier ones.
        /// </summary>
        public bool ShouldQueryTroopCapacity;


        /// <summary>
        /// Deserializes the given byte buffer
        /// </summary>
        /// <param name="buffer">Available bytes</param>
        /// <returns>Deserialized object</returns>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            // Fills this object rather than a new one: ids are appended to any already in the
            // list, flags are overwritten, and the same object is returned.
            return WorldMapObjectQueryRequest.Deserialize(buffer, this);
        }


        /// <summary>
        /// Reads until the stream reports end of data, so any bytes after the message would be
        /// parsed as more fields of it.
        /// </summary>
        public static WorldMapObjectQueryRequest Deserialize(global::System.IO.Stream stream)
        {
            var instance = new WorldMapObjectQueryRequest();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint length prefix before the body, as SerializeLengthDelimited writes it,
        /// and stops after that many bytes, so later data in the stream stays unread.
        /// </summary>
        public static WorldMapObjectQueryRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            var instance = new WorldMapObjectQueryRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// Bounded like the length-delimited reader, but the caller supplies the byte count instead
        /// of it being read from the stream.
        /// </summary>
        public static WorldMapObjectQueryRequest DeserializeLength(global::System.IO.Stream stream, int length)
        {
            var instance = new WorldMapObjectQueryRequest();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static WorldMapObjectQueryRequest Deserialize(byte[] buffer)
        {
            var instance = new WorldMapObjectQueryRequest();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads into the given instance, so its existing list entries stay and new ids are
        /// appended after them.
        /// </summary>
        public static WorldMapObjectQueryRequest Deserialize(byte[] buffer, WorldMapObjectQueryRequest instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static WorldMapObjectQueryRequest Deserialize(global::System.IO.Stream stream, WorldMapObjectQueryRequest instance)
        {
            // The list is created only when it is null, so a reused instance is extended, not
            // reset.
            if (instance.WorldMapObjectIds == null)
                instance.WorldMapObjectIds = new global::System.Collections.Generic.List<long>();
            while (true)
            {
                // Each key handled here fits in one byte, so the switch matches the raw byte. The
                // key is the field number shifted left three bits, ORed with the wire type; for
                // field 2 as a varint that is 2*8+0 = 16.
                int keyByte = stream.ReadByte();
                // For an unbounded message, end of stream is the normal way to finish, not an
                // error.
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                    case 8:
                        // The varint is read unsigned and then cast back. A negative id written as
                        // its 64-bit two's complement therefore round-trips: -1 goes out as
                        // 0xFFFFFFFFFFFFFFFF in ten varint bytes and comes back as -1.
                        instance.WorldMapObjectIds.Add((long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 16:
                        instance.ShouldIndicateIfEntitiesAreUnderAttack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    case 24:
                        instance.ShouldQueryTroopCapacity = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    default:
                        // Any other key is decoded with the full ReadKey, which also handles
                        // multi-byte keys for field numbers above 15. Its payload is then skipped
                        // according to the wire type.
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        // Field number 0 is not valid in protocol buffers, so seeing it means the
                        // reader is out of step with the data.
                        if (key.Field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        break;
                }
            }

            return instance;
        }

        public static WorldMapObjectQueryRequest DeserializeLengthDelimited(global::System.IO.Stream stream, WorldMapObjectQueryRequest instance)
        {
            if (instance.WorldMapObjectIds == null)
                instance.WorldMapObjectIds = new global::System.Collections.Generic.List<long>();
            // The prefix is the body's byte count. Adding the position reached after the prefix
            // gives the absolute end: a prefix of 5 read at offset 0 leaves Position at 1, so
            // limit is 6. The stream must support Position.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Landing exactly on limit ends the message. Going past it means a field's payload
                // ran over the declared length, which is raised as an error.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // Inside a bounded message, running out of data before limit is an error, unlike
                // in the unbounded loop.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                
                switch (keyByte)
                {
                    case 8:
                        instance.WorldMapObjectIds.Add((long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 16:
                        instance.ShouldIndicateIfEntitiesAreUnderAttack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    case 24:
                        instance.ShouldQueryTroopCapacity = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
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

        public static WorldMapObjectQueryRequest DeserializeLength(global::System.IO.Stream stream, int length, WorldMapObjectQueryRequest instance)
        {
            if (instance.WorldMapObjectIds == null)
                instance.WorldMapObjectIds = new global::System.Collections.Generic.List<long>();
            // The limit is measured from the current Position, so the stream must already sit at
            // the first byte of the body.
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
				    case 8:
					    instance.WorldMapObjectIds.Add((long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
					    continue;
				    case 16:
					    instance.ShouldIndicateIfEntitiesAreUnderAttack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					    continue;
				    case 24:
					    instance.ShouldQueryTroopCapacity = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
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
            return WorldMapObjectQueryRequest.SerializeToBytes(this);
        }

        /// <summary>
        /// Writes fields in ascending field number. It borrows a MemoryStream from
        /// ProtocolParser.Stack and pushes it back at the end.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, WorldMapObjectQueryRequest instance)
        {
            var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // A null list writes nothing, which reads back as an empty list, because the readers
            // create one.
            if (instance.WorldMapObjectIds != null)
            {
                foreach (var element in instance.WorldMapObjectIds)
                {
                    // Each element gets its own key byte, matching the case 8 branch of the
                    // readers.
                    stream.WriteByte(8);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)element);
                }
            }

            // Both flags are written even when false, at two bytes each.
            stream.WriteByte(16);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.ShouldIndicateIfEntitiesAreUnderAttack);
            stream.WriteByte(24);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.ShouldQueryTroopCapacity);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }

        /// <summary>
        /// Serializes into a fresh MemoryStream and returns a copy of its contents. ToArray copies
        /// the data, so the result stays valid after the stream is disposed.
        /// </summary>
        public static byte[] SerializeToBytes(WorldMapObjectQueryRequest instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
            {
                WorldMapObjectQueryRequest.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Serializes to an array first, because the varint length prefix must come before the body
        /// and its value is only known afterwards. DeserializeLengthDelimited reads this layout
        /// back.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, WorldMapObjectQueryRequest instance)
        {
            byte[] data = WorldMapObjectQueryRequest.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }

}
