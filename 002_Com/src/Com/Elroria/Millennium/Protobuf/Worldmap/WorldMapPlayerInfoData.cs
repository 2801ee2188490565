/*
 * Holds two 64-bit counters and a required UTF-8 string, and converts them to and from protocol
 * buffer wire format with ProtocolParser. Readers come in three forms: unbounded until end of
 * stream, bounded by a varint length prefix, or bounded by a caller-given length. Each form
 * overwrites scalar fields as keys arrive. Serialize always writes all three fields and refuses a
 * null string. ToBytes and SerializeLengthDelimited go through SerializeToBytes.
 */
namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
    [global::System.Serializable]
    public class WorldMapPlayerInfoData : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, key byte 8, a varint that is always written. The value round-trips through an
        /// unsigned cast, so negatives survive.
        /// </summary>
        public long Might;

        /// <summary>
        /// Field 2, key byte 16, encoded the same way as field 1.
        /// </summary>
        public long PvpKills;

        /// <summary>
        /// Field 3, key byte 26 (length-delimited). Serialize throws if it is null, while the
        /// readers leave it null when the key is absent.
        /// </summary>
        public string PlayerName;


        /// <summary>
        /// Deserializes the given byte buffer
        /// </summary>
        /// <param name="buffer">Available bytes</param>
        /// <returns>Deserialized object</returns>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            // Fills this object in place. Fields present in the buffer overwrite current values,
            // and absent ones are left unchanged.
            return WorldMapPlayerInfoData.Deserialize(buffer, this);
        }


        /// <summary>
        /// Reads until end of stream, so trailing bytes would be taken as more fields.
        /// </summary>
        public static WorldMapPlayerInfoData Deserialize(global::System.IO.Stream stream)
        {
            var instance = new WorldMapPlayerInfoData();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Reads a varint byte count first and stops exactly at the end of that body.
        /// </summary>
        public static WorldMapPlayerInfoData DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            var instance = new WorldMapPlayerInfoData();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static WorldMapPlayerInfoData DeserializeLength(global::System.IO.Stream stream, int length)
        {
            var instance = new WorldMapPlayerInfoData();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static WorldMapPlayerInfoData Deserialize(byte[] buffer)
        {
            var instance = new WorldMapPlayerInfoData();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static WorldMapPlayerInfoData Deserialize(byte[] buffer, WorldMapPlayerInfoData instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// There are no lists here, so nothing needs creating first. Each field simply takes the
        /// last value read for its key.
        /// </summary>
        public static WorldMapPlayerInfoData Deserialize(global::System.IO.Stream stream, WorldMapPlayerInfoData instance)
        {
            while (true)
            {
                // The keys here are single bytes: field shifted left three bits ORed with wire
                // type, e.g. field 3 length-delimited is 3*8+2 = 26.
                int keyByte = stream.ReadByte();
                // End of stream is the normal end of an unbounded message.
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                    case 8:
                        // The unsigned varint is cast to long, so a value written as -1 comes back
                        // as -1 rather than a huge positive number.
                        instance.Might = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.PvpKills = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 26:
                        // ReadString reads a varint byte length and then that many bytes, decoded
                        // as UTF-8, matching the WriteBytes call in Serialize.
                        instance.PlayerName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    default:
                        // Unknown keys are decoded in full, including multi-byte ones, and their
                        // payload is skipped by wire type.
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        // Field number 0 never occurs in valid protocol buffer data, so the reader
                        // is out of step.
                        if (key.Field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        break;
                }
            }

            return instance;
        }

        public static WorldMapPlayerInfoData DeserializeLengthDelimited(global::System.IO.Stream stream, WorldMapPlayerInfoData instance)
        {
            // The varint prefix is the body length. Adding the position after it gives the end:
            // prefix 12 read at offset 0 gives limit 13.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Stopping exactly at limit ends the message, and reading past it throws.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // Data ending before limit is an error for a bounded message.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                
                switch (keyByte)
                {
                    case 8:
                        instance.Might = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.PvpKills = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 26:
                        instance.PlayerName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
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

        public static WorldMapPlayerInfoData DeserializeLength(global::System.IO.Stream stream, int length, WorldMapPlayerInfoData instance)
        {
            // The limit is measured from the current Position, so the stream must already be at
            // the body's first byte.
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
					    instance.Might = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					    continue;
				    case 16:
					    instance.PvpKills = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					    continue;
				    case 26:
					    instance.PlayerName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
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
            return WorldMapPlayerInfoData.SerializeToBytes(this);
        }

        /// <summary>
        /// Writes the fields in ascending field number. It borrows a MemoryStream from
        /// ProtocolParser.Stack and pushes it back at the end.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, WorldMapPlayerInfoData instance)
        {
            var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            // A negative value cast to ulong becomes its two's complement, which takes ten varint
            // bytes, e.g. -1 becomes 0xFFFFFFFFFFFFFFFF.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Might);
            stream.WriteByte(16);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.PvpKills);
            // The string is required, so a null name stops serialization after fields 1 and 2 have
            // already gone to the stream.
            if (instance.PlayerName == null)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("PlayerName is required by the proto specification.");
            stream.WriteByte(26);
            // The name is encoded as UTF-8, and WriteBytes writes the byte count as a varint
            // before the bytes. A name of 3 ASCII characters therefore takes key 26, length 3 and
            // three bytes.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.PlayerName));
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }

        public static byte[] SerializeToBytes(WorldMapPlayerInfoData instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
            {
                WorldMapPlayerInfoData.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Serializes to an array first so its length can be written as the varint prefix that
        /// DeserializeLengthDelimited expects.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, WorldMapPlayerInfoData instance)
        {
            byte[] data = WorldMapPlayerInfoData.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }

}
