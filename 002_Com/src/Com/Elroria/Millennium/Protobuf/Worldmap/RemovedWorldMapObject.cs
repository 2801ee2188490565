/*
 * Holds a nested world map position and a removal reason as a protocol buffer message, read from
 * and written to bytes or streams. The three parsing loops have the same shape as RemovedMarch's,
 * except that field 1 is an embedded message. That field is parsed by WorldMapObjectPosition's
 * length-delimited reader and merged into an existing position when one is already set. Serialize
 * refuses to write without a position. It measures the nested message in a scratch MemoryStream
 * borrowed from ProtocolParser.Stack so that the length can be written before the bytes.
 */
namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[global::System.Serializable]
	public class RemovedWorldMapObject: SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, tag byte 10 (1 shifted left three bits, wire type 2 for length-delimited).
		/// Serialize throws when it is null, yet parsing leaves it null if the field never appears.
		/// </summary>
		public WorldMapObjectPosition WorldMapObjectPosition = default(WorldMapObjectPosition);

		/// <summary>
		/// Field 2, tag byte 16, a varint cast to the enum.
		/// </summary>
		public WorldMapObjectRemovalReason Reason = default(WorldMapObjectRemovalReason);

		public RemovedWorldMapObject()
		{
		}

		/// <summary>
		/// Parses buffer into this object. Fields absent from the buffer keep their current values,
		/// and a position that is present is merged into the existing one.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }
		public static RemovedWorldMapObject Deserialize(global::System.IO.Stream stream)
		{
			RemovedWorldMapObject instance = new RemovedWorldMapObject();
			Deserialize(stream, instance);
			return instance;
		}

		public static RemovedWorldMapObject DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			RemovedWorldMapObject instance = new RemovedWorldMapObject();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static RemovedWorldMapObject DeserializeLength(global::System.IO.Stream stream, int length)
		{
			RemovedWorldMapObject instance = new RemovedWorldMapObject();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static RemovedWorldMapObject Deserialize(byte[] buffer)
		{
			RemovedWorldMapObject instance = new RemovedWorldMapObject();
			using(var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static RemovedWorldMapObject Deserialize(byte[] buffer, RemovedWorldMapObject instance)
		{
			using(var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static RemovedWorldMapObject Deserialize(global::System.IO.Stream stream, RemovedWorldMapObject instance)
		{
			// Runs until end of stream, so the whole remaining stream is taken as this message.
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch(keyByte)
				{
					// The nested message carries its own length prefix, so its reader stops at its
					// end and leaves the stream at the next key. If field 1 occurs more than once,
					// or a position is already set, it is updated in place, and fields missing
					// from this input keep their earlier values.
					case 10:
						if (instance.WorldMapObjectPosition == null)
							instance.WorldMapObjectPosition = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.WorldMapObjectPosition);
						continue;
					case 16:
						instance.Reason = (WorldMapObjectRemovalReason)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					// Other keys are decoded fully and skipped; field 0 is invalid and means the
					// stream is corrupt.
					default:
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static RemovedWorldMapObject DeserializeLengthDelimited(global::System.IO.Stream stream, RemovedWorldMapObject instance)
		{
			// The end offset is the varint prefix plus the position after it. For example, prefix
			// 9 read at offset 3 leaves Position 4, which gives an end of 13.
			long pos = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			pos += stream.Position;
			while(stream.Position < pos)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 10:
						if (instance.WorldMapObjectPosition == null)
							instance.WorldMapObjectPosition = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.WorldMapObjectPosition);
						continue;
					case 16:
						instance.Reason = (WorldMapObjectRemovalReason)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			// A Position past the end means the last value overran the declared length.
			if (stream.Position != pos)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			
			return instance;
		}

		public static RemovedWorldMapObject DeserializeLength(global::System.IO.Stream stream, int length, RemovedWorldMapObject instance)
		{
			// A caller-supplied length replaces the prefix; the loop and the overrun check are the
			// same.
			long pos = (long)stream.Position+length;
			while(stream.Position < pos)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 10:
						if (instance.WorldMapObjectPosition == null)
							instance.WorldMapObjectPosition = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.WorldMapObjectPosition);
						continue;
					case 16:
						instance.Reason = (WorldMapObjectRemovalReason)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			if (stream.Position != pos)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			
			return instance;
		}

		public byte[] ToBytes() { return SerializeToBytes(this); }
		public static void Serialize(global::System.IO.Stream stream, RemovedWorldMapObject instance)
		{
			// Borrows a reusable MemoryStream from the shared stack; it is pushed back after both
			// fields are written.
			var msField_1 = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if(instance.WorldMapObjectPosition == null)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("WorldMapObjectPosition is required by the proto specification.");
			stream.WriteByte((byte)10);
			// Clears whatever an earlier borrower left so that the measured length covers only
			// this nested message.
			msField_1.SetLength(0);
			// The nested message goes to the scratch stream first because its size must come
			// before it on the wire. For example, a 6-byte position gives 0A 06, then the 6 bytes,
			// then 10 and the reason varint.
			Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.Serialize(msField_1, instance.WorldMapObjectPosition);
			uint msField_1_size = (uint)msField_1.Length;
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msField_1_size);
			msField_1.WriteTo(stream);
			stream.WriteByte((byte)16);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Reason);
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField_1);
		}

		public static byte[] SerializeToBytes(RemovedWorldMapObject instance)
		{
			using(var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Puts the whole message's byte count in front of it so that DeserializeLengthDelimited
		/// can stop at its end.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, RemovedWorldMapObject instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}

}
