/*
 * Converts an occupation report message between protocol buffer bytes and a plain object with
 * seven public fields. Every read path ends in one of three loops that share the same key switch.
 * Deserialize reads keys until the stream ends, DeserializeLengthDelimited first reads a varint
 * byte count, and DeserializeLength takes the count from the caller; the last two must stop
 * exactly at that limit. Each loop merges into the instance it is given, so nested Position data
 * is merged and Troops entries are appended. Serialize writes fields in field-number order and
 * borrows a scratch stream from ProtocolParser.Stack to measure each nested message before writing
 * its length prefix.
 */
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.IO;
using System.Text;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
	[Serializable]
	public class OccupationReport : IProtoBuf
	{
		/// <summary>
		/// Field 1, a required string: Serialize throws ProtocolBufferException when it is null.
		/// </summary>
		public string Id;
		/// <summary>
		/// Field 2, sent as a varint; on read the number is cast through int to the enum, so a
		/// value with no ReportStatus member is still stored as is.
		/// </summary>
		public ReportStatus Status;
		/// <summary>
		/// Field 3, optional: Serialize skips it when null.
		/// </summary>
		public string HeroName;
		/// <summary>
		/// Fields 4 and 5 are written even when zero. A negative int is widened to ulong before
		/// writing, so -1 goes out as a ten-byte varint, and the read's cast to int keeps the low
		/// 32 bits, giving -1 again.
		/// </summary>
		public int HeroLevel;
		public int HeroVisualWodId;
		/// <summary>
		/// Field 6, required on write; on read a second occurrence is merged into the existing
		/// object rather than replacing it.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition Position;
		/// <summary>
		/// Field 7, repeated: each element is its own length-delimited entry, and the deserializers
		/// create the list when null and only append to it.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> Troops;

		/// <summary>
		/// Parses into this instance rather than a new one, so scalar fields are overwritten but
		/// Troops keeps earlier entries and gains the new ones.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return OccupationReport.Deserialize(buffer, this);
		}

		/// <summary>
		/// Reads until ReadByte returns -1, so the stream must hold this one message and nothing
		/// after it.
		/// </summary>
		public static OccupationReport Deserialize(Stream stream)
		{
			var instance = new OccupationReport();
			Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Expects a varint byte count before the body, as written by SerializeLengthDelimited.
		/// </summary>
		public static OccupationReport DeserializeLengthDelimited(Stream stream)
		{
			var instance = new OccupationReport();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		/// <summary>
		/// For callers that already know the body length; no prefix is read.
		/// </summary>
		public static OccupationReport DeserializeLength(Stream stream, int length)
		{
			var instance = new OccupationReport();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static OccupationReport Deserialize(byte[] buffer)
		{
			var instance = new OccupationReport();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static OccupationReport Deserialize(byte[] buffer, OccupationReport instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static OccupationReport Deserialize(Stream stream, OccupationReport instance)
		{
			// Gives the repeated field a list to append to; an existing list is kept, not cleared.
			if(instance.Troops == null)
				instance.Troops = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				// A one-byte key is (field number << 3) | wire type: 10 is field 1 with wire type
				// 2 (length-delimited), 16 is field 2 with wire type 0 (varint), and so on up to
				// 58 for field 7.
				switch (keyByte)
				{
					case 10:
						instance.Id = ProtocolParser.ReadString(stream);
						continue;
					case 16:
						instance.Status = (ReportStatus)(int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.HeroName = ProtocolParser.ReadString(stream);
						continue;
					case 32:
						instance.HeroLevel = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.HeroVisualWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 50:
						// Reusing an existing Position keeps values it already holds unless the
						// new bytes overwrite them.
						if(instance.Position == null)
							instance.Position = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.Position);
						continue;
					case 58:
						instance.Troops.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
				}
				// Keys the switch does not match, such as unknown fields, are decoded fully here.
				// Field 0 is never valid in protobuf, so it signals a corrupt stream; any other
				// field is skipped by its wire type.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if(field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static OccupationReport DeserializeLengthDelimited(Stream stream, OccupationReport instance)
		{
			if(instance.Troops == null)
				instance.Troops = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// The prefix gives the body length, and adding Position makes it an absolute end
			// offset, so the stream must support Position. Example: a prefix of 12 read when
			// Position reaches 4 gives limit 16.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Landing exactly on the limit ends the message; being past it means a field read
				// crossed the boundary.
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				// Unlike the unbounded loop, running out of bytes before the limit is an error.
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						instance.Id = ProtocolParser.ReadString(stream);
						continue;
					case 16:
						instance.Status = (ReportStatus)(int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.HeroName = ProtocolParser.ReadString(stream);
						continue;
					case 32:
						instance.HeroLevel = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.HeroVisualWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 50:
						if(instance.Position == null)
							instance.Position = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.Position);
						continue;
					case 58:
						instance.Troops.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
				}
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if(field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static OccupationReport DeserializeLength(Stream stream, int length, OccupationReport instance)
		{
			if(instance.Troops == null)
				instance.Troops = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// Same bounded loop as DeserializeLengthDelimited, with the length supplied by the
			// caller.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						instance.Id = ProtocolParser.ReadString(stream);
						continue;
					case 16:
						instance.Status = (ReportStatus)(int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.HeroName = ProtocolParser.ReadString(stream);
						continue;
					case 32:
						instance.HeroLevel = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.HeroVisualWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 50:
						if(instance.Position == null)
							instance.Position = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.Position);
						continue;
					case 58:
						instance.Troops.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
				}
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if(field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		/// <summary>
		/// Required fields are checked just before they are written, so a missing Position throws
		/// after fields 1 to 5 are already on the stream.
		/// </summary>
		public static void Serialize(Stream stream, OccupationReport instance)
		{
			// Borrows a reusable MemoryStream; the finally block returns it to the stack even when
			// a required-field check throws.
			var msField = ProtocolParser.Stack.Pop();
			try
			{
			if(instance.Id == null)
				throw new ProtocolBufferException("Id is required by the proto specification.");
			stream.WriteByte(10);
			ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Id));
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.Status);
			if(instance.HeroName != null)
			{
				stream.WriteByte(26);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.HeroName));
			}
			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.HeroLevel);
			stream.WriteByte(40);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.HeroVisualWodId);
			if(instance.Position == null)
				throw new ProtocolBufferException("Position is required by the proto specification.");
			stream.WriteByte(50);
			// The nested message is serialized aside because its length must be written before its
			// bytes. Example: a Position that serializes to 6 bytes goes out as key 50, length 6,
			// then the 6 bytes.
			msField.SetLength(0);
			Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.Serialize(msField, instance.Position);
			var writeField_0_length = (uint)msField.Length;
			ProtocolParser.WriteUInt32(stream, writeField_0_length);
			msField.WriteTo(stream);
			// A null list writes nothing, the same as an empty one.
			if(instance.Troops != null)
			{
				foreach (var i in instance.Troops)
				{
					stream.WriteByte(58);
					// Cleared for every element, since the one scratch stream holds a single troop
					// entry at a time.
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
					var writeField_1_length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, writeField_1_length);
					msField.WriteTo(stream);
				}
			}
			}
			finally
			{
				ProtocolParser.Stack.Push(msField);
			}
		}

		/// <summary>
		/// Exceptions from Serialize propagate, so no partial array is returned.
		/// </summary>
		public static byte[] SerializeToBytes(OccupationReport instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Serializes to an array first because the varint length prefix must precede the body.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, OccupationReport instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	} // End Of Class
} // End Of Namespace
