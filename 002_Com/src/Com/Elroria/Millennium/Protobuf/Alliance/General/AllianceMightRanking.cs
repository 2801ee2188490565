/*
 * Reads and writes one might-ranking entry in protocol buffer wire format: a player id as field 1,
 * a UTF-8 name as field 2 and a point count as field 3, with the id and points as varints. The
 * public readers all end in one of three loops. Each loop matches the same single-byte keys and
 * differs only in where it stops: at end of stream, at a length read from a varint prefix, or at a
 * length given by the caller. Writing goes through Serialize, which emits all three fields in
 * field order; SerializeToBytes and SerializeLengthDelimited wrap it.
 */
using System;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Alliance.General
{
	[Serializable]
	public class AllianceMightRanking : IProtoBuf
	{
		public long PlayerId;
		/// <summary>
		/// Required when serializing; a null name makes Serialize throw.
		/// </summary>
		public string PlayerName;
		public long MightPoints;
		/// <summary>
		/// Reads into this existing object, so fields absent from the buffer keep their current
		/// values.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return AllianceMightRanking.Deserialize(buffer, this);
		}

		public static AllianceMightRanking Deserialize(Stream stream)
		{
			var instance = new AllianceMightRanking() ;
			
			AllianceMightRanking.Deserialize(stream, instance);
			return instance;
		}

		public static AllianceMightRanking DeserializeLengthDelimited(Stream stream)
		{
			var instance = new AllianceMightRanking() ;
			AllianceMightRanking.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static AllianceMightRanking DeserializeLength(Stream stream, int length)
		{
			var instance = new AllianceMightRanking() ;
			AllianceMightRanking.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static AllianceMightRanking Deserialize(byte[] buffer)
		{
			var instance = new AllianceMightRanking() ;

			using (var ms = new MemoryStream(buffer))
				AllianceMightRanking.Deserialize(ms, instance);
			return instance;
		}

		public static AllianceMightRanking Deserialize(byte[] buffer, AllianceMightRanking instance)
		{
			using (var ms = new MemoryStream(buffer))
				AllianceMightRanking.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Loops until ReadByte returns -1, so everything left in the stream is treated as part of
		/// this message.
		/// </summary>
		public static AllianceMightRanking Deserialize(Stream stream, AllianceMightRanking instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;

				switch (keyByte)
				{
					// Key bytes are (field << 3) | wire type: 8 is field 1 varint, 18 is field 2
					// length-delimited, and 24 is field 3 varint.
					case 8:
						// The ulong-to-long cast restores a negative id that was written as a
						// ten-byte sign-extended varint.
						instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						// ReadString reads a varint byte count and then that many bytes of text.
						instance.PlayerName = ProtocolParser.ReadString(stream);
						continue;
					case 24:
						instance.MightPoints = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Any other key, including a key longer than one byte, is decoded in full
						// and its value skipped, so unknown fields do not stop parsing; field
						// number 0 is rejected.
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

		public static AllianceMightRanking DeserializeLengthDelimited(Stream stream, AllianceMightRanking instance)
		{
			// The prefix gives the body size; adding the position reached after the prefix turns
			// it into an absolute end offset.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Ending exactly on the limit is success; passing it means a field's data crossed
				// the message boundary.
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
					case 18:
						instance.PlayerName = ProtocolParser.ReadString(stream);
						continue;
					case 24:
						instance.MightPoints = (long)ProtocolParser.ReadUInt64(stream);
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

		public static AllianceMightRanking DeserializeLength(Stream stream, int length, AllianceMightRanking instance)
		{
			// Same loop, but the end is set by the caller's length rather than by a prefix.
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
					case 18:
						instance.PlayerName = ProtocolParser.ReadString(stream);
						continue;
					case 24:
						instance.MightPoints = (long)ProtocolParser.ReadUInt64(stream);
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
			return AllianceMightRanking.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, AllianceMightRanking instance)
		{
			var intStack = ProtocolParser.Stack.Pop();
				
			stream.WriteByte((byte)8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
			if (instance.PlayerName == null)
				throw new ProtocolBufferException("PlayerName is required by the proto specification.");
			stream.WriteByte((byte)18);
			// The name is encoded to UTF-8 and written with its byte length in front, matching
			// ReadString on the way back. For example, "abc" gives the key 18, a length byte of 3,
			// and then three bytes.
			ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.PlayerName));
			stream.WriteByte((byte)24);
			// Zero values are still written, so every field appears in the output.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.MightPoints);
			ProtocolParser.Stack.Push(intStack);
		}

		public static byte[] SerializeToBytes(AllianceMightRanking instance)
		{
			using (var ms = new MemoryStream())
			{
				AllianceMightRanking.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, AllianceMightRanking instance)
		{
			// The whole message is built in memory first so that its length can be written before
			// it.
			byte[] bytes = AllianceMightRanking.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
			stream.Write(bytes, 0, bytes.Length);
		}
	}
	
}
