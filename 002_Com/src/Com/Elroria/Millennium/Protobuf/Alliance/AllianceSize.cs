/*
 * Reads and writes a protocol buffer message that holds one integer field (field 1, varint), using
 * SilentOrbit's ProtocolParser. Each Deserialize overload ends in one of three loops. One reads
 * until the stream ends. One reads a length prefix and stops at that position. One stops after a
 * length the caller gives. Every loop stores field 1 and skips any other field. Serialize writes
 * the field every time, even when it is zero. SerializeLengthDelimited builds the whole message
 * first so that it can write the byte count ahead of it.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance
{
	#region Enums
	#endregion
	

 	[global::System.Serializable]
	public class AllianceSize : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Written as an unsigned 64-bit varint, so a negative value such as -1 becomes (ulong)-1,
		/// a 10-byte varint; reading it back and casting to int gives -1 again.
		/// </summary>
		public int CurrentAllianceSize;
		
		/// <summary>
		/// Fills this same instance in place and returns it, so a field missing from the buffer
		/// keeps its current value.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		
		public static AllianceSize Deserialize(global::System.IO.Stream stream)
		{
			var instance = new AllianceSize();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static AllianceSize DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			AllianceSize instance = new AllianceSize();
			AllianceSize.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		
		public static AllianceSize DeserializeLength(global::System.IO.Stream stream, int length)
		{
			AllianceSize instance = new AllianceSize();
			AllianceSize.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static AllianceSize Deserialize(byte[] buffer)
		{
			var instance = new AllianceSize();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static AllianceSize Deserialize(byte[] buffer, AllianceSize instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static AllianceSize Deserialize(global::System.IO.Stream stream, AllianceSize instance)
		{
			while (true)
			{
				// The key is read as a single byte. 0x08 is field 1 with wire type 0 (varint): (1
				// << 3) | 0 = 8. A key that needs more than one byte reaches the default case,
				// which hands the first byte to ReadKey to finish decoding.
				int key = stream.ReadByte();
				switch (key)
				{
					// Running out of stream at a key boundary is normal completion for this
					// unbounded form.
					case -1: // stream ended
						return instance;
						case 0x08: // field CurrentAllianceSize 1 /* int Uint32 */ //
						// The cast keeps only the low 32 bits; for example, the bytes 0xAC 0x02
						// decode to 300.
						instance.CurrentAllianceSize = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
						default:
						var key2 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
						// Field number 0 is not valid in protocol buffers, so it is rejected
						// rather than skipped.
						if(key2.Field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key2);
						continue;
				}
			}
		}
		
		public static AllianceSize DeserializeLengthDelimited(global::System.IO.Stream stream, AllianceSize instance)
		{
			// The limit is the prefix value plus the position just after the prefix: a prefix of 2
			// read with the position at 1 gives a limit of 3. This needs a stream that supports
			// Position.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Reading must land exactly on the limit; a value that ran past it leaves Position
				// > limit and throws.
				if(stream.Position >= limit) {
					if(stream.Position == limit) {
						return instance;
					}
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int key = stream.ReadByte();
				// Inside a bounded region, reaching the end of the stream means the data is
				// truncated.
				if (key == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (key)
				{
						case 0x08: // field CurrentAllianceSize 1 /* int Uint32 */ //
						instance.CurrentAllianceSize = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
						default:
						var key2 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
						if(key2.Field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key2);
						continue;
				}
			}
		}
		
		public static AllianceSize DeserializeLength(global::System.IO.Stream stream, int length, AllianceSize instance)
		{
			// The caller supplies the length here, so no prefix is read.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit) {
					if(stream.Position == limit) {
						return instance;
					}
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int key = stream.ReadByte();
				if (key == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (key)
				{
						case 0x08: // field CurrentAllianceSize 1 /* int Uint32 */ //
						instance.CurrentAllianceSize = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
						default:
						var key2 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
						if(key2.Field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key2);
						continue;
				}
			}
		}
		public byte[] ToBytes() { return SerializeToBytes(this); }
		
		public static void Serialize(global::System.IO.Stream stream, AllianceSize instance)
		{
			var stack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// The field is always emitted, so a value of 0 still writes the two bytes 0x08 0x00.
			stream.WriteByte(0x08);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.CurrentAllianceSize);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(stack);
		}
		
		public static byte[] SerializeToBytes(AllianceSize instance)
		{
			using(var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, AllianceSize instance)
		{
			// The message is serialized to bytes first because its length must come before its
			// content: a value of 5 gives 0x08 0x05, so 0x02 is written and then those two bytes.
			var data = AllianceSize.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		#region Nested classes
		#endregion
	}
	
}
