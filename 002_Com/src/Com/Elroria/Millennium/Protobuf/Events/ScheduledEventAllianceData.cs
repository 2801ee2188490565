/*
 * Encodes and decodes alliance data as protocol buffer fields: a varint int in field 1 and
 * repeated nested RankingPlayer messages in field 2. Its three Deserialize loops differ only in
 * where they stop (end of stream, a varint length prefix, or a given length). Each loop first
 * makes sure the list exists, then appends every field 2 entry it meets. Serialize always writes
 * the int, then writes each list element as its own length-prefixed entry built in a pooled
 * scratch buffer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Events {
	[global::System.Serializable]
	public class ScheduledEventAllianceData : IProtoBuf
	{
		/// <summary>
		/// Field 1, a varint with key byte 8 (field 1, wire type 0). It stays 0 if the input never
		/// carries it.
		/// </summary>
		public int AlliancePower = default(int);
		/// <summary>
		/// Field 2, repeated. It is null on a new object, but every Deserialize overload replaces
		/// null with an empty list, so it is never null after decoding.
		/// </summary>
		public List<RankingPlayer> TopAllianceMemberRankings = null;
	
		/// <summary>
		/// Decodes into this object, and entries are appended rather than replaced: with 2 rankings
		/// already present and a buffer carrying 3, the list ends with 5. AlliancePower changes
		/// only if the buffer holds field 1.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		public static ScheduledEventAllianceData Deserialize(Stream stream)
		{
			ScheduledEventAllianceData instance = new ScheduledEventAllianceData();
			Deserialize(stream, instance);
			return instance;
		}
		public static ScheduledEventAllianceData DeserializeLengthDelimited(Stream stream)
		{
			ScheduledEventAllianceData instance = new ScheduledEventAllianceData();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static ScheduledEventAllianceData DeserializeLength(Stream stream, int length)
		{
			ScheduledEventAllianceData instance = new ScheduledEventAllianceData();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		public static ScheduledEventAllianceData Deserialize(byte[] buffer)
		{
			ScheduledEventAllianceData instance = new ScheduledEventAllianceData();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static ScheduledEventAllianceData Deserialize(byte[] buffer, ScheduledEventAllianceData instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static ScheduledEventAllianceData Deserialize(Stream stream, ScheduledEventAllianceData instance)
		{
			if (instance.TopAllianceMemberRankings == null)
				instance.TopAllianceMemberRankings = new List<RankingPlayer>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					case 8:
						// The varint is read as 64 bits and cast to int, which keeps the low 32
						// bits. This undoes the sign extension done on write, so -1 comes back as
						// -1.
						instance.AlliancePower = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						// Each key 18 (field 2, wire type 2) is one length-prefixed RankingPlayer,
						// added in stream order.
						instance.TopAllianceMemberRankings.Add(RankingPlayer.DeserializeLengthDelimited(stream));
						continue;
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		public static ScheduledEventAllianceData DeserializeLengthDelimited(Stream stream, ScheduledEventAllianceData instance)
		{
			if (instance.TopAllianceMemberRankings == null)
				instance.TopAllianceMemberRankings = new List<RankingPlayer>();
			// The end position is the prefix value plus the position just after the prefix, and
			// decoding must land on it exactly.
			long limit = ProtocolParser.ReadUInt32(stream);
	        limit += stream.Position;
			while (true)
		    {
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
					
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
						instance.AlliancePower = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.TopAllianceMemberRankings.Add(RankingPlayer.DeserializeLengthDelimited(stream));
						continue;
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		public static ScheduledEventAllianceData DeserializeLength(Stream stream, int length, ScheduledEventAllianceData instance)
		{
			if (instance.TopAllianceMemberRankings == null)
				instance.TopAllianceMemberRankings = new List<RankingPlayer>();
			long limit = stream.Position + length;
			while (true)
		    {
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
					
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
						instance.AlliancePower = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.TopAllianceMemberRankings.Add(RankingPlayer.DeserializeLengthDelimited(stream));
						continue;
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		
		public static void Serialize(Stream stream, ScheduledEventAllianceData instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			// Written even when 0. The int is sign-extended to ulong, so -1 becomes
			// 18446744073709551615 and takes the full 10 varint bytes.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.AlliancePower);
			// Each element gets its own key 18 and length prefix. A null or empty list writes
			// nothing, and that decodes back as an empty list.
			if (instance.TopAllianceMemberRankings != null)
				foreach (var i in instance.TopAllianceMemberRankings)
				{
					stream.WriteByte(18);
					msField.SetLength(0);
					RankingPlayer.Serialize(msField, i);
					uint num2 = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, num2);
					msField.WriteTo(stream);
				}
			ProtocolParser.Stack.Push(msField);
		}
		public static byte[] SerializeToBytes(ScheduledEventAllianceData instance)
		{
			using (var stream = new MemoryStream())
			{
				Serialize(stream, instance);
				return stream.ToArray();
			}
		}
		public static void SerializeLengthDelimited(Stream stream, ScheduledEventAllianceData instance)
		{
			// Buffers the whole message to learn its size, then writes the length varint and the
			// bytes.
			var data = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	
	}
	
}
