/*
 * Reads and writes a request that names an owning base position, a target march id, the position
 * where it is stationed, a repeated list of unit quantities, an aggressiveness flag and a hero id,
 * in protocol buffers wire format through the SilentOrbit ProtocolParser helpers. Public
 * deserialize overloads create or take an instance and pass it to one of three readers, which stop
 * at end of stream, at a varint length prefix, or at a length the caller supplies. The readers
 * merge into the given instance: nested positions are updated in place, units are appended and the
 * last scalar seen wins. Serialize enforces both position fields as required, writes every scalar
 * unconditionally and sizes nested messages with a scratch MemoryStream borrowed from the parser's
 * shared stack.
 */
namespace Com.Elroria.Millennium.Protobuf.Marches {

	[System.Serializable]
	public class SendDefendStationedMarchRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf {
		/// <summary>
		/// Field 1, required only by Serialize. The readers never check it, so a decoded message
		/// that lacks it leaves this null, and serializing that instance then throws.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition OwningBase;

		/// <summary>
		/// Field 2, a varint carried as ulong; negative ids round-trip through the cast as ten-byte
		/// varints.
		/// </summary>
		public long TargetMarchId;

		/// <summary>
		/// Field 3, required by Serialize in the same way as OwningBase.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition EntityWhereStationed;

	/// <summary>
	/// Field 4, repeated. The readers create it when null, and Serialize skips it when null.
	/// </summary>
	public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitList;

		/// <summary>
		/// Field 5, written every time, so false still costs two bytes on the wire.
		/// </summary>
		public bool ShouldBeAggressive;

		/// <summary>
		/// Field 6, a varint, always written, even when zero.
		/// </summary>
		public long HeroId;

		public SendDefendStationedMarchRequest() {
		}

		/// <summary>
		/// Deserializes into this object, so existing units stay and the incoming units are added
		/// after them.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
			return Deserialize(buffer, this);
		}

	/// <summary>
	/// Reads to end of stream, so the stream must contain only this one message.
	/// </summary>
	public static Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest Deserialize(System.IO.Stream stream) { Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest instance = new Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest(); Deserialize(stream, instance); return instance;}

		public static Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest DeserializeLengthDelimited(System.IO.Stream stream) {
			Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest instance = new Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest DeserializeLength(System.IO.Stream stream, int length) {
			Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest instance = new Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest Deserialize(byte[] buffer) {
			Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest instance = new Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

	public static Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest instance) { using (var ms = new System.IO.MemoryStream(buffer)) Deserialize(ms, instance); return instance;}

		/// <summary>
		/// A clean end of stream between fields ends the read, so an empty input gives an instance
		/// with null positions, zero ids, false and an empty list.
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest Deserialize(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest instance) {
			if(instance.UnitList == null)
				instance.UnitList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				// Each case is a full one-byte key, (field << 3) | wire type: 16 = 2 << 3 | 0 is
				// field 2 varint, 34 = 4 << 3 | 2 is field 4 length-delimited, and 48 = 6 << 3 | 0
				// is field 6 varint. Field numbers above 15 need multi-byte keys and reach the
				// default branch.
				switch (keyByte)
				{
					default:
						// Continues decoding a multi-byte key, rejects field number 0 and
						// otherwise skips the field by its wire type.
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
					case 10:
						// A repeated field 1 merges into the existing position object instead of
						// replacing it.
						if(instance.OwningBase == null)
							instance.OwningBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
						continue;
					case 16:
						instance.TargetMarchId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						if(instance.EntityWhereStationed == null)
							instance.EntityWhereStationed = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.EntityWhereStationed);
						continue;
			case 34:
				// Each length-delimited entry adds one Quantity, so the list keeps the order of
				// the wire.
				instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
				continue;
					case 40:
						// A repeated field 5 overwrites the earlier value, so the last one wins.
						instance.ShouldBeAggressive = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 48:
						instance.HeroId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
			}
			
			return instance;
		}
	

		public static Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest DeserializeLengthDelimited(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest instance) {
			if(instance.UnitList == null)
				instance.UnitList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// Converts the varint prefix into an absolute end position. For example, a prefix of
			// 30 read with Position then at 8 stops reading at 38.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				// Running out of bytes before the limit means the message was truncated.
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
						if(instance.OwningBase == null)
							instance.OwningBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
						continue;
					case 16:
						instance.TargetMarchId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						if(instance.EntityWhereStationed == null)
							instance.EntityWhereStationed = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.EntityWhereStationed);
						continue;
			case 34:
				instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
				continue;
					case 40:
						instance.ShouldBeAggressive = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 48:
						instance.HeroId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
			}
			
		// Catches a nested read that overran the boundary, which would otherwise go unnoticed and
		// desynchronise the following reads.
		if(stream.Position != limit)
			throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		public static Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest DeserializeLength(System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest instance) {
			if(instance.UnitList == null)
				instance.UnitList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// The end position comes from the caller's length instead of a prefix read from the
			// stream.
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
						if(instance.OwningBase == null)
							instance.OwningBase = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
						continue;
					case 16:
						instance.TargetMarchId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						if(instance.EntityWhereStationed == null)
							instance.EntityWhereStationed = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.EntityWhereStationed);
						continue;
			case 34:
				instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
				continue;
					case 40:
						instance.ShouldBeAggressive = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 48:
						instance.HeroId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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

		public static void Serialize(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest instance) {
			// A shared scratch stream, reused for each nested field and returned to the stack at
			// the end.
			global::System.IO.MemoryStream msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// This check runs before anything is written, so a null OwningBase leaves the output
			// stream untouched.
			if (instance.OwningBase == null)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("OwningBase is required by the proto specification.");
				stream.WriteByte(0xa);
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.Serialize(msField, instance.OwningBase);
				// The nested position is written to scratch first so its byte length can precede
				// it.
				uint sizeOwningBase = (uint)msField.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, sizeOwningBase);
				msField.WriteTo(stream);
			// 0x10 is the key for field 2, varint.
			stream.WriteByte(0x10);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.TargetMarchId);
			// By the time this check runs, fields 1 and 2 are already on the stream, so a null
			// here leaves a partial message in the output when the exception is thrown.
			if (instance.EntityWhereStationed == null)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("EntityWhereStationed is required by the proto specification.");
				stream.WriteByte(0x1a);
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.Serialize(msField, instance.EntityWhereStationed);
				uint sizeEntityWhereStationed = (uint)msField.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, sizeEntityWhereStationed);
				msField.WriteTo(stream);
             // Each Quantity gets its own key 0x22 (field 4, length-delimited) and length prefix.
             // Null and empty lists both write nothing.
             if(instance.UnitList != null)
             {
                foreach(var instanceQuantity in instance.UnitList)
                {
                    stream.WriteByte(0x22);
                    msField.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, instanceQuantity);
                    uint sizeQuantity = (uint)msField.Length;
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, sizeQuantity);
                    msField.WriteTo(stream);
                }
             }
			// 0x28 is the key for field 5, varint.
			stream.WriteByte(0x28);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.ShouldBeAggressive);
			// 0x30 is the key for field 6, varint.
			stream.WriteByte(0x30);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.HeroId);
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest instance) {
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.SendDefendStationedMarchRequest instance)
		{
			// Serializes the whole message to an array first because its size must be written
			// before the body. If a required field is null, the exception is thrown before
			// anything reaches the target stream.
			byte[] data = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	
	}

}
