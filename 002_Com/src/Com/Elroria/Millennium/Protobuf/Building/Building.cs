/*
 * Reads and writes a two-integer record in Protocol Buffers wire format through the SilentOrbit
 * ProtocolParser helpers: WodId is field 1 and SlotId is field 2. The static factory overloads
 * create a fresh instance and pass it to one of three stream readers. The readers differ only in
 * where they stop: at the end of the stream, at a leading varint length prefix, or at a length the
 * caller gives. ToBytes, SerializeToBytes and SerializeLengthDelimited all lead into Serialize,
 * which writes both fields every time. ToObject fills the current instance in place, so a field
 * missing from the buffer keeps its earlier value.
 */
#pragma warning disable 121, 612
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;


namespace Com.Elroria.Millennium.Protobuf.Building
{
	[global::System.Serializable]
	public class Building : IProtoBuf
	{
		/// <summary>
		/// Field 1 is written as a varint of the int sign-extended to 64 bits, so -1 takes ten
		/// bytes. On reading, the (int) cast keeps the low 32 bits and gives -1 back.
		/// </summary>
		public int WodId = default(int);
		public int SlotId = default(int);
		public Building()
		{
		}
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		public static Building Deserialize(global::System.IO.Stream stream)
		{
			Building instance = new Building();
			Deserialize(stream, instance);
			return instance;
		}
		public static Building DeserializeLengthDelimited(System.IO.Stream stream)
		{
			Building instance = new Building();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static Building DeserializeLength(System.IO.Stream stream, int length)
		{
			Building instance = new Building();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		public static Building Deserialize(byte[] buffer)
		{
			Building instance = new Building();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static Building Deserialize(byte[] buffer, Building instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		/// <summary>
		/// Reads until ReadByte returns -1, so the message must be the last thing in the stream. A
		/// key byte of 8 is field 1 and 16 is field 2, both varints. If a field appears twice, the
		/// later value overwrites the earlier one.
		/// </summary>
		public static Building Deserialize(Stream stream, Building instance)
		{
			while(true) {
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				switch(keyByte) {
					case 8:
						instance.WodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.SlotId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Other keys can span several bytes, so ReadKey continues from the byte
						// already read. SkipKey then steps over the value according to its wire
						// type.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		
			return instance;
		}
		public static Building DeserializeLengthDelimited(System.IO.Stream stream, Building instance)
		{
			// The prefix is a varint byte count measured from the position just after it. For
			// example, a prefix of 5 read up to position 10 gives a limit of 15. Reading Position
			// requires a stream that supports it.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(true) {
				// If a value runs past the limit, Position ends up beyond it and the method throws
				// instead of returning a partial message.
				if(stream.Position >= limit) {
				    if(stream.Position == limit)
				        break;
				    else
				        throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new global::System.IO.EndOfStreamException();

				switch(keyByte) {
					case 8:
						instance.WodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.SlotId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		
			return instance;
		}
		public static Building DeserializeLength(System.IO.Stream stream, int length, Building instance)
		{
			// The loop is the same as above, but the byte count comes from the caller instead of
			// the stream.
			long limit = stream.Position + length;
			while(true) {
				if(stream.Position >= limit) {
				    if(stream.Position == limit)
				        break;
				    else
				        throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new global::System.IO.EndOfStreamException();

				switch(keyByte) {
					case 8:
						instance.WodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.SlotId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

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
		public static void Serialize(global::System.IO.Stream stream, Building instance)
		{
			MemoryStream ms = ProtocolParser.Stack.Pop();
			// Both fields are written even when they are zero. WodId 3 and SlotId 300 give the
			// bytes 08 03 10 AC 02.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.WodId);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.SlotId);
			ProtocolParser.Stack.Push(ms);
		}
		public static byte[] SerializeToBytes(Building instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		public static void SerializeLengthDelimited(Stream stream, Building instance)
		{
			// The instance is built in a temporary array first because its length must be written
			// as the prefix before the body.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
}
