/*
 * Reads and writes a response message with four fields, all encoded as length-delimited protobuf:
 * an error sub-message (field 1), an alliance sub-message (field 2), and two repeated lists of
 * sub-messages (fields 3 and 4). The three Deserialize loops share the same per-field switch and
 * differ only in how they find the end: the end of the stream, a length prefix they read, or a
 * length the caller gives. Before reading, each loop makes sure both lists exist, so they are
 * non-null afterwards even when no entry arrived, and new entries are appended to whatever the
 * lists already hold. Serialize writes each sub-message into a pooled scratch stream to learn its
 * length, then writes the tag, the length and the bytes.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.General
{
	#region Enums
	#endregion
	

 	[global::System.Serializable]
	public class AllianceProfileQueryResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Null means the field is absent; Serialize then writes nothing for it.
		/// </summary>
		public ErrorMessage Error;
		public Com.Elroria.Millennium.Protobuf.Alliance.Alliance Alliance;
		/// <summary>
		/// Each element travels as its own field-3 entry, and decoding keeps their order.
		/// </summary>
		public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat> ProfileStats;
		public global::System.Collections.Generic.List<AllianceMightRanking> MightLeaderboardEntries;
		
		/// <summary>
		/// Merges into this instance: sub-messages that are already set are updated in place and
		/// list entries are appended. Calling it twice with the same buffer therefore doubles both
		/// lists.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		
		public static AllianceProfileQueryResponse Deserialize(global::System.IO.Stream stream)
		{
			var instance = new AllianceProfileQueryResponse();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static AllianceProfileQueryResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			AllianceProfileQueryResponse instance = new AllianceProfileQueryResponse();
			AllianceProfileQueryResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		
		public static AllianceProfileQueryResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			AllianceProfileQueryResponse instance = new AllianceProfileQueryResponse();
			AllianceProfileQueryResponse.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static AllianceProfileQueryResponse Deserialize(byte[] buffer)
		{
			var instance = new AllianceProfileQueryResponse();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static AllianceProfileQueryResponse Deserialize(byte[] buffer, AllianceProfileQueryResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static AllianceProfileQueryResponse Deserialize(global::System.IO.Stream stream, AllianceProfileQueryResponse instance)
		{
			// The lists are created before the loop so that the Add calls below never meet a null
			// list; lists that already exist are kept and added to.
			if (instance.ProfileStats == null)
				instance.ProfileStats = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if (instance.MightLeaderboardEntries == null)
				instance.MightLeaderboardEntries = new global::System.Collections.Generic.List<AllianceMightRanking>();
			while (true)
			{
				int key = stream.ReadByte();
				switch (key)
				{
					case -1: // stream ended
						return instance;
						// 0x0a is field 1 with wire type 2 (length-delimited): (1 << 3) | 2 = 10.
						case 0x0a: // field Error 1 //
						// If Error is already set, a repeated occurrence is merged into the
						// existing object through the instance overload instead of replacing it.
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
						// 0x12 = (2 << 3) | 2 = 18, the Alliance field, merged the same way as
						// Error.
						case 0x12: // field Alliance 2 //
						if(instance.Alliance == null)
							instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
						continue;
						// 0x1a = (3 << 3) | 2 = 26; each occurrence adds exactly one Stat.
						case 0x1a: // field ProfileStats 3 List<Com.Elroria.Millennium.Protobuf.Commons.Stat> //
						instance.ProfileStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
						// 0x22 = (4 << 3) | 2 = 34; each occurrence adds one ranking entry.
						case 0x22: // field MightLeaderboardEntries 4 List<AllianceMightRanking> //
						instance.MightLeaderboardEntries.Add(AllianceMightRanking.DeserializeLengthDelimited(stream));
						continue;
						default:
						// Unrecognised fields are skipped, so extra fields from the sender do not
						// stop the read.
						var key2 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
						if(key2.Field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key2);
						continue;
				}
			}
		}
		
		/// <summary>
		/// Each nested read consumes its own length prefix and body, so the limit check at the top
		/// of the loop sees the position after a whole field and catches any overrun.
		/// </summary>
		public static AllianceProfileQueryResponse DeserializeLengthDelimited(global::System.IO.Stream stream, AllianceProfileQueryResponse instance)
		{
			if (instance.ProfileStats == null)
				instance.ProfileStats = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if (instance.MightLeaderboardEntries == null)
				instance.MightLeaderboardEntries = new global::System.Collections.Generic.List<AllianceMightRanking>();
			// Example: a prefix of 10, read while the position becomes 4, gives a limit of 14.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if(stream.Position >= limit) {
					if(stream.Position == limit) {
						return instance;
					}
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int key = stream.ReadByte();
				// Ending before the limit means the message is truncated.
				if (key == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (key)
				{
						case 0x0a: // field Error 1 //
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
						case 0x12: // field Alliance 2 //
						if(instance.Alliance == null)
							instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
						continue;
						case 0x1a: // field ProfileStats 3 List<Com.Elroria.Millennium.Protobuf.Commons.Stat> //
						instance.ProfileStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
						case 0x22: // field MightLeaderboardEntries 4 List<AllianceMightRanking> //
						instance.MightLeaderboardEntries.Add(AllianceMightRanking.DeserializeLengthDelimited(stream));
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
		
		public static AllianceProfileQueryResponse DeserializeLength(global::System.IO.Stream stream, int length, AllianceProfileQueryResponse instance)
		{
			if (instance.ProfileStats == null)
				instance.ProfileStats = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if (instance.MightLeaderboardEntries == null)
				instance.MightLeaderboardEntries = new global::System.Collections.Generic.List<AllianceMightRanking>();
			// The caller gives the length, so no prefix is read from the stream.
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
						case 0x0a: // field Error 1 //
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
						case 0x12: // field Alliance 2 //
						if(instance.Alliance == null)
							instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
						continue;
						case 0x1a: // field ProfileStats 3 List<Com.Elroria.Millennium.Protobuf.Commons.Stat> //
						instance.ProfileStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
						case 0x22: // field MightLeaderboardEntries 4 List<AllianceMightRanking> //
						instance.MightLeaderboardEntries.Add(AllianceMightRanking.DeserializeLengthDelimited(stream));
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
		
		public static void Serialize(global::System.IO.Stream stream, AllianceProfileQueryResponse instance)
		{
			// A scratch stream is borrowed from the shared pool and reused for every sub-message;
			// it is pushed back at the end of the method.
			var stack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(0x0a);
				// Clearing the scratch stream drops the previous field's bytes, so the length
				// measured below covers this field only.
				stack.SetLength(0L);
				ErrorMessage.Serialize(stack, instance.Error); uint ErrorLength = (uint)stack.Length;
				// The length goes before the bytes: an Error that serializes to 3 bytes is written
				// as 0x0a 0x03 followed by those 3 bytes.
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ErrorLength);
				// Copies the scratch bytes just measured into the output, right after their
				// length.
				stack.WriteTo(stream);
			}
			if (instance.Alliance != null)
			{
				stream.WriteByte(0x12);
				stack.SetLength(0L);
				Com.Elroria.Millennium.Protobuf.Alliance.Alliance.Serialize(stack, instance.Alliance); uint AllianceLength = (uint)stack.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, AllianceLength);
				stack.WriteTo(stream);
			}
			if (instance.ProfileStats != null)
			{
				// Each element gets its own tag and length rather than one packed block; an empty
				// list writes nothing.
				foreach(var elem in instance.ProfileStats)
				{
					stream.WriteByte(0x1a);
					stack.SetLength(0L);
					Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(stack, elem); uint ProfileStatsLength = (uint)stack.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ProfileStatsLength);
					stack.WriteTo(stream);
				}
			}
			// Same pattern as ProfileStats, using tag 0x22 for each ranking entry.
			if (instance.MightLeaderboardEntries != null)
			{
				foreach(var elem in instance.MightLeaderboardEntries)
				{
					stream.WriteByte(0x22);
					stack.SetLength(0L);
					AllianceMightRanking.Serialize(stack, elem); uint MightLeaderboardEntriesLength = (uint)stack.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, MightLeaderboardEntriesLength);
					stack.WriteTo(stream);
				}
			}
			// Returns the scratch stream to the pool so that later Serialize calls can reuse it.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(stack);
		}
		
		/// <summary>
		/// Produces the bare message bytes with no length prefix in front.
		/// </summary>
		public static byte[] SerializeToBytes(AllianceProfileQueryResponse instance)
		{
			using(var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, AllianceProfileQueryResponse instance)
		{
			// The whole message is built first, because its byte count must be written before it.
			var data = AllianceProfileQueryResponse.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		#region Nested classes
		#endregion
	}
	
}
