/*
 * Holds the reply to sending a scouting march as a protocol buffer message: an optional error
 * (field 1), an optional march (field 2), a repeated list of Stat messages (field 3) and a shield
 * time in seconds (field 4). The class converts that message to and from bytes. The byte-array
 * entry points and those without an instance wrap three stream loops, which stop at end of stream,
 * at the end given by a varint length prefix, or after a length the caller passes in. Each loop
 * first makes sure StatList exists, then appends one Stat for each field 3 record. Serialize
 * borrows a scratch MemoryStream from ProtocolParser.Stack to measure embedded messages, and
 * returns it when done.
 */
namespace Com.Elroria.Millennium.Protobuf.Marches {
	[global::System.Serializable]
	public class SendScoutingMarchResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {
		public ErrorMessage Error;
		public March March;
		/// <summary>
		/// Stays null until a read or a caller sets it. The reads create an empty list first, and
		/// Serialize skips the list when it is null.
		/// </summary>
		public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
		/// <summary>
		/// Travels as a varint of the value cast to ulong, and Serialize writes it every time, even
		/// when it is zero.
		/// </summary>
		public long ShieldSecondsRemaining;

		public SendScoutingMarchResponse() {
		}
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			// Fills this existing object, so new stats are appended to any already in StatList,
			// and returns it through the IProtoBuf interface.
			return Deserialize(buffer, this);
		}
		
		public static SendScoutingMarchResponse Deserialize(global::System.IO.Stream stream)
		{
			SendScoutingMarchResponse instance = new SendScoutingMarchResponse();
			Deserialize(stream, instance);
			return instance;
		}

		public static SendScoutingMarchResponse DeserializeLengthDelimited(System.IO.Stream stream)
		{
			SendScoutingMarchResponse instance = new SendScoutingMarchResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static SendScoutingMarchResponse DeserializeLength(System.IO.Stream stream, int length)
		{
			SendScoutingMarchResponse instance = new SendScoutingMarchResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static SendScoutingMarchResponse Deserialize(byte[] buffer)
		{
			SendScoutingMarchResponse instance = new SendScoutingMarchResponse();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static SendScoutingMarchResponse Deserialize(byte[] buffer, SendScoutingMarchResponse instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static SendScoutingMarchResponse Deserialize(System.IO.Stream stream, SendScoutingMarchResponse instance)
		{
			// The list is created before the loop so that field 3 can append to it. A list that is
			// already present is kept, so reading into a reused instance adds to its earlier stats
			// instead of replacing them.
			if(instance.StatList == null)
				instance.StatList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				// In these one-byte keys, 10, 18 and 26 are fields 1, 2 and 3 with wire type 2
				// (length-prefixed), and 32 is field 4 with wire type 0 (varint). Other bytes go
				// on to the general key decoding below.
				switch(keyByte)
				{
					case 10:
                        if(instance.Error == null) {
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
							continue;
						}
						else {
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
							continue;
						}

					case 18:
                        if(instance.March == null) {
							instance.March = March.DeserializeLengthDelimited(stream);
							continue;
						}
						else {
							March.DeserializeLengthDelimited(stream, instance.March);
							continue;
						}

					case 26:
                        // Each occurrence of field 3 holds one Stat, so a list of n stats arrives
                        // as n separate records, which are appended in wire order.
                        instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;

					case 32:
						// The unsigned varint is cast back to long, so negative values round-trip:
						// -1 is sent as 0xFFFFFFFFFFFFFFFF and becomes -1 again here. If field 4
						// appears more than once, the last occurrence wins.
						instance.ShieldSecondsRemaining = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				// Multi-byte keys and unmatched wire types land here; field 0 is rejected, and any
				// other field is skipped whole.
				var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static SendScoutingMarchResponse DeserializeLengthDelimited(System.IO.Stream stream, SendScoutingMarchResponse instance)
		{
			if(instance.StatList == null)
				instance.StatList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			// The limit is the varint body length plus the current position. For example, a prefix
			// of 40 read leaving Position at 3 gives a limit of 43.
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				
				switch(keyByte)
				{
					case 10:
                        if(instance.Error == null) {
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
							continue;
						}
						else {
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
							continue;
						}

					case 18:
                        if(instance.March == null) {
							instance.March = March.DeserializeLengthDelimited(stream);
							continue;
						}
						else {
							March.DeserializeLengthDelimited(stream, instance.March);
							continue;
						}

					case 26:
                        instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;

					case 32:
						instance.ShieldSecondsRemaining = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			
			// A nested Stat or March read that overshot the limit is caught here, instead of
			// leaving the stream misaligned for the caller.
			if(stream.Position != limit)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}
		
		public static SendScoutingMarchResponse DeserializeLength(System.IO.Stream stream, int length, SendScoutingMarchResponse instance)
		{
			if(instance.StatList == null)
				instance.StatList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			// The caller gives the body length directly, so no prefix is read before the loop.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				
				switch(keyByte)
				{
					case 10:
                        if(instance.Error == null) {
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
							continue;
						}
						else {
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
							continue;
						}

					case 18:
                        if(instance.March == null) {
							instance.March = March.DeserializeLengthDelimited(stream);
							continue;
						}
						else {
							March.DeserializeLengthDelimited(stream, instance.March);
							continue;
						}

					case 26:
                        instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;

					case 32:
						instance.ShieldSecondsRemaining = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			
			if(stream.Position != limit)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}
	
	
		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		
		public static void Serialize(System.IO.Stream stream, SendScoutingMarchResponse instance)
		{
			// The scratch stream is borrowed from the shared ProtocolParser.Stack. It must be
			// pushed back after the last field so that other Serialize calls can reuse it.
			var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				uint msFieldLength = (uint)msField.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msFieldLength);
				msField.WriteTo(stream);
			}
			if (instance.March != null)
			{
				stream.WriteByte(18);
				msField.SetLength(0);
				March.Serialize(msField, instance.March);
				uint msFieldLength = (uint)msField.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msFieldLength);
				msField.WriteTo(stream);
			}
			// Each item gets its own key 26 and its own length prefix, which matches the reader
			// appending one Stat per record; an empty list writes nothing.
			if (instance.StatList != null)
			{
				foreach (var item in instance.StatList)
				{
					stream.WriteByte(26);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, item);
					uint msFieldLength = (uint)msField.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msFieldLength);
					msField.WriteTo(stream);
				}
			}
			// Written with no null or zero check. For example, 3600 becomes key byte 32 followed
			// by the varint 0x90 0x1C, and 0 still takes two bytes (32, 0x00).
			stream.WriteByte(32);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.ShieldSecondsRemaining);
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(SendScoutingMarchResponse instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(System.IO.Stream stream, SendScoutingMarchResponse instance)
		{
			// Serializes to an array first, because the length prefix has to be known before any
			// body byte is written.
			byte[] buffer = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
