/*
 * Converts a pairing of a player message with a floating-point might value between objects and the
 * protocol buffer wire format. The player travels as field 1, a length-delimited nested message
 * read through Player's own reader, and might as field 2 with wire type 1, eight raw bytes handled
 * by a BinaryReader or BinaryWriter over the same stream. The Deserialize overloads feed three
 * loops that stop at end of stream, at a varint length prefix, or at a caller-given length.
 * Serialize sizes the nested player in a scratch buffer from the shared ProtocolParser stack.
 */
using pbc = global::SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Player
{
	[global::System.Serializable]
	public class PlayerWithMight : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1; Serialize throws when it is null, while reading leaves it null if the field is
		/// absent.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Player.Player Player;
		/// <summary>
		/// Field 2, always written, so even 0.0 costs nine bytes: the key 17 and eight data bytes.
		/// </summary>
		public double Might;
		
		public PlayerWithMight()
		{
		}
		
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{ return Deserialize(buffer, this); }
		
public static PlayerWithMight Deserialize(global::System.IO.Stream stream)
		{ var i = new PlayerWithMight(); Deserialize(stream, i); return i; }
		
		public static PlayerWithMight DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new PlayerWithMight();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PlayerWithMight DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new PlayerWithMight();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
public static PlayerWithMight Deserialize(byte[] buffer)
		{
			var instance = new PlayerWithMight();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PlayerWithMight Deserialize(byte[] buffer, PlayerWithMight instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PlayerWithMight Deserialize(global::System.IO.Stream stream, PlayerWithMight instance)
		{

            // The reader wraps the same stream, so ReadDouble consumes the eight bytes that follow
            // key 17 in place; all other reads go to the stream directly.
            var br = new global::System.IO.BinaryReader(stream);
			while (true)
			{
				var key = stream.ReadByte();
				if(key == -1)
					break;
				switch(key)
				{
					
					case 10:
						if(instance.Player == null)
							instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
						continue;
					// Key 17 is field 2 with wire type 1 (64-bit); BinaryReader reads a double as
					// eight little-endian bytes, the protocol buffer layout for double.
					case 17:
						instance.Might = br.ReadDouble();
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
		
		public static PlayerWithMight DeserializeLengthDelimited(global::System.IO.Stream stream, PlayerWithMight instance)
		{

            global::System.IO.BinaryReader br = new global::System.IO.BinaryReader(stream);
			// The prefix is read from the stream, not through the BinaryReader, and the limit
			// becomes absolute by adding the position after it.
			long limit = (long)pbc::ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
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
						if(instance.Player == null)
							instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
						continue;
					case 17:
						instance.Might = br.ReadDouble();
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
		
		public static PlayerWithMight DeserializeLength(global::System.IO.Stream stream, int length, PlayerWithMight instance)
		{

            global::System.IO.BinaryReader br = new global::System.IO.BinaryReader(stream);
			// The caller-supplied length bounds the read directly; no prefix is consumed.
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
						if(instance.Player == null)
							instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
						continue;
					case 17:
						instance.Might = br.ReadDouble();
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
		/// Writes field 1 then field 2; a null Player aborts with an exception because field 1 is
		/// treated as required.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, PlayerWithMight instance)
		{

            var bw = new global::System.IO.BinaryWriter(stream);
			var msField = pbc::ProtocolParser.Stack.Pop();
			if (instance.Player == null) throw new pbc::ProtocolBufferException("Player is required by the proto specification.");
			stream.WriteByte(10);
			msField.SetLength(0);
			Com.Elroria.Millennium.Protobuf.Player.Player.Serialize(msField, instance.Player);
			// The nested size is known only after serializing into the scratch buffer, e.g. a
			// 40-byte player is written as key 10, length 40, then the 40 bytes.
			uint sizePlayer = (uint)msField.Length;
			pbc::ProtocolParser.WriteUInt32(stream, sizePlayer);
			msField.WriteTo(stream);
			stream.WriteByte(17);
			// BinaryWriter writes the double as eight little-endian bytes, the fixed 64-bit layout
			// that key 17 announces.
			bw.Write(instance.Might);
			pbc::ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(PlayerWithMight instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Serializes to a temporary array first so the total length can precede the body.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, PlayerWithMight instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			pbc::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

	}
	
}
