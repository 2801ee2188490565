/*
 * Reads and writes one protocol-buffer message holding a map location, a march id, a list of
 * individual battle reports, an elapsed-seconds count, a report id and a scenario type. The three
 * stream decoders share one tag switch and differ only in where reading stops: at end of stream,
 * at a varint length prefix, or at a length the caller passes in. Each decoder first sets
 * ScenarioType to PLAYER_BASE_ATTACK and makes sure BattleReports exists. It then overwrites
 * scalars, merges Location and appends reports as their tags arrive. Serialize writes the fields
 * in tag order and borrows a scratch MemoryStream from ProtocolParser.Stack to size nested
 * messages.
 */
namespace Com.Elroria.Millennium.Protobuf.Military {

	[global::System.Serializable]
	public class BattleUpdateNotice : SilentOrbit.ProtocolBuffers.IProtoBuf {

		/// <summary>
		/// Field 1, a nested length-delimited message; if it is already set, decoding merges into
		/// the existing object instead of replacing it.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition Location;
		public long MarchId;
		/// <summary>
		/// Field 3, repeated; each occurrence is appended, so decoding into a reused instance keeps
		/// the reports already in the list.
		/// </summary>
		public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Military.IndividualBattleReport> BattleReports;
		/// <summary>
		/// Field 4, a varint stored as long, so a negative value travels as its 64-bit
		/// two's-complement pattern.
		/// </summary>
		public long SecondsSinceBattleOccured;
		/// <summary>
		/// Field 6; Serialize throws if this is null.
		/// </summary>
		public string ReportId;
		/// <summary>
		/// Field 7; decoding sets PLAYER_BASE_ATTACK before reading, so a message without tag 56
		/// ends up with that value.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Mail.ScenarioType ScenarioType;

		//Implements SilentOrbit.ProtocolBuffers.IProtoBuf
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }
	
		/// <summary>
		/// Treats everything up to the end of the stream as one message, with no length prefix.
		/// </summary>
		public static BattleUpdateNotice Deserialize(global::System.IO.Stream stream)
		{ BattleUpdateNotice instance = new BattleUpdateNotice(); Deserialize(stream, instance); return instance; }
		
		/// <summary>
		/// Expects a varint length prefix in front of the message body.
		/// </summary>
		public static BattleUpdateNotice DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			BattleUpdateNotice instance = new BattleUpdateNotice(); DeserializeLengthDelimited(stream, instance); return instance;
		}
		
		/// <summary>
		/// Reads exactly length bytes as the body; no prefix is read.
		/// </summary>
		public static BattleUpdateNotice DeserializeLength(global::System.IO.Stream stream, int length)
		{
			BattleUpdateNotice instance = new BattleUpdateNotice(); DeserializeLength(stream, length, instance); return instance;
		}
		
		/// <summary>
		/// The whole buffer is taken as one unprefixed message.
		/// </summary>
		public static BattleUpdateNotice Deserialize(byte[] buffer)
		{ BattleUpdateNotice instance = new BattleUpdateNotice(); using (var ms = new global::System.IO.MemoryStream(buffer)) Deserialize(ms, instance); return instance;
 
		}
		
		/// <summary>
		/// Fills the given instance in place; ToObject relies on this.
		/// </summary>
		public static BattleUpdateNotice Deserialize(byte[] buffer, BattleUpdateNotice instance)
		{ using (var ms = new global::System.IO.MemoryStream(buffer)) Deserialize(ms, instance); return instance; }
		
		public static BattleUpdateNotice Deserialize(global::System.IO.Stream stream, BattleUpdateNotice instance)
		{
			if (instance.BattleReports==null)
				instance.BattleReports = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Military.IndividualBattleReport>();
			instance.ScenarioType = Com.Elroria.Millennium.Protobuf.Mail.ScenarioType.PLAYER_BASE_ATTACK;
			while (true)
			{
				// Each tag is the field number times 8 plus the wire type: 10 is field 1 with type
				// 2 (length-delimited), 16 is field 2 with type 0 (varint), and 50 is field 6 with
				// type 2. All six known tags are below 128, so one byte holds them. Here a -1 at a
				// tag boundary is the normal end of input.
				int key = stream.ReadByte();
				if (key == -1)
				{
					break;
				}
				switch (key)
				{
					case 10:
                        //LUMP : Location
																	if (instance.Location == null)
										instance.Location = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
									else
										Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.Location);
						continue;
					case 16:
                        //UINT64 : MarchId
																			instance.MarchId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
                        //LUMPED : BattleReports
												instance.BattleReports.Add(IndividualBattleReport.DeserializeLengthDelimited(stream));
						continue;
					case 32:
                        //UINT64 : SecondsSinceBattleOccured
																			instance.SecondsSinceBattleOccured = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 50:
                        //STRING : ReportId
																			instance.ReportId = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 56:
                        //VARINT : ScenarioType
																			instance.ScenarioType = (Com.Elroria.Millennium.Protobuf.Mail.ScenarioType)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;

				}
				
				
				// Any other byte is taken as the first byte of a key. ReadKey decodes the rest of
				// a multi-byte key, such as field 5 or a field of 16 and above. SkipKey then
				// discards the value by its wire type, so unknown fields are passed over.
				var keyObj = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				// Field number 0 is never valid, so it means the reader is out of step with the
				// data.
				if (keyObj.Field == 0){throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyObj);
			}
			return instance;
		}
		
		public static BattleUpdateNotice DeserializeLengthDelimited(global::System.IO.Stream stream, BattleUpdateNotice instance)
		{
			if (instance.BattleReports==null)
				instance.BattleReports = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Military.IndividualBattleReport>();
			instance.ScenarioType = Com.Elroria.Millennium.Protobuf.Mail.ScenarioType.PLAYER_BASE_ATTACK;
			// The limit is the prefix value plus the position after the prefix. For example, a
			// prefix 0x05 read at position 0 leaves Position at 1, so the body is bytes 1 to 5 and
			// the limit is 6. The stream must support Position.
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int key = stream.ReadByte();
				if (key == -1)
				{
					// Running out of data inside a declared length means the message is cut short,
					// unlike the end-of-stream case in Deserialize.
					throw new global::System.IO.EndOfStreamException();
				}
				switch (key)
				{
					case 10:
                        //LUMP : Location
																	if (instance.Location == null)
										instance.Location = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
									else
										Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.Location);
						continue;
					case 16:
                        //UINT64 : MarchId
																			instance.MarchId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
                        //LUMPED : BattleReports
												instance.BattleReports.Add(IndividualBattleReport.DeserializeLengthDelimited(stream));
						continue;
					case 32:
                        //UINT64 : SecondsSinceBattleOccured
																			instance.SecondsSinceBattleOccured = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 50:
                        //STRING : ReportId
																			instance.ReportId = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 56:
                        //VARINT : ScenarioType
																			instance.ScenarioType = (Com.Elroria.Millennium.Protobuf.Mail.ScenarioType)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;

				}
				
				
				var keyObj = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				if (keyObj.Field == 0){throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyObj);
			}
			// A nested message or skipped value that crosses the boundary leaves Position past the
			// limit, and this check catches it.
			if (stream.Position != limit)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}
		
		public static BattleUpdateNotice DeserializeLength(global::System.IO.Stream stream, int length, BattleUpdateNotice instance)
		{
			if (instance.BattleReports==null)
				instance.BattleReports = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Military.IndividualBattleReport>();
			instance.ScenarioType = Com.Elroria.Millennium.Protobuf.Mail.ScenarioType.PLAYER_BASE_ATTACK;
			// Same bounding as the prefixed form, but the caller supplies the length.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int key = stream.ReadByte();
				if (key == -1)
				{
					throw new global::System.IO.EndOfStreamException();
				}
				switch (key)
				{
					case 10:
                        //LUMP : Location
																	if (instance.Location == null)
										instance.Location = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
									else
										Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.Location);
						continue;
					case 16:
                        //UINT64 : MarchId
																			instance.MarchId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
                        //LUMPED : BattleReports
												instance.BattleReports.Add(IndividualBattleReport.DeserializeLengthDelimited(stream));
						continue;
					case 32:
                        //UINT64 : SecondsSinceBattleOccured
																			instance.SecondsSinceBattleOccured = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 50:
                        //STRING : ReportId
																			instance.ReportId = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 56:
                        //VARINT : ScenarioType
																			instance.ScenarioType = (Com.Elroria.Millennium.Protobuf.Mail.ScenarioType)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;

				}
				
				
				var keyObj = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				if (keyObj.Field == 0){throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyObj);
			}
			if (stream.Position != limit)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}
		
	    public byte[] ToBytes()	{ return SerializeToBytes(this); }
	
		public static void Serialize(global::System.IO.Stream stream, BattleUpdateNotice instance)
		{
			// A single scratch stream is used for every nested message in this call and goes back
			// on the stack at the end.
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Location != null)
			{
				stream.WriteByte(10);
				// A nested message must be fully written before its length is known. It is
				// rendered into the cleared scratch stream, then the varint length and the bytes
				// are copied to the output.
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.Serialize(msField, instance.Location);
				uint length = (uint)msField.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
	
			
			// Scalars are written even when zero, so the output always carries tags 16, 32 and 56.
			// Location and BattleReports are left out when null.
			stream.WriteByte(16);
			
			// A negative MarchId becomes a ten-byte varint after the cast to ulong.
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream,(ulong)instance.MarchId);
	
			// A null list and an empty list both write nothing for field 3.
			if (instance.BattleReports != null)
			foreach(var item in instance.BattleReports)
			{
				stream.WriteByte(26);
				msField.SetLength(0);
				IndividualBattleReport.Serialize(msField, item);
				uint length = (uint)msField.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
	
			
			stream.WriteByte(32);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream,(ulong)instance.SecondsSinceBattleOccured);
	
			
			// This check runs after the earlier fields are written, so when it throws, the stream
			// already holds part of the message.
			if (instance.ReportId == null)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("ReportId is required by the proto specification.");
			stream.WriteByte(50);
			// WriteBytes puts a varint length in front of the UTF-8 bytes.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.ReportId));
	
			
			stream.WriteByte(56);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream,(ulong)instance.ScenarioType);
	
			// Hands the scratch stream back so later Serialize calls can reuse it.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}
		
		/// <summary>
		/// Produces one unprefixed message, the form that Deserialize(byte[]) reads back.
		/// </summary>
		public static byte[] SerializeToBytes(BattleUpdateNotice instance)
		{ using(var ms = new global::System.IO.MemoryStream()) { Serialize(ms, instance); return ms.ToArray(); } }
		
		/// <summary>
		/// Serializes to an array first because the length prefix must come before the body. The
		/// output is what DeserializeLengthDelimited expects.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, BattleUpdateNotice instance)
		{
			byte[] bytes = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
			stream.Write(bytes, 0, bytes.Length);
		}
	}

}
