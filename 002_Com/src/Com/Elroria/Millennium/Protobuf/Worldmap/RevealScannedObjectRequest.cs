/*
 * Reads and writes a three-field protocol buffer message (a nested world map position, an int and
 * a long) using the SilentOrbit runtime. Every Deserialize overload ends in one of three loops:
 * one reads until the stream ends, one stops at a length read from a varint prefix, and one stops
 * at a length the caller passes. Each loop matches fields 1 to 3 by their one-byte key and skips
 * any other field. Serialize writes the fields in order 1, 2, 3, and the byte and length-delimited
 * writers wrap it.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[Serializable]
	public class RevealScannedObjectRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Serialize requires this field and throws if it is null, but deserializing input that
		/// lacks field 1 leaves it null.
		/// </summary>
		public WorldMapPosition PositionToReveal;

		public int ProbeWodId;

		public long BaseId;

		public RevealScannedObjectRequest()
		{
		}

		/// <summary>
		/// Fills this instance rather than a new one, so fields missing from the buffer keep their
		/// current values.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest.Deserialize(buffer, this);
		}

		public static Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest Deserialize(System.IO.Stream stream)
		{
			Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest instance = new Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest();
			Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest.Deserialize(stream, instance);
			return instance;
		}

		public static Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest DeserializeLengthDelimited(System.IO.Stream stream)
		{
			Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest instance = new Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest();
			Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest DeserializeLength(System.IO.Stream stream, int length)
		{
			Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest instance = new Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest();
			Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest Deserialize(byte[] buffer)
		{
			Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest instance = new Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest();
			using (var ms = new System.IO.MemoryStream(buffer))
				Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest.Deserialize(ms, instance);
			return instance;
		}

		public static Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Treats everything up to the end of the stream as one message. Reaching the end is the
		/// normal way out, so this overload cannot read a message followed by other data.
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest Deserialize(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					// Key 10 is field 1 with wire type 2, since (1 << 3) | 2 = 10. When a position
					// already exists, the bytes are read into that same object, so repeated
					// occurrences of field 1 merge instead of replacing it.
					case 10:
						if (instance.PositionToReveal == null)
							instance.PositionToReveal = WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							WorldMapPosition.DeserializeLengthDelimited(stream, instance.PositionToReveal);
						continue;
					// Key 16 is field 2 as a varint ((2 << 3) | 0). The cast keeps the low 32
					// bits, so a negative int written as a ten-byte varint reads back unchanged.
					case 16:
						instance.ProbeWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					// Key 24 is field 3 as a varint. A later occurrence of fields 2 or 3
					// overwrites an earlier one.
					case 24:
						instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				// Reaching this point means the byte was not one of the three expected keys. That
				// covers multi-byte keys for field numbers above 15 and known field numbers sent
				// with a different wire type, and both are parsed and then skipped.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest DeserializeLengthDelimited(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest instance)
		{
			// The prefix counts the bytes after itself. For example, a one-byte prefix of 5 read
			// from position 0 leaves Position at 1, so limit becomes 6. The stream must support
			// Position.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Stopping exactly at the limit is success. Passing it means a field ran over the
				// message boundary, so the method throws.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 10:
						if (instance.PositionToReveal == null)
							instance.PositionToReveal = WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							WorldMapPosition.DeserializeLengthDelimited(stream, instance.PositionToReveal);
						continue;
					case 16:
						instance.ProbeWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		/// <summary>
		/// Same as the length-delimited loop, except the byte count comes from the caller and
		/// nothing is read before the fields.
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest DeserializeLength(System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest instance)
		{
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
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 10:
						if (instance.PositionToReveal == null)
							instance.PositionToReveal = WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							WorldMapPosition.DeserializeLengthDelimited(stream, instance.PositionToReveal);
						continue;
					case 16:
						instance.ProbeWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest.SerializeToBytes(this);
		}

		public static void Serialize(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest instance)
		{
			// Borrows a scratch stream that is pushed back at the end, so the nested position can
			// be measured before its bytes are written.
			var msPositionToReveal = ProtocolParser.Stack.Pop();
			if (instance.PositionToReveal == null)
				throw new ProtocolBufferException("PositionToReveal is required by the proto specification.");

			stream.WriteByte((byte)10);
			// Clears whatever a previous use of the shared scratch stream left in it.
			msPositionToReveal.SetLength(0);
			WorldMapPosition.Serialize(msPositionToReveal, instance.PositionToReveal);

			// A length-delimited field needs its byte count as a varint before its contents, which
			// is why the position is serialized into the scratch stream first.
			uint sizePositionToReveal = (uint)msPositionToReveal.Length;
			ProtocolParser.WriteUInt32(stream, sizePositionToReveal);
			msPositionToReveal.WriteTo(stream);

			stream.WriteByte((byte)16);
			// A negative int is sign-extended by the ulong cast, so -1 is written as a ten-byte
			// varint.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.ProbeWodId);
			stream.WriteByte((byte)24);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
			ProtocolParser.Stack.Push(msPositionToReveal);
		}

		public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Writes a varint length and then the message bytes, the layout that
		/// DeserializeLengthDelimited expects.
		/// </summary>
		public static void SerializeLengthDelimited(System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest instance)
		{
			byte[] buffer = Com.Elroria.Millennium.Protobuf.Worldmap.RevealScannedObjectRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, ((uint)(buffer.Length)));
			stream.Write(buffer, 0, buffer.Length);
		}
	}
}
