/*
 * Reads and writes one recruitment candidate in protocol buffer wire format. It holds a player id
 * as varint field 1, a candidate state enum as varint field 2, and a double as fixed 64-bit field
 * 3. Three read loops share one key switch and differ only in where they stop: at end of stream,
 * at a varint length prefix, or at a length given by the caller. The convenience overloads create
 * an instance or wrap a byte array in a MemoryStream, then pass the work to these loops. Serialize
 * writes all three fields in order, and the other writers build on it.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment
{
	[Serializable]
	public class AlliancePlayerCandidate : IProtoBuf
	{
		public long PlayerId;
		/// <summary>
		/// Holds the number read from the wire; nothing checks that it matches a declared member of
		/// the enum.
		/// </summary>
		public AlliancePlayerCandidateState CandidateAction;
		public double Might;
		/// <summary>
		/// Fills this object in place, so fields not in the buffer keep their current values.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return AlliancePlayerCandidate.Deserialize(buffer, this);
		}
		public static AlliancePlayerCandidate Deserialize(Stream stream)
		{
			var instance = new AlliancePlayerCandidate() ;
			
			AlliancePlayerCandidate.Deserialize(stream, instance);
			return instance;
		}

		public static AlliancePlayerCandidate DeserializeLengthDelimited(Stream stream)
		{
			var instance = new AlliancePlayerCandidate() ;
			AlliancePlayerCandidate.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static AlliancePlayerCandidate DeserializeLength(Stream stream, int length)
		{
			var instance = new AlliancePlayerCandidate() ;
			AlliancePlayerCandidate.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static AlliancePlayerCandidate Deserialize(byte[] buffer)
		{
			var instance = new AlliancePlayerCandidate() ;

			using (var ms = new MemoryStream(buffer))
				AlliancePlayerCandidate.Deserialize(ms, instance);
			return instance;
		}

		public static AlliancePlayerCandidate Deserialize(byte[] buffer, AlliancePlayerCandidate instance)
		{
			using (var ms = new MemoryStream(buffer))
				AlliancePlayerCandidate.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads until ReadByte returns -1, so the stream must hold nothing after this message.
		/// </summary>
		public static AlliancePlayerCandidate Deserialize(Stream stream, AlliancePlayerCandidate instance)
		{
			BinaryReader binaryReader = new BinaryReader(stream);
			while (true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;

				switch (keyByte)
				{
					// Key bytes are (field << 3) | wire type: 8 is field 1 varint, 16 is field 2
					// varint, and 25 is field 3 fixed 64-bit.
					case 8:
						instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						// The varint is cast straight to the enum, so a number with no named
						// member is kept rather than rejected.
						instance.CandidateAction = (AlliancePlayerCandidateState)ProtocolParser.ReadUInt64(stream);
						continue;
					case 25:
						// Reads eight little-endian bytes, which is the protobuf layout for a
						// double.
						instance.Might = binaryReader.ReadDouble();
						continue;
					default:
						// Other keys, including multi-byte ones, are read in full and skipped;
						// field number 0 throws because protobuf does not allow it.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if ((int)field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;
		}

		public static AlliancePlayerCandidate DeserializeLengthDelimited(Stream stream, AlliancePlayerCandidate instance)
		{
			BinaryReader binaryReader = new BinaryReader(stream);
			// The prefix counts the body bytes, and adding the current position gives where the
			// body ends. For example, a prefix of 19 read up to position 4 gives a limit of 23.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Reaching exactly the limit finishes the message; being past it means the last
				// field overran the declared size.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.CandidateAction = (AlliancePlayerCandidateState)ProtocolParser.ReadUInt64(stream);
						continue;
					case 25:
						instance.Might = binaryReader.ReadDouble();
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if ((int)field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static AlliancePlayerCandidate DeserializeLength(Stream stream, int length, AlliancePlayerCandidate instance)
		{
			BinaryReader binaryReader = new BinaryReader(stream);
			// Same loop, but the end comes from the caller's length rather than from a prefix.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.CandidateAction = (AlliancePlayerCandidateState)ProtocolParser.ReadUInt64(stream);
						continue;
					case 25:
						instance.Might = binaryReader.ReadDouble();
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if ((int)field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return AlliancePlayerCandidate.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, AlliancePlayerCandidate instance)
		{
			var binaryWriter = new BinaryWriter(stream);
			var intStack = ProtocolParser.Stack.Pop();
			
			// Every field is written even when zero, so the smallest output is 2 + 2 + 9 = 13
			// bytes: key and one-byte varint twice, then key and eight bytes.
			stream.WriteByte((byte)8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
			stream.WriteByte((byte)16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.CandidateAction);
			stream.WriteByte((byte)25);
			// Writes the double as eight little-endian bytes to match ReadDouble on the way back.
			binaryWriter.Write(instance.Might);
			ProtocolParser.Stack.Push(intStack);
		}

		public static byte[] SerializeToBytes(AlliancePlayerCandidate instance)
		{
			using (var ms = new MemoryStream())
			{
				AlliancePlayerCandidate.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, AlliancePlayerCandidate instance)
		{
			// Serializes into an array first so that its length is known for the varint prefix.
			byte[] bytes = AlliancePlayerCandidate.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
			stream.Write(bytes, 0, bytes.Length);
		}
	}
	
}
