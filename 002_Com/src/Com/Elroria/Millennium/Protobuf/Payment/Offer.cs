/*
 * Converts a payment offer message between protocol buffer bytes and an object with eight public
 * fields. The three read loops share one key switch: Deserialize stops at end of stream,
 * DeserializeLengthDelimited reads a varint byte count first, and DeserializeLength takes the
 * count as an argument. Bounded loops must end exactly on their limit. Reads merge into the given
 * instance and append to ContentList. Serialize writes all eight fields in field-number order,
 * requires NameId and PackageId, and measures each ContentList entry in a pooled scratch stream
 * before writing its length prefix.
 */
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.IO;
using System.Text;

namespace Com.Elroria.Millennium.Protobuf.Payment
{
	[Serializable]
	public class Offer : IProtoBuf
	{
		/// <summary>
		/// Fields 1 and 2 are varints written on every serialize, zero included; a negative value
		/// is widened to 64 bits, so it takes ten bytes on the wire.
		/// </summary>
		public int WodId;
		public int CharacteristicId;
		/// <summary>
		/// Fields 3 and 4 are required: Serialize throws ProtocolBufferException if either is null.
		/// </summary>
		public string NameId;
		public string PackageId;
		/// <summary>
		/// Field 5, repeated; each entry is a separate length-delimited Quantity, and reads only
		/// append.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> ContentList;
		/// <summary>
		/// Fields 6 and 8 are 64-bit varints; the cast between ulong and long keeps all 64 bits, so
		/// negative values round-trip.
		/// </summary>
		public long BasicHCAmount;
		/// <summary>
		/// Field 7, a varint whose read keeps only the low 32 bits.
		/// </summary>
		public int PricePoint;
		public long SecondsUntilReset;

		/// <summary>
		/// Fills this instance, so ContentList accumulates entries from each call instead of being
		/// replaced.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Offer.Deserialize(buffer, this);
		}

		/// <summary>
		/// Consumes the stream to its end; any bytes after the message would be parsed as more
		/// fields of it.
		/// </summary>
		public static Offer Deserialize(Stream stream)
		{
			var instance = new Offer();
			Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Expects the varint length prefix that SerializeLengthDelimited writes.
		/// </summary>
		public static Offer DeserializeLengthDelimited(Stream stream)
		{
			var instance = new Offer();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static Offer DeserializeLength(Stream stream, int length)
		{
			var instance = new Offer();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static Offer Deserialize(byte[] buffer)
		{
			var instance = new Offer();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Offer Deserialize(byte[] buffer, Offer instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Offer Deserialize(Stream stream, Offer instance)
		{
			// Keeps an existing list so repeated entries from the stream are appended to it.
			if(instance.ContentList == null)
				instance.ContentList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				// Keys are (field << 3) | wire type: 8, 16, 48, 56 and 64 are varint fields 1, 2,
				// 6, 7 and 8; 26, 34 and 42 are length-delimited fields 3, 4 and 5.
				switch (keyByte)
				{
					case 8:
						instance.WodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.CharacteristicId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.NameId = ProtocolParser.ReadString(stream);
						continue;
					case 34:
						instance.PackageId = ProtocolParser.ReadString(stream);
						continue;
					case 42:
						instance.ContentList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 48:
						instance.BasicHCAmount = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						instance.PricePoint = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.SecondsUntilReset = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				// Keys not matched above, such as a field this class lacks, are decoded fully and
				// skipped by wire type; field 0 means the stream is corrupt.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if(field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static Offer DeserializeLengthDelimited(Stream stream, Offer instance)
		{
			if(instance.ContentList == null)
				instance.ContentList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// Turns the prefix into an absolute end position. Example: a prefix of 20 read when
			// Position reaches 3 stops the loop at 23.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Stopping exactly at the limit is required; overshooting means a field's content
				// ran past the message boundary.
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				// End of stream inside the declared length is an error here.
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.WodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.CharacteristicId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.NameId = ProtocolParser.ReadString(stream);
						continue;
					case 34:
						instance.PackageId = ProtocolParser.ReadString(stream);
						continue;
					case 42:
						instance.ContentList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 48:
						instance.BasicHCAmount = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						instance.PricePoint = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.SecondsUntilReset = (long)ProtocolParser.ReadUInt64(stream);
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

		public static Offer DeserializeLength(Stream stream, int length, Offer instance)
		{
			if(instance.ContentList == null)
				instance.ContentList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// The caller gives the length, so no prefix is read.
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
					case 8:
						instance.WodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.CharacteristicId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.NameId = ProtocolParser.ReadString(stream);
						continue;
					case 34:
						instance.PackageId = ProtocolParser.ReadString(stream);
						continue;
					case 42:
						instance.ContentList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 48:
						instance.BasicHCAmount = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						instance.PricePoint = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.SecondsUntilReset = (long)ProtocolParser.ReadUInt64(stream);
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
		/// One-byte keys are written in field-number order. The required checks on NameId and
		/// PackageId run midway, so a failure there leaves fields 1 and 2 already written to the
		/// stream.
		/// </summary>
		public static void Serialize(Stream stream, Offer instance)
		{
			// A scratch stream from the shared pool, pushed back once the last field is written.
			var msField = ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.WodId);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.CharacteristicId);
			if(instance.NameId == null)
				throw new ProtocolBufferException("NameId is required by the proto specification.");
			stream.WriteByte(26);
			ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.NameId));
			if(instance.PackageId == null)
				throw new ProtocolBufferException("PackageId is required by the proto specification.");
			stream.WriteByte(34);
			ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.PackageId));
			if(instance.ContentList != null)
			{
				foreach (var i in instance.ContentList)
				{
					stream.WriteByte(42);
					// Each Quantity is serialized aside to learn its byte count, since the length
					// goes before the body. Example: a 4-byte entry goes out as key 42, length 4,
					// then the four bytes.
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
					var writeField_2_length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, writeField_2_length);
					msField.WriteTo(stream);
				}
			}
			// Fields 6, 7 and 8 follow the list so the output stays in field-number order.
			stream.WriteByte(48);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BasicHCAmount);
			stream.WriteByte(56);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.PricePoint);
			stream.WriteByte(64);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsUntilReset);
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(Offer instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, Offer instance)
		{
			// The body is built first so its length is known for the varint prefix that
			// DeserializeLengthDelimited reads.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	} // End Of Class
} // End Of Namespace
