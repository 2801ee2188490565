/*
 * Encodes and decodes the update notice for an interest area. It has six repeated embedded-message
 * fields: world map objects and marches that were added, updated or removed, plus players and
 * alliances. Reading goes through one of three loops: to the end of the stream, after a varint
 * length prefix, or for a length the caller gives. Each loop first replaces null lists with empty
 * ones and then appends every decoded item to the list for its field. Writing goes the other way:
 * it emits each list's items in field order 1 to 6, measuring each item's length in a pooled
 * scratch stream before copying its bytes out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	/// <summary>
	/// Holds only repeated fields, so a message with no items encodes to zero bytes and decodes
	/// back to six empty lists.
	/// </summary>
	[global::System.Serializable]
	public class InterestAreaUpdateNotice : IProtoBuf
	{
		/// <summary>
		/// Stays null until a read or a caller fills it; Serialize treats null and empty the same
		/// and writes nothing for either.
		/// </summary>
		public List<WorldMapObject> AddedOrUpdatedWorldMapObject = null;
		public List<RemovedWorldMapObject> RemovedWorldMapObject = null;
		public List<Com.Elroria.Millennium.Protobuf.Marches.March> AddedOrUpdatedMarch = null;
		public List<Com.Elroria.Millennium.Protobuf.Marches.RemovedMarch> RemovedMarch = null;
		public List<Com.Elroria.Millennium.Protobuf.Player.Player> Players = null;
		public List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance> Alliances = null;
		public InterestAreaUpdateNotice()
		{
		}
		
		/// <summary>
		/// Decodes into this object itself, so items already in its lists stay and the decoded ones
		/// are added after them.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		

		public static InterestAreaUpdateNotice Deserialize(Stream stream)
		{
			InterestAreaUpdateNotice instance = new InterestAreaUpdateNotice();
			Deserialize(stream, instance);
			return instance;
		}
		

		/// <summary>
		/// Expects a varint byte count in front of the message, as SerializeLengthDelimited writes
		/// it.
		/// </summary>
		public static InterestAreaUpdateNotice DeserializeLengthDelimited(Stream stream)
		{
			InterestAreaUpdateNotice instance = new InterestAreaUpdateNotice();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		

		/// <summary>
		/// For a caller that already knows the message's size, for instance from an outer length
		/// prefix it read itself.
		/// </summary>
		public static InterestAreaUpdateNotice DeserializeLength(Stream stream, int length)
		{
			InterestAreaUpdateNotice instance = new InterestAreaUpdateNotice();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		/// <summary>
		/// Wraps the array in a MemoryStream so that the whole array is treated as one message.
		/// </summary>
		public static InterestAreaUpdateNotice Deserialize(byte[] buffer)
		{
			InterestAreaUpdateNotice instance = new InterestAreaUpdateNotice();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static InterestAreaUpdateNotice Deserialize(byte[] buffer, InterestAreaUpdateNotice instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Core reader for an unframed message: it stops only when ReadByte returns -1, so any
		/// bytes after the message in the stream would be parsed as more fields.
		/// </summary>
		public static InterestAreaUpdateNotice Deserialize(Stream stream, InterestAreaUpdateNotice instance)
		{
			// Null lists are created here so the Add calls below can't fail; lists that are
			// already present are reused, not cleared.
			if (instance.AddedOrUpdatedWorldMapObject == null)
				instance.AddedOrUpdatedWorldMapObject = new List<WorldMapObject>();
			if (instance.RemovedWorldMapObject == null)
				instance.RemovedWorldMapObject = new List<RemovedWorldMapObject>();
			if (instance.AddedOrUpdatedMarch == null)
				instance.AddedOrUpdatedMarch = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if (instance.RemovedMarch == null)
				instance.RemovedMarch = new List<Com.Elroria.Millennium.Protobuf.Marches.RemovedMarch>();
			if (instance.Players == null)
				instance.Players = new List<Com.Elroria.Millennium.Protobuf.Player.Player>();
			if (instance.Alliances == null)
				instance.Alliances = new List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>();
			while (true)
			{
				int key = stream.ReadByte();
				switch (key)
				{
					case -1:
						return instance;
					// All six keys have wire type 2 (length-delimited), and key = field << 3 | 2,
					// so 10, 18, 26, 34, 42 and 50 are fields 1 to 6. Each item is read with its
					// nested type's length-delimited reader.
					case 10:
						instance.AddedOrUpdatedWorldMapObject.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream));
						continue;
					case 18:
						instance.RemovedWorldMapObject.Add(Com.Elroria.Millennium.Protobuf.Worldmap.RemovedWorldMapObject.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.AddedOrUpdatedMarch.Add(Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.RemovedMarch.Add(Com.Elroria.Millennium.Protobuf.Marches.RemovedMarch.DeserializeLengthDelimited(stream));
						continue;
					// Repeated fields may come interleaved and any number of times; each
					// occurrence adds one element, so order within a list follows wire order.
					case 42:
						instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
						continue;
					case 50:
						instance.Alliances.Add(Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream));
						continue;
					default:
						// Any other key, such as a field number this class does not handle or a
						// key longer than one byte, is decoded from this first byte onward and its
						// value skipped by wire type.
						Key keyobj = ProtocolParser.ReadKey((byte)key, stream);
						uint field = keyobj.Field;
						// A valid encoder never produces field 0, so it signals corrupt or
						// misaligned input rather than an unknown field.
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, keyobj);
						continue;
				}
			}
		}
		
		public static InterestAreaUpdateNotice DeserializeLengthDelimited(Stream stream, InterestAreaUpdateNotice instance)
		{
			if (instance.AddedOrUpdatedWorldMapObject == null)
				instance.AddedOrUpdatedWorldMapObject = new List<WorldMapObject>();
			if (instance.RemovedWorldMapObject == null)
				instance.RemovedWorldMapObject = new List<RemovedWorldMapObject>();
			if (instance.AddedOrUpdatedMarch == null)
				instance.AddedOrUpdatedMarch = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if (instance.RemovedMarch == null)
				instance.RemovedMarch = new List<Com.Elroria.Millennium.Protobuf.Marches.RemovedMarch>();
			if (instance.Players == null)
				instance.Players = new List<Com.Elroria.Millennium.Protobuf.Player.Player>();
			if (instance.Alliances == null)
				instance.Alliances = new List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>();
			// The prefix is relative, and limit becomes the absolute stream position where this
			// message ends; e.g. a prefix of 40 read with Position then at 2 gives 42.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int key = stream.ReadByte();
				// Inside a framed message, reaching the end of the stream before the limit is an
				// error rather than a normal stop.
				if (key == -1)
					throw new EndOfStreamException();
				switch (key)
				{
					case 10:
						instance.AddedOrUpdatedWorldMapObject.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream));
						continue;
					case 18:
						instance.RemovedWorldMapObject.Add(Com.Elroria.Millennium.Protobuf.Worldmap.RemovedWorldMapObject.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.AddedOrUpdatedMarch.Add(Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.RemovedMarch.Add(Com.Elroria.Millennium.Protobuf.Marches.RemovedMarch.DeserializeLengthDelimited(stream));
						continue;
					case 42:
						instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
						continue;
					case 50:
						instance.Alliances.Add(Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key keyobj = ProtocolParser.ReadKey((byte)key, stream);
						uint field = keyobj.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, keyobj);
						continue;
				}
			}
			
			// A Position past limit means a nested item's own length ran beyond this message's
			// frame.
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");

			return instance;
		}
		
		/// <summary>
		/// Same loop and checks as the prefixed reader, with limit computed from the length
		/// argument instead of from a prefix read off the stream.
		/// </summary>
		public static InterestAreaUpdateNotice DeserializeLength(Stream stream, int length, InterestAreaUpdateNotice instance)
		{
			if (instance.AddedOrUpdatedWorldMapObject == null)
				instance.AddedOrUpdatedWorldMapObject = new List<WorldMapObject>();
			if (instance.RemovedWorldMapObject == null)
				instance.RemovedWorldMapObject = new List<RemovedWorldMapObject>();
			if (instance.AddedOrUpdatedMarch == null)
				instance.AddedOrUpdatedMarch = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if (instance.RemovedMarch == null)
				instance.RemovedMarch = new List<Com.Elroria.Millennium.Protobuf.Marches.RemovedMarch>();
			if (instance.Players == null)
				instance.Players = new List<Com.Elroria.Millennium.Protobuf.Player.Player>();
			if (instance.Alliances == null)
				instance.Alliances = new List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>();
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int key = stream.ReadByte();
				if (key == -1)
					throw new EndOfStreamException();
				switch (key)
				{
					case 10:
						instance.AddedOrUpdatedWorldMapObject.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream));
						continue;
					case 18:
						instance.RemovedWorldMapObject.Add(Com.Elroria.Millennium.Protobuf.Worldmap.RemovedWorldMapObject.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.AddedOrUpdatedMarch.Add(Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.RemovedMarch.Add(Com.Elroria.Millennium.Protobuf.Marches.RemovedMarch.DeserializeLengthDelimited(stream));
						continue;
					case 42:
						instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
						continue;
					case 50:
						instance.Alliances.Add(Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key keyobj = ProtocolParser.ReadKey((byte)key, stream);
						uint field = keyobj.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, keyobj);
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
		/// Writes each non-null list in field order, and each list's elements in list order, so a
		/// round trip keeps the order within each list.
		/// </summary>
		public static void Serialize(Stream stream, InterestAreaUpdateNotice instance)
		{
			// A scratch buffer borrowed from ProtocolParser's shared pool; it is pushed back at
			// the end so later calls can reuse it.
			var msField = ProtocolParser.Stack.Pop();
			if (instance.AddedOrUpdatedWorldMapObject != null)
				foreach (var i in instance.AddedOrUpdatedWorldMapObject)
				{
					stream.WriteByte(10);
					// Clearing the scratch stream before each item keeps the previous item's bytes
					// out of this item's length and body.
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.Serialize(msField, i);
					// The length is known only after the nested write, which is why the item goes
					// to scratch first; e.g. a 12-byte March becomes 26, 12, then the 12 bytes.
					uint lengthField = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, lengthField);
					msField.WriteTo(stream);
				}
			if (instance.RemovedWorldMapObject != null)
				foreach (var i in instance.RemovedWorldMapObject)
				{
					stream.WriteByte(18);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Worldmap.RemovedWorldMapObject.Serialize(msField, i);
					uint lengthField = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, lengthField);
					msField.WriteTo(stream);
				}
			if (instance.AddedOrUpdatedMarch != null)
				foreach (var i in instance.AddedOrUpdatedMarch)
				{
					stream.WriteByte(26);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(msField, i);
					uint lengthField = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, lengthField);
					msField.WriteTo(stream);
				}
			if (instance.RemovedMarch != null)
				foreach (var i in instance.RemovedMarch)
				{
					stream.WriteByte(34);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Marches.RemovedMarch.Serialize(msField, i);
					uint lengthField = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, lengthField);
					msField.WriteTo(stream);
				}
			if (instance.Players != null)
				foreach (var i in instance.Players)
				{
					stream.WriteByte(42);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Player.Player.Serialize(msField, i);
					uint lengthField = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, lengthField);
					msField.WriteTo(stream);
				}
			if (instance.Alliances != null)
				foreach (var i in instance.Alliances)
				{
					stream.WriteByte(50);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Alliance.Alliance.Serialize(msField, i);
					uint lengthField = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, lengthField);
					msField.WriteTo(stream);
				}
			ProtocolParser.Stack.Push(msField);
		}
		
		/// <summary>
		/// Serializes into a new MemoryStream and returns a copy of its contents with no length
		/// prefix, the form Deserialize(byte[]) expects.
		/// </summary>
		public static byte[] SerializeToBytes(InterestAreaUpdateNotice instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Builds the whole body first because the varint length must come before it; the pair is
		/// what DeserializeLengthDelimited reads.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, InterestAreaUpdateNotice instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
	}
	
}
