/*
 * Encodes and decodes a protocol buffers response holding two optional nested messages: an
 * ErrorMessage in field 1 and a Player in field 2. Each decoder switches on the tag byte, which is
 * 10 for field 1 and 18 for field 2, passes the length-prefixed body to the nested type, and skips
 * all other keys. Serialize writes the non-null fields in field-number order. It reuses one pooled
 * scratch stream to measure each nested body before writing its length.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Account;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy
{
	[Serializable]
	public class LeaveAllianceResponse:SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		public ErrorMessage Error;

		/// <summary>
		/// Field 2, tag 18; stays null when the input has no such field and is left out of the
		/// output when null.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Player.Player CurrentPlayer;

		public LeaveAllianceResponse ()
		{
		}

		/// <summary>
		/// Decodes into this instance, so fields missing from the buffer keep whatever this object
		/// already held.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer){ return Deserialize (buffer, this); }

		public static LeaveAllianceResponse Deserialize(global::System.IO.Stream stream){
			LeaveAllianceResponse instance = new LeaveAllianceResponse();
			LeaveAllianceResponse.Deserialize(stream, instance);
			return instance;
		}

		public static LeaveAllianceResponse DeserializeLengthDelimited(global::System.IO.Stream stream){
			LeaveAllianceResponse instance = new LeaveAllianceResponse();
			LeaveAllianceResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static LeaveAllianceResponse DeserializeLength(global::System.IO.Stream stream, int length){
			LeaveAllianceResponse instance = new LeaveAllianceResponse();
			LeaveAllianceResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static LeaveAllianceResponse Deserialize(byte[] buffer)
		{
			var instance = new LeaveAllianceResponse();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static LeaveAllianceResponse Deserialize(byte[] buffer, LeaveAllianceResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static LeaveAllianceResponse Deserialize(global::System.IO.Stream stream, LeaveAllianceResponse instance)
		{
			while (true)
			{
				int num = stream.ReadByte();
				if (num == -1){
					break;
				}
				switch (num){
				// Tag 10 is (1 << 3) | 2, field 1 as a length-delimited ErrorMessage; an Error
				// already present is decoded into rather than replaced.
				case 10:
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				// Tag 18 is (2 << 3) | 2, field 2 as a length-delimited Player, with the same
				// merge into an existing object.
				case 18:
					if (instance.CurrentPlayer == null)
						instance.CurrentPlayer = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited (stream);
					else
						Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited (stream, instance.CurrentPlayer);
					continue;
				// Other keys, including multi-byte ones for higher field numbers, are parsed and
				// skipped; field number 0 means the stream is corrupt.
				default:
					SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
					uint field = key.Field;
					if (field == 0u)
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			return instance;
		}

		public static LeaveAllianceResponse DeserializeLengthDelimited(global::System.IO.Stream stream, LeaveAllianceResponse instance)
		{
			// The end offset is the prefix plus the current Position. Both nested reads must
			// finish exactly on it, or the check below throws.
			long length = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length)
			{
				int num = stream.ReadByte();
				if (num == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (num){
				case 10:
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				case 18:
					if (instance.CurrentPlayer == null)
						instance.CurrentPlayer = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited (stream);
					else
						Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited (stream, instance.CurrentPlayer);
					continue;
				default:
					SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
					uint field = key.Field;
					if (field == 0u)
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			if (stream.Position != length)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		public static LeaveAllianceResponse DeserializeLength(global::System.IO.Stream stream, int length, LeaveAllianceResponse instance)
		{
			// Same loop as above, but the limit comes from the caller-given length instead of a
			// prefix.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int num = stream.ReadByte();
				if (num == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (num){
				case 10:
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				case 18:
					if (instance.CurrentPlayer == null)
						instance.CurrentPlayer = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited (stream);
					else
						Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited (stream, instance.CurrentPlayer);
					continue;
				default:
					SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
					uint field = key.Field;
					if (field == 0u)
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			if (stream.Position != limit)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		public byte[] ToBytes()
		{
			return LeaveAllianceResponse.SerializeToBytes(this);
		}

		public static void Serialize(global::System.IO.Stream stream, LeaveAllianceResponse instance)
		{
			// One pooled scratch stream serves both fields in turn.
			var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Error != null){
				stream.WriteByte(10);
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				var length = (uint)msField.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
			if (instance.CurrentPlayer != null){
				stream.WriteByte(18);
				// Clearing the stream again keeps Error's bytes out of the Player body when both
				// fields are set.
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Player.Player.Serialize(msField, instance.CurrentPlayer);
				var length = (uint)msField.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
			// Returned to the shared stack so the next Serialize call can pop it.
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(LeaveAllianceResponse instance){
			using (var ms = new global::System.IO.MemoryStream())
			{
				LeaveAllianceResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(global::System.IO.Stream stream, LeaveAllianceResponse instance)
		{
			// Example: a message whose fields total 130 bytes gets the varint prefix 0x82 0x01
			// before those bytes.
			var data = LeaveAllianceResponse.SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
}
