/*
 * Carries the answer to a revealed-vein query: an optional error, an optional private part and an
 * optional public part, each a nested message written length-delimited. The readers share one
 * field loop, ending at end of stream, at a varint length prefix, or at a caller-given length.
 * That loop hands fields 1 to 3 to the nested types' DeserializeLengthDelimited and skips all
 * other keys. Serialize writes only the parts that are set, sizing each in a scratch MemoryStream
 * borrowed from ProtocolParser.Stack, and the byte-array and length-prefixed helpers wrap it.
 * Nothing here requires any part, so a response with none serializes to zero bytes.
 */
using System;
using System.IO;
using Com.Elroria.Millennium.Protobuf.Commons;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[global::System.Serializable]
	public class RevealedVeinQueryResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1; it stays null when the stream did not contain it.
		/// </summary>
		public global::Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
		/// <summary>
		/// Field 2, decoded by RevealedVeinPrivateMessage's own length-delimited reader.
		/// </summary>
		public RevealedVeinPrivateMessage PrivateData;
		/// <summary>
		/// Field 3. Its reader does not enforce OwnerName or VeinStats, so those can be null here
		/// even though writing them back would throw.
		/// </summary>
		public RevealedVeinPublicMessage PublicData;

		public RevealedVeinQueryResponse()
		{
		}

		/// <summary>
		/// Merges into this instance: a part that is already set is updated in place by the nested
		/// reader rather than replaced.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static RevealedVeinQueryResponse Deserialize(global::System.IO.Stream stream)
		{
			RevealedVeinQueryResponse instance = new RevealedVeinQueryResponse();
			Deserialize(stream, instance);
			return instance;
		}

		public static RevealedVeinQueryResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			RevealedVeinQueryResponse instance = new RevealedVeinQueryResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static RevealedVeinQueryResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			RevealedVeinQueryResponse instance = new RevealedVeinQueryResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static RevealedVeinQueryResponse Deserialize(byte[] buffer)
		{
			RevealedVeinQueryResponse instance = new RevealedVeinQueryResponse();
			using (var ms = new MemoryStream(buffer))
			    Deserialize(ms, instance);
			return instance;
		}

		public static RevealedVeinQueryResponse Deserialize(byte[] buffer, RevealedVeinQueryResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
			    Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads until end of stream. When the same part appears twice, the second occurrence is
		/// merged into the object built from the first.
		/// </summary>
		public static RevealedVeinQueryResponse Deserialize(Stream stream, RevealedVeinQueryResponse instance)
		{
			while (true)
			{
				int num = stream.ReadByte();
				switch (num)
				{
					case -1:
						return instance;
					// Tag 10 is field 1 with wire type 2. The nested reader consumes its own
					// length prefix, so this loop resumes right after the nested message.
					case 10:
						if (instance.Error == null)
							instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					// Tag 18 is (2 << 3) | 2.
					case 18:
						if (instance.PrivateData == null)
							instance.PrivateData = global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinPrivateMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinPrivateMessage.DeserializeLengthDelimited(stream, instance.PrivateData);
						continue;
					// Tag 26 is (3 << 3) | 2.
					case 26:
						if (instance.PublicData == null)
							instance.PublicData = global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinPublicMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinPublicMessage.DeserializeLengthDelimited(stream, instance.PublicData);
						continue;
				}

				// Other keys are decoded from the byte already read and skipped. Field 0 cannot be
				// valid, so it means the stream is out of step.
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num, stream);
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
		}

		/// <summary>
		/// Reads a varint length and stops at Position plus that length. For example, a prefix 0x0A
		/// read at position 0 sets the limit to 11. A nested part that ends past the limit throws
		/// instead of being cut short.
		/// </summary>
		public static RevealedVeinQueryResponse DeserializeLengthDelimited(Stream stream, RevealedVeinQueryResponse instance)
		{
			long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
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
				int num = stream.ReadByte();
				switch (num)
				{
					// Data shorter than its prefix claims ends up here.
					case -1:
						throw new EndOfStreamException();
					case 10:
						if (instance.Error == null)
							instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if (instance.PrivateData == null)
							instance.PrivateData = global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinPrivateMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinPrivateMessage.DeserializeLengthDelimited(stream, instance.PrivateData);
						continue;
					case 26:
						if (instance.PublicData == null)
							instance.PublicData = global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinPublicMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinPublicMessage.DeserializeLengthDelimited(stream, instance.PublicData);
						continue;
					}

				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num, stream);
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		/// <summary>
		/// Same loop with a caller-supplied length and no prefix. A length of 0 returns the
		/// instance unchanged without reading.
		/// </summary>
		public static RevealedVeinQueryResponse DeserializeLength(Stream stream, int length, RevealedVeinQueryResponse instance)
		{
			long endPosition = stream.Position + length;
			while (true)
			{
				if (stream.Position == endPosition)
					break;
				if (stream.Position > endPosition)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				int num = stream.ReadByte();
				switch (num)
				{
					case -1:
						throw new EndOfStreamException();
					case 10:
						if (instance.Error == null)
							instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if (instance.PrivateData == null)
							instance.PrivateData = global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinPrivateMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinPrivateMessage.DeserializeLengthDelimited(stream, instance.PrivateData);
						continue;
					case 26:
						if (instance.PublicData == null)
							instance.PublicData = global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinPublicMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinPublicMessage.DeserializeLengthDelimited(stream, instance.PublicData);
						continue;
					}

				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num, stream);
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		/// <summary>
		/// Parts are written in field order 1, 2, 3, and a null part is left out entirely.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, RevealedVeinQueryResponse instance)
		{
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(8 * 1 + 2);
				// Each part resets the shared scratch buffer before use, so bytes from a previous
				// part never leak into the next length.
				msField.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
				// The length is known only after the nested write, which is why each part goes
				// through msField instead of straight into stream.
				uint lengthField0 = (uint)msField.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthField0);
				msField.WriteTo(stream);
			}
			if (instance.PrivateData != null)
			{
				stream.WriteByte(8 * 2 + 2);
				msField.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinPrivateMessage.Serialize(msField, instance.PrivateData);
				uint lengthField0 = (uint)msField.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthField0);
				msField.WriteTo(stream);
			}
			if (instance.PublicData != null)
			{
				stream.WriteByte(8 * 3 + 2);
				msField.SetLength(0);
				// RevealedVeinPublicMessage.Serialize pops its own scratch buffer for VeinStats
				// rather than touching msField, which it is still filling here.
				global::Com.Elroria.Millennium.Protobuf.Worldmap.RevealedVeinPublicMessage.Serialize(msField, instance.PublicData);
				uint lengthField0 = (uint)msField.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthField0);
				msField.WriteTo(stream);
			}
			// Returns the scratch buffer to the pool for later calls.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}

		/// <summary>
		/// ToArray copies the bytes, so the result outlives the disposed MemoryStream. An instance
		/// with no parts yields an empty array.
		/// </summary>
		public static byte[] SerializeToBytes(RevealedVeinQueryResponse instance)
		{
			using(var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Prefixes the body with its length as a varint, so an empty response becomes the single
		/// byte 0x00.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, RevealedVeinQueryResponse instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
}
