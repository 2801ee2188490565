/*
 * Carries a response with an optional ErrorMessage, an optional March, a list of Quantity entries
 * and a count of shield seconds, and converts it to and from protobuf wire format. Fields 1 to 3
 * are length-delimited nested messages and field 4 is a varint. On reading, Error and March are
 * merged into objects that already exist rather than replaced, and Quantity entries are appended
 * to UnitList. On writing, each nested message is first serialized into one scratch MemoryStream
 * from ProtocolParser.Stack, so its length can come before its bytes.
 */
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.IO;
using System.Xml.Serialization;
using Com.Elroria.Millennium.Protobuf.Commons;
namespace Com.Elroria.Millennium.Protobuf.Marches.Rallies
{
	[global::System.Serializable]
	public class BeginRallyAttackBaseResponse : IProtoBuf
	{
		/// <summary>
		/// Wire field 1 (key 10). It is left out of the output when null.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
		/// <summary>
		/// Wire field 2 (key 18). It is left out of the output when null.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Marches.March March;
		/// <summary>
		/// Wire field 3 (key 26), one length-delimited Quantity per entry. Every reader creates the
		/// list when it is null.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitList;
		/// <summary>
		/// Wire field 4 (key 32), a varint. It is always written, so a zero goes out as the bytes
		/// 20 00.
		/// </summary>
		public long ShieldSecondsRemaining;

		#region implemented abstract members of IProtoBuf

		/// <summary>
		/// When this object is reused, Error and March are merged and UnitList is appended to.
		/// ShieldSecondsRemaining changes only if field 4 is present.
		/// </summary>
		public IProtoBuf ToObject (byte[] buffer)
		{
			return BeginRallyAttackBaseResponse.Deserialize (buffer, this);
		}

		public static BeginRallyAttackBaseResponse Deserialize(Stream stream)
		{
			BeginRallyAttackBaseResponse instance = new BeginRallyAttackBaseResponse();
			BeginRallyAttackBaseResponse.Deserialize(stream, instance);
			return instance;
		}
		public static BeginRallyAttackBaseResponse DeserializeLengthDelimited(Stream stream)
		{
			BeginRallyAttackBaseResponse instance = new BeginRallyAttackBaseResponse();
			BeginRallyAttackBaseResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static BeginRallyAttackBaseResponse DeserializeLength(Stream stream, int length)
		{
			BeginRallyAttackBaseResponse instance = new BeginRallyAttackBaseResponse();
			BeginRallyAttackBaseResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static BeginRallyAttackBaseResponse Deserialize(byte[] buffer)
		{
			BeginRallyAttackBaseResponse instance = new BeginRallyAttackBaseResponse ();
			using (var ms = new MemoryStream (buffer))
				BeginRallyAttackBaseResponse.Deserialize (ms, instance);
			return instance;
		}

		public static BeginRallyAttackBaseResponse Deserialize(byte[] buffer, BeginRallyAttackBaseResponse instance)
		{
			using (var ms = new MemoryStream (buffer))
				BeginRallyAttackBaseResponse.Deserialize(ms, instance);
			return instance;
		}

		public static BeginRallyAttackBaseResponse Deserialize(Stream stream, BeginRallyAttackBaseResponse instance)
		{
			// The list is made non-null before reading so case 26 can add to it. Earlier entries
			// stay in place.
			if(instance.UnitList == null)
				instance.UnitList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			while (true)
			{
				int num = stream.ReadByte();
				if (num == -1)
					break;
				switch (num)
				{
					case 10:
						// The first occurrence creates the ErrorMessage. A later occurrence, or an
						// Error already set on a reused instance, is read into that same object
						// instead of a new one.
						if (instance.Error == null)
							instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						// The March follows the same merge rule as Error: a second occurrence
						// updates the existing object.
						if (instance.March == null)
							instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
						continue;
					case 26:
						// Each Quantity has its own length prefix and is added in wire order.
						instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						// If field 4 appears twice, the later value overwrites the earlier one.
						instance.ShieldSecondsRemaining =(long) ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)num, stream);
						uint field = key.Field;
						if (field == 0U)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static BeginRallyAttackBaseResponse DeserializeLengthDelimited(Stream stream, BeginRallyAttackBaseResponse instance)
		{
			if(instance.UnitList == null)
				instance.UnitList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			long length = ProtocolParser.ReadUInt32(stream);
			// A prefix of 30 read at Position 2 sets the end to 32. The nested Error, March and
			// Quantity reads advance Position past their own bodies, so the boundary check covers
			// them.
			length += stream.Position;
			while (true)
			{
				if (stream.Position >= length)
				{
					if (stream.Position != length)
						throw new ProtocolBufferException("Read past max limit");
					break;
				}
				int num = stream.ReadByte();
				// Running out of bytes before the computed end is an error here, unlike in the
				// end-of-stream reader.
				if (num == -1)
					throw new EndOfStreamException();
				switch (num)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if (instance.March == null)
							instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
						continue;
					case 26:
						instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.ShieldSecondsRemaining =(long) ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)num, stream);
						uint field = key.Field;
						if (field == 0U)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static BeginRallyAttackBaseResponse DeserializeLength(Stream stream, int length, BeginRallyAttackBaseResponse instance)
		{
			if(instance.UnitList == null)
				instance.UnitList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// The end position comes from the caller, so the stream must be at the first key byte
			// of the body, not at a length prefix.
			long endPosition = stream.Position + length;
			while (true)
			{
				if (stream.Position >= endPosition)
				{
					if (stream.Position != endPosition)
						throw new ProtocolBufferException("Read past max limit");
					break;
				}
				int num = stream.ReadByte();
				if (num == -1)
					throw new EndOfStreamException();
				switch (num)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if (instance.March == null)
							instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
						continue;
					case 26:
						instance.UnitList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.ShieldSecondsRemaining =(long) ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)num, stream);
						uint field = key.Field;
						if (field == 0U)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		public byte[] ToBytes ()
		{
			return SerializeToBytes (this);
		}
		public static void Serialize(Stream stream, BeginRallyAttackBaseResponse instance)
		{
			// This scratch buffer is shared by all three nested fields and pushed back onto
			// ProtocolParser.Stack at the end.
			MemoryStream _memStream = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte((byte)10);
				// The buffer is emptied so that Length measures only the Error body.
				_memStream.SetLength(0L);
				global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(_memStream, instance.Error);
				uint num = (uint) _memStream.Length;
				// The length is written as a varint before the body: a three-byte error body goes
				// out as 0A 03 followed by those bytes.
				ProtocolParser.WriteUInt32(stream, num);
				_memStream.WriteTo(stream);
			}
			if (instance.March != null)
			{
				stream.WriteByte((byte)18);
				// The buffer is emptied again so the March length does not include the Error bytes
				// written earlier.
				_memStream.SetLength(0L);
				Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(_memStream, instance.March);
				uint num = (uint) _memStream.Length;
				ProtocolParser.WriteUInt32(stream, num);
				_memStream.WriteTo(stream);
			}
			// Both a null list and an empty list write nothing for field 3.
			if(instance.UnitList != null)
			{
				foreach(var item in instance.UnitList)
				{
					stream.WriteByte((byte)26);
					// The buffer is emptied before each Quantity so every entry gets its own
					// length.
					_memStream.SetLength(0L);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(_memStream, item);
					uint num = (uint) _memStream.Length;
					ProtocolParser.WriteUInt32(stream, num);
					_memStream.WriteTo(stream);
				}
			}
			// Field 4 is always written last, whatever its value, after all nested fields.
			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.ShieldSecondsRemaining);
			ProtocolParser.Stack.Push(_memStream);
		}
		public static byte[] SerializeToBytes(BeginRallyAttackBaseResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				BeginRallyAttackBaseResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, BeginRallyAttackBaseResponse instance)
		{
			// The whole body is built in a separate array, so its length is known before the
			// prefix goes out. Nested messages are framed the same way inside Serialize.
			byte[] buffer = BeginRallyAttackBaseResponse.SerializeToBytes(instance);
			uint length = (uint)buffer.Length;
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(buffer, 0, buffer.Length);
		}

		#endregion
	}

}
