/*
 * Encodes and decodes a message with five fields: Level, SecondsToExpire and State are varints in
 * fields 1, 2 and 4, and Position and BaseType are length-prefixed values in fields 3 and 5. Each
 * decode loop matches the first key byte in a switch. A matching case continues the outer loop,
 * and any other byte falls through to generic key reading and skipping. Serialize writes all five
 * fields in field order, buffers the nested Position in a scratch stream from ProtocolParser.Stack
 * so its length can come first, and throws when Position or BaseType is null.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[Serializable]
	public class MercenaryBaseSingleSpawnCheatRequest : IProtoBuf
	{
		/// <summary>
		/// Written as a varint after a cast to ulong, so a negative level is sign-extended and
		/// takes ten bytes; the cast to int on reading restores it.
		/// </summary>
		public int Level;
		/// <summary>
		/// Cast from long to ulong on writing and back to long on reading, so negative values
		/// survive the round trip.
		/// </summary>
		public long SecondsToExpire;
		/// <summary>
		/// Required on writing; when decoding, a repeated field 3 merges into the object already
		/// stored here.
		/// </summary>
		public WorldMapPosition Position;
		/// <summary>
		/// Stored as its numeric value, and reading casts any number to BaseState without checking
		/// that it names a defined member.
		/// </summary>
		public BaseState State;
		/// <summary>
		/// Required on writing; it is sent as UTF-8 bytes with a length prefix, so "ab" becomes 2A
		/// 02 61 62.
		/// </summary>
		public string BaseType;

		#region IProtoBuf

		/// <summary>
		/// Decodes into this object, so fields missing from buffer keep their current values;
		/// returns this.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return MercenaryBaseSingleSpawnCheatRequest.Deserialize(buffer, this);
		}

		#endregion

		static public MercenaryBaseSingleSpawnCheatRequest Deserialize(Stream stream)
		{
			var instance = new MercenaryBaseSingleSpawnCheatRequest();
			Deserialize(stream, instance);
			return instance;
		}

		static public MercenaryBaseSingleSpawnCheatRequest DeserializeLengthDelimited(Stream stream)
		{
			var instance = new MercenaryBaseSingleSpawnCheatRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		static public MercenaryBaseSingleSpawnCheatRequest DeserializeLength(Stream stream, int length)
		{
			var instance = new MercenaryBaseSingleSpawnCheatRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		static public MercenaryBaseSingleSpawnCheatRequest Deserialize(byte[] buffer)
		{
			var instance = new MercenaryBaseSingleSpawnCheatRequest();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static MercenaryBaseSingleSpawnCheatRequest Deserialize(byte[] buffer, MercenaryBaseSingleSpawnCheatRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		
		/// <summary>
		/// Helper: Put a stream into a MercenaryBaseSingleSpawnCheatRequest, don't read length or limit data please
		/// </summary>
		public static MercenaryBaseSingleSpawnCheatRequest Deserialize(Stream stream, MercenaryBaseSingleSpawnCheatRequest instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				// A single key byte is enough because every field number here is below 16. The
				// continue inside a case moves to the next pass of the while loop rather than
				// leaving only the switch.
				switch(keyByte)
				{
				
				// (1 << 3) | 0 = 8, the varint key for Level; the other cases follow the same
				// rule: 16 is field 2 as a varint, 26 is field 3 length-prefixed, 32 is field 4 as
				// a varint and 42 is field 5 length-prefixed.
				case 8:// Level
				{
					instance.Level = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 16:// SecondsToExpire
				{
					instance.SecondsToExpire = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 26:// Position
				{
					if (instance.Position == null)
						instance.Position = WorldMapPosition.DeserializeLengthDelimited(stream);
					else
						WorldMapPosition.DeserializeLengthDelimited(stream, instance.Position);
					continue;
				}
				case 32:// State
				{
					instance.State = (BaseState)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 42:// BaseType
				{
					instance.BaseType = ProtocolParser.ReadString(stream);
					continue;
				}

				}

				// Reached only when no case matched; the key is decoded in full, field 0 is
				// rejected and the payload is skipped.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		static public MercenaryBaseSingleSpawnCheatRequest DeserializeLengthDelimited(Stream stream, MercenaryBaseSingleSpawnCheatRequest instance)
		{
			// The end offset is the varint prefix plus the current position; for example, a prefix
			// of 20 read at Position 5 gives 25.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				// Same dispatch as the unbounded form; the loop condition, not end of stream, ends
				// the message.
				switch(keyByte)
				{
				
				case 8:// Level
				{
					instance.Level = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 16:// SecondsToExpire
				{
					instance.SecondsToExpire = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 26:// Position
				{
					if (instance.Position == null)
						instance.Position = WorldMapPosition.DeserializeLengthDelimited(stream);
					else
						WorldMapPosition.DeserializeLengthDelimited(stream, instance.Position);
					continue;
				}
				case 32:// State
				{
					instance.State = (BaseState)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 42:// BaseType
				{
					instance.BaseType = ProtocolParser.ReadString(stream);
					continue;
				}

				}

				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtocolParser.SkipKey(stream, key);
			}
			// A field that crosses the end offset leaves Position beyond it, and this check throws
			// for that case.
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		
		static public MercenaryBaseSingleSpawnCheatRequest DeserializeLength(Stream stream, int length, MercenaryBaseSingleSpawnCheatRequest instance)
		{
			// The caller supplies the body length, so no prefix is read from the stream.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch(keyByte)
				{
				
				case 8:// Level
				{
					instance.Level = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 16:// SecondsToExpire
				{
					instance.SecondsToExpire = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 26:// Position
				{
					if (instance.Position == null)
						instance.Position = WorldMapPosition.DeserializeLengthDelimited(stream);
					else
						WorldMapPosition.DeserializeLengthDelimited(stream, instance.Position);
					continue;
				}
				case 32:// State
				{
					instance.State = (BaseState)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				case 42:// BaseType
				{
					instance.BaseType = ProtocolParser.ReadString(stream);
					continue;
				}

				}

				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		
		public static void Serialize(Stream stream, MercenaryBaseSingleSpawnCheatRequest instance)
		{
			// Only the nested Position uses the borrowed scratch stream; the other fields go
			// straight to the output stream.
			var msField = (MemoryStream)ProtocolParser.Stack.Pop();
			// Level, SecondsToExpire and State are written even when zero, so a decoded message
			// always has them set.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.Level);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsToExpire);
			// When this throws, the Level and SecondsToExpire bytes have already been written to
			// stream.
			if(instance.Position == null)
				throw new ProtocolBufferException("Position is required by the proto specification.");
			stream.WriteByte(26);
			// Emptying the scratch stream drops bytes from its previous use, so the length written
			// below covers only this Position.
			msField.SetLength(0);
			WorldMapPosition.Serialize(msField, instance.Position);
			uint bytesToSendField = (uint)msField.Length;
			ProtocolParser.WriteUInt32(stream, bytesToSendField);
			msField.WriteTo(stream);
			// The enum is written as its numeric value, in the varint form that the reader casts
			// back.
			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.State);
			if(instance.BaseType == null)
				throw new ProtocolBufferException("BaseType is required by the proto specification.");
			stream.WriteByte(42);
			// The UTF-8 bytes, not the character count, set the length prefix, so a character
			// outside ASCII adds more than one byte.
			ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.BaseType));
			ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(MercenaryBaseSingleSpawnCheatRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, MercenaryBaseSingleSpawnCheatRequest instance)
		{
			// Building the full array first gives the byte count needed for the varint prefix
			// written ahead of it.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

	}

}
