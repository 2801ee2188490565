/*
 * Converts a message holding one 64-bit AllianceId to and from protocol buffer bytes, with the id
 * stored as field 1 in varint form. The byte-array and stream entry points all lead into one of
 * three readers. The first reads until the end of the stream, the second reads a varint length
 * prefix first, and the third is given an explicit length. The last two stop at a computed end
 * position and throw if a field ran past it. Writing emits key byte 8 and then the varint, and the
 * length-delimited writer puts the size in front.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Catalog
{
	[global::System.Serializable]
	public class GetAllianceCatalogWishedItemsRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// The value is written as a varint of its two's-complement bits, so a negative id takes
		/// the full ten bytes. For example, 300 goes out as key 08 followed by AC 02.
		/// </summary>
		public long AllianceId;

		public GetAllianceCatalogWishedItemsRequest()
		{
		}

		#region Implementation of IProtoBuf

		/// <summary>
		/// Fills this existing object instead of a new one, so a buffer without field 1 leaves
		/// AllianceId at its current value.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static GetAllianceCatalogWishedItemsRequest Deserialize(global::System.IO.Stream stream)
		{
			var instance= new GetAllianceCatalogWishedItemsRequest();
			Deserialize(stream, instance);
			return instance;
		}

		public static GetAllianceCatalogWishedItemsRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			GetAllianceCatalogWishedItemsRequest instance = new GetAllianceCatalogWishedItemsRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static GetAllianceCatalogWishedItemsRequest DeserializeLength(global::System.IO.Stream stream, int length)
		{
			GetAllianceCatalogWishedItemsRequest instance = new GetAllianceCatalogWishedItemsRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}



		public static GetAllianceCatalogWishedItemsRequest Deserialize(byte[] buffer)
		{
			var instance= new GetAllianceCatalogWishedItemsRequest();
			using(var stream=new MemoryStream(buffer))
				Deserialize(stream, instance);
			return instance;
		}

		public static GetAllianceCatalogWishedItemsRequest Deserialize(byte[] buffer, GetAllianceCatalogWishedItemsRequest instance)
		{
			using(var stream=new MemoryStream(buffer))
				Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Has no length bound and stops only at end of stream, so the stream must hold exactly one
		/// message. If field 1 appears twice, the later value overwrites the earlier one.
		/// </summary>
		public static GetAllianceCatalogWishedItemsRequest Deserialize(Stream stream, GetAllianceCatalogWishedItemsRequest instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				
				switch(keyByte)
				{
					// Key 8 is field 1 with wire type 0, since (1 << 3) | 0 = 8. Keys for fields 1
					// to 15 fit in one byte, which lets the switch match on the raw byte.
					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;

					default:
						// Any other byte starts a key that may be several bytes long. ReadKey
						// finishes reading it and SkipKey discards the value according to its wire
						// type, so unknown fields are passed over. Bytes 0 to 7 decode to field 0,
						// which protobuf never uses, so they mark a corrupt stream.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static GetAllianceCatalogWishedItemsRequest DeserializeLengthDelimited(Stream stream, GetAllianceCatalogWishedItemsRequest instance)
		{
			// The varint prefix gives the body size, and adding the position after the prefix
			// turns it into an absolute end. For example, a prefix of 5 that leaves Position at 10
			// gives an end of 15, so the stream must support Position.
			long length = ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				// Inside a declared length, running out of bytes is an error rather than a normal
				// end.
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch(keyByte)
				{
					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;

					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			// Catches a field whose value crossed the end, such as a three-byte varint starting at
			// 14 when the end is 15, which leaves Position at 17.
			if (stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		
		
		public static GetAllianceCatalogWishedItemsRequest DeserializeLength(Stream stream, int length, GetAllianceCatalogWishedItemsRequest instance)
		{
			// Works like the length-delimited reader, except that the caller supplies the body
			// length instead of it being read from the stream.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch(keyByte)
				{
					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;

					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;
		}


		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		/// <summary>
		/// Always writes the field, so an AllianceId of 0 still costs two bytes (08 00).
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, GetAllianceCatalogWishedItemsRequest instance)
		{
			MemoryStream data = ProtocolParser.Stack.Pop ();
			
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
			
			ProtocolParser.Stack.Push (data);
		}
		
		
		public static byte[] SerializeToBytes(GetAllianceCatalogWishedItemsRequest instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				
				return ms.ToArray ();
			}
		}
		
		
		/// <summary>
		/// The body is serialized to an array first because its size must be known before the
		/// varint length prefix is written. DeserializeLengthDelimited reads this form back.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, GetAllianceCatalogWishedItemsRequest instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

		#endregion
	}
	
}
