/*
 * Converts a response with an optional ErrorMessage and four repeated lists (Marches,
 * IncomingMarch, Players and Alliances) to and from protocol buffer bytes. Three read loops share
 * the same tag dispatch and differ only in how they find the end: the end of the stream, a length
 * prefix read from the stream, or a length the caller gives. Each read loop first creates any list
 * that is null, then appends decoded entries in the order they arrive, so entries for different
 * lists may be interleaved on the wire. Serialize writes Error and then each list in field order,
 * measuring every nested body in a borrowed scratch MemoryStream before writing its length.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Rallies
{
	[global::System.Serializable]
	public class GetAllianceRalliesResponse : IProtoBuf
	{
		/// <summary>
		/// Null unless field 1 appears; a second field 1 is decoded into the first instead of
		/// replacing it.
		/// </summary>
		public ErrorMessage Error = null;
		/// <summary>
		/// Marches and IncomingMarch hold the same type and are told apart only by field number, 2
		/// versus 3.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Marches.March> Marches;
		public List<Com.Elroria.Millennium.Protobuf.Marches.March> IncomingMarch;
		public List<Com.Elroria.Millennium.Protobuf.Player.Player> Players;
		public List<Alliance> Alliances;


		/// <summary>
		/// Decodes into this object, so existing list entries stay and new ones are appended after
		/// them.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return GetAllianceRalliesResponse.Deserialize(buffer, this);
		}

		public static GetAllianceRalliesResponse Deserialize(Stream stream)
		{
			GetAllianceRalliesResponse instance = new GetAllianceRalliesResponse();
			GetAllianceRalliesResponse.Deserialize(stream, instance);
			return instance;
		}

		public static GetAllianceRalliesResponse DeserializeLengthDelimited(Stream stream)
		{
			GetAllianceRalliesResponse instance = new GetAllianceRalliesResponse();
			GetAllianceRalliesResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static GetAllianceRalliesResponse DeserializeLength(Stream stream, int length)
		{
			GetAllianceRalliesResponse instance = new GetAllianceRalliesResponse();
			GetAllianceRalliesResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static GetAllianceRalliesResponse Deserialize(byte[] buffer)
		{
			GetAllianceRalliesResponse instance = new GetAllianceRalliesResponse();
			using (var ms = new MemoryStream(buffer))
				GetAllianceRalliesResponse.Deserialize(ms, instance);
			return instance;
		}

		public static GetAllianceRalliesResponse Deserialize(byte[] buffer, GetAllianceRalliesResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				GetAllianceRalliesResponse.Deserialize(ms, instance);
			return instance;
		}

		public static GetAllianceRalliesResponse Deserialize(Stream stream, GetAllianceRalliesResponse instance)
		{
			// Creating the lists here means all four are non-null after any Deserialize call, even
			// when the input held none of their fields.
			if(instance.Marches == null)
				instance.Marches = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if(instance.IncomingMarch == null)
				instance.IncomingMarch = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if(instance.Players == null)
				instance.Players = new List<Com.Elroria.Millennium.Protobuf.Player.Player>();
			if(instance.Alliances == null)
				instance.Alliances = new List<Alliance>();
			while(true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				
				// Tags 10, 18, 26, 34 and 42 are fields 1 to 5, all with wire type 2: the field
				// number times 8 plus 2, e.g. field 4 gives 34.
				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						// Each entry is its own length-delimited nested message, so a list of
						// three marches arrives as three separate tag-18 records.
						instance.Marches.Add(Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.IncomingMarch.Add(Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
						continue;
					case 42:
						instance.Alliances.Add(Alliance.DeserializeLengthDelimited(stream));
						continue;
			
				}
				
				// Any tag not matched above lands here and is skipped, including a known field
				// number sent with a different wire type.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static GetAllianceRalliesResponse DeserializeLengthDelimited(Stream stream, GetAllianceRalliesResponse instance)
		{
			if(instance.Marches == null)
				instance.Marches = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if(instance.IncomingMarch == null)
				instance.IncomingMarch = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if(instance.Players == null)
				instance.Players = new List<Com.Elroria.Millennium.Protobuf.Player.Player>();
			if(instance.Alliances == null)
				instance.Alliances = new List<Alliance>();
			// The limit is the length prefix added to the position just after the prefix; the loop
			// stops when the position reaches it.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				// A stream that ends inside the declared length is treated as truncated.
				if(keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.Marches.Add(Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.IncomingMarch.Add(Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
						continue;
					case 42:
						instance.Alliances.Add(Alliance.DeserializeLengthDelimited(stream));
						continue;
		
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtocolParser.SkipKey(stream, key);
			}
			// Triggered when the last nested message or skipped field extended past the declared
			// end.
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		public static GetAllianceRalliesResponse DeserializeLength(Stream stream, int length, GetAllianceRalliesResponse instance)
		{
			if(instance.Marches == null)
				instance.Marches = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if(instance.IncomingMarch == null)
				instance.IncomingMarch = new List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if(instance.Players == null)
				instance.Players = new List<Com.Elroria.Millennium.Protobuf.Player.Player>();
			if(instance.Alliances == null)
				instance.Alliances = new List<Alliance>();
			// With a length of 0 the loop is skipped, but the lists have still been created above.
			long limit = stream.Position + length;
			while(stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.Marches.Add(Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.IncomingMarch.Add(Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
						continue;
					case 42:
						instance.Alliances.Add(Alliance.DeserializeLengthDelimited(stream));
						continue;
		
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtocolParser.SkipKey(stream, key);
			}
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, GetAllianceRalliesResponse instance)
		{
			// One scratch buffer serves all five fields: for each field it is cleared, the nested
			// message is serialized into it, and then the tag, the buffer's length as a varint and
			// the buffer's bytes are written out.
			var msField = ProtocolParser.Stack.Pop();
		
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				uint key = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, key);
				msField.WriteTo(stream);
			}

			// A null list is skipped and an empty list writes nothing, so both read back as an
			// empty list.
			if (instance.Marches != null)
			{
				foreach(var i in instance.Marches)
				{
					stream.WriteByte(18);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(msField, i);
					uint key = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, key);
					msField.WriteTo(stream);
				}
			}

			// IncomingMarch is written after Marches under tag 26, which keeps the two same-typed
			// lists apart on the wire.
			if (instance.IncomingMarch != null)
			{
				foreach(var i in instance.IncomingMarch)
				{
					stream.WriteByte(26);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(msField, i);
					uint key = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, key);
					msField.WriteTo(stream);
				}
			}

			if (instance.Players != null)
			{
				foreach(var i in instance.Players)
				{
					stream.WriteByte(34);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Player.Player.Serialize(msField, i);
					uint key = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, key);
					msField.WriteTo(stream);
				}
			}

			if (instance.Alliances != null)
			{
				foreach(var i in instance.Alliances)
				{
					stream.WriteByte(42);
					msField.SetLength(0);
					Alliance.Serialize(msField, i);
					uint key = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, key);
					msField.WriteTo(stream);
				}
			}
		
			// Returning the buffer to the stack lets later Serialize calls reuse it.
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(GetAllianceRalliesResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, GetAllianceRalliesResponse instance)
		{
			// The length is written as a varint before the body; a body of 300 bytes, for example,
			// gets the two-byte prefix 172, 2.
			var data = GetAllianceRalliesResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}

}
