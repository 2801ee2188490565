/*
 * Carries a single mission-type value in protocol buffer form, as field 1 encoded as a varint. The
 * three deserializers share one key loop and end the message at end of stream, at a varint length
 * prefix, or at a caller-given length. Serialize always writes the field, so even the default
 * value appears on the wire.
 */
namespace Com.Elroria.Millennium.Protobuf.Missions {
	[global::System.Serializable]
	public class MissionsQueryRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {
		/// <summary>
		/// The only field. It is decoded straight from the varint by a cast, with no check that the
		/// number is a defined MissionType member.
		/// </summary>
		public MissionType Type;
		public MissionsQueryRequest() {}
		
		/// <summary>
		/// Decodes into this object, overwriting Type if the buffer contains it, and returns it.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
			return MissionsQueryRequest.Deserialize(buffer, this);
		}

		public static MissionsQueryRequest Deserialize(global::System.IO.Stream stream) {
			MissionsQueryRequest instance = new MissionsQueryRequest();
			MissionsQueryRequest.Deserialize(stream, instance);
			return instance;
		}
		
		public static MissionsQueryRequest DeserializeLengthDelimited(global::System.IO.Stream stream) {
			MissionsQueryRequest instance = new MissionsQueryRequest();
			MissionsQueryRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static MissionsQueryRequest DeserializeLength(global::System.IO.Stream stream, int length) {
			MissionsQueryRequest instance = new MissionsQueryRequest();
			MissionsQueryRequest.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static MissionsQueryRequest Deserialize(byte[] buffer) {
			MissionsQueryRequest instance = new MissionsQueryRequest();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				MissionsQueryRequest.Deserialize(ms, instance);
			return instance;
		}
		
		public static MissionsQueryRequest Deserialize(byte[] buffer, MissionsQueryRequest instance) {
			using (var ms = new global::System.IO.MemoryStream(buffer))
				MissionsQueryRequest.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads fields until ReadByte returns -1, so the stream must hold nothing after this
		/// message.
		/// </summary>
		public static MissionsQueryRequest Deserialize(global::System.IO.Stream stream, MissionsQueryRequest instance) {
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					// 8 is field 1 with wire type 0 (varint). If the field appears more than once,
					// the last value wins.
					case 8:
						instance.Type = (global::Com.Elroria.Millennium.Protobuf.Missions.MissionType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					// Unknown or multi-byte keys are decoded and skipped by wire type. Field 0
					// means the stream is corrupt.
					default:
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if(key.Field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static MissionsQueryRequest DeserializeLengthDelimited(global::System.IO.Stream stream, MissionsQueryRequest instance) {
			// The prefix counts body bytes after itself. For example, prefix 2 read at position 4
			// leaves Position at 5, so the body ends at 7.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(true)
			{
				// Stops exactly at the limit. Overshooting means a value extended past the
				// declared size.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// End of data before the limit is treated as truncation.
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.Type = (global::Com.Elroria.Millennium.Protobuf.Missions.MissionType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if(key.Field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static MissionsQueryRequest DeserializeLength(global::System.IO.Stream stream, int length, MissionsQueryRequest instance) {
			// Here the caller supplies the body length directly.
			long limit = stream.Position + length;
			while(true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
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
						instance.Type = (global::Com.Elroria.Millennium.Protobuf.Missions.MissionType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if(key.Field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;
		}
		
		public byte[] ToBytes() {
			return MissionsQueryRequest.SerializeToBytes(this);
		}
		
		/// <summary>
		/// Produces key 8 and the varint value. A zero value still costs these 2 bytes.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, MissionsQueryRequest instance) {
			var msField_Type = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			// The enum is widened to ulong and written as a varint, which is what case 8 reads
			// back.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Type);
		 	global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField_Type);
		}
		
		/// <summary>
		/// Serializes into a new memory stream and returns a copy of its bytes.
		/// </summary>
		public static byte[] SerializeToBytes(MissionsQueryRequest instance) {
			using (var ms = new global::System.IO.MemoryStream()) {
				MissionsQueryRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Writes the varint byte count first, then the body, matching DeserializeLengthDelimited.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, MissionsQueryRequest instance) {
			var data = MissionsQueryRequest.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
}
