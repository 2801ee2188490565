/*
 * Holds a reply made of an ErrorMessage, a March, lists of Player and Alliance messages, and a
 * BaseDefenseCapacity, and converts it to and from protobuf wire bytes. All five are embedded
 * messages: fields 1 to 5 with length-delimited wire type, so their tag bytes are 10, 18, 26, 34
 * and 42. Each read framing first makes sure both lists exist, then switches on the tag byte and
 * hands the nested bytes to that type's DeserializeLengthDelimited. Serialize writes each nested
 * message into a scratch stream borrowed from ProtocolParser.Stack to learn its length, then
 * copies it after a length prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Alliance.Rallies
{
	[global::System.Serializable]
	public partial class GetAllianceRallyWarningResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Stays null when the input has no field 1, and is left out of the output when null.
		/// </summary>
		public ErrorMessage Error;
		public Com.Elroria.Millennium.Protobuf.Marches.March March;
		/// <summary>
		/// Repeated field 3: each occurrence on the wire becomes one element, in stream order.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Player.Player> Players;
		public List<Alliance> Alliances;
		public Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity AllyMemberBaseCapacity;
		public GetAllianceRallyWarningResponse() {
		}
		public IProtoBuf ToObject(byte[] buffer) {
			// Reads into this instance, so new elements are appended to any lists it already
			// holds, and singular fields already present are merged into the existing objects.
			return  Deserialize(buffer, this); 
		}
		public static GetAllianceRallyWarningResponse Deserialize(Stream stream)
		{
			var instance = new GetAllianceRallyWarningResponse();
			Deserialize(stream, instance);
			return instance;
		}
		public static GetAllianceRallyWarningResponse DeserializeLengthDelimited(Stream stream)
		{
			GetAllianceRallyWarningResponse instance = new GetAllianceRallyWarningResponse();
			GetAllianceRallyWarningResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static GetAllianceRallyWarningResponse DeserializeLength(Stream stream, int length)
		{
			GetAllianceRallyWarningResponse instance = new GetAllianceRallyWarningResponse();
			GetAllianceRallyWarningResponse.DeserializeLength(stream, length, instance);
			return instance;
		}
		public static GetAllianceRallyWarningResponse Deserialize(byte[] buffer)
		{
			GetAllianceRallyWarningResponse instance = new GetAllianceRallyWarningResponse();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static GetAllianceRallyWarningResponse Deserialize(byte[] buffer, GetAllianceRallyWarningResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static GetAllianceRallyWarningResponse Deserialize(Stream stream, GetAllianceRallyWarningResponse instance)
		{
			// The lists are created up front so the repeated cases can call Add directly; after
			// any read both lists are non-null, even when empty.
			if (instance.Players == null)
			{
				instance.Players = new List<Com.Elroria.Millennium.Protobuf.Player.Player>();
			}
			if (instance.Alliances == null)
			{
				instance.Alliances = new List<Alliance>();
			}
			while (true)
			{
				int num = stream.ReadByte();
				if (num == -1)
				{
					break;
				}
				switch (num)
				{
				// Tag 10 is field 1, length-delimited. When Error already exists, the new bytes
				// are merged into it rather than replacing it, as protobuf does for a singular
				// message field that appears twice.
				case 10:
					if (instance.Error == null)
					{
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					}
					else
					{
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					}
					continue;
				case 18:
					if (instance.March == null)
					{
						instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
					}
					else
					{
						Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
					}
					continue;
				// Tag 26: each occurrence adds one Player; nothing is merged or deduplicated.
				case 26:
					instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
					continue;
				case 34:
					instance.Alliances.Add(Alliance.DeserializeLengthDelimited(stream));
					continue;
				case 42:
					if (instance.AllyMemberBaseCapacity == null)
					{
						instance.AllyMemberBaseCapacity = Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity.DeserializeLengthDelimited(stream);
					}
					else
					{
						Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity.DeserializeLengthDelimited(stream, instance.AllyMemberBaseCapacity);
					}
					continue;
				}
				// Bytes not matched above are handled by the generic key reader and skipped. This
				// covers multi-byte keys and fields 1 to 5 sent with another wire type, such as
				// tag 8.
				Key key = ProtocolParser.ReadKey((byte)num, stream);
				uint field = key.Field;
				if (field == 0u)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		public static GetAllianceRallyWarningResponse DeserializeLengthDelimited(Stream stream, GetAllianceRallyWarningResponse instance)
		{
			if (instance.Players == null)
			{
				instance.Players = new List<Com.Elroria.Millennium.Protobuf.Player.Player>();
			}
			if (instance.Alliances == null)
			{
				instance.Alliances = new List<Alliance>();
			}
			// The varint prefix plus the current Position gives an absolute end mark. Nested reads
			// advance this same stream, so a nested message that runs past the mark is caught by
			// the check after the loop.
			long num = (long) ProtocolParser.ReadUInt32(stream);
			num += stream.Position;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				switch (num2)
				{
				case 10:
					if (instance.Error == null)
					{
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					}
					else
					{
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					}
					continue;
				case 18:
					if (instance.March == null)
					{
						instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
					}
					else
					{
						Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
					}
					continue;
				case 26:
					instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
					continue;
				case 34:
					instance.Alliances.Add(Alliance.DeserializeLengthDelimited(stream));
					continue;
				case 42:
					if (instance.AllyMemberBaseCapacity == null)
					{
						instance.AllyMemberBaseCapacity = Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity.DeserializeLengthDelimited(stream);
					}
					else
					{
						Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity.DeserializeLengthDelimited(stream, instance.AllyMemberBaseCapacity);
					}
					continue;
				}
				Key key = ProtocolParser.ReadKey((byte)num2, stream);
				uint field = key.Field;
				if (field == 0u)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			// Example: a prefix of 5 read at position 0 puts the mark at 6; if the last nested
			// message ends at 7, Position is 7 and this throws.
			if (stream.Position != num)
			{
				throw new ProtocolBufferException("Read past max limit");
			}
			return instance;
		}
		public static GetAllianceRallyWarningResponse DeserializeLength(Stream stream, int length, GetAllianceRallyWarningResponse instance)
		{
			if (instance.Players == null)
			{
				instance.Players = new List<Com.Elroria.Millennium.Protobuf.Player.Player>();
			}
			if (instance.Alliances == null)
			{
				instance.Alliances = new List<Alliance>();
			}
			// Same body as the length-delimited form, with the caller's length in place of a
			// prefix. The list setup is repeated here because this entry point does not go through
			// the other overloads.
			long num = stream.Position + (long) length;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				switch (num2)
				{
				case 10:
					if (instance.Error == null)
					{
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					}
					else
					{
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					}
					continue;
				case 18:
					if (instance.March == null)
					{
						instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
					}
					else
					{
						Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
					}
					continue;
				case 26:
					instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
					continue;
				case 34:
					instance.Alliances.Add(Alliance.DeserializeLengthDelimited(stream));
					continue;
				case 42:
					if (instance.AllyMemberBaseCapacity == null)
					{
						instance.AllyMemberBaseCapacity = Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity.DeserializeLengthDelimited(stream);
					}
					else
					{
						Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity.DeserializeLengthDelimited(stream, instance.AllyMemberBaseCapacity);
					}
					continue;
				}
				Key key = ProtocolParser.ReadKey((byte)num2, stream);
				uint field = key.Field;
				if (field == 0u)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position != num)
			{
				throw new ProtocolBufferException("Read past max limit");
			}
			return instance;
		}
		public byte[] ToBytes()
		{
			return GetAllianceRallyWarningResponse.SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, GetAllianceRallyWarningResponse instance)
		{
			// One scratch stream is reused for every nested message and goes back on the stack
			// after all fields are written.
			MemoryStream stream2 = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Clearing it before each use matters: without this, the previous nested message's
				// bytes would be counted in the length and copied again.
				stream2.SetLength(0L);
				ErrorMessage.Serialize(stream2, instance.Error);
				// The length is read after writing because the varint prefix must come before the
				// body and its size is not known in advance. Example: a 130-byte Error is written
				// as 0A, then 82 01, then the 130 bytes.
				uint num = (uint)stream2.Length;
				ProtocolParser.WriteUInt32(stream, num);
				stream2.WriteTo(stream);
			}
			if (instance.March != null)
			{
				stream.WriteByte(18);
				stream2.SetLength(0L);
				Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(stream2, instance.March);
				uint num2 = (uint)stream2.Length;
				ProtocolParser.WriteUInt32(stream, num2);
				stream2.WriteTo(stream);
			}
			// A null list and an empty list both write nothing, so on read both come back as empty
			// lists.
			if (instance.Players != null)
			{
				foreach (Com.Elroria.Millennium.Protobuf.Player.Player current in instance.Players)
				{
					// Each element gets its own tag and length prefix; message lists are never
					// packed.
					stream.WriteByte(26);
					stream2.SetLength(0L);
					Com.Elroria.Millennium.Protobuf.Player.Player.Serialize(stream2, current);
					uint num3 = (uint)stream2.Length;
					ProtocolParser.WriteUInt32(stream, num3);
					stream2.WriteTo(stream);
				}
			}
			if (instance.Alliances != null)
			{
				foreach (Alliance current2 in instance.Alliances)
				{
					stream.WriteByte(34);
					stream2.SetLength(0L);
					Alliance.Serialize(stream2, current2);
					uint num4 = (uint)stream2.Length;
					ProtocolParser.WriteUInt32(stream, num4);
					stream2.WriteTo(stream);
				}
			}
			// Fields go out in number order, 1 to 5, with each list's elements kept in list order.
			if (instance.AllyMemberBaseCapacity != null)
			{
				stream.WriteByte(42);
				stream2.SetLength(0L);
				Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity.Serialize(stream2, instance.AllyMemberBaseCapacity);
				uint num5 = (uint)stream2.Length;
				ProtocolParser.WriteUInt32(stream, num5);
				stream2.WriteTo(stream);
			}
			ProtocolParser.Stack.Push(stream2);
		}
		public static byte[] SerializeToBytes(GetAllianceRallyWarningResponse instance)
		{
			byte[] result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				GetAllianceRallyWarningResponse.Serialize(memoryStream, instance);
				result = memoryStream.ToArray();
			}
			return result;
		}
		public static void SerializeLengthDelimited(Stream stream, GetAllianceRallyWarningResponse instance)
		{
			// The whole body is built as a temporary array first so its length can be written
			// ahead of it.
			byte[] array = GetAllianceRallyWarningResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)array.Length);
			stream.Write(array, 0, array.Length);
		}
	}
}
