/*
 * Converts a player stats query response, an optional error plus a list of Stat entries, between
 * objects and the protocol buffer wire format. Every Deserialize overload ends in one of three
 * loops that stop at end of stream, at the end of a varint-prefixed length, or at a caller-given
 * length. Each loop handles key 10 (field 1, the error) and key 18 (field 2, one Stat per
 * occurrence) and skips any other field. Serialize frames each nested message through a scratch
 * buffer borrowed from the shared ProtocolParser stack so its length can be written before it.
 */
using pbc = global::SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Player
{
	[global::System.Serializable]
	public class PlayerStatsQueryResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1; it stays null when absent on the wire, and when already set a second occurrence
		/// is merged into the existing object.
		/// </summary>
		public ErrorMessage Error;
		/// <summary>
		/// Field 2, repeated; the constructor leaves it null, but every Deserialize path creates it
		/// before reading.
		/// </summary>
		public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
		
		public PlayerStatsQueryResponse()
		{
		}
		
		/// <summary>
		/// Reuses this object, so StatList keeps earlier items and gains the newly read ones.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{ return Deserialize(buffer, this); }
		
public static PlayerStatsQueryResponse Deserialize(global::System.IO.Stream stream)
		{ var i = new PlayerStatsQueryResponse(); Deserialize(stream, i); return i; }
		
		public static PlayerStatsQueryResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new PlayerStatsQueryResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PlayerStatsQueryResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new PlayerStatsQueryResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
public static PlayerStatsQueryResponse Deserialize(byte[] buffer)
		{
			var instance = new PlayerStatsQueryResponse();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PlayerStatsQueryResponse Deserialize(byte[] buffer, PlayerStatsQueryResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// An empty buffer or stream yields an empty StatList and leaves Error as it was.
		/// </summary>
		public static PlayerStatsQueryResponse Deserialize(global::System.IO.Stream stream, PlayerStatsQueryResponse instance)
		{
			if(instance.StatList == null)
				instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			
			while (true)
			{
				var key = stream.ReadByte();
				if(key == -1)
					break;
				switch(key)
				{
					
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						// Each occurrence is its own length-prefixed Stat, so three stats on the
						// wire mean three key-18 entries and three list items.
						instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					default:
						// Keys other than 10 and 18, including multi-byte keys of fields 16 and
						// up, are decoded here and their values skipped; a decoded field number of
						// 0 aborts the read.
						var field = pbc::ProtocolParser.ReadKey((byte)key, stream);
						if(field.Field == 0)
							throw new pbc::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						pbc::ProtocolParser.SkipKey(stream, field);
						continue;
				}
			}
			return instance;
		}
		
		public static PlayerStatsQueryResponse DeserializeLengthDelimited(global::System.IO.Stream stream, PlayerStatsQueryResponse instance)
		{
			if(instance.StatList == null)
				instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			
			// Reads the byte count first, then turns it into an absolute end position by adding
			// where the stream stands after the prefix.
			long limit = (long)pbc::ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Overshooting the end means a nested message read more than the enclosing length
				// allowed.
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				var key = stream.ReadByte();
				if(key == -1)
					throw new global::System.IO.EndOfStreamException();
				switch(key)
				{
					
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					default:
						var field = pbc::ProtocolParser.ReadKey((byte)key, stream);
						if(field.Field == 0)
							throw new pbc::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						pbc::ProtocolParser.SkipKey(stream, field);
						continue;
				}
			}
			return instance;
		}
		
		public static PlayerStatsQueryResponse DeserializeLength(global::System.IO.Stream stream, int length, PlayerStatsQueryResponse instance)
		{
			if(instance.StatList == null)
				instance.StatList = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			
			// With a length of 0 the loop ends at once, leaving StatList empty and Error
			// unchanged.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				var key = stream.ReadByte();
				if(key == -1)
					throw new global::System.IO.EndOfStreamException();
				switch(key)
				{
					
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					default:
						var field = pbc::ProtocolParser.ReadKey((byte)key, stream);
						if(field.Field == 0)
							throw new pbc::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						pbc::ProtocolParser.SkipKey(stream, field);
						continue;
				}
			}
			return instance;
		}
		
		
		public byte[] ToBytes() { return SerializeToBytes(this); }
		
		/// <summary>
		/// Error is written only when set; each StatList item becomes key 18, a varint length and
		/// the Stat body, so an empty or null list produces no bytes for field 2.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, PlayerStatsQueryResponse instance)
		{
			var msField = pbc::ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				uint sizeError = (uint)msField.Length;
				pbc::ProtocolParser.WriteUInt32(stream, sizeError);
				msField.WriteTo(stream);
			}
			if(instance.StatList != null)
			foreach(var element in instance.StatList)
			{
				stream.WriteByte(18);
				// Reset for each element because the same buffer holds each Stat in turn; its
				// Length after writing is the prefix value.
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, element);
				uint sizeStatList = (uint)msField.Length;
				pbc::ProtocolParser.WriteUInt32(stream, sizeStatList);
				msField.WriteTo(stream);
			}
			// Hands the scratch buffer back to the shared stack so later Serialize calls can take
			// it.
			pbc::ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(PlayerStatsQueryResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Prefixes the whole message with its byte count so DeserializeLengthDelimited can read it
		/// back out of a larger stream.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, PlayerStatsQueryResponse instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			pbc::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

	}
	
}
