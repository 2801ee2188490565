/*
 * Turns the server's reply to an attack-base march into protocol buffer bytes and back again.
 * Every Deserialize variant funnels into one of three loops that read a key byte and dispatch on
 * it. The first loop runs to the end of the stream. The second stops at a length prefix it reads
 * from the stream. The third stops at a length the caller passes in. Serialize writes each nested
 * message into a pooled scratch stream first, so that its byte length can be written ahead of its
 * content.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Marches;
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;
namespace Com.Elroria.Millennium.Protobuf.Marches
{
	/// <summary>
	/// Protocol buffer message for the server's answer to an attack-base march: an optional error,
	/// the march, the units sent, the remaining shield time in seconds and the player's changed stats.
	/// </summary>
	[global::System.Serializable]
	public class SendMilitaryMarchToAttackBaseResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, key byte 10: field number 1 shifted left three bits, plus wire type 2 for
		/// length-delimited. It stays null when the reply carries no error, and Serialize then
		/// omits it.
		/// </summary>
		public ErrorMessage Error;
		public March March;
		/// <summary>
		/// Field 3 (key byte 26), repeated: each occurrence on the wire adds one element.
		/// </summary>
		public List<Quantity> UnitList;
		/// <summary>
		/// Field 4 (key byte 32 = 4 &lt;&lt; 3, wire type 0 varint). Serialize always writes it,
		/// even when zero.
		/// </summary>
		public long ShieldSecondsRemaining;
		public List<Stat> StatList;
		public SendMilitaryMarchToAttackBaseResponse()
		{
		}
		/// <summary>
		/// Reads into this same object, so lists that are already filled get the new elements
		/// appended rather than replaced.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return SendMilitaryMarchToAttackBaseResponse.Deserialize(buffer, this);
		}
		public static SendMilitaryMarchToAttackBaseResponse Deserialize(global::System.IO.Stream stream)
		{
			var instance = new SendMilitaryMarchToAttackBaseResponse();
			SendMilitaryMarchToAttackBaseResponse.Deserialize(stream, instance);
			return instance;
		}
		public static SendMilitaryMarchToAttackBaseResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			SendMilitaryMarchToAttackBaseResponse instance = new SendMilitaryMarchToAttackBaseResponse();
			SendMilitaryMarchToAttackBaseResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static SendMilitaryMarchToAttackBaseResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			SendMilitaryMarchToAttackBaseResponse instance = new SendMilitaryMarchToAttackBaseResponse();
			SendMilitaryMarchToAttackBaseResponse.DeserializeLength(stream, length, instance);
			return instance;
		}
		public static SendMilitaryMarchToAttackBaseResponse Deserialize(byte[] buffer)
		{
			var instance = new SendMilitaryMarchToAttackBaseResponse();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				SendMilitaryMarchToAttackBaseResponse.Deserialize(ms, instance);
			return instance;
		}
		public static SendMilitaryMarchToAttackBaseResponse Deserialize(byte[] buffer, SendMilitaryMarchToAttackBaseResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				SendMilitaryMarchToAttackBaseResponse.Deserialize(ms, instance);
			return instance;
		}
		/// <summary>
		/// With no length limit, the whole rest of the stream is taken as this message, and
		/// reaching end of stream is the normal exit.
		/// </summary>
		public static SendMilitaryMarchToAttackBaseResponse Deserialize(Stream stream, SendMilitaryMarchToAttackBaseResponse instance)
		{
			// The lists must exist before the loop, because the repeated-field cases call Add on
			// them directly.
			if (instance.UnitList == null)
				instance.UnitList = new List<Quantity>();
			if (instance.StatList == null)
				instance.StatList = new List<Stat>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					// If the message appears twice, the second one is merged into the existing
					// object rather than replacing it.
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if (instance.March == null)
							instance.March = March.DeserializeLengthDelimited(stream);
						else
							March.DeserializeLengthDelimited(stream, instance.March);
						continue;
					case 26:
						instance.UnitList.Add(Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						// The varint comes back as ulong and is cast back to long, so a negative
						// value written by Serialize round-trips unchanged.
						instance.ShieldSecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 42:
						instance.StatList.Add(Stat.DeserializeLengthDelimited(stream));
						continue;
				default:
					// Any key byte not matched above is decoded and its value skipped by wire
					// type. That covers unknown fields, a known field sent with a different wire
					// type, and keys longer than one byte.
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					// Field number 0 is not allowed in protocol buffers, so seeing it means the
					// reader has lost its place in the stream.
					if (field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			return instance;
		}
		/// <summary>
		/// Reads a varint length and then parses exactly that many bytes. This relies on
		/// stream.Position, so the stream must support it.
		/// </summary>
		public static SendMilitaryMarchToAttackBaseResponse DeserializeLengthDelimited(Stream stream, SendMilitaryMarchToAttackBaseResponse instance)
		{
			if (instance.UnitList == null)
				instance.UnitList = new List<Quantity>();
			if (instance.StatList == null)
				instance.StatList = new List<Stat>();
			long limit = ProtocolParser.ReadUInt32(stream);
			// The limit is measured from just after the prefix. For example, if prefix 5 ends at
			// position 11, the loop stops at position 16.
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
				{
					// Landing exactly on the limit is the only clean exit. Going past it means a
					// field's length ran over the message boundary.
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Here end of stream before the limit means the message was cut short, unlike the
				// unbounded loop, where it is the normal end.
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if (instance.March == null)
							instance.March = March.DeserializeLengthDelimited(stream);
						else
							March.DeserializeLengthDelimited(stream, instance.March);
						continue;
					case 26:
						instance.UnitList.Add(Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.ShieldSecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 42:
						instance.StatList.Add(Stat.DeserializeLengthDelimited(stream));
						continue;
				default:
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			return instance;
		}
		/// <summary>
		/// Same as the length-delimited loop, but the byte count comes from the caller instead of a
		/// prefix in the stream.
		/// </summary>
		public static SendMilitaryMarchToAttackBaseResponse DeserializeLength(Stream stream, int length, SendMilitaryMarchToAttackBaseResponse instance)
		{
			if (instance.UnitList == null)
				instance.UnitList = new List<Quantity>();
			if (instance.StatList == null)
				instance.StatList = new List<Stat>();
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if (instance.March == null)
							instance.March = March.DeserializeLengthDelimited(stream);
						else
							March.DeserializeLengthDelimited(stream, instance.March);
						continue;
					case 26:
						instance.UnitList.Add(Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.ShieldSecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 42:
						instance.StatList.Add(Stat.DeserializeLengthDelimited(stream));
						continue;
				default:
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			return instance;
		}
		public byte[] ToBytes()
		{
			return SendMilitaryMarchToAttackBaseResponse.SerializeToBytes(this);
		}
		public static void Serialize(global::System.IO.Stream stream, SendMilitaryMarchToAttackBaseResponse instance)
		{
			// Each nested message is written to this scratch stream first so that its length can
			// go in front of it. The stream is taken from a shared pool and pushed back at the
			// end.
			var msField = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Clearing it drops the bytes left over from the previous field before the next
				// message is written.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				uint length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
			if (instance.March != null)
			{
				stream.WriteByte(18);
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(msField, instance.March);
				uint length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
			if (instance.UnitList != null)
			{
				foreach (Quantity element in instance.UnitList)
				{
					stream.WriteByte(26);
					msField.SetLength(0);
					Quantity.Serialize(msField, element);
					uint length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length);
					msField.WriteTo(stream);
				}
			}
			// For example, 300 is written as 0x20 followed by the varint bytes 0xAC 0x02.
			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.ShieldSecondsRemaining);
			// Each stat gets its own key byte 42 and length prefix, so an empty list writes
			// nothing.
			if (instance.StatList != null)
			{
				foreach (Stat element in instance.StatList)
				{
					stream.WriteByte(42);
					msField.SetLength(0);
					Stat.Serialize(msField, element);
					uint length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length);
					msField.WriteTo(stream);
				}
			}
			ProtocolParser.Stack.Push(msField);
		}
		public static byte[] SerializeToBytes(SendMilitaryMarchToAttackBaseResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				SendMilitaryMarchToAttackBaseResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		/// <summary>
		/// The whole message is buffered first, because its total length has to be known before the
		/// prefix can be written.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, SendMilitaryMarchToAttackBaseResponse instance)
		{
			byte[] buffer = SendMilitaryMarchToAttackBaseResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
}
