/*
 * Holds a stage number as varint field 1 and a repeated field 2 of Commons.Quantity messages, each
 * embedded with its own length prefix, and converts them to and from Protocol Buffers bytes via
 * ProtocolParser. The deserializers share one key loop and differ only in where they stop: at the
 * end of the stream, at a leading varint length, or at a length the caller supplies. In every
 * reader, a key byte of 18 hands the stream to Quantity.DeserializeLengthDelimited. Serialize
 * borrows a scratch MemoryStream from ProtocolParser.Stack to measure each Quantity before writing
 * it, then pushes the stream back. Deserializing into an existing instance adds to BoostList
 * instead of replacing it.
 */
#pragma warning disable 121, 612
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;


namespace Com.Elroria.Millennium.Protobuf.Mail
{
	[global::System.Serializable]
	public class BoostModule : IProtoBuf
	{
		public int Stage = default(int);
		/// <summary>
		/// This list is null until a deserializer runs or the caller sets it. Serialize writes
		/// nothing for a null or empty list.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> BoostList;
		public BoostModule()
		{
		}
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		public static BoostModule Deserialize(global::System.IO.Stream stream)
		{
			BoostModule instance = new BoostModule();
			Deserialize(stream, instance);
			return instance;
		}
		public static BoostModule DeserializeLengthDelimited(System.IO.Stream stream)
		{
			BoostModule instance = new BoostModule();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static BoostModule DeserializeLength(System.IO.Stream stream, int length)
		{
			BoostModule instance = new BoostModule();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		public static BoostModule Deserialize(byte[] buffer)
		{
			BoostModule instance = new BoostModule();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static BoostModule Deserialize(byte[] buffer, BoostModule instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static BoostModule Deserialize(Stream stream, BoostModule instance)
		{
			// The list is created only when it is null, so decoding into a reused instance, as
			// ToObject does, appends to the entries already there.
			if(instance.BoostList == null) instance.BoostList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			while(true) {
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				switch(keyByte) {
					case 8:
						instance.Stage = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					// 18 is field 2 with the length-delimited wire type. The nested reader
					// consumes the length prefix and exactly that many bytes, leaving the stream
					// at the next key.
					case 18:
						instance.BoostList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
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
		public static BoostModule DeserializeLengthDelimited(System.IO.Stream stream, BoostModule instance)
		{
			if(instance.BoostList == null) instance.BoostList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// The loop must end exactly at the prefixed length. It throws if a nested Quantity
			// runs past that length.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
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
						instance.Stage = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.BoostList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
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
		public static BoostModule DeserializeLength(System.IO.Stream stream, int length, BoostModule instance)
		{
			if(instance.BoostList == null) instance.BoostList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// The byte count comes from the caller instead of a prefix in the stream. The same
			// exact-end check applies.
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
						instance.Stage = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.BoostList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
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
		public static void Serialize(global::System.IO.Stream stream, BoostModule instance)
		{
			MemoryStream ms = ProtocolParser.Stack.Pop();
			// Stage is always written. Stage 2 with one Quantity that serializes to 4 bytes yields
			// 08 02 12 04 followed by those 4 bytes.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.Stage);
			if(instance.BoostList != null)
			{
				foreach (var item in instance.BoostList)
				{
					stream.WriteByte(18);
					// The scratch stream is cleared for each item so that its Length is that
					// item's size alone. That size is written as the varint prefix, and then
					// ms.WriteTo copies the body.
					ms.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(ms, item);
					uint msLen = (uint)ms.Length;
					ProtocolParser.WriteUInt32(stream, msLen);
					ms.WriteTo(stream);
				}
			}
			// Returns the borrowed scratch stream to the shared stack so that later Serialize
			// calls can take it again.
			ProtocolParser.Stack.Push(ms);
		}
		public static byte[] SerializeToBytes(BoostModule instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		public static void SerializeLengthDelimited(Stream stream, BoostModule instance)
		{
			// The whole message is built first so that its byte count can be written as a varint
			// ahead of it.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
}
