/*
 * Converts a gathering march request between .NET objects and the protocol buffers wire format.
 * The request holds a required base position message, a target id and a hero id as varints, and a
 * repeated Quantity list. The same key dispatch appears in three readers, which stop at end of
 * stream, at a length read from the stream, or at a length the caller gives, and each merges into
 * the instance it is given. Serialize refuses to write without OwningBase, writes both id fields
 * even when they are zero, and uses a scratch buffer from ProtocolParser.Stack to size the nested
 * messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Worldmap;

namespace Com.Elroria.Millennium.Protobuf.Marches
{
	[Serializable]
	public class SendGatheringMarchRequest : IProtoBuf
	{
		/// <summary>
		/// Must be set before Serialize, yet the readers accept a message that lacks it and leave
		/// it null.
		/// </summary>
		public WorldMapObjectPosition OwningBase; // field order = 1

		public long TargetVeinId; // field order = 2

		public List<Quantity> UnitList; // field order = 3

		public long HeroId; // field order = 4

		/// <summary>
		/// Merges into this object, so entries already in UnitList stay and decoded ones are
		/// appended after them.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return SendGatheringMarchRequest.Deserialize(buffer, this);
		}

		/// <summary>
		/// Reads to end of stream, so the stream must contain only this one message.
		/// </summary>
		public static SendGatheringMarchRequest Deserialize(Stream stream)
		{
			SendGatheringMarchRequest instance = new SendGatheringMarchRequest();
			SendGatheringMarchRequest.Deserialize(stream, instance);
			return instance;
		}

		public static SendGatheringMarchRequest DeserializeLengthDelimited(Stream stream)
		{
			SendGatheringMarchRequest instance = new SendGatheringMarchRequest();
			SendGatheringMarchRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static SendGatheringMarchRequest DeserializeLength(Stream stream, int length)
		{
			SendGatheringMarchRequest instance = new SendGatheringMarchRequest();
			SendGatheringMarchRequest.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static SendGatheringMarchRequest Deserialize(byte[] buffer)
		{
			SendGatheringMarchRequest instance = new SendGatheringMarchRequest();
			using (MemoryStream ms = new MemoryStream(buffer))
				SendGatheringMarchRequest.Deserialize(ms, instance);
			return instance;
		}

		public static SendGatheringMarchRequest Deserialize(byte[] buffer, SendGatheringMarchRequest instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
				SendGatheringMarchRequest.Deserialize(ms, instance);
			return instance;
		}

		public static SendGatheringMarchRequest Deserialize(Stream stream, SendGatheringMarchRequest instance)
		{
			// Created on demand so key 26 can always append.
			if(instance.UnitList == null)
				instance.UnitList = new List<Quantity>();
			while (true)
			{
				int key = stream.ReadByte();
				if (key == -1)
				{
					break;
				}
				switch (key)
				{
					// Key 10 is field 1 with wire type 2. A repeated occurrence merges into the
					// existing position instead of replacing it.
					case 10:
						if (instance.OwningBase == null)
							instance.OwningBase = WorldMapObjectPosition.DeserializeLengthDelimited(stream);
						else
							WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
						continue;
					// Key 16 is field 2 with wire type 0. The 64-bit varint is cast to long, so
					// negative ids round-trip through their two's-complement form, and the last
					// occurrence wins.
					case 16:
						instance.TargetVeinId = (long) ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.UnitList.Add(Quantity.DeserializeLengthDelimited(stream));
						continue;
					// Key 32 is field 4 with wire type 0 and is read the same way as TargetVeinId.
					case 32:
						instance.HeroId = (long) ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Other first bytes are decoded as a full key, so longer field numbers and
						// mismatched wire types can be skipped. A field number of 0 stops parsing
						// with an exception.
						Key keyObject = ProtocolParser.ReadKey((byte)key, stream);
						uint field = keyObject.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, keyObject);
						continue;
				}
			}
			
			return instance;
		}
	
		public static SendGatheringMarchRequest DeserializeLengthDelimited(Stream stream, SendGatheringMarchRequest instance)
		{
			if(instance.UnitList == null)
				instance.UnitList = new List<Quantity>();
			// Example: a prefix byte 0x07 read at position 0 leaves Position at 1, giving a limit
			// of 8. Fields are read until Position is exactly 8, and overshooting throws.
			long length = (long)ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int key = stream.ReadByte();
				if (key == -1)
				{
					// Running out of bytes before the limit means the framed message was cut
					// short.
					throw new EndOfStreamException();
				}
				switch (key)
				{
					case 10:
						if (instance.OwningBase == null)
							instance.OwningBase = WorldMapObjectPosition.DeserializeLengthDelimited(stream);
						else
							WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
						continue;
					case 16:
						instance.TargetVeinId = (long) ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.UnitList.Add(Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.HeroId = (long) ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key keyObject = ProtocolParser.ReadKey((byte)key, stream);
						uint field = keyObject.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, keyObject);
						continue;
				}
			}
			
			return instance;
		}
	
		/// <summary>
		/// The caller supplies the byte count. Reading stops exactly at Position plus length and
		/// needs a stream that supports Position.
		/// </summary>
		public static SendGatheringMarchRequest DeserializeLength(Stream stream, int length, SendGatheringMarchRequest instance)
		{
			if(instance.UnitList == null)
				instance.UnitList = new List<Quantity>();
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int key = stream.ReadByte();
				if (key == -1)
				{
					throw new EndOfStreamException();
				}
				switch (key)
				{
					case 10:
						if (instance.OwningBase == null)
							instance.OwningBase = WorldMapObjectPosition.DeserializeLengthDelimited(stream);
						else
							WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
						continue;
					case 16:
						instance.TargetVeinId = (long) ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.UnitList.Add(Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.HeroId = (long) ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key keyObject = ProtocolParser.ReadKey((byte)key, stream);
						uint field = keyObject.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, keyObject);
						continue;
				}
			}
			
			return instance;
		}

		public byte[] ToBytes()
		{
			return SendGatheringMarchRequest.SerializeToBytes(this);
		}

		/// <summary>
		/// Writes fields in order 1 to 4. Only OwningBase is mandatory, while both ids are always
		/// written, so a zero id still costs two bytes.
		/// </summary>
		public static void Serialize(Stream stream, SendGatheringMarchRequest instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			// The check comes before any byte is written, so a missing OwningBase leaves the
			// output stream untouched.
			if(instance.OwningBase == null)
				throw new ProtocolBufferException("OwningBase is required by the proto specification.");
			stream.WriteByte(10);
			msField.SetLength(0);
			// The position is encoded into the scratch buffer first because its length must go on
			// the wire ahead of its bytes.
			WorldMapObjectPosition.Serialize(msField, instance.OwningBase);
			uint LengthOwn = (uint)msField.Length;
			ProtocolParser.WriteUInt32(stream, LengthOwn);
			msField.WriteTo(stream);

			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong) instance.TargetVeinId);

			// A null list and an empty list both produce no key 26 entries. Each Quantity gets its
			// own key and length prefix.
			if (instance.UnitList != null)
			{
				foreach(Quantity i in instance.UnitList)
				{
				stream.WriteByte(26);
				msField.SetLength(0);
				Quantity.Serialize(msField, i);
				uint LengthUni = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, LengthUni);
				msField.WriteTo(stream);
				}
			}

			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (ulong) instance.HeroId);
			
			// Hands the scratch buffer back to the shared stack for reuse.
			ProtocolParser.Stack.Push(msField);
		}	
		
		public static byte[] SerializeToBytes(SendGatheringMarchRequest instance)
		{
			using(var ms = new MemoryStream())
			{
				SendGatheringMarchRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	
		/// <summary>
		/// Builds the whole body in memory to learn its length, then writes the varint length and
		/// the body, matching what DeserializeLengthDelimited reads.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, SendGatheringMarchRequest instance)
		{
			byte[] data = SendGatheringMarchRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	
	}

}
