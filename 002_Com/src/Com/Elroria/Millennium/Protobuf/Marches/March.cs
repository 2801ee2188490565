/*
 * Converts a march record between objects and protobuf wire bytes. The Deserialize overloads all
 * lead into one of three read loops. These differ only in where they stop: at end of stream, at
 * the end of a varint length prefix, or after a length the caller passes. Each loop reads a key
 * and stores the matching field, and skips fields it does not know. Nested messages are handed to
 * their own types' DeserializeLengthDelimited, which merges into an object that is already set.
 * Serialize writes the fields in field-number order, buffering each nested message in a pooled
 * MemoryStream so its length can be written first. ToBytes, SerializeToBytes and
 * SerializeLengthDelimited wrap it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Marches
{
	[Serializable]
	public class March : IProtoBuf
	{
		/// <summary>
		/// Serialize needs this field and throws ProtocolBufferException when it is null. On read
		/// it is created if null, or else merged into.
		/// </summary>
		public MarchData MarchData;

		public long TargetWorldMapObjectId;

		public long TargetMarchId;

		public MarchStatus Status;

		/// <summary>
		/// This and the other nested message fields are optional: when null, Serialize leaves them
		/// out of the output, and a read leaves them null unless their key appears.
		/// </summary>
		public MovementData MovementData;

		public RallyData RallyData;

		public MarchStationedData StationedData;

		public MarchCargoData CargoData;

		public DurationData DurationData;

		public long AllianceId;

		/// <summary>
		/// Written as a 64-bit varint and cut back to int on read, so a negative value such as -1
		/// takes ten bytes on the wire but still reads back as -1.
		/// </summary>
		public int Version;

		public long TargetPlayerId;

		public bool CanBeIntercepted;

		public long InitialTargetPlayerId;

		/// <summary>
		/// Fills this same object from the buffer and returns it. Fields whose keys are absent from
		/// the buffer keep their current values.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Com.Elroria.Millennium.Protobuf.Marches.March.Deserialize(buffer, this);
		}

		/// <summary>
		/// Reads until the stream ends, so the stream must hold only this message; use the
		/// length-based readers when more data follows.
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Marches.March Deserialize(Stream stream)
		{
			Com.Elroria.Millennium.Protobuf.Marches.March march = new Com.Elroria.Millennium.Protobuf.Marches.March();
			Com.Elroria.Millennium.Protobuf.Marches.March.Deserialize(stream, march);
			return march;
		}

		/// <summary>
		/// Expects a varint byte count before the message; this pairs with
		/// SerializeLengthDelimited.
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Marches.March DeserializeLengthDelimited(Stream stream)
		{
			Com.Elroria.Millennium.Protobuf.Marches.March march = new Com.Elroria.Millennium.Protobuf.Marches.March();
			Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, march);
			return march;
		}

		/// <summary>
		/// The caller gives the byte count, and reading stops exactly that many bytes past the
		/// current position.
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Marches.March DeserializeLength(Stream stream, int length)
		{
			Com.Elroria.Millennium.Protobuf.Marches.March march = new Com.Elroria.Millennium.Protobuf.Marches.March();
			Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLength(stream, length, march);
			return march;
		}

		/// <summary>
		/// Wrapping the buffer in a MemoryStream makes the whole buffer one message, ended by the
		/// end of the stream.
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Marches.March Deserialize(byte[] buffer)
		{
			Com.Elroria.Millennium.Protobuf.Marches.March march = new Com.Elroria.Millennium.Protobuf.Marches.March();
			using (MemoryStream stream = new MemoryStream(buffer))
			{
				Com.Elroria.Millennium.Protobuf.Marches.March.Deserialize(stream, march);
			}
			return march;
		}

		public static Com.Elroria.Millennium.Protobuf.Marches.March Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Marches.March instance)
		{
			using (MemoryStream stream = new MemoryStream(buffer))
			{
				Com.Elroria.Millennium.Protobuf.Marches.March.Deserialize(stream, instance);
			}
			return instance;
		}

		/// <summary>
		/// Reading a key that was seen earlier overwrites a scalar and merges a nested message, so
		/// the last value wins. An empty stream returns the instance unchanged.
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Marches.March Deserialize(Stream stream, Com.Elroria.Millennium.Protobuf.Marches.March instance)
		{
			while (true)
			{
				int num = stream.ReadByte();
				// End of stream is the only normal way out of this loop.
				if (num == -1)
				{
					break;
				}
				// Every known key fits in one byte, because field numbers 1 to 14 shifted left by
				// three stay below 128. So the raw byte is matched against each case directly.
				switch (num)
				{
				default:
				{
					// Any other byte starts a key that may run over several bytes; ReadKey
					// finishes decoding it from the stream.
					Key key = ProtocolParser.ReadKey((byte)num, stream);
					uint field = key.Field;
					// Field number 0 is never valid in protobuf, so it means the bytes are
					// misaligned or corrupt.
					if (field == 0)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					// Unknown fields are read past and thrown away. They are not kept, so writing
					// the object again drops them.
					ProtocolParser.SkipKey(stream, key);
					break;
				}
				// Key 10 is (1 << 3) | 2: field 1 with wire type 2, which means length-delimited.
				case 10:
					if (instance.MarchData == null)
					{
						instance.MarchData = MarchData.DeserializeLengthDelimited(stream);
					}
					else
					{
						MarchData.DeserializeLengthDelimited(stream, instance.MarchData);
					}
					continue;
				case 16:
					// Varints are read as unsigned. Casting to long gives back negative ids
					// written as their ten-byte two's-complement form.
					instance.TargetWorldMapObjectId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 24:
					instance.TargetMarchId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 32:
					// The enum gets the raw number even when no named member matches it.
					instance.Status = (MarchStatus)ProtocolParser.ReadUInt64(stream);
					continue;
				case 42:
					if (instance.MovementData == null)
					{
						instance.MovementData = MovementData.DeserializeLengthDelimited(stream);
					}
					else
					{
						MovementData.DeserializeLengthDelimited(stream, instance.MovementData);
					}
					continue;
				case 50:
					if (instance.RallyData == null)
					{
						instance.RallyData = RallyData.DeserializeLengthDelimited(stream);
					}
					else
					{
						RallyData.DeserializeLengthDelimited(stream, instance.RallyData);
					}
					continue;
				case 58:
					if (instance.StationedData == null)
					{
						instance.StationedData = MarchStationedData.DeserializeLengthDelimited(stream);
					}
					else
					{
						MarchStationedData.DeserializeLengthDelimited(stream, instance.StationedData);
					}
					continue;
				case 66:
					if (instance.CargoData == null)
					{
						instance.CargoData = MarchCargoData.DeserializeLengthDelimited(stream);
					}
					else
					{
						MarchCargoData.DeserializeLengthDelimited(stream, instance.CargoData);
					}
					continue;
				case 74:
					if (instance.DurationData == null)
					{
						instance.DurationData = DurationData.DeserializeLengthDelimited(stream);
					}
					else
					{
						DurationData.DeserializeLengthDelimited(stream, instance.DurationData);
					}
					continue;
				case 80:
					instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 88:
					instance.Version = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 96:
					instance.TargetPlayerId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 104:
					// Key 104 is (13 << 3) | 0, a varint that ReadBool turns into a bool.
					instance.CanBeIntercepted = ProtocolParser.ReadBool(stream);
					continue;
				case 112:
					instance.InitialTargetPlayerId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				}
			}
			return instance;
		}

		/// <summary>
		/// Same field handling as Deserialize(Stream, instance), but bounded by a length prefix; it
		/// needs a stream that reports Position.
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Marches.March DeserializeLengthDelimited(Stream stream, Com.Elroria.Millennium.Protobuf.Marches.March instance)
		{
			// The prefix is turned into an absolute end offset; for example, a prefix of 20 read
			// when Position becomes 5 stops reading at offset 25.
			long num = ProtocolParser.ReadUInt32(stream);
			num += stream.Position;
			while (true)
			{
				// Landing exactly on the end offset is success. Going past it means a field
				// crossed the message boundary, so it throws.
				if (stream.Position >= num)
				{
					if (stream.Position == num)
					{
						break;
					}
					throw new ProtocolBufferException("Read past max limit");
				}
				int num2 = stream.ReadByte();
				// Unlike the unbounded reader, running out of bytes before the end offset is an
				// error here.
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				switch (num2)
				{
				default:
				{
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field = key.Field;
					if (field == 0)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					ProtocolParser.SkipKey(stream, key);
					break;
				}
				case 10:
					if (instance.MarchData == null)
					{
						instance.MarchData = MarchData.DeserializeLengthDelimited(stream);
					}
					else
					{
						MarchData.DeserializeLengthDelimited(stream, instance.MarchData);
					}
					continue;
				case 16:
					instance.TargetWorldMapObjectId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 24:
					instance.TargetMarchId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 32:
					instance.Status = (MarchStatus)ProtocolParser.ReadUInt64(stream);
					continue;
				case 42:
					if (instance.MovementData == null)
					{
						instance.MovementData = MovementData.DeserializeLengthDelimited(stream);
					}
					else
					{
						MovementData.DeserializeLengthDelimited(stream, instance.MovementData);
					}
					continue;
				case 50:
					if (instance.RallyData == null)
					{
						instance.RallyData = RallyData.DeserializeLengthDelimited(stream);
					}
					else
					{
						RallyData.DeserializeLengthDelimited(stream, instance.RallyData);
					}
					continue;
				case 58:
					if (instance.StationedData == null)
					{
						instance.StationedData = MarchStationedData.DeserializeLengthDelimited(stream);
					}
					else
					{
						MarchStationedData.DeserializeLengthDelimited(stream, instance.StationedData);
					}
					continue;
				case 66:
					if (instance.CargoData == null)
					{
						instance.CargoData = MarchCargoData.DeserializeLengthDelimited(stream);
					}
					else
					{
						MarchCargoData.DeserializeLengthDelimited(stream, instance.CargoData);
					}
					continue;
				case 74:
					if (instance.DurationData == null)
					{
						instance.DurationData = DurationData.DeserializeLengthDelimited(stream);
					}
					else
					{
						DurationData.DeserializeLengthDelimited(stream, instance.DurationData);
					}
					continue;
				case 80:
					instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 88:
					instance.Version = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 96:
					instance.TargetPlayerId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 104:
					instance.CanBeIntercepted = ProtocolParser.ReadBool(stream);
					continue;
				case 112:
					instance.InitialTargetPlayerId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				}
			}
			return instance;
		}

		/// <summary>
		/// Same loop as DeserializeLengthDelimited, but the length comes from the caller and no
		/// prefix is read.
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Marches.March DeserializeLength(Stream stream, int length, Com.Elroria.Millennium.Protobuf.Marches.March instance)
		{
			// A length of 0 returns the instance at once without reading.
			long num = stream.Position + length;
			while (true)
			{
				if (stream.Position >= num)
				{
					if (stream.Position == num)
					{
						break;
					}
					throw new ProtocolBufferException("Read past max limit");
				}
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				switch (num2)
				{
				default:
				{
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field = key.Field;
					if (field == 0)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					ProtocolParser.SkipKey(stream, key);
					break;
				}
				case 10:
					if (instance.MarchData == null)
					{
						instance.MarchData = MarchData.DeserializeLengthDelimited(stream);
					}
					else
					{
						MarchData.DeserializeLengthDelimited(stream, instance.MarchData);
					}
					continue;
				case 16:
					instance.TargetWorldMapObjectId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 24:
					instance.TargetMarchId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 32:
					instance.Status = (MarchStatus)ProtocolParser.ReadUInt64(stream);
					continue;
				case 42:
					if (instance.MovementData == null)
					{
						instance.MovementData = MovementData.DeserializeLengthDelimited(stream);
					}
					else
					{
						MovementData.DeserializeLengthDelimited(stream, instance.MovementData);
					}
					continue;
				case 50:
					if (instance.RallyData == null)
					{
						instance.RallyData = RallyData.DeserializeLengthDelimited(stream);
					}
					else
					{
						RallyData.DeserializeLengthDelimited(stream, instance.RallyData);
					}
					continue;
				case 58:
					if (instance.StationedData == null)
					{
						instance.StationedData = MarchStationedData.DeserializeLengthDelimited(stream);
					}
					else
					{
						MarchStationedData.DeserializeLengthDelimited(stream, instance.StationedData);
					}
					continue;
				case 66:
					if (instance.CargoData == null)
					{
						instance.CargoData = MarchCargoData.DeserializeLengthDelimited(stream);
					}
					else
					{
						MarchCargoData.DeserializeLengthDelimited(stream, instance.CargoData);
					}
					continue;
				case 74:
					if (instance.DurationData == null)
					{
						instance.DurationData = DurationData.DeserializeLengthDelimited(stream);
					}
					else
					{
						DurationData.DeserializeLengthDelimited(stream, instance.DurationData);
					}
					continue;
				case 80:
					instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 88:
					instance.Version = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 96:
					instance.TargetPlayerId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 104:
					instance.CanBeIntercepted = ProtocolParser.ReadBool(stream);
					continue;
				case 112:
					instance.InitialTargetPlayerId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				}
			}
			return instance;
		}

		/// <summary>
		/// Gives back a new array that holds this message without a length prefix.
		/// </summary>
		public byte[] ToBytes()
		{
			return Com.Elroria.Millennium.Protobuf.Marches.March.SerializeToBytes(this);
		}

		/// <summary>
		/// Fields are written in ascending field-number order, and the key bytes match the case
		/// values the readers switch on.
		/// </summary>
		public static void Serialize(Stream stream, Com.Elroria.Millennium.Protobuf.Marches.March instance)
		{
			// Borrows a reusable buffer from ProtocolParser.Stack, which is used to measure each
			// nested message before it is written.
			MemoryStream memoryStream = ProtocolParser.Stack.Pop();
			if (instance.MarchData == null)
			{
				throw new ProtocolBufferException("MarchData is required by the proto specification.");
			}
			// The key is written before the length is known; the nested bytes are then buffered so
			// their length can go before them.
			stream.WriteByte(10);
			// Clears whatever the previous nested field left in the shared buffer.
			memoryStream.SetLength(0L);
			MarchData.Serialize(memoryStream, instance.MarchData);
			uint value = (uint)memoryStream.Length;
			ProtocolParser.WriteUInt32(stream, value);
			memoryStream.WriteTo(stream);
			// Scalar fields are written every time, even when they are zero or false, so every
			// output carries all nine of them.
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.TargetWorldMapObjectId);
			stream.WriteByte(24);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.TargetMarchId);
			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (ulong)((long)instance.Status));
			// A null nested message writes nothing, neither its key nor its length.
			if (instance.MovementData != null)
			{
				stream.WriteByte(42);
				memoryStream.SetLength(0L);
				MovementData.Serialize(memoryStream, instance.MovementData);
				uint value2 = (uint)memoryStream.Length;
				ProtocolParser.WriteUInt32(stream, value2);
				memoryStream.WriteTo(stream);
			}
			if (instance.RallyData != null)
			{
				stream.WriteByte(50);
				memoryStream.SetLength(0L);
				RallyData.Serialize(memoryStream, instance.RallyData);
				uint value3 = (uint)memoryStream.Length;
				ProtocolParser.WriteUInt32(stream, value3);
				memoryStream.WriteTo(stream);
			}
			if (instance.StationedData != null)
			{
				stream.WriteByte(58);
				memoryStream.SetLength(0L);
				MarchStationedData.Serialize(memoryStream, instance.StationedData);
				uint value4 = (uint)memoryStream.Length;
				ProtocolParser.WriteUInt32(stream, value4);
				memoryStream.WriteTo(stream);
			}
			if (instance.CargoData != null)
			{
				stream.WriteByte(66);
				memoryStream.SetLength(0L);
				MarchCargoData.Serialize(memoryStream, instance.CargoData);
				uint value5 = (uint)memoryStream.Length;
				ProtocolParser.WriteUInt32(stream, value5);
				memoryStream.WriteTo(stream);
			}
			if (instance.DurationData != null)
			{
				stream.WriteByte(74);
				memoryStream.SetLength(0L);
				DurationData.Serialize(memoryStream, instance.DurationData);
				uint value6 = (uint)memoryStream.Length;
				ProtocolParser.WriteUInt32(stream, value6);
				memoryStream.WriteTo(stream);
			}
			stream.WriteByte(80);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
			stream.WriteByte(88);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.Version);
			stream.WriteByte(96);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.TargetPlayerId);
			stream.WriteByte(104);
			ProtocolParser.WriteBool(stream, instance.CanBeIntercepted);
			stream.WriteByte(112);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.InitialTargetPlayerId);
			// Returns the borrowed buffer to the pool so later calls can reuse it.
			ProtocolParser.Stack.Push(memoryStream);
		}

		/// <summary>
		/// Serializes into a fresh MemoryStream and copies the result out with ToArray.
		/// </summary>
		public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Marches.March instance)
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(memoryStream, instance);
				return memoryStream.ToArray();
			}
		}

		/// <summary>
		/// Builds the whole message first so that its byte count can be written as a varint prefix
		/// before the bytes.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, Com.Elroria.Millennium.Protobuf.Marches.March instance)
		{
			byte[] value = Com.Elroria.Millennium.Protobuf.Marches.March.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)value.Length);
			stream.Write(value, 0, value.Length);
		}
	}
}
