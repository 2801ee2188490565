/*
 * Holds a world-map movement record and converts it to and from the protocol buffer wire format.
 * The static Deserialize, DeserializeLengthDelimited and DeserializeLength methods share one
 * key-dispatch loop and differ only in where the message ends: end of stream, a varint length
 * prefix, or a caller-given length. Serialize writes every field in field-number order. Nested
 * messages are first written into a scratch stream borrowed from ProtocolParser.Stack, so their
 * length can be written before their bytes. The stream returned from the stack is pushed back at
 * the end.
 */
namespace Com.Elroria.Millennium.Protobuf.Marches {
	[global::System.Serializable]
	public class MovementData : SilentOrbit.ProtocolBuffers.IProtoBuf {
		/// <summary>
		/// Field 1, a nested message. Serialize refuses to run while it is null, so it is required
		/// on output, although decoding accepts its absence.
		/// </summary>
		public global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapFloatPosition OriginPosition;
		/// <summary>
		/// Field 2, repeated. Each occurrence on the wire adds one element; decoding into an
		/// instance that already has elements appends after them rather than replacing them.
		/// </summary>
		public global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapFloatSegment> Segment;
		/// <summary>
		/// PreviousAverageSpeed, MaxSpeed and DefaultSpeed are fields 3, 4 and 5, encoded as fixed
		/// 4-byte floats and always written, even when zero.
		/// </summary>
		public float PreviousAverageSpeed = default(float);
		public float MaxSpeed = default(float);
		public float DefaultSpeed = default(float);
		public MovementData() {}
		
		/// <summary>
		/// Decodes into this same object, so it merges with the current contents, and returns it.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
			return MovementData.Deserialize(buffer, this);
		}

		/// <summary>
		/// Treats the whole rest of the stream as one message. Reading stops only when ReadByte
		/// reports end of stream at a field boundary.
		/// </summary>
		public static MovementData Deserialize(global::System.IO.Stream stream) {
			MovementData instance = new MovementData();
			MovementData.Deserialize(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Expects a varint byte count before the message, as written by SerializeLengthDelimited.
		/// </summary>
		public static MovementData DeserializeLengthDelimited(global::System.IO.Stream stream) {
			MovementData instance = new MovementData();
			MovementData.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads exactly length bytes with no prefix. The stream must report Position.
		/// </summary>
		public static MovementData DeserializeLength(global::System.IO.Stream stream, int length) {
			MovementData instance = new MovementData();
			MovementData.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static MovementData Deserialize(byte[] buffer) {
			MovementData instance = new MovementData();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				MovementData.Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Merges into the given instance instead of a new one.
		/// </summary>
		public static MovementData Deserialize(byte[] buffer, MovementData instance) {
			using (var ms = new global::System.IO.MemoryStream(buffer))
				MovementData.Deserialize(ms, instance);
			return instance;
		}

		public static MovementData Deserialize(global::System.IO.Stream stream, MovementData instance) {
			global::System.IO.BinaryReader binaryReader = new global::System.IO.BinaryReader(stream);
			// The list must exist before case 18 can add to it. An existing list is kept, so
			// earlier segments stay.
			if(instance.Segment == null)
				instance.Segment = new global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapFloatSegment>();
			while (true)
			{
				// Keys follow the protobuf rule (field << 3) | wire type. Every key this message
				// knows fits in one byte, so the raw byte is matched directly.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					// 10 is field 1 with wire type 2 (length-delimited). A second occurrence is
					// merged into the existing object instead of replacing it.
					case 10:
						if(instance.OriginPosition == null)
							instance.OriginPosition = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapFloatPosition.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapFloatPosition.DeserializeLengthDelimited(stream, instance.OriginPosition);
						continue;
					// 18 is field 2, length-delimited; each occurrence becomes one new list
					// element.
					case 18:
						instance.Segment.Add(global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapFloatSegment.DeserializeLengthDelimited(stream));
						continue;
					// 29 is field 3 with wire type 5 (fixed 32-bit). The BinaryReader reads the 4
					// bytes as a little-endian float from the same stream position.
					case 29:
						instance.PreviousAverageSpeed = binaryReader.ReadSingle();
						continue;
					case 37:
						instance.MaxSpeed = binaryReader.ReadSingle();
						continue;
					case 45:
						instance.DefaultSpeed = binaryReader.ReadSingle();
						continue;
					// Any other byte is the start of a longer varint key or an unknown field.
					// ReadKey finishes decoding the key from this first byte. Field number 0 is
					// never valid. SkipKey moves past the value by its wire type, so unknown
					// fields are ignored rather than failing.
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

		public static MovementData DeserializeLengthDelimited(global::System.IO.Stream stream, MovementData instance) {
			global::System.IO.BinaryReader binaryReader = new global::System.IO.BinaryReader(stream);
			if(instance.Segment == null)
				instance.Segment = new global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapFloatSegment>();
			// The end offset is absolute. For example, a one-byte prefix of 12 read at position 0
			// leaves Position at 1, so limit becomes 13.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(true)
			{
				// Landing exactly on the limit ends the message. Being past it means a field's
				// bytes ran across the declared end.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Running out of data before the limit means the message is truncated, so this
				// fails instead of returning a partial result.
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						if(instance.OriginPosition == null)
							instance.OriginPosition = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapFloatPosition.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapFloatPosition.DeserializeLengthDelimited(stream, instance.OriginPosition);
						continue;
					case 18:
						instance.Segment.Add(global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapFloatSegment.DeserializeLengthDelimited(stream));
						continue;
					case 29:
						instance.PreviousAverageSpeed = binaryReader.ReadSingle();
						continue;
					case 37:
						instance.MaxSpeed = binaryReader.ReadSingle();
						continue;
					case 45:
						instance.DefaultSpeed = binaryReader.ReadSingle();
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

		public static MovementData DeserializeLength(global::System.IO.Stream stream, int length, MovementData instance) {
			global::System.IO.BinaryReader binaryReader = new global::System.IO.BinaryReader(stream);
			if(instance.Segment == null)
				instance.Segment = new global::System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapFloatSegment>();
			// Same bounded loop as the prefixed form, but the count comes from the caller.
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
					case 10:
						if(instance.OriginPosition == null)
							instance.OriginPosition = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapFloatPosition.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapFloatPosition.DeserializeLengthDelimited(stream, instance.OriginPosition);
						continue;
					case 18:
						instance.Segment.Add(global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapFloatSegment.DeserializeLengthDelimited(stream));
						continue;
					case 29:
						instance.PreviousAverageSpeed = binaryReader.ReadSingle();
						continue;
					case 37:
						instance.MaxSpeed = binaryReader.ReadSingle();
						continue;
					case 45:
						instance.DefaultSpeed = binaryReader.ReadSingle();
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
			return MovementData.SerializeToBytes(this);
		}
		
		/// <summary>
		/// Assumes ProtocolParser.Stack can supply a memory stream. SetLength, Length and WriteTo
		/// are used on it.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, MovementData instance) {
			var binaryWriter = new global::System.IO.BinaryWriter(stream);
			var msField_OriginPosition = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// Checked before anything is written, so a missing position leaves the target stream
			// unchanged.
			if (instance.OriginPosition == null)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("OriginPosition is required by the proto specification.");
			stream.WriteByte(10);
			// Clears bytes left by an earlier use of the borrowed stream.
			msField_OriginPosition.SetLength(0);
			global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapFloatPosition.Serialize(msField_OriginPosition, instance.OriginPosition);
			// The nested size is written as a varint before the copied bytes. For example, 9 bytes
			// of position data produce key 10, length byte 9, then the 9 bytes.
			uint num = (uint)msField_OriginPosition.Length;
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, num);
			msField_OriginPosition.WriteTo(stream);
			if (instance.Segment != null)
			{
				foreach(var segment in instance.Segment)
				{
					stream.WriteByte(18);
					// The same scratch stream is reset and reused for each segment.
					msField_OriginPosition.SetLength(0);
					global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapFloatSegment.Serialize(msField_OriginPosition, segment);
					uint num2 = (uint)msField_OriginPosition.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, num2);
					msField_OriginPosition.WriteTo(stream);
				}
			}
			// Each speed costs 5 bytes: the key byte and 4 float bytes. They are written whatever
			// their value.
			stream.WriteByte(29);
			binaryWriter.Write(instance.PreviousAverageSpeed);
			stream.WriteByte(37);
			binaryWriter.Write(instance.MaxSpeed);
			stream.WriteByte(45);
			binaryWriter.Write(instance.DefaultSpeed);
		 	// Returns the borrowed stream so later serializations can reuse it.
		 	global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField_OriginPosition);
		}
		
		/// <summary>
		/// Encodes into a fresh memory stream and copies out its contents.
		/// </summary>
		public static byte[] SerializeToBytes(MovementData instance) {
			using (var ms = new global::System.IO.MemoryStream()) {
				MovementData.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Builds the full byte array first, because the length prefix must be known before the
		/// body is written. DeserializeLengthDelimited reads this layout back.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, MovementData instance) {
			var data = MovementData.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
}
