/*
 * Encodes and decodes a request to march units from a base to occupy a map tile, as protocol
 * buffer bytes. It uses the same three read loops as the other march messages: to end of stream,
 * to a length prefix read from the stream, or to a length given by the caller. Each loop
 * dispatches on the key byte and skips fields it does not know. Serialize refuses to write a
 * message without both positions and always writes the hero id.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Marches;
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;
namespace Com.Elroria.Millennium.Protobuf.Marches
{
	[global::System.Serializable]
	public class SendOccupyTileMarchRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, key byte 10, length-delimited and required: Serialize throws if it is null.
		/// </summary>
		public WorldMapObjectPosition OwningBase;
		/// <summary>
		/// Field 2, key byte 18, also required by Serialize.
		/// </summary>
		public WorldMapPosition TileToOccupy;
		/// <summary>
		/// Field 3, key byte 26. Each element is its own length-prefixed entry on the wire, and
		/// reading appends to whatever the list already holds.
		/// </summary>
		public List<Quantity> UnitList;
		/// <summary>
		/// Field 4, key byte 32, a varint. A value of 0 is still written, as 0x20 0x00.
		/// </summary>
		public long HeroId;
		public SendOccupyTileMarchRequest()
		{
		}
		/// <summary>
		/// Merges the buffer into this instance, so calling it twice appends the units a second
		/// time.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return SendOccupyTileMarchRequest.Deserialize(buffer, this);
		}
		public static SendOccupyTileMarchRequest Deserialize(global::System.IO.Stream stream)
		{
			var instance = new SendOccupyTileMarchRequest();
			SendOccupyTileMarchRequest.Deserialize(stream, instance);
			return instance;
		}
		public static SendOccupyTileMarchRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			SendOccupyTileMarchRequest instance = new SendOccupyTileMarchRequest();
			SendOccupyTileMarchRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static SendOccupyTileMarchRequest DeserializeLength(global::System.IO.Stream stream, int length)
		{
			SendOccupyTileMarchRequest instance = new SendOccupyTileMarchRequest();
			SendOccupyTileMarchRequest.DeserializeLength(stream, length, instance);
			return instance;
		}
		public static SendOccupyTileMarchRequest Deserialize(byte[] buffer)
		{
			var instance = new SendOccupyTileMarchRequest();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				SendOccupyTileMarchRequest.Deserialize(ms, instance);
			return instance;
		}
		public static SendOccupyTileMarchRequest Deserialize(byte[] buffer, SendOccupyTileMarchRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				SendOccupyTileMarchRequest.Deserialize(ms, instance);
			return instance;
		}
		/// <summary>
		/// Treats everything up to end of stream as this message. An empty stream yields an
		/// instance with an empty unit list and default values.
		/// </summary>
		public static SendOccupyTileMarchRequest Deserialize(Stream stream, SendOccupyTileMarchRequest instance)
		{
			// Created up front because case 26 adds to it without a null check.
			if (instance.UnitList == null)
				instance.UnitList = new List<Quantity>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					case 10:
						// A repeated field 1 is merged into the position already read instead of
						// replacing it.
						if (instance.OwningBase == null)
							instance.OwningBase = WorldMapObjectPosition.DeserializeLengthDelimited(stream);
						else
							WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
						continue;
					case 18:
						if (instance.TileToOccupy == null)
							instance.TileToOccupy = WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							WorldMapPosition.DeserializeLengthDelimited(stream, instance.TileToOccupy);
						continue;
					case 26:
						instance.UnitList.Add(Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						// Read as an unsigned varint and cast back, so a negative id written by
						// Serialize comes back the same.
						instance.HeroId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				default:
					// Keys this switch does not list, including multi-byte keys, are decoded and
					// their values skipped, which lets newer senders add fields.
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			return instance;
		}
		public static SendOccupyTileMarchRequest DeserializeLengthDelimited(Stream stream, SendOccupyTileMarchRequest instance)
		{
			if (instance.UnitList == null)
				instance.UnitList = new List<Quantity>();
			// The prefix is counted from the position after it. For example, a prefix of 12 read
			// ending at position 4 sets the limit to 16.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Overshooting the limit means a nested length crossed the message boundary, which
				// is reported rather than ignored.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Running out of bytes before the limit means the message was cut short.
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						if (instance.OwningBase == null)
							instance.OwningBase = WorldMapObjectPosition.DeserializeLengthDelimited(stream);
						else
							WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
						continue;
					case 18:
						if (instance.TileToOccupy == null)
							instance.TileToOccupy = WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							WorldMapPosition.DeserializeLengthDelimited(stream, instance.TileToOccupy);
						continue;
					case 26:
						instance.UnitList.Add(Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.HeroId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				default:
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			return instance;
		}
		public static SendOccupyTileMarchRequest DeserializeLength(Stream stream, int length, SendOccupyTileMarchRequest instance)
		{
			if (instance.UnitList == null)
				instance.UnitList = new List<Quantity>();
			// The caller supplies the byte count, so no prefix is read from the stream.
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
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						if (instance.OwningBase == null)
							instance.OwningBase = WorldMapObjectPosition.DeserializeLengthDelimited(stream);
						else
							WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
						continue;
					case 18:
						if (instance.TileToOccupy == null)
							instance.TileToOccupy = WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							WorldMapPosition.DeserializeLengthDelimited(stream, instance.TileToOccupy);
						continue;
					case 26:
						instance.UnitList.Add(Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.HeroId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				default:
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			return instance;
		}
		public byte[] ToBytes()
		{
			return SendOccupyTileMarchRequest.SerializeToBytes(this);
		}
		public static void Serialize(global::System.IO.Stream stream, SendOccupyTileMarchRequest instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			// The check runs only after the pooled stream is taken, and before any bytes for this
			// message are written.
			if (instance.OwningBase == null)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("OwningBase is required by the proto specification.");
			stream.WriteByte(10);
			msField.SetLength(0);
			WorldMapObjectPosition.Serialize(msField, instance.OwningBase);
			uint length = (uint)msField.Length;
			ProtocolParser.WriteUInt32(stream, length);
			msField.WriteTo(stream);
			// By the time this check fails, field 1 has already been written to the caller's
			// stream, so that stream can hold a partial message.
			if (instance.TileToOccupy == null)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("TileToOccupy is required by the proto specification.");
			stream.WriteByte(18);
			msField.SetLength(0);
			WorldMapPosition.Serialize(msField, instance.TileToOccupy);
			// These lengths need separate names because they share the method's scope, unlike the
			// per-block lengths in the loops.
			uint length2 = (uint)msField.Length;
			ProtocolParser.WriteUInt32(stream, length2);
			msField.WriteTo(stream);
			// A null list is treated like an empty one: no field 3 entries are written.
			if (instance.UnitList != null)
			{
				foreach (Quantity element in instance.UnitList)
				{
					stream.WriteByte(26);
					msField.SetLength(0);
					Quantity.Serialize(msField, element);
					uint length3 = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length3);
					msField.WriteTo(stream);
				}
			}
			stream.WriteByte(32);
			// Cast to ulong for the varint. A negative id therefore takes the full ten-byte varint
			// form.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.HeroId);
			// Hands the scratch stream back to the shared pool for the next Serialize call.
			ProtocolParser.Stack.Push(msField);
		}
		public static byte[] SerializeToBytes(SendOccupyTileMarchRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				SendOccupyTileMarchRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		public static void SerializeLengthDelimited(Stream stream, SendOccupyTileMarchRequest instance)
		{
			// Encodes the whole message first so that its exact byte count can be written as the
			// prefix.
			byte[] buffer = SendOccupyTileMarchRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
}
