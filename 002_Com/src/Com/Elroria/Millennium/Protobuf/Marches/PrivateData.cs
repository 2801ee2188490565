/*
 * Converts a march's private data between objects and the protocol buffer wire format. The
 * Deserialize entry points create or accept an instance and lead into three field loops that
 * differ only in where they stop: at end of stream, at the end of a varint length prefix, or at a
 * length the caller passes. Each loop dispatches on the first key byte, reads nested Army and Stat
 * messages through their own length-delimited readers, and skips unknown fields. Serialize writes
 * fields 1 to 6 in order, sizing each nested message in a scratch MemoryStream taken from the
 * shared ProtocolParser stack.
 */
using pbc = global::SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Marches
{
	/// <summary>
	/// Each key byte below is the field number × 8 plus the wire type, so 10, 18 and 26 are fields
	/// 1–3 as length-delimited messages and 32, 40 and 48 are fields 4–6 as varints.
	/// </summary>
	[global::System.Serializable]
	public class PrivateData : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1; when already set, a later occurrence is merged into the existing object instead
		/// of replacing it.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Military.Army Army;
		/// <summary>
		/// Fields 2 and 3 are repeated: each occurrence on the wire adds one Stat, and reading into
		/// an instance that already holds items appends to them.
		/// </summary>
		public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat> MarchCoefStats;
		public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat> CarryingResources;
		/// <summary>
		/// Field 4, carried as an unsigned varint; the casts let negative values round-trip, e.g.
		/// -1 is written as 18446744073709551615 in ten bytes and read back as -1.
		/// </summary>
		public long HeroId;
		public bool CanBeRecalled;
		public bool CanSpeedUp;
		
		public PrivateData()
		{
		}
		
		/// <summary>
		/// Fills this existing object from the whole buffer, so list fields gain items rather than
		/// being reset.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{ return Deserialize(buffer, this); }
		
public static PrivateData Deserialize(global::System.IO.Stream stream)
		{ var i = new PrivateData(); Deserialize(stream, i); return i; }
		
		/// <summary>
		/// Expects a varint byte count before the message and consumes exactly that many bytes,
		/// leaving the stream at whatever follows.
		/// </summary>
		public static PrivateData DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new PrivateData();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PrivateData DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new PrivateData();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
public static PrivateData Deserialize(byte[] buffer)
		{
			var instance = new PrivateData();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PrivateData Deserialize(byte[] buffer, PrivateData instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads until ReadByte reports end of stream, so the message must fill the rest of the
		/// stream; absent fields keep their current values.
		/// </summary>
		public static PrivateData Deserialize(global::System.IO.Stream stream, PrivateData instance)
		{
			// The lists are created before the loop so the repeated-field cases can add without
			// null checks; the constructor leaves them null.
			if(instance.MarchCoefStats == null)
				instance.MarchCoefStats = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if(instance.CarryingResources == null)
				instance.CarryingResources = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			
			while (true)
			{
				// Only single-byte keys match the cases; keys for field 16 and above take more
				// than one byte and reach the default case.
				var key = stream.ReadByte();
				if(key == -1)
					break;
				switch(key)
				{
					
					case 10:
						if(instance.Army == null)
							instance.Army = Com.Elroria.Millennium.Protobuf.Military.Army.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Military.Army.DeserializeLengthDelimited(stream, instance.Army);
						continue;
					case 18:
						instance.MarchCoefStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.CarryingResources.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.HeroId = (long)pbc::ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.CanBeRecalled = pbc::ProtocolParser.ReadBool(stream);
						continue;
					case 48:
						instance.CanSpeedUp = pbc::ProtocolParser.ReadBool(stream);
						continue;
					default:
						// Decodes the full key starting from the byte already consumed, then skips
						// the value by its wire type; field 0 is never valid, so it signals a
						// misaligned or corrupt stream.
						var field = pbc::ProtocolParser.ReadKey((byte)key, stream);
						if(field.Field == 0)
							throw new pbc::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						pbc::ProtocolParser.SkipKey(stream, field);
						continue;
				}
			}
			return instance;
		}
		
		public static PrivateData DeserializeLengthDelimited(global::System.IO.Stream stream, PrivateData instance)
		{
			if(instance.MarchCoefStats == null)
				instance.MarchCoefStats = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if(instance.CarryingResources == null)
				instance.CarryingResources = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();

			// The limit becomes an absolute position: if the prefix says 5 and the stream stands
			// at 100 after it, parsing stops at 105. This needs a stream that supports Position.
			long limit = (long)pbc::ProtocolParser.ReadUInt32(stream);
      
			limit += stream.Position;
			while (true)
			{
				// Landing exactly on the limit ends the message; being past it means a nested read
				// consumed bytes beyond the declared length.
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				// Inside a declared length, running out of data is an error rather than a normal
				// end.
				var key = stream.ReadByte();
				if(key == -1)
					throw new global::System.IO.EndOfStreamException();
				switch(key)
				{
					
					case 10:
						if(instance.Army == null)
							instance.Army = Com.Elroria.Millennium.Protobuf.Military.Army.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Military.Army.DeserializeLengthDelimited(stream, instance.Army);
						continue;
					case 18:
						instance.MarchCoefStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.CarryingResources.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.HeroId = (long)pbc::ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.CanBeRecalled = pbc::ProtocolParser.ReadBool(stream);
						continue;
					case 48:
						instance.CanSpeedUp = pbc::ProtocolParser.ReadBool(stream);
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
		
		public static PrivateData DeserializeLength(global::System.IO.Stream stream, int length, PrivateData instance)
		{
			if(instance.MarchCoefStats == null)
				instance.MarchCoefStats = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if(instance.CarryingResources == null)
				instance.CarryingResources = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			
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
						if(instance.Army == null)
							instance.Army = Com.Elroria.Millennium.Protobuf.Military.Army.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Military.Army.DeserializeLengthDelimited(stream, instance.Army);
						continue;
					case 18:
						instance.MarchCoefStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.CarryingResources.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.HeroId = (long)pbc::ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.CanBeRecalled = pbc::ProtocolParser.ReadBool(stream);
						continue;
					case 48:
						instance.CanSpeedUp = pbc::ProtocolParser.ReadBool(stream);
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
		/// Army and null lists are omitted, while the three scalar fields are always written, even
		/// when zero or false.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, PrivateData instance)
		{
			var msField = pbc::ProtocolParser.Stack.Pop();
			if (instance.Army != null)
			{
				stream.WriteByte(10);
				// Clearing matters because one buffer is reused for every nested message; its
				// length after writing is the exact prefix, e.g. a 12-byte Stat in field 2 becomes
				// key 18, length 12, then its 12 bytes.
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Military.Army.Serialize(msField, instance.Army);
				uint sizeArmy = (uint)msField.Length;
				pbc::ProtocolParser.WriteUInt32(stream, sizeArmy);
				msField.WriteTo(stream);
			}
			if(instance.MarchCoefStats != null)
			foreach(var element in instance.MarchCoefStats)
			{
				stream.WriteByte(18);
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, element);
				uint sizeMarchCoefStats = (uint)msField.Length;
				pbc::ProtocolParser.WriteUInt32(stream, sizeMarchCoefStats);
				msField.WriteTo(stream);
			}
			if(instance.CarryingResources != null)
			foreach(var element in instance.CarryingResources)
			{
				stream.WriteByte(26);
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, element);
				uint sizeCarryingResources = (uint)msField.Length;
				pbc::ProtocolParser.WriteUInt32(stream, sizeCarryingResources);
				msField.WriteTo(stream);
			}
			stream.WriteByte(32);
			pbc::ProtocolParser.WriteUInt64(stream, (ulong)instance.HeroId);
			stream.WriteByte(40);
			pbc::ProtocolParser.WriteBool(stream, instance.CanBeRecalled);
			stream.WriteByte(48);
			pbc::ProtocolParser.WriteBool(stream, instance.CanSpeedUp);
			// Returns the scratch buffer to the shared stack for later Serialize calls.
			pbc::ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(PrivateData instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Serializes into a temporary array first because the length prefix must be known before
		/// the body; a 7-byte body is written as the varint 7 followed by those bytes.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, PrivateData instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			pbc::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

	}
	
}
