/*
 * Reads and writes a message with an optional nested error, an optional nested march, a repeated
 * list of unit quantities and a shield countdown, in protocol buffers wire format through the
 * SilentOrbit ProtocolParser helpers. Every deserialize entry point ends in one of three readers,
 * which differ only in where they stop: at end of stream, at a varint length prefix, or at a
 * length the caller gives. The readers fill an instance in place, so nested messages are merged
 * and the unit list is appended to rather than replaced. Serialize writes the fields in
 * field-number order, borrowing a scratch MemoryStream from the parser's shared stack to size each
 * nested message before its length prefix.
 */
namespace Com.Elroria.Millennium.Protobuf.Marches {

	[System.Serializable]
	public class SendDefendBaseResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf {
		/// <summary>
		/// Field 1. When null it is left out of the output; on read, a second occurrence merges
		/// into the existing object.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;

		public Com.Elroria.Millennium.Protobuf.Marches.March March;

	/// <summary>
	/// Field 3, repeated; each element is its own length-delimited entry on the wire. Serialize
	/// tolerates null, and every reader replaces null with an empty list before reading.
	/// </summary>
	public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitList;

		/// <summary>
		/// Field 4, a varint, written on every Serialize call even when zero. It is stored as long
		/// but carried as ulong, so -1 goes out as 0xFFFFFFFFFFFFFFFF (a ten-byte varint) and casts
		/// back to -1 on read.
		/// </summary>
		public long ShieldSecondsRemaining;

		public SendDefendBaseResponse() {
		}

		/// <summary>
		/// Merges the bytes into this object rather than creating a new one: fields the buffer
		/// omits keep their values, and units are added to the existing list.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
			return Deserialize(buffer, this);
		}

	/// <summary>
	/// Consumes the stream until ReadByte returns -1, so the stream must hold exactly one message
	/// with nothing after it.
	/// </summary>
	public static Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse Deserialize(System.IO.Stream stream) { Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse instance = new Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse(); Deserialize(stream, instance); return instance;}

		/// <summary>
		/// Expects a varint byte count before the message body, the layout that
		/// SerializeLengthDelimited writes.
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse DeserializeLengthDelimited(System.IO.Stream stream) {
			Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse instance = new Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse DeserializeLength(System.IO.Stream stream, int length) {
			Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse instance = new Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse Deserialize(byte[] buffer) {
			Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse instance = new Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

	public static Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse instance) { using (var ms = new System.IO.MemoryStream(buffer)) Deserialize(ms, instance); return instance;}

		/// <summary>
		/// A clean end of stream between fields ends the message. An empty stream therefore yields
		/// default values and an empty UnitList.
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse Deserialize(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse instance) {
			// The list must exist before case 26 appends to it.
			if(instance.UnitList == null)
				instance.UnitList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				// Each case matches a whole one-byte key of the form (field << 3) | wire type. For
				// example, 26 = 3 << 3 | 2 is field 3, length-delimited, and 32 = 4 << 3 | 0 is
				// field 4, varint. Keys for field numbers above 15 need more than one byte and
				// fall to the default branch.
				switch (keyByte)
				{
					default:
						// ReadKey finishes decoding a multi-byte key from the first byte already
						// read. Unknown fields are then skipped according to their wire type, so
						// extra fields do not break the read.
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
					case 10:
						// Merge rather than replace: a repeated field 1 updates the existing
						// ErrorMessage instead of discarding it.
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
					instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
					continue;
					case 32:
						// A repeated field 4 overwrites the earlier value, so the last one wins.
						instance.ShieldSecondsRemaining = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
			}
			
			return instance;
		}
	

		public static Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse DeserializeLengthDelimited(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse instance) {
			if(instance.UnitList == null)
				instance.UnitList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// The prefix becomes an absolute stream position. For example, a prefix of 12 read
			// with Position then at 40 gives a limit of 52. This needs a stream that reports
			// Position.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				// Inside a length-bounded message, end of stream before the limit means the data
				// is truncated, so here it is an error instead of a normal end.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					default:
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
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
					instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
					continue;
					case 32:
						instance.ShieldSecondsRemaining = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
			}
			
		// A nested read or skip that crossed the boundary leaves Position beyond the limit. This
		// check catches that instead of going on to misread the following bytes.
		if(stream.Position != limit)
			throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		public static Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse DeserializeLength(System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse instance) {
			if(instance.UnitList == null)
				instance.UnitList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// Works like the prefixed reader, except that the byte count comes from the caller and
			// no prefix is read.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					default:
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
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
					instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
					continue;
					case 32:
						instance.ShieldSecondsRemaining = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
			}
			
		if(stream.Position != limit)
			throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}
	
		public byte[] ToBytes() {
			return SerializeToBytes(this);
		}

		public static void Serialize(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse instance) {
			// The scratch stream comes from the parser's shared stack. It is reused for each
			// nested field here and pushed back at the end.
			global::System.IO.MemoryStream msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Error != null) {
				stream.WriteByte(0xa);
				// Clears whatever the previous nested field left before writing the next one.
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
				// The nested message is written to scratch first because its byte length must go
				// out before its bytes.
				uint sizeError = (uint)msField.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, sizeError);
				msField.WriteTo(stream);
			}
			if (instance.March != null) {
				stream.WriteByte(0x12);
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(msField, instance.March);
				uint sizeMarch = (uint)msField.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, sizeMarch);
				msField.WriteTo(stream);
			}
             // A null list writes nothing, and an empty list also writes nothing, so the two
             // cannot be told apart after a round trip.
             if(instance.UnitList != null)
             {
                foreach(var instanceQuantity in instance.UnitList)
                {
                    stream.WriteByte(0x1a);
                    msField.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, instanceQuantity);
                    uint sizeQuantity = (uint)msField.Length;
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, sizeQuantity);
                    msField.WriteTo(stream);
                }
             }
			// 0x20 is the key for field 4, varint.
			stream.WriteByte(0x20);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ShieldSecondsRemaining);
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse instance) {
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.SendDefendBaseResponse instance)
		{
			// The message is serialized to an array first so its length is known for the prefix. A
			// 5-byte body, for example, is written as prefix 0x05 followed by the 5 bytes.
			byte[] data = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	
	}

}
