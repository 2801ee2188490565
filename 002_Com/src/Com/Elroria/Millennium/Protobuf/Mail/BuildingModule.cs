/*
 * Encodes a stage number as varint field 1 and a list of int values as repeated varint field 2,
 * with one key per element, to and from Protocol Buffers bytes using ProtocolParser. The static
 * factories create a new instance and call one of three readers. Those readers stop at the end of
 * the stream, at a leading varint length, or at a length the caller gives. Serialize writes Stage
 * first and then each list element in order. Decoding into an existing instance appends to
 * BuildingList, and if Stage appears twice, the last value is kept.
 */
#pragma warning disable 121, 612
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;


namespace Com.Elroria.Millennium.Protobuf.Mail
{
	[global::System.Serializable]
	public class BuildingModule : IProtoBuf
	{
		public int Stage = default(int);
		/// <summary>
		/// Order is kept on the wire: each element is a separate key 16 followed by a varint, and
		/// decoding appends elements in the order they are read.
		/// </summary>
		public List<int> BuildingList;
		public BuildingModule()
		{
		}
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		public static BuildingModule Deserialize(global::System.IO.Stream stream)
		{
			BuildingModule instance = new BuildingModule();
			Deserialize(stream, instance);
			return instance;
		}
		public static BuildingModule DeserializeLengthDelimited(System.IO.Stream stream)
		{
			BuildingModule instance = new BuildingModule();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static BuildingModule DeserializeLength(System.IO.Stream stream, int length)
		{
			BuildingModule instance = new BuildingModule();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		public static BuildingModule Deserialize(byte[] buffer)
		{
			BuildingModule instance = new BuildingModule();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static BuildingModule Deserialize(byte[] buffer, BuildingModule instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static BuildingModule Deserialize(Stream stream, BuildingModule instance)
		{
			// The list is created only when it is null, so reusing an instance through ToObject
			// adds to whatever the list already holds.
			if(instance.BuildingList == null) instance.BuildingList = new List<int>();
			while(true) {
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				switch(keyByte) {
					case 8:
						instance.Stage = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					// Only one key 16 per element is handled here. Any other key for field 2
					// reaches the default branch and is skipped.
					case 16:
						// A negative value was written as a sign-extended 64-bit varint. The cast
						// back to int keeps the low 32 bits, so -5 comes back as -5.
						instance.BuildingList.Add((int)ProtocolParser.ReadUInt64(stream));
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
		public static BuildingModule DeserializeLengthDelimited(System.IO.Stream stream, BuildingModule instance)
		{
			if(instance.BuildingList == null) instance.BuildingList = new List<int>();
			// The limit is the varint prefix added to the position after the prefix. Decoding must
			// land exactly on that limit or an exception is thrown.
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
					case 16:
						instance.BuildingList.Add((int)ProtocolParser.ReadUInt64(stream));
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
		public static BuildingModule DeserializeLength(System.IO.Stream stream, int length, BuildingModule instance)
		{
			if(instance.BuildingList == null) instance.BuildingList = new List<int>();
			// The caller gives the byte count directly, for example when an outer reader has
			// already read the prefix.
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
					case 16:
						instance.BuildingList.Add((int)ProtocolParser.ReadUInt64(stream));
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
		public static void Serialize(global::System.IO.Stream stream, BuildingModule instance)
		{
			MemoryStream ms = ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.Stage);
			if(instance.BuildingList != null)
			{
				foreach (var item in instance.BuildingList)
				{
					// Stage 1 with BuildingList [5, 7] yields 08 01 10 05 10 07. A null or empty
					// list leaves only 08 01.
					stream.WriteByte(16);
					ProtocolParser.WriteUInt64(stream, (ulong)item);
				}
			}
			ProtocolParser.Stack.Push(ms);
		}
		public static byte[] SerializeToBytes(BuildingModule instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		public static void SerializeLengthDelimited(Stream stream, BuildingModule instance)
		{
			// The message is built first so that its byte count is known, then written as a varint
			// followed by the body.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
}
