/*
 * Converts a march listing response to and from protocol buffer bytes: an optional error plus five
 * repeated lists of marches, players and alliances. Every reader first replaces null lists with
 * empty ones, then appends one decoded element each time a list's key appears. After any read the
 * lists are therefore non-null, and they keep any items already present on a reused instance. The
 * three readers share the same key dispatch and differ only in where the message ends. Serialize
 * writes each list element as its own tagged, length-prefixed entry, sizing each body in a scratch
 * stream from ProtocolParser.Stack, and skips null lists and a null error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Marches
{
	[global::System.Serializable]
	public class GetPlayerMarchesResponse : IProtoBuf
	{
		/// <summary>
		/// Field 1, which stays null unless an error entry is read.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
		/// <summary>
		/// Field 2. The three March lists share one element type and are told apart on the wire
		/// only by their key bytes, 18, 26 and 34.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Marches.March> Marches;
		public List<Com.Elroria.Millennium.Protobuf.Marches.March> IncomingMarch;
		public List<Com.Elroria.Millennium.Protobuf.Marches.March> DefendingBaseMarches;
		/// <summary>
		/// Field 5, key 42.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Player.Player> Players;
		/// <summary>
		/// Field 6, key 50.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance> Alliances;
		
		public GetPlayerMarchesResponse() {}
		/// <summary>
		/// Decodes into this instance. Lists it already holds are appended to, not cleared, so
		/// reusing an object accumulates entries.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return GetPlayerMarchesResponse.Deserialize(buffer, this);
		}
		public static GetPlayerMarchesResponse Deserialize(Stream stream)
		{
			GetPlayerMarchesResponse instance = new GetPlayerMarchesResponse();
			Deserialize(stream, instance);
			return instance;
		}
		public static GetPlayerMarchesResponse DeserializeLengthDelimited(Stream stream)
		{
			GetPlayerMarchesResponse instance = new GetPlayerMarchesResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static GetPlayerMarchesResponse DeserializeLength(Stream stream, int length)
		{
			GetPlayerMarchesResponse instance = new GetPlayerMarchesResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		public static GetPlayerMarchesResponse Deserialize(byte[] buffer)
		{
			GetPlayerMarchesResponse instance = new GetPlayerMarchesResponse();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static GetPlayerMarchesResponse Deserialize(byte[] buffer, GetPlayerMarchesResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static GetPlayerMarchesResponse Deserialize(Stream stream, GetPlayerMarchesResponse instance)
		{
			// The lists are created before parsing so the Add calls below never see null. A
			// message with no list entries still returns five empty lists.
			if(instance.Marches == null)
				instance.Marches = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if(instance.IncomingMarch == null)
				instance.IncomingMarch = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if(instance.DefendingBaseMarches == null)
				instance.DefendingBaseMarches = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if(instance.Players == null)
				instance.Players = new List<Com.Elroria.Millennium.Protobuf.Player.Player>();
			if(instance.Alliances == null)
				instance.Alliances = new List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>();
			// Reads until the end of the stream, so the outer message must be the last thing in
			// it.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					case 10:
						// Field 1 (key 10). A repeated error entry is merged into the existing
						// object.
						if(instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					// Each element arrives as its own entry, with key 2 << 3 | 2 = 18. Elements
					// are appended in stream order, so list order survives a round trip.
					case 18:
						instance.Marches.Add(March.DeserializeLengthDelimited(stream));
						continue;
					// 26 is field 3 and 34 is field 4. Each is decoded independently even though
					// the element type is the same.
					case 26:
						instance.IncomingMarch.Add(March.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.DefendingBaseMarches.Add(March.DeserializeLengthDelimited(stream));
						continue;
					// 42 is field 5 and 50 is field 6, each decoded by the Player or Alliance
					// type's own framed reader.
					case 42:
						instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
						continue;
					case 50:
						instance.Alliances.Add(Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream));
						continue;
					default:
						// Unknown keys are decoded in full, since they can be longer than one
						// byte, and their payload is skipped. Only field number 0 throws.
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
		public static GetPlayerMarchesResponse DeserializeLengthDelimited(Stream stream, GetPlayerMarchesResponse instance)
		{
			// Does the same null-to-empty setup as the unframed reader, before the prefix is read.
			if(instance.Marches == null)
				instance.Marches = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if(instance.IncomingMarch == null)
				instance.IncomingMarch = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if(instance.DefendingBaseMarches == null)
				instance.DefendingBaseMarches = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if(instance.Players == null)
				instance.Players = new List<Com.Elroria.Millennium.Protobuf.Player.Player>();
			if(instance.Alliances == null)
				instance.Alliances = new List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>();
			// The varint body size plus the position after it gives the absolute end. A prefix of
			// 200 takes two bytes, so starting from position 0 the limit is 202.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{ 
				int keyByte = stream.ReadByte();
				// Reaching the end of the stream before the limit means the prefix promised more
				// bytes than exist.
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.Marches.Add(March.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.IncomingMarch.Add(March.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.DefendingBaseMarches.Add(March.DeserializeLengthDelimited(stream));
						continue;
					case 42:
						instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
						continue;
					case 50:
						instance.Alliances.Add(Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream));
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
			// A nested element that overran the limit leaves Position past it. That is reported
			// instead of returning a truncated list.
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		public static GetPlayerMarchesResponse DeserializeLength(Stream stream, int length, GetPlayerMarchesResponse instance)
		{
			if(instance.Marches == null)
				instance.Marches = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if(instance.IncomingMarch == null)
				instance.IncomingMarch = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if(instance.DefendingBaseMarches == null)
				instance.DefendingBaseMarches = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if(instance.Players == null)
				instance.Players = new List<Com.Elroria.Millennium.Protobuf.Player.Player>();
			if(instance.Alliances == null)
				instance.Alliances = new List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>();
			// The length comes from the caller and is measured from the current position, so no
			// prefix is read.
			long limit = stream.Position + length; 
			while (stream.Position < limit)
			{ 
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.Marches.Add(March.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.IncomingMarch.Add(March.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.DefendingBaseMarches.Add(March.DeserializeLengthDelimited(stream));
						continue;
					case 42:
						instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
						continue;
					case 50:
						instance.Alliances.Add(Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream));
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
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		public byte[] ToBytes()
		{
			return GetPlayerMarchesResponse.SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, GetPlayerMarchesResponse instance)
		{
			// One scratch stream serves every nested body in turn and goes back on the stack at
			// the end.
			var msField = ProtocolParser.Stack.Pop();
			
			if(instance.Error != null)
			{
				// Error is written first as field 1. Readers accept fields in any order, so this
				// order only affects the bytes produced.
				stream.WriteByte(10);
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
				uint Errorsize = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, Errorsize);
				msField.WriteTo(stream);
			}
			// A null list is skipped just like an empty one, so both read back as empty lists.
			if(instance.Marches != null)
			{
				foreach(var element in instance.Marches)
				{
					// Every element gets its own key byte. A list of three marches writes 18 three
					// times, each followed by that march's size and bytes.
					stream.WriteByte(18);
					// Cleared before every element so each size counts only the current element's
					// bytes.
					msField.SetLength(0);
					March.Serialize(msField, element);
					uint Marchessize = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, Marchessize);
					msField.WriteTo(stream);
				}
			}
			if(instance.IncomingMarch != null)
			{
				foreach(var element in instance.IncomingMarch)
				{
					// Key 26 here and key 34 below keep the incoming and defending-base March
					// lists apart from Marches on the wire.
					stream.WriteByte(26);
					msField.SetLength(0);
					March.Serialize(msField, element);
					uint IncomingMarchsize = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, IncomingMarchsize);
					msField.WriteTo(stream);
				}
			}
			if(instance.DefendingBaseMarches != null)
			{
				foreach(var element in instance.DefendingBaseMarches)
				{
					stream.WriteByte(34);
					msField.SetLength(0);
					March.Serialize(msField, element);
					uint DefendingBaseMarchessize = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, DefendingBaseMarchessize);
					msField.WriteTo(stream);
				}
			}
			if(instance.Players != null)
			{
				foreach(var element in instance.Players)
				{
					// Players and Alliances use the same per-element framing, with keys 42 and 50.
					stream.WriteByte(42);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Player.Player.Serialize(msField, element);
					uint Playerssize = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, Playerssize);
					msField.WriteTo(stream);
				}
			}
			if(instance.Alliances != null)
			{
				foreach(var element in instance.Alliances)
				{
					stream.WriteByte(50);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Alliance.Alliance.Serialize(msField, element);
					uint Alliancessize = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, Alliancessize);
					msField.WriteTo(stream);
				}
			}
			
			ProtocolParser.Stack.Push(msField);
		}
		public static byte[] SerializeToBytes(GetPlayerMarchesResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		public static void SerializeLengthDelimited(Stream stream, GetPlayerMarchesResponse instance)
		{
			// The body is built completely before writing so the size prefix is known.
			// DeserializeLengthDelimited reverses this framing.
			byte[] buffer = GetPlayerMarchesResponse.SerializeToBytes(instance);
			uint length = (uint)buffer.Length;
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
	}
	
}
