/*
 * Reads and writes a protocol buffers message with repeated lists of player base data, updated
 * marches, removed marches, players and alliances, plus one optional private-data message. Every
 * deserialize entry point leads to one of two loops: a read-to-end loop, or ReadUntil, which stops
 * at a length limit. Both loops hand each key byte to ReadKnownField and pass any byte it does not
 * recognize to SkipUnknown. Every serialize entry point leads to Serialize, which writes fields in
 * field-number order. Each nested message goes out as a key byte, then a varint length, then its
 * bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Alliance;
namespace Com.Elroria.Millennium.Protobuf.Player
{
	[Serializable]
	public class PlayerPrivateUpdateNotice : SilentOrbit.ProtocolBuffers.IProtoBuf
{
		/// <summary>
		/// Repeated fields. Decoding appends to these lists and never clears them, so an instance
		/// that is reused accumulates entries from every buffer read into it.
		/// </summary>
		public List<PlayerBasePrivateNoticeData> PlayerBaseData;
		public List<Marches.UpdatedMarch> UpdatedMarch;
		public List<Marches.RemovedMarch> RemovedMarch;
		public List<Player> Players;
		/// <summary>
		/// Singular embedded message. It stays null when field 5 is absent, and any later
		/// occurrence of field 5 merges into it instead of replacing it.
		/// </summary>
		public PlayerPrivateNoticeData PlayerPrivateData;
		public List<Alliance.Alliance> Alliances;

		public PlayerPrivateUpdateNotice()
		{
		}

		/// <summary>
		/// Decodes into this same object, so list entries already present are kept and new ones are
		/// appended after them.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return PlayerPrivateUpdateNotice.Deserialize(buffer, this);
		}

		public static PlayerPrivateUpdateNotice Deserialize(Stream stream)
		{
			PlayerPrivateUpdateNotice instance = new PlayerPrivateUpdateNotice();
			Deserialize(stream, instance);
			return instance;
		}

		public static PlayerPrivateUpdateNotice DeserializeLengthDelimited(Stream stream)
		{
			PlayerPrivateUpdateNotice instance = new PlayerPrivateUpdateNotice();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PlayerPrivateUpdateNotice DeserializeLength(Stream stream, int length)
		{
			PlayerPrivateUpdateNotice instance = new PlayerPrivateUpdateNotice();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PlayerPrivateUpdateNotice Deserialize(byte[] buffer)
		{
			PlayerPrivateUpdateNotice instance = new PlayerPrivateUpdateNotice();
			using (MemoryStream ms = new MemoryStream(buffer))
			{
				Deserialize((Stream)ms, instance);
			}
			return instance;
		}

		public static PlayerPrivateUpdateNotice Deserialize(byte[] buffer, PlayerPrivateUpdateNotice instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
			{
				Deserialize((Stream)ms, instance);
			}
			return instance;
		}

		/// <summary>
		/// Reads fields until the stream ends, with no length bound, so the message must fill the
		/// rest of the stream.
		/// </summary>
		public static PlayerPrivateUpdateNotice Deserialize(Stream stream, PlayerPrivateUpdateNotice instance)
		{
			// Creates any null lists first, so ReadKnownField can call Add without null checks.
			EnsureLists(instance);
			while (true)
			{
				// Reaching the end of the stream between fields is the normal way to stop,
				// signalled by ReadByte returning -1.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				if (ReadKnownField(stream, keyByte, instance))
				{
					continue;
				}
				SkipUnknown(stream, keyByte);
			}
			return instance;
		}

		/// <summary>
		/// Expects a varint byte count before the message body. The stream must support Position.
		/// </summary>
		public static PlayerPrivateUpdateNotice DeserializeLengthDelimited(Stream stream, PlayerPrivateUpdateNotice instance)
		{
			EnsureLists(instance);
			long limit = ProtocolParser.ReadUInt32(stream);
			// Turns the count into an absolute end position. For example, a prefix of 20 that
			// leaves the stream at position 100 gives a limit of 120.
			limit += stream.Position;
			ReadUntil(stream, limit, instance);
			return instance;
		}

		public static PlayerPrivateUpdateNotice DeserializeLength(Stream stream, int length, PlayerPrivateUpdateNotice instance)
		{
			EnsureLists(instance);
			long limit = stream.Position + length;
			ReadUntil(stream, limit, instance);
			return instance;
		}

		static void EnsureLists(PlayerPrivateUpdateNotice instance)
		{
			if (instance.PlayerBaseData == null)
			{
				instance.PlayerBaseData = new List<PlayerBasePrivateNoticeData>();
			}
			if (instance.UpdatedMarch == null)
			{
				instance.UpdatedMarch = new List<Marches.UpdatedMarch>();
			}
			if (instance.RemovedMarch == null)
			{
				instance.RemovedMarch = new List<Marches.RemovedMarch>();
			}
			if (instance.Players == null)
			{
				instance.Players = new List<Player>();
			}
			if (instance.Alliances == null)
			{
				instance.Alliances = new List<Alliance.Alliance>();
			}
		}

		/// <summary>
		/// Consumes fields until the stream sits exactly at limit. A nested read that overruns the
		/// limit throws, and a stream that ends before the limit throws EndOfStreamException.
		/// </summary>
		static void ReadUntil(Stream stream, long limit, PlayerPrivateUpdateNotice instance)
		{
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
					{
						break;
					}
					throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					throw new EndOfStreamException();
				}
				if (ReadKnownField(stream, keyByte, instance))
				{
					continue;
				}
				SkipUnknown(stream, keyByte);
			}
		}

		/// <summary>
		/// Each key byte is (field number &lt;&lt; 3) | wire type, so 10, 18, 26, 34, 42 and 50 are
		/// fields 1 to 6 with wire type 2, length-delimited. Returns false for any other byte,
		/// including the first byte of a multi-byte key for fields above 15, so the caller skips
		/// those.
		/// </summary>
		static bool ReadKnownField(Stream stream, int keyByte, PlayerPrivateUpdateNotice instance)
		{
			switch (keyByte)
			{
				case 10:
					instance.PlayerBaseData.Add(PlayerBasePrivateNoticeData.DeserializeLengthDelimited(stream));
					return true;
				case 18:
					instance.UpdatedMarch.Add(Marches.UpdatedMarch.DeserializeLengthDelimited(stream));
					return true;
				case 26:
					instance.RemovedMarch.Add(Marches.RemovedMarch.DeserializeLengthDelimited(stream));
					return true;
				case 34:
					instance.Players.Add(Player.DeserializeLengthDelimited(stream));
					return true;
				// The first occurrence of field 5 creates the object, and later occurrences decode
				// on top of it.
				case 42:
					if (instance.PlayerPrivateData == null)
					{
						instance.PlayerPrivateData = PlayerPrivateNoticeData.DeserializeLengthDelimited(stream);
					}
					else
					{
						PlayerPrivateNoticeData.DeserializeLengthDelimited(stream, instance.PlayerPrivateData);
					}
					return true;
				case 50:
					instance.Alliances.Add(Alliance.Alliance.DeserializeLengthDelimited(stream));
					return true;
			}
			return false;
		}

		/// <summary>
		/// Decodes the full key, reading further bytes when the key spans several, then discards
		/// the field's value according to its wire type.
		/// </summary>
		static void SkipUnknown(Stream stream, int keyByte)
		{
			Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
			// Field number 0 is never valid in protocol buffers, so reaching it means the stream
			// is misaligned or corrupt.
			if (key.Field == 0)
			{
				throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
			}
			ProtocolParser.SkipKey(stream, key);
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		/// <summary>
		/// Null lists and a null PlayerPrivateData are left out of the output, and empty lists
		/// write nothing.
		/// </summary>
		public static void Serialize(Stream stream, PlayerPrivateUpdateNotice instance)
		{
			// Borrows a shared scratch stream so each nested message can be measured first,
			// because its length prefix must be written before its bytes.
			MemoryStream msField = ProtocolParser.Stack.Pop();
			if (instance.PlayerBaseData != null)
			{
				foreach (PlayerBasePrivateNoticeData item in instance.PlayerBaseData)
				{
					stream.WriteByte((byte)10);
					// Resets the scratch buffer so the length written next counts only this item's
					// bytes.
					msField.SetLength(0);
					PlayerBasePrivateNoticeData.Serialize(msField, item);
					ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
					msField.WriteTo(stream);
				}
			}
			if (instance.UpdatedMarch != null)
			{
				foreach (Marches.UpdatedMarch item in instance.UpdatedMarch)
				{
					stream.WriteByte((byte)18);
					msField.SetLength(0);
					Marches.UpdatedMarch.Serialize(msField, item);
					ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
					msField.WriteTo(stream);
				}
			}
			if (instance.RemovedMarch != null)
			{
				foreach (Marches.RemovedMarch item in instance.RemovedMarch)
				{
					stream.WriteByte((byte)26);
					msField.SetLength(0);
					Marches.RemovedMarch.Serialize(msField, item);
					ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
					msField.WriteTo(stream);
				}
			}
			if (instance.Players != null)
			{
				foreach (Player item in instance.Players)
				{
					stream.WriteByte((byte)34);
					msField.SetLength(0);
					Player.Serialize(msField, item);
					ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
					msField.WriteTo(stream);
				}
			}
			if (instance.PlayerPrivateData != null)
			{
				stream.WriteByte((byte)42);
				msField.SetLength(0);
				PlayerPrivateNoticeData.Serialize(msField, instance.PlayerPrivateData);
				ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
				msField.WriteTo(stream);
			}
			if (instance.Alliances != null)
			{
				foreach (Alliance.Alliance item in instance.Alliances)
				{
					stream.WriteByte((byte)50);
					msField.SetLength(0);
					Alliance.Alliance.Serialize(msField, item);
					ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
					msField.WriteTo(stream);
				}
			}
			// Returns the scratch stream so later serialize calls can reuse it.
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(PlayerPrivateUpdateNotice instance)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Writes a varint byte count and then the body, the form that DeserializeLengthDelimited
		/// reads back.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PlayerPrivateUpdateNotice instance)
		{
			byte[] data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
}
