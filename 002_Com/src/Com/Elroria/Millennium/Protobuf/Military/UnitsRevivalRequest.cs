/*
 * Reads and writes UnitsRevivalRequest messages in the protocol buffer wire format. The message
 * holds a base id (field 1, varint), a repeated list of Quantity entries (field 2, each a
 * length-prefixed nested message) and an instant flag (field 3, varint). The Deserialize overloads
 * for byte arrays and plain streams read until the stream ends. The length-delimited and
 * length-bounded readers instead stop at a computed byte limit. Serialize measures each nested
 * Quantity in a scratch MemoryStream borrowed from ProtocolParser.Stack, and the byte-array and
 * length-delimited writers build on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Com.Elroria.Millennium.Protobuf.Commons;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Military
{
	[global::System.Serializable]
	public class UnitsRevivalRequest : IProtoBuf
	{
		/// <summary>
		/// Written as field 1 even when zero. A negative value is cast to ulong, so -1 goes out as
		/// 18446744073709551615 in a ten-byte varint, and the reader's cast back to long restores
		/// -1.
		/// </summary>
		public long BaseId;
		public List<Quantity> UnitsToRevive;
		public bool IsInstant;

		/// <summary>
		/// Merges into this object rather than a fresh one: scalars are overwritten, and decoded
		/// Quantity entries are appended after any already in UnitsToRevive.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static UnitsRevivalRequest Deserialize(Stream stream)
		{
			var instance = new UnitsRevivalRequest();
			Deserialize(stream, instance);
			return instance;
		}

		public static UnitsRevivalRequest DeserializeLengthDelimited(Stream stream)
		{
			var instance = new UnitsRevivalRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static UnitsRevivalRequest DeserializeLength(Stream stream, int length)
		{
			var instance = new UnitsRevivalRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static UnitsRevivalRequest Deserialize(byte[] buffer)
		{
			var instance = new UnitsRevivalRequest();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static UnitsRevivalRequest Deserialize(byte[] buffer, UnitsRevivalRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static UnitsRevivalRequest Deserialize(Stream stream, UnitsRevivalRequest instance)
		{
			// The list is created up front so case 18 can append. An existing list is kept and not
			// cleared, so repeated calls on the same instance accumulate entries.
			if (instance.UnitsToRevive == null)
				instance.UnitsToRevive = new List<Quantity>();
			while (true)
			{
				// Here the end of the stream is the end of the message, so this overload needs a
				// stream holding exactly one message.
				var b = stream.ReadByte();
				if (b == -1)
					break;

				switch(b)
				{
					// Each case is a one-byte key equal to the field number shifted left three
					// bits OR the wire type: 8 is field 1 varint, 18 is field 2 length-delimited,
					// and 24 is field 3 varint.
					case 8: instance.BaseId = (long)ProtocolParser.ReadUInt64(stream); break;
					case 18: instance.UnitsToRevive.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream)); break;
					case 24: instance.IsInstant = ProtocolParser.ReadBool(stream); break;
					default:
						// Any other key, including multi-byte keys for higher field numbers, is
						// decoded starting from the byte already read, and its value is skipped.
						// Field number 0 is never valid in the format, so it is treated as
						// corruption.
						Key key = ProtocolParser.ReadKey((byte)b, stream);
						uint field = key.Field;
						if (field == 0) throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;
		}

		public static UnitsRevivalRequest DeserializeLengthDelimited(Stream stream, UnitsRevivalRequest instance)
		{
			if (instance.UnitsToRevive == null)
				instance.UnitsToRevive = new List<Quantity>();
			// The varint prefix gives the body length, and limit is the absolute position where
			// the message ends, so the stream must support reading Position.
			long length = (long)ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				// Landing exactly on limit ends the message. Overshooting means a nested field's
				// length ran past the outer boundary.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int b = stream.ReadByte();
				// Unlike the unbounded reader, running out of bytes before the limit is an error,
				// because the prefix promised more.
				if (b == -1)
					throw new EndOfStreamException();

				switch (b)
				{
					case 8: instance.BaseId = (long)ProtocolParser.ReadUInt64(stream); break;
					case 18: instance.UnitsToRevive.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream)); break;
					case 24: instance.IsInstant = ProtocolParser.ReadBool(stream); break;
					default:
						Key key = ProtocolParser.ReadKey((byte)b, stream);
						uint field = key.Field;
						if (field == 0) throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;
		}

		public static UnitsRevivalRequest DeserializeLength(Stream stream, int length, UnitsRevivalRequest instance)
		{
			if (instance.UnitsToRevive == null)
				instance.UnitsToRevive = new List<Quantity>();
			// Same bounded loop as the length-delimited reader, but the caller supplies the length
			// instead of it being read from the stream.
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
				int b = stream.ReadByte();
				if (b == -1)
					throw new EndOfStreamException();

				switch (b)
				{
					case 8: instance.BaseId = (long)ProtocolParser.ReadUInt64(stream); break;
					case 18: instance.UnitsToRevive.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream)); break;
					case 24: instance.IsInstant = ProtocolParser.ReadBool(stream); break;
					default:
						Key key = ProtocolParser.ReadKey((byte)b, stream);
						uint field = key.Field;
						if (field == 0) throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, UnitsRevivalRequest instance)
		{
			// The borrowed scratch buffer is reused for every item and returned to
			// ProtocolParser.Stack at the end of the method.
			var msField = ProtocolParser.Stack.Pop();
			//BaseId
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
			//UnitsToRevive
			if (instance.UnitsToRevive != null)
			{
				foreach(var item in instance.UnitsToRevive)
				{
					// Each Quantity is first written into the cleared scratch stream so that its
					// byte length is known. That length must precede the body as a varint, and
					// then WriteTo copies the bytes out.
					stream.WriteByte(18);
					msField.SetLength(0);
					global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, item);
					uint length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length);
					msField.WriteTo(stream);
				}
			}
			//IsInstant
			stream.WriteByte(24);
			// The flag is always emitted, so false still costs two bytes on the wire.
			ProtocolParser.WriteBool(stream, instance.IsInstant);

			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(UnitsRevivalRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, UnitsRevivalRequest instance)
		{
			// The whole message is serialised to an array first because its length has to be
			// written as a varint before the body.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
	}
	
}
