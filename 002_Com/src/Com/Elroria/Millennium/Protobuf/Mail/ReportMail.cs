/*
 * Reads and writes a fourteen-field mail report in protobuf wire format; its fields are strings,
 * varint numbers, enums, booleans and a nested map position. Three stream readers share one tag
 * switch and differ only in how they find the end: end of stream, a varint length prefix, or a
 * caller-given length. The other Deserialize overloads and ToObject create or wrap a stream and
 * call one of these readers. Every reader presets three enums before parsing. Serialize writes
 * fields 1 to 14 in order and requires Id; it omits only a null Position or null string fields.
 */
namespace Com.Elroria.Millennium.Protobuf.Mail
{
  #region Messages
  [global::System.Serializable]
  public class ReportMail : global::SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Field 1. Serialize throws if it is null, so it must be set before writing. It travels as
    /// UTF-8 bytes behind a length prefix.
    /// </summary>
    public string Id;

    public ReportType Type;

    /// <summary>
    /// Field 3, a varint. A negative value survives the round trip because the (ulong) cast on
    /// write and the (long) cast on read keep the same 64 bits: -1 becomes 0xFFFFFFFFFFFFFFFF and
    /// comes back as -1.
    /// </summary>
    public long SecondsSinceEvent;

    /// <summary>
    /// Field 4, a nested message. Null means absent, and Serialize then writes nothing for it.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition Position;

    public string OpponentAllianceTag;

    public string OpponentName;

    /// <summary>
    /// Field 7. Each reader presets it to COMPLETE_VICTORY before parsing, so that value stands
    /// when the input has no field 7.
    /// </summary>
    public ReportStatus Status;

    /// <summary>
    /// Field 8. It is written on every Serialize, false included, so a reader always receives it.
    /// </summary>
    public bool Read;

    /// <summary>
    /// Field 9. It is stored as an int but carried as a 64-bit varint; the (int) cast on read keeps
    /// the low 32 bits, which restores negative values written from an int.
    /// </summary>
    public int MercBaseLevel;

    public long Amount;

    /// <summary>
    /// Field 11. Each reader presets it to ATTACKER, which stays when the input lacks this field.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.Military.ParticipantType ParticipantType;

    /// <summary>
    /// Field 12. Each reader presets it to PLAYER_BASE_ATTACK, which stays when the input lacks
    /// this field.
    /// </summary>
    public ScenarioType ScenarioType;

    /// <summary>
    /// Field 13, handled like MercBaseLevel: an int carried as a 64-bit varint and narrowed back on
    /// read.
    /// </summary>
    public int WodId;

    public bool Saved;

/// <summary>Default constructor</summary>
public ReportMail() {
}

/// <summary>Deserialize using instance</summary>
public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
{
	// Parses the whole buffer into this object. Fields absent from the buffer keep what this
	// object already held, apart from the three preset enums.
	return Deserialize(buffer, this);
}

/// <summary>Deserialize the stream into a new ReportMail</summary>
public static ReportMail Deserialize(global::System.IO.Stream stream)
{
	var instance = new ReportMail();
	ReportMail.Deserialize(stream, instance);
	return instance;
}

/// <summary>Deserialize LengthDelimited data</summary>
public static ReportMail DeserializeLengthDelimited(global::System.IO.Stream stream)
{
	var instance = new ReportMail();
	ReportMail.DeserializeLengthDelimited(stream, instance);
	return instance;
}

public static ReportMail DeserializeLength(global::System.IO.Stream stream, int length)
{
	var instance = new ReportMail();
	ReportMail.DeserializeLength(stream, length, instance);
	return instance;
}

/// <summary>Deserialize from a buffer</summary>
public static ReportMail Deserialize(byte[] buffer)
{
	var instance = new ReportMail();
	using (var ms = new global::System.IO.MemoryStream(buffer))
		ReportMail.Deserialize(ms, instance);
	return instance;
}

public static ReportMail Deserialize(byte[] buffer, ReportMail instance)
{
	using (var ms = new global::System.IO.MemoryStream(buffer))
		ReportMail.Deserialize(ms, instance);
	return instance;
}

/// <summary>Deserialize the stream into a new or existing instance</summary>
public static ReportMail Deserialize(global::System.IO.Stream stream, ReportMail instance)
{
	// Presets three enum fields so they carry these values when their tags are missing. No other
	// field is reset, so when an existing instance is reused, every other absent field keeps its
	// earlier value.
	instance.Status = ReportStatus.COMPLETE_VICTORY;
	instance.ParticipantType = Com.Elroria.Millennium.Protobuf.Military.ParticipantType.ATTACKER;
	instance.ScenarioType = ScenarioType.PLAYER_BASE_ATTACK;
	while (true)
	{
		// Reads until end of stream, so the stream must contain only this message; later bytes
		// would be parsed as further fields.
		var key = stream.ReadByte();
		if (key == -1)
			break;
		switch (key)
		{
			// Each case label is a whole one-byte key, (field number << 3) | wire type. For
			// example, 10 is field 1 with wire type 2 (length-delimited), and 16 is field 2 with
			// wire type 0 (varint). All fourteen keys fit in one byte because field numbers up to
			// 15 do.
			case 10:
				instance.Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
				continue;
			case 16:
				// Enum values are cast straight from the raw varint with no range check, so a
				// number the enum does not name is stored as it is.
				instance.Type = (ReportType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 24:
				instance.SecondsSinceEvent = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			// 34 is (field 4 << 3) | 2. A Position already on the instance is filled in place
			// instead of being replaced.
			case 34:
				// reading field 4 Position as default, reference type
				if (instance.Position == null)
					instance.Position = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
				else 
					Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.Position);
				continue;
			case 42:
				instance.OpponentAllianceTag = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
				continue;
			case 50:
				instance.OpponentName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
				continue;
			case 56:
				instance.Status = (ReportStatus)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 64:
				instance.Read = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
				continue;
			case 72:
				// The 64-bit varint is narrowed to an int that keeps the low 32 bits. For example,
				// a written -5 arrives as 0xFFFFFFFFFFFFFFFB and becomes -5 again.
				instance.MercBaseLevel = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 80:
				instance.Amount = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 88:
				instance.ParticipantType = (Com.Elroria.Millennium.Protobuf.Military.ParticipantType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 96:
				instance.ScenarioType = (ScenarioType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 104:
				instance.WodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 112:
				instance.Saved = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
				continue;
			default:
				// Keys not listed above, including the multi-byte keys of field numbers above 15,
				// are decoded by ReadKey from this first byte onward, and their values are skipped
				// by wire type. A decoded field number of 0 stops parsing with an exception.
				var ReadKeyKey = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				if(ReadKeyKey.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, ReadKeyKey);
				continue;
		}
	}
	return instance;
}
public static ReportMail DeserializeLengthDelimited(global::System.IO.Stream stream, ReportMail instance)
{
	instance.Status = ReportStatus.COMPLETE_VICTORY;
	instance.ParticipantType = Com.Elroria.Millennium.Protobuf.Military.ParticipantType.ATTACKER;
	instance.ScenarioType = ScenarioType.PLAYER_BASE_ATTACK;
	// The length prefix is read before stream.Position is taken, so the limit starts after the
	// prefix. For example, a prefix byte of 40 read at position 10 leaves Position at 11 and sets
	// the limit to 51.
	long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream) + stream.Position;
	while (true)
	{
		// Landing exactly on the limit ends the message. Passing it means the last field ran
		// beyond the declared length, which is thrown as an error.
		if(stream.Position >= limit)
			if(stream.Position == limit)
				break;
			else
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
		var key = stream.ReadByte();
		switch (key)
		{
			// Inside a declared length, end of stream means the input was cut short, not that the
			// message ended normally.
			case -1:
				throw new global::System.IO.EndOfStreamException();
			case 10:
				instance.Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
				continue;
			case 16:
				instance.Type = (ReportType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 24:
				instance.SecondsSinceEvent = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 34:
				// reading field 4 Position as default, reference type
				if (instance.Position == null)
					instance.Position = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
				else 
					Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.Position);
				continue;
			case 42:
				instance.OpponentAllianceTag = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
				continue;
			case 50:
				instance.OpponentName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
				continue;
			case 56:
				instance.Status = (ReportStatus)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 64:
				instance.Read = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
				continue;
			case 72:
				instance.MercBaseLevel = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 80:
				instance.Amount = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 88:
				instance.ParticipantType = (Com.Elroria.Millennium.Protobuf.Military.ParticipantType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 96:
				instance.ScenarioType = (ScenarioType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 104:
				instance.WodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 112:
				instance.Saved = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
				continue;
			default:
				var ReadKeyKey = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				if(ReadKeyKey.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, ReadKeyKey);
				continue;
		}
	}
	return instance;
}

public static ReportMail DeserializeLength(global::System.IO.Stream stream, int length, ReportMail instance)
{
	instance.Status = ReportStatus.COMPLETE_VICTORY;
	instance.ParticipantType = Com.Elroria.Millennium.Protobuf.Military.ParticipantType.ATTACKER;
	instance.ScenarioType = ScenarioType.PLAYER_BASE_ATTACK;
	// Same as the length-delimited reader, except the caller supplies the length, so nothing is
	// read before the loop.
	long limit = stream.Position + length;
	while (true)
	{
		if(stream.Position >= limit)
			if(stream.Position == limit)
				break;
			else
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
		var key = stream.ReadByte();
		switch (key)
		{
			case -1:
				throw new global::System.IO.EndOfStreamException();
			case 10:
				instance.Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
				continue;
			case 16:
				instance.Type = (ReportType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 24:
				instance.SecondsSinceEvent = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 34:
				// reading field 4 Position as default, reference type
				if (instance.Position == null)
					instance.Position = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
				else 
					Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.Position);
				continue;
			case 42:
				instance.OpponentAllianceTag = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
				continue;
			case 50:
				instance.OpponentName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
				continue;
			case 56:
				instance.Status = (ReportStatus)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 64:
				instance.Read = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
				continue;
			case 72:
				instance.MercBaseLevel = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 80:
				instance.Amount = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 88:
				instance.ParticipantType = (Com.Elroria.Millennium.Protobuf.Military.ParticipantType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 96:
				instance.ScenarioType = (ScenarioType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 104:
				instance.WodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 112:
				instance.Saved = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
				continue;
			default:
				var ReadKeyKey = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				if(ReadKeyKey.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, ReadKeyKey);
				continue;
		}
	}
	return instance;
}

public byte[] ToBytes()
{
	return ReportMail.SerializeToBytes(this);
}
public static void Serialize(global::System.IO.Stream stream, ReportMail instance)
{
	// Borrowed scratch stream for measuring the nested Position before its length prefix is
	// written. It goes back onto the shared stack at the end.
	var MemoryStreamStack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
	// Field 1, (field name: Id, property name: Id), required, 
	if(instance.Id == null)
		throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Id is required by the proto specification.");
	stream.WriteByte(10);
	// WriteBytes writes the UTF-8 byte count as a varint and then the bytes, which is the form
	// ReadString decodes on the way in.
	global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Id));
	// Field 2, (field name: Type, property name: Type), required, 
		// type Enum: ReportType
		stream.WriteByte(16);
		// Required enums and numbers are written without any check, even when zero, so a reader
		// always receives them.
		global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Type);
// Field 3, (field name: SecondsSinceEvent, property name: SecondsSinceEvent), required, 
		// type int64
		stream.WriteByte(24);
		global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsSinceEvent);
	// Field 4, (field name: Position, property name: Position), optional, 
	if(instance.Position != null)
	{
		// default
		stream.WriteByte(34);
		// Empties the pooled stream so only this Position's bytes are measured. Their count
		// becomes the prefix, and the bytes are then copied to stream.
		MemoryStreamStack.SetLength(0);
		Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.Serialize(MemoryStreamStack, instance.Position);
		global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)MemoryStreamStack.Length);
		MemoryStreamStack.WriteTo(stream);
	}
	// Field 5, (field name: OpponentAllianceTag, property name: OpponentAllianceTag), optional, 
	if(instance.OpponentAllianceTag != null)
	{
		stream.WriteByte(42);
		global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.OpponentAllianceTag));
	}
	// Field 6, (field name: OpponentName, property name: OpponentName), optional, 
	if(instance.OpponentName != null)
	{
		stream.WriteByte(50);
		global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.OpponentName));
	}
	// Field 7, (field name: Status, property name: Status), required, 
		// type Enum: ReportStatus
		stream.WriteByte(56);
		global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Status);
// Field 8, (field name: Read, property name: Read), optional, 
		// type bool
		stream.WriteByte(64);
		// Read is written every time, even when false.
		global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Read);
	// Field 9, (field name: MercBaseLevel, property name: MercBaseLevel), required, 
		// type int32
		stream.WriteByte(72);
		global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MercBaseLevel);
// Field 10, (field name: Amount, property name: Amount), required, 
		// type int64
		stream.WriteByte(80);
		global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Amount);
// Field 11, (field name: ParticipantType, property name: ParticipantType), required, 
		// type Enum: Com.Elroria.Millennium.Protobuf.Military.ParticipantType
		stream.WriteByte(88);
		global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ParticipantType);
// Field 12, (field name: ScenarioType, property name: ScenarioType), required, 
		// type Enum: ScenarioType
		stream.WriteByte(96);
		global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ScenarioType);
// Field 13, (field name: WodId, property name: WodId), required, 
		// type int32
		stream.WriteByte(104);
		// A negative int is sign-extended by the (ulong) cast and takes a full ten-byte varint;
		// the reader's (int) cast restores the original value.
		global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.WodId);
// Field 14, (field name: Saved, property name: Saved), optional, 
		// type bool
		stream.WriteByte(112);
		global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Saved);
	// Returns the scratch stream to the shared stack for the next Serialize call.
	global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(MemoryStreamStack);
	}

public static byte[] SerializeToBytes(ReportMail instance)
{
	using (var ms = new global::System.IO.MemoryStream())
	{
		ReportMail.Serialize(ms, instance);
		// ToArray copies only the bytes written, not the stream's spare capacity.
		return ms.ToArray();
	}
}

	public static void SerializeLengthDelimited(global::System.IO.Stream stream, ReportMail instance)
	{
		// Serializes to an array first so the exact length is known for the varint prefix that
		// DeserializeLengthDelimited reads back.
		var data = ReportMail.SerializeToBytes(instance);
		global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
		stream.Write(data, 0, data.Length);
	}
}
  #endregion

}
