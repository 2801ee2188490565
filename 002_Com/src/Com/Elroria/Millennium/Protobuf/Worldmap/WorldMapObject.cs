/*
 * Converts a world-map object between its field values and the Protocol Buffers wire format, using
 * the SilentOrbit ProtocolParser helpers for varints, keys and skipping. Each read entry point
 * funnels into one of three loops that differ only in where they stop: at end of stream, at a
 * length prefix read from the stream, or at a length given by the caller. Each loop dispatches on
 * the one-byte key, merges nested messages into any instance already present, and skips unknown
 * fields. Writing emits fields in ascending field order. Each nested message is first sized in a
 * pooled scratch stream so its length prefix can go before it.
 */
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	/// <summary>
	/// Field 1 (Position) must be set when writing. Fields 2 to 4 are plain integers that are
	/// always written. Fields 5 to 11 are optional nested messages, written only when non-null, and
	/// several of them may be set together.
	/// </summary>
	[System.Serializable]
	public class WorldMapObject : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, key byte 10, which is 1 &lt;&lt; 3 | wire type 2 (length-delimited); Serialize
		/// throws ProtocolBufferException if it is null.
		/// </summary>
		public WorldMapPosition Position;
		/// <summary>
		/// Fields 2 to 4 use keys 16, 24 and 32 (wire type 0, varint). Each int is widened to ulong
		/// on write and cut back to 32 bits on read. So -1 goes out as the 64-bit value
		/// 0xFFFFFFFFFFFFFFFF and comes back as -1.
		/// </summary>
		public int WodId;
		public long Id;
		public int Version;
		/// <summary>
		/// Fields 5 to 11 use keys 42, 50, 58, 66, 74, 82 and 90, each field &lt;&lt; 3 | 2. Null
		/// means the field is absent, so it is skipped on write and stays null after a read that
		/// does not contain it.
		/// </summary>
		public PlayerBaseData PlayerBaseData;
		public UnrevealedVeinData UnrevealedVeinData;
		public UnrevealedTreasureData UnrevealedTreasureData;
		public RevealedVeinData RevealedVeinData;
		public RevealedTreasureData RevealedTreasureData;
		public EncampmentData EncampmentData;
		public MercenaryBaseData MercenaryBaseData;
		
		/// <summary>
		/// Fills this existing instance instead of a new one, so fields missing from buffer keep
		/// their current values and nested messages are merged.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		
		/// <summary>
		/// Reads until the stream ends, so the stream must hold exactly this one message with
		/// nothing after it.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject Deserialize(Stream stream)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject();
			Deserialize(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Expects a varint length prefix before the message, the framing that
		/// SerializeLengthDelimited writes; the stream must support Position.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject DeserializeLengthDelimited(Stream stream)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// For a message with no prefix whose byte length the caller already knows.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject DeserializeLength(Stream stream, int length)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		/// <summary>
		/// Treats the whole array as one message with no length prefix.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject Deserialize(byte[] buffer)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject Deserialize(byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Merges into instance. A scalar field seen twice keeps the last value, and a nested
		/// message seen twice is merged into the object already there rather than replaced.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject Deserialize(Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject instance)
		{
			while (true)
			{
				// End of stream is only checked between fields, so -1 here is the normal way this
				// loop ends.
				var key = stream.ReadByte();
				if (key == -1)
					break;
				switch (key)
				{
					// Keys for fields above 15 take more than one byte, so their first byte never
					// matches a case and they land here too. ReadKey continues the varint from
					// this byte, and SkipKey then discards the value according to its wire type.
					default:
						{
							var keyStruct = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
							// Field number 0 is not valid in the wire format, so it signals
							// misaligned or corrupt input rather than an unknown field.
							if (keyStruct.Field == 0)
								throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyStruct);
							continue;
						}
					case 10:
						// When Position already exists, the new bytes are merged into that object
						// instead of replacing it; the same pattern repeats for every nested field
						// below.
						if (instance.Position == null)
							instance.Position = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.Position);
						continue;
					case 16:
						// The cast keeps the low 32 bits, so a negative int that was sign-extended
						// to 64 bits on write comes back unchanged.
						instance.WodId = ((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 24:
						// Reinterprets the 64 bits as signed, the inverse of the (ulong) cast in
						// Serialize.
						instance.Id = ((long)ProtocolParser.ReadUInt64(stream));
						continue;
					case 32:
						instance.Version = ((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 42:
						if (instance.PlayerBaseData == null)
							instance.PlayerBaseData = global::Com.Elroria.Millennium.Protobuf.Worldmap.PlayerBaseData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.PlayerBaseData.DeserializeLengthDelimited(stream, instance.PlayerBaseData);
						continue;
					case 50:
						if (instance.UnrevealedVeinData == null)
							instance.UnrevealedVeinData = global::Com.Elroria.Millennium.Protobuf.Worldmap.UnrevealedVeinData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.UnrevealedVeinData.DeserializeLengthDelimited(stream, instance.UnrevealedVeinData);
						continue;
					case 58:
						if (instance.UnrevealedTreasureData == null)
							instance.UnrevealedTreasureData = global::Com.Elroria.Millennium.Protobuf.Worldmap.UnrevealedTreasureData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.UnrevealedTreasureData.DeserializeLengthDelimited(stream, instance.UnrevealedTreasureData);
						continue;
					case 66:
						if (instance.RevealedVeinData == null)
							instance.RevealedVeinData = global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinData.DeserializeLengthDelimited(stream, instance.RevealedVeinData);
						continue;
					case 74:
						if (instance.RevealedTreasureData == null)
							instance.RevealedTreasureData = global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData.DeserializeLengthDelimited(stream, instance.RevealedTreasureData);
						continue;
					case 82:
						if (instance.EncampmentData == null)
							instance.EncampmentData = global::Com.Elroria.Millennium.Protobuf.Worldmap.EncampmentData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.EncampmentData.DeserializeLengthDelimited(stream, instance.EncampmentData);
						continue;
					case 90:
						if (instance.MercenaryBaseData == null)
							instance.MercenaryBaseData = global::Com.Elroria.Millennium.Protobuf.Worldmap.MercenaryBaseData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.MercenaryBaseData.DeserializeLengthDelimited(stream, instance.MercenaryBaseData);
						continue;
				}
				
			}
			
			return instance;
		}
		
		/// <summary>
		/// Uses the same dispatch as the Stream overload, but bounded. The prefix is read as a
		/// 32-bit varint, and the loop stops once the stream has advanced exactly that many bytes,
		/// so any bytes after the message are left unread.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject DeserializeLengthDelimited(Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject instance)
		{
			long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			// Example: a prefix of 12, read when Position is then 5, gives a limit of 17; keys are
			// read while Position is below 17.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					// Landing past the limit means the last field ran over the declared length, so
					// it is treated as corrupt.
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				
				var key = stream.ReadByte();
				// Unlike the unbounded loop, here the stream ending before the limit is an error,
				// because the prefix promised more bytes.
				if (key == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (key)
				{
					default:
						{
							var keyStruct = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
							if (keyStruct.Field == 0)
								throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyStruct);
							continue;
						}
					case 10:
						if (instance.Position == null)
							instance.Position = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.Position);
						continue;
					case 16:
						instance.WodId = ((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 24:
						instance.Id = ((long)ProtocolParser.ReadUInt64(stream));
						continue;
					case 32:
						instance.Version = ((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 42:
						if (instance.PlayerBaseData == null)
							instance.PlayerBaseData = global::Com.Elroria.Millennium.Protobuf.Worldmap.PlayerBaseData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.PlayerBaseData.DeserializeLengthDelimited(stream, instance.PlayerBaseData);
						continue;
					case 50:
						if (instance.UnrevealedVeinData == null)
							instance.UnrevealedVeinData = global::Com.Elroria.Millennium.Protobuf.Worldmap.UnrevealedVeinData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.UnrevealedVeinData.DeserializeLengthDelimited(stream, instance.UnrevealedVeinData);
						continue;
					case 58:
						if (instance.UnrevealedTreasureData == null)
							instance.UnrevealedTreasureData = global::Com.Elroria.Millennium.Protobuf.Worldmap.UnrevealedTreasureData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.UnrevealedTreasureData.DeserializeLengthDelimited(stream, instance.UnrevealedTreasureData);
						continue;
					case 66:
						if (instance.RevealedVeinData == null)
							instance.RevealedVeinData = global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinData.DeserializeLengthDelimited(stream, instance.RevealedVeinData);
						continue;
					case 74:
						if (instance.RevealedTreasureData == null)
							instance.RevealedTreasureData = global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData.DeserializeLengthDelimited(stream, instance.RevealedTreasureData);
						continue;
					case 82:
						if (instance.EncampmentData == null)
							instance.EncampmentData = global::Com.Elroria.Millennium.Protobuf.Worldmap.EncampmentData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.EncampmentData.DeserializeLengthDelimited(stream, instance.EncampmentData);
						continue;
					case 90:
						if (instance.MercenaryBaseData == null)
							instance.MercenaryBaseData = global::Com.Elroria.Millennium.Protobuf.Worldmap.MercenaryBaseData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.MercenaryBaseData.DeserializeLengthDelimited(stream, instance.MercenaryBaseData);
						continue;
				}
				
			}
			
			return instance;
		}
		
		/// <summary>
		/// Same bounded loop as DeserializeLengthDelimited, but the length comes from the caller
		/// instead of from the stream. A length of 0 returns instance untouched.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject DeserializeLength(Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject instance)
		{
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				
				var key = stream.ReadByte();
				if (key == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (key)
				{
					default:
						{
							var keyStruct = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
							if (keyStruct.Field == 0)
								throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyStruct);
							continue;
						}
					case 10:
						if (instance.Position == null)
							instance.Position = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.Position);
						continue;
					case 16:
						instance.WodId = ((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 24:
						instance.Id = ((long)ProtocolParser.ReadUInt64(stream));
						continue;
					case 32:
						instance.Version = ((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 42:
						if (instance.PlayerBaseData == null)
							instance.PlayerBaseData = global::Com.Elroria.Millennium.Protobuf.Worldmap.PlayerBaseData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.PlayerBaseData.DeserializeLengthDelimited(stream, instance.PlayerBaseData);
						continue;
					case 50:
						if (instance.UnrevealedVeinData == null)
							instance.UnrevealedVeinData = global::Com.Elroria.Millennium.Protobuf.Worldmap.UnrevealedVeinData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.UnrevealedVeinData.DeserializeLengthDelimited(stream, instance.UnrevealedVeinData);
						continue;
					case 58:
						if (instance.UnrevealedTreasureData == null)
							instance.UnrevealedTreasureData = global::Com.Elroria.Millennium.Protobuf.Worldmap.UnrevealedTreasureData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.UnrevealedTreasureData.DeserializeLengthDelimited(stream, instance.UnrevealedTreasureData);
						continue;
					case 66:
						if (instance.RevealedVeinData == null)
							instance.RevealedVeinData = global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinData.DeserializeLengthDelimited(stream, instance.RevealedVeinData);
						continue;
					case 74:
						if (instance.RevealedTreasureData == null)
							instance.RevealedTreasureData = global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData.DeserializeLengthDelimited(stream, instance.RevealedTreasureData);
						continue;
					case 82:
						if (instance.EncampmentData == null)
							instance.EncampmentData = global::Com.Elroria.Millennium.Protobuf.Worldmap.EncampmentData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.EncampmentData.DeserializeLengthDelimited(stream, instance.EncampmentData);
						continue;
					case 90:
						if (instance.MercenaryBaseData == null)
							instance.MercenaryBaseData = global::Com.Elroria.Millennium.Protobuf.Worldmap.MercenaryBaseData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.MercenaryBaseData.DeserializeLengthDelimited(stream, instance.MercenaryBaseData);
						continue;
				}
				
			}
			
			return instance;
		}
		
		/// <summary>
		/// Same as SerializeToBytes(this); throws ProtocolBufferException when Position is null.
		/// </summary>
		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		/// <summary>
		/// Writes the fields in field-number order with no outer length prefix;
		/// SerializeLengthDelimited adds that.
		/// </summary>
		public static void Serialize(Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject instance)
		{
			// Borrows a scratch stream from ProtocolParser's shared stack. It is reused for every
			// nested field in this call and pushed back at the end.
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Position == null)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Position is required by the proto specification.");
			stream.WriteByte(10);
			// A nested message's length must be written before its bytes. So it is first
			// serialized into the scratch stream, which SetLength(0) empties so bytes from an
			// earlier field cannot leak in. The scratch stream is then measured, its length
			// written as a prefix, and its bytes copied out with WriteTo.
			msField.SetLength(0);
			global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.Serialize(msField, instance.Position);
			uint PositionLength = (uint)msField.Length;
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, PositionLength);
			msField.WriteTo(stream);
			
			// The three integer fields are written even when zero, so they always appear in the
			// output.
			stream.WriteByte(16);
			// A negative WodId is sign-extended by the ulong cast, so -1 takes a 10-byte varint
			// rather than 5.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.WodId);
			
			stream.WriteByte(24);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
			
			stream.WriteByte(32);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Version);
			
			// Optional nested messages are written only when non-null, each with the same
			// measure-then-copy steps as Position.
			if (instance.PlayerBaseData != null)
			{
				stream.WriteByte(42);
				msField.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.Worldmap.PlayerBaseData.Serialize(msField, instance.PlayerBaseData);
				uint PlayerBaseDataLength = (uint)msField.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, PlayerBaseDataLength);
				msField.WriteTo(stream);
			}
			
			if (instance.UnrevealedVeinData != null)
			{
				stream.WriteByte(50);
				msField.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.Worldmap.UnrevealedVeinData.Serialize(msField, instance.UnrevealedVeinData);
				uint UnrevealedVeinDataLength = (uint)msField.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, UnrevealedVeinDataLength);
				msField.WriteTo(stream);
			}
			
			if (instance.UnrevealedTreasureData != null)
			{
				stream.WriteByte(58);
				msField.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.Worldmap.UnrevealedTreasureData.Serialize(msField, instance.UnrevealedTreasureData);
				uint UnrevealedTreasureDataLength = (uint)msField.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, UnrevealedTreasureDataLength);
				msField.WriteTo(stream);
			}
			
			if (instance.RevealedVeinData != null)
			{
				stream.WriteByte(66);
				msField.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinData.Serialize(msField, instance.RevealedVeinData);
				uint RevealedVeinDataLength = (uint)msField.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, RevealedVeinDataLength);
				msField.WriteTo(stream);
			}
			
			if (instance.RevealedTreasureData != null)
			{
				stream.WriteByte(74);
				msField.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedTreasureData.Serialize(msField, instance.RevealedTreasureData);
				uint RevealedTreasureDataLength = (uint)msField.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, RevealedTreasureDataLength);
				msField.WriteTo(stream);
			}
			
			if (instance.EncampmentData != null)
			{
				stream.WriteByte(82);
				msField.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.Worldmap.EncampmentData.Serialize(msField, instance.EncampmentData);
				uint EncampmentDataLength = (uint)msField.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, EncampmentDataLength);
				msField.WriteTo(stream);
			}
			
			if (instance.MercenaryBaseData != null)
			{
				stream.WriteByte(90);
				msField.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.Worldmap.MercenaryBaseData.Serialize(msField, instance.MercenaryBaseData);
				uint MercenaryBaseDataLength = (uint)msField.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, MercenaryBaseDataLength);
				msField.WriteTo(stream);
			}
			
			// Returns the scratch stream to the shared stack so later Serialize calls can reuse
			// it.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}
		
		/// <summary>
		/// Uses a fresh MemoryStream, so the array holds exactly this message with no length
		/// prefix.
		/// </summary>
		public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Serializes to a byte array first to learn the size, then writes that size as a varint
		/// prefix followed by the bytes. For example, a 300-byte message gets the two-byte prefix
		/// AC 02, which DeserializeLengthDelimited reads back.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
