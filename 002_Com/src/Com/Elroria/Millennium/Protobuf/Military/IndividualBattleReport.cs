/*
 * Reads and writes a battle report in the protocol buffer wire format through SilentOrbit's
 * ProtocolParser, mapping fields 1 to 25 onto the public fields below. The three core readers
 * share one field-by-field body and differ only in where a message stops: at end of stream, after
 * a varint length prefix, or after a byte count the caller gives. The other Deserialize overloads
 * create an instance or wrap a buffer and hand off to those readers. Reading into an existing
 * instance overwrites scalar fields, reads BaseLocation into the object already present and
 * appends to every list. Serialize writes fields in ascending field number, borrowing a scratch
 * MemoryStream from ProtocolParser.Stack to measure each nested message, and the byte-array and
 * length-delimited writers are built on it.
 */
using System.IO;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.Text;

namespace Com.Elroria.Millennium.Protobuf.Military
{
	/// <summary>
	/// Each field's comment gives its protocol buffer field number. Fields 1 to 15 use one-byte
	/// keys and fields 16 to 25 use two-byte keys, which decides which switch in the readers
	/// handles them.
	/// </summary>
	[global::System.Serializable]
	public class IndividualBattleReport : IProtoBuf
	{
		/// <summary>
		/// Field 1, varint. A negative value is cast to ulong on write and back to long on read, so
		/// it round-trips as a ten-byte varint.
		/// </summary>
		public long PlayerId;
		/// <summary>
		/// Field 2, varint holding the enum's int value.
		/// </summary>
		public ParticipantType ParticipantType;
		/// <summary>
		/// Fields 3 to 7 (this list and the next four) are repeated nested messages, each element
		/// with its own key and length prefix.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitsStartedWith;
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitsEndedWith;
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitsWounded;
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> TrapsStartedWith;
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> TrapsEndedWith;
		/// <summary>
		/// Fields 8 to 11 (this double and the next three) use wire type 1, a 64-bit fixed value,
		/// read and written as eight little-endian bytes by BinaryReader and BinaryWriter.
		/// </summary>
		public double MightStart;
		public double MightEnd;
		public double MightLost;
		public double XpGained;
		/// <summary>
		/// Field 12, a UTF-8 string that is left out on write when null.
		/// </summary>
		public string Name;
		/// <summary>
		/// Field 13, varint, always written even when zero.
		/// </summary>
		public int Level;
		/// <summary>
		/// Field 14, repeated nested Stat messages.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> ResourcesLooted;
		/// <summary>
		/// Field 15, a single nested message. If it occurs again while reading, it is read into the
		/// existing object rather than a new one.
		/// </summary>
		public WorldMapPosition BaseLocation;
		/// <summary>
		/// Field 16. This field and every later one need two-byte keys, so the readers decode them
		/// through ProtocolParser.ReadKey instead of the one-byte switch.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> ConsumablesAwarded;
		/// <summary>
		/// Field 17, a UTF-8 string written only when not null.
		/// </summary>
		public string HeroName;
		/// <summary>
		/// Field 18, varint.
		/// </summary>
		public int HeroLevelWodId;
		/// <summary>
		/// Fields 19 and 20 (this list and the next) are repeated ints written unpacked, with one
		/// key per element.
		/// </summary>
		public List<int> HeroBoostedStatIds;
		public List<int> ResearchBoostedStatIds;
		/// <summary>
		/// Fields 21 and 22 (this one and the next) are varints that are always written.
		/// </summary>
		public long EnemyUnitsKilled;
		public long EnemyTrapsDestroyed;
		/// <summary>
		/// Field 23, varint.
		/// </summary>
		public int PlayerVisualWodId;
		/// <summary>
		/// Field 24, repeated nested messages.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> MaterialList;
		/// <summary>
		/// Field 25, a repeated int written unpacked like fields 19 and 20.
		/// </summary>
		public List<int> EquipmentBoostedStatIds;

		/// <summary>
		/// Fills this instance from a whole buffer. Lists are appended to, so calling this on an
		/// object that is already populated adds to its lists instead of replacing them.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

	#region Standard static methods

		/// <summary>
		/// Reads until the stream ends, so the stream must hold exactly one message with nothing
		/// after it.
		/// </summary>
		public static IndividualBattleReport Deserialize(Stream stream)
		{
			var instance = new IndividualBattleReport();
			Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Expects a varint byte-length prefix before the message, in the layout
		/// SerializeLengthDelimited writes.
		/// </summary>
		public static IndividualBattleReport DeserializeLengthDelimited(Stream stream)
		{
			var instance = new IndividualBattleReport();
			DeserializeLengthDelimited (stream, instance);
			return instance;
		}

		/// <summary>
		/// Reads exactly length bytes from the current position, with the size supplied by the
		/// caller instead of a prefix.
		/// </summary>
		public static IndividualBattleReport DeserializeLength(Stream stream, int length)
		{
			var instance = new IndividualBattleReport();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		/// <summary>
		/// Wraps the buffer in a MemoryStream, so the end of the buffer marks the end of the
		/// message.
		/// </summary>
		public static IndividualBattleReport Deserialize(byte[] buffer)
		{
			var instance = new IndividualBattleReport();
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Same as the buffer overload, but fills a caller-supplied instance on top of whatever it
		/// already holds.
		/// </summary>
		public static IndividualBattleReport Deserialize(byte[] buffer, IndividualBattleReport instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// End-of-stream reader. The other two core readers repeat this body and differ only in how
		/// the loop stops.
		/// </summary>
		public static IndividualBattleReport Deserialize(Stream stream, IndividualBattleReport instance)
		{
			// Used only for the fixed64 doubles. It reads from the same stream, so it advances the
			// same position the ProtocolParser varint reads use.
			BinaryReader br = new BinaryReader(stream);
			// Missing lists are created up front so the case branches can call Add without null
			// checks. Lists that already exist are kept and appended to.
			if(instance.UnitsStartedWith == null)
				instance.UnitsStartedWith = new List<Quantity>();
			if(instance.UnitsEndedWith == null)
				instance.UnitsEndedWith = new List<Quantity>();
			if(instance.UnitsWounded == null)
				instance.UnitsWounded = new List<Quantity>();
			if(instance.TrapsStartedWith == null)
				instance.TrapsStartedWith = new List<Quantity>();
			if(instance.TrapsEndedWith == null)
				instance.TrapsEndedWith = new List<Quantity>();
			if(instance.ResourcesLooted == null)
				instance.ResourcesLooted = new List<Stat>();
			if(instance.ConsumablesAwarded == null)
				instance.ConsumablesAwarded = new List<Quantity>();
			if(instance.HeroBoostedStatIds == null)
				instance.HeroBoostedStatIds = new List<int>();
			if(instance.ResearchBoostedStatIds == null)
				instance.ResearchBoostedStatIds = new List<int>();
			if(instance.MaterialList == null)
				instance.MaterialList = new List<Quantity>();
			if(instance.EquipmentBoostedStatIds == null)
				instance.EquipmentBoostedStatIds = new List<int>();
			// Each pass consumes one field. The loop ends normally only when ReadByte reports end
			// of stream between fields.
			while (true)
			{
				// The key is first tried as a single byte. Keys for fields 1 to 15 fit in one byte
				// as field number times 8 plus wire type; for example, 26 = 3*8+2 is field 3,
				// length-delimited.
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;

				// A matching case consumes the value and continues. An unmatched byte falls
				// through to full key decoding below: that covers a field above 15, or a known
				// field with an unexpected wire type.
				switch (keyByte)
				{
					case 8: {
						instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 16: {
						instance.ParticipantType = (ParticipantType)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 26: {
						instance.UnitsStartedWith.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
					case 34: {
						instance.UnitsEndedWith.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
					case 42: {
						instance.UnitsWounded.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
					case 50: {
						instance.TrapsStartedWith.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
					case 58: {
						instance.TrapsEndedWith.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
					// 65 = 8*8+1, which is wire type 1, so the eight bytes are read directly as a
					// double.
					case 65: {
						instance.MightStart = br.ReadDouble();
						continue;
					}
					case 73: {
						instance.MightEnd = br.ReadDouble();
						continue;
					}
					case 81: {
						instance.MightLost = br.ReadDouble();
						continue;
					}
					case 89: {
						instance.XpGained = br.ReadDouble();
						continue;
					}
					case 98: {
						instance.Name = ProtocolParser.ReadString(stream);
						continue;
					}
					case 104: {
						instance.Level = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 114: {
						instance.ResourcesLooted.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					}
					// When BaseLocation already exists, it is filled in place rather than
					// replaced.
					case 122: {
						if(instance.BaseLocation == null)
							instance.BaseLocation = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.BaseLocation);
						continue;
					}
				}
				
				// Decodes the multi-byte varint key, starting from the byte already read. For
				// example, bytes 130,1 give 2 + 1*128 = 130 = 16*8+2, which is field 16,
				// length-delimited.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				switch (key.Field) {
					// Field number 0 is never valid on the wire, so it signals a corrupt or
					// misaligned stream.
					case 0:
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						// These cases switch on field number, not key byte. Case 16 here is
						// ConsumablesAwarded and has nothing to do with key byte 16
						// (ParticipantType) above.
						case 16: {
						// Each branch reads only the wire type its field is written with.
						if(key.WireType != Wire.LengthDelimited)
							break;
						instance.ConsumablesAwarded.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
						case 17: {
						if(key.WireType != Wire.LengthDelimited)
							break;
						instance.HeroName = ProtocolParser.ReadString(stream);
						continue;
					}
						case 18: {
						if(key.WireType != Wire.Varint)
							break;
						instance.HeroLevelWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
						case 19: {
						if(key.WireType != Wire.Varint)
							break;
						instance.HeroBoostedStatIds.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					}
						case 20: {
						if(key.WireType != Wire.Varint)
							break;
						instance.ResearchBoostedStatIds.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					}
						case 21: {
						if(key.WireType != Wire.Varint)
							break;
						instance.EnemyUnitsKilled = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					}
						case 22: {
						if(key.WireType != Wire.Varint)
							break;
						instance.EnemyTrapsDestroyed = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					}
						case 23: {
						if(key.WireType != Wire.Varint)
							break;
						instance.PlayerVisualWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
						case 24: {
						if(key.WireType != Wire.LengthDelimited)
							break;
						instance.MaterialList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
						case 25: {
						if(key.WireType != Wire.Varint)
							break;
						instance.EquipmentBoostedStatIds.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					}
					// Unknown fields, including fields 1 to 15 that arrive with an unexpected wire
					// type, are skipped according to their wire type so the rest of the message
					// still parses.
					default:
						ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
		

			// Fields absent from the data keep their previous or default values.
			return instance;
		}

		/// <summary>
		/// Reads a message whose fields are preceded by a varint byte count, and that count bounds
		/// the loop.
		/// </summary>
		public static IndividualBattleReport DeserializeLengthDelimited(Stream stream, IndividualBattleReport instance)
		{
			BinaryReader br = new BinaryReader(stream);
			if(instance.UnitsStartedWith == null)
				instance.UnitsStartedWith = new List<Quantity>();
			if(instance.UnitsEndedWith == null)
				instance.UnitsEndedWith = new List<Quantity>();
			if(instance.UnitsWounded == null)
				instance.UnitsWounded = new List<Quantity>();
			if(instance.TrapsStartedWith == null)
				instance.TrapsStartedWith = new List<Quantity>();
			if(instance.TrapsEndedWith == null)
				instance.TrapsEndedWith = new List<Quantity>();
			if(instance.ResourcesLooted == null)
				instance.ResourcesLooted = new List<Stat>();
			if(instance.ConsumablesAwarded == null)
				instance.ConsumablesAwarded = new List<Quantity>();
			if(instance.HeroBoostedStatIds == null)
				instance.HeroBoostedStatIds = new List<int>();
			if(instance.ResearchBoostedStatIds == null)
				instance.ResearchBoostedStatIds = new List<int>();
			if(instance.MaterialList == null)
				instance.MaterialList = new List<Quantity>();
			if(instance.EquipmentBoostedStatIds == null)
				instance.EquipmentBoostedStatIds = new List<int>();
			// The limit is computed after the prefix has been read. For example, a one-byte prefix
			// 40 read at position 10 leaves Position at 11, so the limit is 51.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			// Needs a stream with a readable Position. The loop stops once the declared byte count
			// has been consumed.
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				// End of stream inside the declared length means the data is truncated, so the
				// method throws instead of returning a partial message.
				if(keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 8: {
						instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 16: {
						instance.ParticipantType = (ParticipantType)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 26: {
						instance.UnitsStartedWith.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
					case 34: {
						instance.UnitsEndedWith.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
					case 42: {
						instance.UnitsWounded.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
					case 50: {
						instance.TrapsStartedWith.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
					case 58: {
						instance.TrapsEndedWith.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
					case 65: {
						instance.MightStart = br.ReadDouble();
						continue;
					}
					case 73: {
						instance.MightEnd = br.ReadDouble();
						continue;
					}
					case 81: {
						instance.MightLost = br.ReadDouble();
						continue;
					}
					case 89: {
						instance.XpGained = br.ReadDouble();
						continue;
					}
					case 98: {
						instance.Name = ProtocolParser.ReadString(stream);
						continue;
					}
					case 104: {
						instance.Level = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 114: {
						instance.ResourcesLooted.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					}
					case 122: {
						if(instance.BaseLocation == null)
							instance.BaseLocation = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.BaseLocation);
						continue;
					}
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				switch (key.Field) {
					case 0:
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						case 16: {
						if(key.WireType != Wire.LengthDelimited)
							break;
						instance.ConsumablesAwarded.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
						case 17: {
						if(key.WireType != Wire.LengthDelimited)
							break;
						instance.HeroName = ProtocolParser.ReadString(stream);
						continue;
					}
						case 18: {
						if(key.WireType != Wire.Varint)
							break;
						instance.HeroLevelWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
						case 19: {
						if(key.WireType != Wire.Varint)
							break;
						instance.HeroBoostedStatIds.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					}
						case 20: {
						if(key.WireType != Wire.Varint)
							break;
						instance.ResearchBoostedStatIds.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					}
						case 21: {
						if(key.WireType != Wire.Varint)
							break;
						instance.EnemyUnitsKilled = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					}
						case 22: {
						if(key.WireType != Wire.Varint)
							break;
						instance.EnemyTrapsDestroyed = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					}
						case 23: {
						if(key.WireType != Wire.Varint)
							break;
						instance.PlayerVisualWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
						case 24: {
						if(key.WireType != Wire.LengthDelimited)
							break;
						instance.MaterialList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
						case 25: {
						if(key.WireType != Wire.Varint)
							break;
						instance.EquipmentBoostedStatIds.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					}
					default:
						ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
		
		// A last field whose value runs past the limit leaves Position beyond it, and that is
		// reported as an error.
		if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");

			return instance;
		}

		/// <summary>
		/// Like DeserializeLengthDelimited, but the caller gives the byte count, so no prefix is
		/// read.
		/// </summary>
		public static IndividualBattleReport DeserializeLength(Stream stream, int length, IndividualBattleReport instance)
		{
			BinaryReader br = new BinaryReader(stream);
			if(instance.UnitsStartedWith == null)
				instance.UnitsStartedWith = new List<Quantity>();
			if(instance.UnitsEndedWith == null)
				instance.UnitsEndedWith = new List<Quantity>();
			if(instance.UnitsWounded == null)
				instance.UnitsWounded = new List<Quantity>();
			if(instance.TrapsStartedWith == null)
				instance.TrapsStartedWith = new List<Quantity>();
			if(instance.TrapsEndedWith == null)
				instance.TrapsEndedWith = new List<Quantity>();
			if(instance.ResourcesLooted == null)
				instance.ResourcesLooted = new List<Stat>();
			if(instance.ConsumablesAwarded == null)
				instance.ConsumablesAwarded = new List<Quantity>();
			if(instance.HeroBoostedStatIds == null)
				instance.HeroBoostedStatIds = new List<int>();
			if(instance.ResearchBoostedStatIds == null)
				instance.ResearchBoostedStatIds = new List<int>();
			if(instance.MaterialList == null)
				instance.MaterialList = new List<Quantity>();
			if(instance.EquipmentBoostedStatIds == null)
				instance.EquipmentBoostedStatIds = new List<int>();
			// For example, Position 100 and length 25 give a limit of 125.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 8: {
						instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 16: {
						instance.ParticipantType = (ParticipantType)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 26: {
						instance.UnitsStartedWith.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
					case 34: {
						instance.UnitsEndedWith.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
					case 42: {
						instance.UnitsWounded.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
					case 50: {
						instance.TrapsStartedWith.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
					case 58: {
						instance.TrapsEndedWith.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
					case 65: {
						instance.MightStart = br.ReadDouble();
						continue;
					}
					case 73: {
						instance.MightEnd = br.ReadDouble();
						continue;
					}
					case 81: {
						instance.MightLost = br.ReadDouble();
						continue;
					}
					case 89: {
						instance.XpGained = br.ReadDouble();
						continue;
					}
					case 98: {
						instance.Name = ProtocolParser.ReadString(stream);
						continue;
					}
					case 104: {
						instance.Level = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 114: {
						instance.ResourcesLooted.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					}
					case 122: {
						if(instance.BaseLocation == null)
							instance.BaseLocation = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.BaseLocation);
						continue;
					}
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				switch (key.Field) {
					case 0:
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						case 16: {
						if(key.WireType != Wire.LengthDelimited)
							break;
						instance.ConsumablesAwarded.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
						case 17: {
						if(key.WireType != Wire.LengthDelimited)
							break;
						instance.HeroName = ProtocolParser.ReadString(stream);
						continue;
					}
						case 18: {
						if(key.WireType != Wire.Varint)
							break;
						instance.HeroLevelWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
						case 19: {
						if(key.WireType != Wire.Varint)
							break;
						instance.HeroBoostedStatIds.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					}
						case 20: {
						if(key.WireType != Wire.Varint)
							break;
						instance.ResearchBoostedStatIds.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					}
						case 21: {
						if(key.WireType != Wire.Varint)
							break;
						instance.EnemyUnitsKilled = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					}
						case 22: {
						if(key.WireType != Wire.Varint)
							break;
						instance.EnemyTrapsDestroyed = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					}
						case 23: {
						if(key.WireType != Wire.Varint)
							break;
						instance.PlayerVisualWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
						case 24: {
						if(key.WireType != Wire.LengthDelimited)
							break;
						instance.MaterialList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					}
						case 25: {
						if(key.WireType != Wire.Varint)
							break;
						instance.EquipmentBoostedStatIds.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					}
					default:
						ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
		
		// Same overrun check as in the length-delimited reader.
		if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");

			return instance;
		}
		
		/// <summary>
		/// Serializes this instance into a new byte array.
		/// </summary>
		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		/// <summary>
		/// Writes fields in ascending field number with no outer length. Lists, strings and nested
		/// messages are written only when non-null, while numeric fields are always written, even
		/// at zero.
		/// </summary>
		public static void Serialize(Stream stream, IndividualBattleReport instance)
		{
			// BinaryWriter writes each double as eight little-endian bytes, the layout that wire
			// type 1 expects.
			BinaryWriter bw = new BinaryWriter(stream);
			// Borrows a scratch MemoryStream from ProtocolParser's shared stack, and it is pushed
			// back at the end of the method.
			var msField1 = ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
			stream.WriteByte(16);
			// The enum is cast through int first, so a negative value sign-extends to a ten-byte
			// varint.
			ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.ParticipantType);
			if(instance.UnitsStartedWith != null)
			{
				foreach(var i in instance.UnitsStartedWith)
				{
					stream.WriteByte(26);
					// A nested message's length must be written before its bytes. So the scratch
					// stream is cleared, the element is serialized into it, its length is measured
					// and written, and then its contents are copied after the prefix.
					msField1.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField1, i);
					var messageLengthField1 = (uint)msField1.Length;
					ProtocolParser.WriteUInt32(stream, messageLengthField1);
					msField1.WriteTo(stream);
				}
			}
			if(instance.UnitsEndedWith != null)
			{
				foreach(var i in instance.UnitsEndedWith)
				{
					stream.WriteByte(34);
					msField1.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField1, i);
					var messageLengthField1 = (uint)msField1.Length;
					ProtocolParser.WriteUInt32(stream, messageLengthField1);
					msField1.WriteTo(stream);
				}
			}
			if(instance.UnitsWounded != null)
			{
				foreach(var i in instance.UnitsWounded)
				{
					stream.WriteByte(42);
					msField1.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField1, i);
					var messageLengthField1 = (uint)msField1.Length;
					ProtocolParser.WriteUInt32(stream, messageLengthField1);
					msField1.WriteTo(stream);
				}
			}
			if(instance.TrapsStartedWith != null)
			{
				foreach(var i in instance.TrapsStartedWith)
				{
					stream.WriteByte(50);
					msField1.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField1, i);
					var messageLengthField1 = (uint)msField1.Length;
					ProtocolParser.WriteUInt32(stream, messageLengthField1);
					msField1.WriteTo(stream);
				}
			}
			if(instance.TrapsEndedWith != null)
			{
				foreach(var i in instance.TrapsEndedWith)
				{
					stream.WriteByte(58);
					msField1.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField1, i);
					var messageLengthField1 = (uint)msField1.Length;
					ProtocolParser.WriteUInt32(stream, messageLengthField1);
					msField1.WriteTo(stream);
				}
			}
			stream.WriteByte(65);
			bw.Write(instance.MightStart);
			stream.WriteByte(73);
			bw.Write(instance.MightEnd);
			stream.WriteByte(81);
			bw.Write(instance.MightLost);
			stream.WriteByte(89);
			bw.Write(instance.XpGained);
			if(instance.Name != null)
			{
				stream.WriteByte(98);
				// The length prefix counts UTF-8 bytes, not characters. For example, a
				// three-character string containing one two-byte character gets prefix 4.
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Name));
			}
			stream.WriteByte(104);
			// A negative Level becomes a ten-byte varint through the ulong cast, and the readers
			// cast it back to int.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.Level);
			if(instance.ResourcesLooted != null)
			{
				foreach(var i in instance.ResourcesLooted)
				{
					stream.WriteByte(114);
					msField1.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField1, i);
					var messageLengthField1 = (uint)msField1.Length;
					ProtocolParser.WriteUInt32(stream, messageLengthField1);
					msField1.WriteTo(stream);
				}
			}
			if(instance.BaseLocation != null)
			{
				// Written at most once, as a single length-prefixed nested message.
				stream.WriteByte(122);
				msField1.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.Serialize(msField1, instance.BaseLocation);
				var messageLengthField1 = (uint)msField1.Length;
				ProtocolParser.WriteUInt32(stream, messageLengthField1);
				msField1.WriteTo(stream);
			}
			if(instance.ConsumablesAwarded != null)
			{
				foreach(var i in instance.ConsumablesAwarded)
				{
					// Field 16 needs a two-byte varint key. 130 carries the low seven bits (2,
					// wire type 2) with the continuation bit set, and the second byte 1 adds 128,
					// giving 130 = 16*8+2.
					stream.WriteByte(130);
					stream.WriteByte(1);
					msField1.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField1, i);
					var messageLengthField1 = (uint)msField1.Length;
					ProtocolParser.WriteUInt32(stream, messageLengthField1);
					msField1.WriteTo(stream);
				}
			}
			if(instance.HeroName != null)
			{
				stream.WriteByte(138);
				stream.WriteByte(1);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.HeroName));
			}
			// 144,1 encodes key 144 = 18*8+0, which is field 18 as a varint.
			stream.WriteByte(144);
			stream.WriteByte(1);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.HeroLevelWodId);
			if(instance.HeroBoostedStatIds != null)
			{
				foreach(var i in instance.HeroBoostedStatIds)
				{
					// Each id gets its own key because the list is written unpacked, and the
					// readers read field 19 only as a varint.
					stream.WriteByte(152);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)i);
				}
			}
			if(instance.ResearchBoostedStatIds != null)
			{
				foreach(var i in instance.ResearchBoostedStatIds)
				{
					stream.WriteByte(160);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)i);
				}
			}
			// Written unconditionally, so a zero count still takes three bytes: two key bytes and
			// a one-byte varint.
			stream.WriteByte(168);
			stream.WriteByte(1);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.EnemyUnitsKilled);
			stream.WriteByte(176);
			stream.WriteByte(1);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.EnemyTrapsDestroyed);
			stream.WriteByte(184);
			stream.WriteByte(1);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerVisualWodId);
			if(instance.MaterialList != null)
			{
				foreach(var i in instance.MaterialList)
				{
					// 194,1 encodes key 194 = 24*8+2, which is field 24, length-delimited.
					stream.WriteByte(194);
					stream.WriteByte(1);
					msField1.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField1, i);
					var messageLengthField1 = (uint)msField1.Length;
					ProtocolParser.WriteUInt32(stream, messageLengthField1);
					msField1.WriteTo(stream);
				}
			}
			if(instance.EquipmentBoostedStatIds != null)
			{
				foreach(var i in instance.EquipmentBoostedStatIds)
				{
					stream.WriteByte(200);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)i);
				}
			}
			// Returns the scratch stream to the shared stack so the next serializer can reuse it.
			ProtocolParser.Stack.Push(msField1);
		}

		/// <summary>
		/// Serializes into a fresh MemoryStream and copies out its contents.
		/// </summary>
		public static byte[] SerializeToBytes(IndividualBattleReport instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Serializes the whole message first so its byte length is known, then writes that length
		/// as a varint prefix followed by the bytes. DeserializeLengthDelimited reads this layout
		/// back.
		/// </summary>
		public static void SerializeLengthDelimited (Stream stream, IndividualBattleReport instance)
		{
			var data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

	#endregion
	
	}
	
}
