/*
 * Reads and writes a two-integer protocol buffer message through the SilentOrbit parser, with
 * field 1 as LevelWodId and field 2 as Quality, both encoded as varints. Each static Deserialize
 * overload creates or fills an instance and passes it to one of three loops: read to the end of
 * the stream, read a varint length prefix and stop at that offset, or stop after a length the
 * caller gives. Unknown fields are skipped, not rejected. Serialization always writes both fields,
 * and the length-delimited form builds the body as a byte array first so that its size can be
 * written ahead of it.
 */
namespace Com.Elroria.Millennium.Protobuf.Equipment {

	[global::System.Serializable]
	public class EquipmentSpec : SilentOrbit.ProtocolBuffers.IProtoBuf {

		public int LevelWodId;
		public int Quality;

		public EquipmentSpec() {}

		/// <summary>
		/// Fills this instance in place, so any field absent from the buffer keeps its current
		/// value.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
			return Deserialize(buffer, this);
		}

		public static EquipmentSpec Deserialize(global::System.IO.Stream stream)
		{
			EquipmentSpec instance = new EquipmentSpec();
			Deserialize(stream, instance);
			return instance;
		}

		public static EquipmentSpec DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			EquipmentSpec instance = new EquipmentSpec();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static EquipmentSpec DeserializeLength(global::System.IO.Stream stream, int length)
		{
			EquipmentSpec instance = new EquipmentSpec();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static EquipmentSpec Deserialize(byte[] buffer)
		{
			EquipmentSpec instance = new EquipmentSpec();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static EquipmentSpec Deserialize(byte[] buffer, EquipmentSpec instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static EquipmentSpec Deserialize(global::System.IO.Stream stream, EquipmentSpec instance)
		{
			int b;
			// Reads until ReadByte returns -1, so the message must take up the rest of the stream;
			// a field that appears again later overwrites the earlier value.
			while ((b = stream.ReadByte()) != -1)
			{
			switch(b)
			{
				// Tag byte 8 is field 1 with wire type 0 (1 << 3 | 0), and 16 is field 2 as a
				// varint. The cast from ulong to int keeps the low 32 bits, so a negative value
				// written as a sign-extended 64-bit varint reads back unchanged.
				case 8:
					instance.LevelWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				case 16:
					instance.Quality = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				default:
					// Any other tag is decoded as a full key, which may span several bytes. Field
					// 0 is never valid and is treated as a corrupted stream; other fields are
					// skipped according to their wire type.
					SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
					if(key.Field == 0)
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
			}
			}

			return instance;
		}

		public static EquipmentSpec DeserializeLengthDelimited(global::System.IO.Stream stream, EquipmentSpec instance)
		{
			// The limit is an absolute stream offset: a prefix of 4 read with the position ending
			// at 10 gives a limit of 14. This needs a stream that supports Position.
			long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			int b;
			while (stream.Position < limit)
			{
				// Running out of bytes before the limit is an error here, unlike in the open-ended
				// loop.
				if ((b = stream.ReadByte()) == -1)
				    throw new global::System.IO.EndOfStreamException();
				switch(b)
				{
					case 8:
						instance.LevelWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.Quality = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
						if(key.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			// A varint that crosses the limit leaves Position past it, and that case is rejected
			// here.
			if (stream.Position != limit)
			    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

			return instance;
		}

		public static EquipmentSpec DeserializeLength(global::System.IO.Stream stream, int length, EquipmentSpec instance)
		{
			// The length is counted from the current position, and no prefix is read.
			long limit = (long)stream.Position + length;
			int b;
			while (stream.Position < limit)
			{
				if ((b = stream.ReadByte()) == -1)
				    throw new global::System.IO.EndOfStreamException();
				switch(b)
				{
					case 8:
						instance.LevelWodId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.Quality = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
						if(key.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			if (stream.Position != limit)
			    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

			return instance;
		}
		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		public static void Serialize(global::System.IO.Stream stream, EquipmentSpec instance)
		{
			global::System.IO.MemoryStream ms = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			
			// Both fields are written even when they are zero. A negative int cast to ulong is
			// sign-extended, so -1 becomes a ten-byte varint.
			stream.WriteByte(8);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.LevelWodId);

			stream.WriteByte(16);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Quality);

			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
		}

		public static byte[] SerializeToBytes(EquipmentSpec instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(global::System.IO.Stream stream, EquipmentSpec instance)
		{
			byte[] data = SerializeToBytes(instance);
			// The prefix counts only the body bytes, matching what DeserializeLengthDelimited
			// reads as its limit.
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}

}
