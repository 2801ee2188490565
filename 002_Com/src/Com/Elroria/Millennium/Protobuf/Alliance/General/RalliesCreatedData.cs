/*
 * Reads and writes a protocol buffers message with four repeated embedded-message fields, numbered
 * 1 to 4, holding marches, players, alliances and world map objects. Each item is handled by its
 * own type's Serialize or DeserializeLengthDelimited. The convenience overloads all end in one of
 * two loops that decode the same tags. One is Deserialize(Stream, instance), which reads to the
 * end of the stream; the other is DeserializeLength, which stops at a byte limit. Serialize writes
 * each item into a scratch MemoryStream borrowed from ProtocolParser.Stack, so the item's length
 * can be written before its bytes.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Alliance.General
{
	[global::System.Serializable]
	public class RalliesCreatedData : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Repeated field 1; each element is one length-delimited March on the wire. The
		/// deserializers create the lists empty when null and only append to them, so deserializing
		/// into a reused instance accumulates elements.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Marches.March> Rallies;
		public List<Com.Elroria.Millennium.Protobuf.Player.Player> Players;
		public List<Alliance> Alliances;
		public List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject> WorldMapObjects;
		
		/// <summary>
		/// Deserializes the whole buffer into this instance rather than a new one, so existing list
		/// elements are kept and new ones are appended after them.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject (byte[] buffer)
		{
			return Deserialize(buffer,this);
		}
		public static RalliesCreatedData Deserialize(Stream stream)
		{
			var instance = new RalliesCreatedData();
			Deserialize(stream, instance);
			return instance;
		}
		public static RalliesCreatedData DeserializeLengthDelimited(Stream stream)
		{
			var instance = new RalliesCreatedData();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static RalliesCreatedData DeserializeLength(Stream stream, int length)
		{
			var instance = new RalliesCreatedData();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static RalliesCreatedData Deserialize(byte[] buffer)
		{
			var instance = new RalliesCreatedData();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static RalliesCreatedData Deserialize(byte[] buffer, RalliesCreatedData instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Treats the entire remaining stream as one message: the loop ends only when ReadByte
		/// returns -1, so data after the message would be parsed as more fields. DeserializeLength
		/// is the bounded form.
		/// </summary>
		public static RalliesCreatedData Deserialize(Stream stream, RalliesCreatedData instance)
		{
			if(instance.Rallies == null)
				instance.Rallies = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if(instance.Players == null)
				instance.Players = new List<Com.Elroria.Millennium.Protobuf.Player.Player>();
			if(instance.Alliances == null)
				instance.Alliances = new List<Alliance>();
			if(instance.WorldMapObjects == null)
				instance.WorldMapObjects = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject>();
			while (true)
			{
				int field = stream.ReadByte();
				switch (field)
				{
					case -1:
						return instance;
					// Tag 10 is field 1 with wire type 2 (1 << 3 | 2). Tags 18, 26 and 34 follow
					// the same pattern for fields 2, 3 and 4, each read as a varint length
					// followed by the nested message's bytes.
					case 10:
						
						instance.Rallies.Add(Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream));
						continue;
					case 18:
						
						instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						
						instance.Alliances.Add(Alliance.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						
						instance.WorldMapObjects.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream));
						continue;
					default:
						// Any other byte is passed to ReadKey as the first byte of a varint key,
						// so the two-byte keys of fields numbered 16 and up are completed here.
						// The unknown field is then skipped by wire type. Field number 0 is never
						// valid and signals a corrupt or misaligned stream.
						Key key = ProtocolParser.ReadKey((byte)field, stream);
						if(key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}
		
		public static RalliesCreatedData DeserializeLengthDelimited(Stream stream, RalliesCreatedData instance)
		{
			if(instance.Rallies == null)
				instance.Rallies = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if(instance.Players == null)
				instance.Players = new List<Com.Elroria.Millennium.Protobuf.Player.Player>();
			if(instance.Alliances == null)
				instance.Alliances = new List<Alliance>();
			if(instance.WorldMapObjects == null)
				instance.WorldMapObjects = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject>();
			long length = ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}
		
		public static RalliesCreatedData DeserializeLength(Stream stream, int length, RalliesCreatedData instance)
		{
			if(instance.Rallies == null)
				instance.Rallies = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if(instance.Players == null)
				instance.Players = new List<Com.Elroria.Millennium.Protobuf.Player.Player>();
			if(instance.Alliances == null)
				instance.Alliances = new List<Alliance>();
			if(instance.WorldMapObjects == null)
				instance.WorldMapObjects = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject>();
			// Starting at Position 100 with length 5 gives limit 105. Reaching 105 exactly ends
			// the loop, a nested read that overruns to 106 throws, and running out of stream
			// before 105 throws EndOfStreamException.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit) {
					if(stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				
				int field = stream.ReadByte();
				if (field == -1) { throw new global::System.IO.EndOfStreamException(); }
				switch (field)
				{
					case 10:
						
						instance.Rallies.Add(Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream));
						continue;
					case 18:
						
						instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						
						instance.Alliances.Add(Alliance.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						
						instance.WorldMapObjects.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)field, stream);
						if(key.Field == 0)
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

		public static void Serialize(Stream stream, RalliesCreatedData instance)
		{
			// Each item is first serialized into this scratch buffer, cleared with SetLength(0)
			// beforehand, so its byte count is known before the length prefix is written. The
			// buffer is pushed back on the stack at the end.
			var msField = ProtocolParser.Stack.Pop();
			
			if(instance.Rallies != null)
			{
				foreach(var subinstance in instance.Rallies)
				{
					// Writes tag, varint length, then body: a March that serializes to 3 bytes
					// becomes 10, 3 and those 3 bytes.
					stream.WriteByte(10);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(msField, subinstance);
					uint tempLength = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, tempLength);
					msField.WriteTo(stream);
				}
			}
			if(instance.Players != null)
			{
				foreach(var subinstance in instance.Players)
				{
					stream.WriteByte(18);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Player.Player.Serialize(msField, subinstance);
					uint tempLength = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, tempLength);
					msField.WriteTo(stream);
				}
			}
			if(instance.Alliances != null)
			{
				foreach(var subinstance in instance.Alliances)
				{
					stream.WriteByte(26);
					msField.SetLength(0);
					Alliance.Serialize(msField, subinstance);
					uint tempLength = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, tempLength);
					msField.WriteTo(stream);
				}
			}
			if(instance.WorldMapObjects != null)
			{
				foreach(var subinstance in instance.WorldMapObjects)
				{
					stream.WriteByte(34);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.Serialize(msField, subinstance);
					uint tempLength = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, tempLength);
					msField.WriteTo(stream);
				}
			}
			ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(RalliesCreatedData instance)
		{
			using(var ms = new MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
		}
		
		/// <summary>
		/// Prefixes the message with its varint byte length, the framing that
		/// DeserializeLengthDelimited reads back.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, RalliesCreatedData instance)
		{
			var data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

	}
	
}
