/*
 * Converts a player-profile response message to and from the protocol buffers wire format, with
 * twelve fields keyed as fields 1 to 12. Three readers share one field loop: Deserialize reads
 * until the stream ends, DeserializeLengthDelimited first reads a varint length, and
 * DeserializeLength takes the length from the caller. The other overloads only create an instance
 * or wrap a byte array in a MemoryStream before calling them. Every reader merges into the given
 * instance: nested messages already present are updated in place, lists are appended to, and
 * scalars are overwritten. Serialize writes fields in field-number order, staging each nested
 * message in a pooled MemoryStream so its length can be written first.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.Text;
using Com.Elroria.Millennium.Protobuf.Equipment;

namespace Com.Elroria.Millennium.Protobuf.Player
{
	[global::System.Serializable]
	public class PlayerProfileQueryResponse : IProtoBuf
	{
		public ErrorMessage Error;
		public Player Player;
		/// <summary>
		/// Field 3, sent as a varint. Serialize sign-extends it to 64 bits and the readers truncate
		/// it back to 32, so negative ids round-trip.
		/// </summary>
		public int VisualWodId;
		public string Status;
		/// <summary>
		/// Might, Kills and Loyalty are fields 5, 6 and 7. Each is written as eight raw
		/// little-endian bytes (wire type 1) by BinaryWriter and read back by BinaryReader, never
		/// as a varint.
		/// </summary>
		public double Might;
		public double Kills;
		public double Loyalty;
		/// <summary>
		/// Repeated field 8, with each Stat on the wire being one entry. The readers create this
		/// list if it is null and then append to it, so deserializing twice into the same instance
		/// accumulates entries.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> ProfileStats;
		public Com.Elroria.Millennium.Protobuf.Alliance.Alliance Alliance;
		public Com.Elroria.Millennium.Protobuf.Hero.Hero Hero;
		public Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition BasePosition;
		public List<EquipmentSpec> EquippedEquipment;

        public PlayerProfileQueryResponse() 
        {
        }
		
		/// <summary>
		/// Decodes the buffer into this same object rather than a new one, so existing nested
		/// objects and list entries are kept and merged with what the buffer holds.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer) 
		{
			return Deserialize(buffer, this);
		}
		
		public static PlayerProfileQueryResponse Deserialize(Stream stream)
		{
			PlayerProfileQueryResponse instance = new PlayerProfileQueryResponse();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PlayerProfileQueryResponse DeserializeLengthDelimited(Stream stream)
		{
			PlayerProfileQueryResponse instance = new PlayerProfileQueryResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PlayerProfileQueryResponse DeserializeLength(Stream stream, int length)
		{
			PlayerProfileQueryResponse instance = new PlayerProfileQueryResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		/// <summary>
		/// Wraps the buffer in a MemoryStream and reads to its end, so the whole array must be one
		/// message with no length prefix.
		/// </summary>
		public static PlayerProfileQueryResponse Deserialize(byte[] buffer)
		{
			PlayerProfileQueryResponse instance = new PlayerProfileQueryResponse();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PlayerProfileQueryResponse Deserialize(byte[] buffer, PlayerProfileQueryResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads fields until the stream reports end of data, so the stream must hold exactly this
		/// message: any bytes after it are parsed as more fields. Reaching the end at the top of
		/// the loop is the normal way to finish, not an error.
		/// </summary>
		public static PlayerProfileQueryResponse Deserialize(Stream stream, PlayerProfileQueryResponse instance)
		{
			
			// Shares the stream's position with the ProtocolParser calls, so doubles and varints
			// are read in the order they appear. It is not disposed, because disposing it would
			// also close the stream.
			BinaryReader br = new BinaryReader(stream);
            // Repeated fields are appended with Add below, so both lists must exist before the
            // loop. An existing list is kept and extended.
            if(instance.ProfileStats == null)
                instance.ProfileStats = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            if(instance.EquippedEquipment == null)
                instance.EquippedEquipment = new List<EquipmentSpec>();
            while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				// Each case is a whole one-byte key, computed as field number times 8 plus wire
				// type. For example, 41 is field 5 with type 1 (64-bit), and 66 is field 8 with
				// type 2 (length-delimited). Keys for fields above 15 need two bytes and fall
				// through to the generic skip below.
				switch (keyByte)
				{
					case 10:
						// If the nested object already exists, it is filled in place, so any
						// values it holds that the stream omits stay as they were. Otherwise a new
						// object is read.
						if(instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if(instance.Player == null)
							instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
						continue;
					case 24:
						// The varint is read as 64 bits and then truncated. A written -1 arrives
						// as ten bytes decoding to 0xFFFFFFFFFFFFFFFF, and the cast keeps the low
						// 32 bits, giving -1 again.
						instance.VisualWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 34:
						instance.Status = ProtocolParser.ReadString(stream);
						continue;
					case 41:
						instance.Might = br.ReadDouble();
						continue;
					case 49:
						instance.Kills = br.ReadDouble();
						continue;
					case 57:
						instance.Loyalty = br.ReadDouble();
						continue;
					case 66:
						// Each occurrence of key 66 adds one more Stat, in stream order.
						instance.ProfileStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 74:
						if(instance.Alliance == null)
							instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
						continue;
					case 82:
						if(instance.Hero == null)
							instance.Hero = Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream, instance.Hero);
						continue;
					case 90:
						if(instance.BasePosition == null)
							instance.BasePosition = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.BasePosition);
						continue;
					case 98:
						instance.EquippedEquipment.Add(EquipmentSpec.DeserializeLengthDelimited(stream));
						continue;
				}
					
				// A key not handled above is decoded in full, since its first byte may start a
				// multi-byte varint key. Its value is then skipped according to its wire type, so
				// unknown fields are ignored rather than failing. Field 0 is never valid, so it
				// signals corrupt or misaligned data.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}

			return instance;
		}
				
		/// <summary>
		/// Reads a varint length prefix and then reads fields up to exactly that many bytes. The
		/// stream must support Position.
		/// </summary>
		public static PlayerProfileQueryResponse DeserializeLengthDelimited(Stream stream, PlayerProfileQueryResponse instance)
		{
			BinaryReader br = new BinaryReader(stream);
            if(instance.ProfileStats == null)
                instance.ProfileStats = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            if(instance.EquippedEquipment == null)
                instance.EquippedEquipment = new List<EquipmentSpec>();
            long limit = ProtocolParser.ReadUInt32(stream);
			// The limit is an absolute position. For example, a prefix of 20 read from position
			// 100 leaves the stream at 101, so the loop stops at 121.
			limit += stream.Position;
			while (true)
			{
				// Landing exactly on the limit ends the message. Passing it means a field's value
				// ran across the message boundary, which is reported as an error rather than
				// returned.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				// Unlike the unbounded reader, running out of data before the limit is an error,
				// because the prefix promised more bytes.
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if(instance.Player == null)
							instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
						continue;
					case 24:
						instance.VisualWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 34:
						instance.Status = ProtocolParser.ReadString(stream);
						continue;
					case 41:
						instance.Might = br.ReadDouble();
						continue;
					case 49:
						instance.Kills = br.ReadDouble();
						continue;
					case 57:
						instance.Loyalty = br.ReadDouble();
						continue;
					case 66:
                        instance.ProfileStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 74:
						if(instance.Alliance == null)
							instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
						continue;
					case 82:
						if(instance.Hero == null)
							instance.Hero = Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream, instance.Hero);
						continue;
					case 90:
						if(instance.BasePosition == null)
							instance.BasePosition = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.BasePosition);
						continue;
					case 98:
                        instance.EquippedEquipment.Add(EquipmentSpec.DeserializeLengthDelimited(stream));
						continue;
				}
					
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}

			return instance;
		}


		public static PlayerProfileQueryResponse DeserializeLength(Stream stream, int length, PlayerProfileQueryResponse instance)
		{
			BinaryReader br = new BinaryReader(stream);
            if(instance.ProfileStats == null)
                instance.ProfileStats = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            if(instance.EquippedEquipment == null)
                instance.EquippedEquipment = new List<EquipmentSpec>();
            // Works like the length-delimited reader, except the caller supplies the byte count,
            // so no prefix is read. With length 0 the loop exits at once, and the instance is
            // returned unchanged apart from its lists being created.
            long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if(instance.Player == null)
							instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
						continue;
					case 24:
						instance.VisualWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 34:
						instance.Status = ProtocolParser.ReadString(stream);
						continue;
					case 41:
						instance.Might = br.ReadDouble();
						continue;
					case 49:
						instance.Kills = br.ReadDouble();
						continue;
					case 57:
						instance.Loyalty = br.ReadDouble();
						continue;
					case 66:
						instance.ProfileStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 74:
						if(instance.Alliance == null)
							instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
						continue;
					case 82:
						if(instance.Hero == null)
							instance.Hero = Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream, instance.Hero);
						continue;
					case 90:
						if(instance.BasePosition == null)
							instance.BasePosition = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.BasePosition);
						continue;
					case 98:
						instance.EquippedEquipment.Add(EquipmentSpec.DeserializeLengthDelimited(stream));
						continue;
				}
					
                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}

			return instance;
		}
	
		
		public byte[] ToBytes()
		{
			return PlayerProfileQueryResponse.SerializeToBytes(this);
		}
		
		/// <summary>
		/// Writes fields 1 to 12 in order, with no length prefix for the message itself. Null
		/// nested objects, a null Status and null lists are left out, while the four numeric fields
		/// are always written, even when zero.
		/// </summary>
		public static void Serialize(Stream stream, PlayerProfileQueryResponse instance)
		{
			BinaryWriter bw = new BinaryWriter(stream);
            // A scratch buffer taken from ProtocolParser's shared pool and reused for every nested
            // message and list element. It is returned to the pool at the end of the method.
            MemoryStream ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Error != null)
            {
				// Nested messages are written as key, varint length, then bytes. The child is
				// first serialized into the cleared scratch buffer because its length must come
				// first and is only known afterwards. SetLength(0) discards the previous child's
				// bytes.
				stream.WriteByte(10);
                ms.SetLength(0);
                Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(ms, instance.Error);
                uint Errorkey = (uint)ms.Length;
                ProtocolParser.WriteUInt32(stream, Errorkey);
                ms.WriteTo(stream);
			}
			if (instance.Player != null)
            {
				stream.WriteByte(18);
                ms.SetLength(0);
                Com.Elroria.Millennium.Protobuf.Player.Player.Serialize(ms, instance.Player);
                uint Playerkey = (uint)ms.Length;
                ProtocolParser.WriteUInt32(stream, Playerkey);
                ms.WriteTo(stream);
			}

			// These fields are written unconditionally, so an empty instance still yields 29
			// bytes: key 24 plus a one-byte zero varint, then three keys each followed by eight
			// bytes of 0.0.
			stream.WriteByte(24);
			// The cast sign-extends a negative int, producing a ten-byte varint that the readers
			// truncate back.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.VisualWodId);
			if (instance.Status != null)
			{
				stream.WriteByte(34);
				// The string is encoded as UTF-8 and prefixed with its byte length, not its
				// character count.
				ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Status));
			}

			stream.WriteByte(41);
			bw.Write(instance.Might);

			stream.WriteByte(49);
			bw.Write(instance.Kills);

			stream.WriteByte(57);
			bw.Write(instance.Loyalty);

            // A null list writes nothing, the same as an empty one. Each element gets its own key
            // 66, so a list of three writes three separate entries.
            if(instance.ProfileStats != null)
            {
                foreach(var ProfileStatsElement in instance.ProfileStats)
                {
                    stream.WriteByte(66);
                    ms.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(ms, ProfileStatsElement);
                    uint ProfileStatskey = (uint)ms.Length;
                    ProtocolParser.WriteUInt32(stream, ProfileStatskey);
                    ms.WriteTo(stream);
                }
            }
			if (instance.Alliance != null)
            {
				stream.WriteByte(74);
                ms.SetLength(0);
                Com.Elroria.Millennium.Protobuf.Alliance.Alliance.Serialize(ms, instance.Alliance);
                uint Alliancekey = (uint)ms.Length;
                ProtocolParser.WriteUInt32(stream, Alliancekey);
                ms.WriteTo(stream);
			}
			if (instance.Hero != null)
            {
				stream.WriteByte(82);
                ms.SetLength(0);
                Com.Elroria.Millennium.Protobuf.Hero.Hero.Serialize(ms, instance.Hero);
                uint Herokey = (uint)ms.Length;
                ProtocolParser.WriteUInt32(stream, Herokey);
                ms.WriteTo(stream);
			}
			if (instance.BasePosition != null)
            {
				stream.WriteByte(90);
                ms.SetLength(0);
                Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.Serialize(ms, instance.BasePosition);
                uint BasePositionkey = (uint)ms.Length;
                ProtocolParser.WriteUInt32(stream, BasePositionkey);
                ms.WriteTo(stream);
			}
            if(instance.EquippedEquipment != null)
            {
                foreach(var EquippedEquipmentElement in instance.EquippedEquipment)
                {
                    stream.WriteByte(98);
                    ms.SetLength(0);
                    EquipmentSpec.Serialize(ms, EquippedEquipmentElement);
                    uint EquippedEquipmentkey = (uint)ms.Length;
                    ProtocolParser.WriteUInt32(stream, EquippedEquipmentkey);
                    ms.WriteTo(stream);
                }
            }
            // Returns the scratch buffer to the pool for the next Serialize call.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }
		
        /// <summary>
        /// Serializes into a fresh MemoryStream and copies its contents out. The result carries no
        /// length prefix.
        /// </summary>
        public static byte[] SerializeToBytes(PlayerProfileQueryResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				PlayerProfileQueryResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
        /// <summary>
        /// Serializes fully to bytes first so the length is known, then writes that length as a
        /// varint ahead of the message. DeserializeLengthDelimited reads this layout.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, PlayerProfileQueryResponse instance)
		{
			byte[] buffer = PlayerProfileQueryResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
