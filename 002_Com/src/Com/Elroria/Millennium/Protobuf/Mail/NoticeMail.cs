/*
 * Converts a mail notice record to and from the Protocol Buffers wire format using the SilentOrbit
 * parser helpers. The readers share one loop: read a single key byte, match it against the twelve
 * known field keys, and otherwise decode the full key and skip its value. They differ only in
 * where the message ends: at end of stream, at a length prefix read from the stream, or at a
 * length the caller passes. On the write side, Serialize emits the fields in field-number order,
 * SerializeToBytes buffers that output, and SerializeLengthDelimited puts a length in front of it
 * so DeserializeLengthDelimited can read it back from a shared stream.
 */
using System;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Mail
{
	[global::System.Serializable]
	public class NoticeMail : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Required on write: Serialize throws if this is null, and it is always written as field
		/// 1.
		/// </summary>
		public string Id;
		public string OldAllianceName;
		public string OldAllianceTag;
		public string NewAllianceName;
		public string NewAllianceTag;
		public string TargetPlayerName;
		public string IssuerPlayerName;
		/// <summary>
		/// The readers set this to RecruitmentStatus.OPEN before parsing, so a message without
		/// field 8 yields OPEN rather than the enum's zero value.
		/// </summary>
		public RecruitmentStatus Status;
		/// <summary>
		/// Stored as a varint through a ulong cast, so a negative value such as -1 becomes
		/// 0xFFFFFFFFFFFFFFFF, takes ten bytes, and comes back as -1 when cast to long on read.
		/// </summary>
		public long SecondsSinceReceived;
		public bool Read;
		public NoticeType Type;
		public bool Saved;
		public NoticeMail ()
		{
		}
		/// <summary>
		/// Parses the buffer into this existing object and returns it; fields missing from the
		/// buffer keep whatever values the object already held, except Status, which is reset to
		/// OPEN.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		/// <summary>
		/// Reads until the stream reports end of data, so the stream must contain this message and
		/// nothing after it.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail Deserialize(global::System.IO.Stream stream)
		{
			global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail instance = new global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail();
			Deserialize(stream, instance);
			return instance;
		}
		/// <summary>
		/// Expects a varint byte count before the message body; use this form when several messages
		/// share one stream.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail instance =  new global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		/// <summary>
		/// The caller supplies the body length, so no prefix is read from the stream.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail DeserializeLength(global::System.IO.Stream stream, int length)
		{
			global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail instance = new global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		public static global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail Deserialize(byte[] buffer)
		{
			global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail instance = new global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		/// <summary>
		/// Fills the given instance instead of a new one; only fields present in the buffer and
		/// Status are overwritten.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail Deserialize(byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail Deserialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail instance)
		{
			// Applies the Status default before reading, so a field 8 in the stream still
			// overrides it.
			instance.Status = RecruitmentStatus.OPEN;
			while (true)
			{
				// End of stream is the only normal way out of this loop, because this form has no
				// length limit.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				// Each case is a one-byte key equal to field number times 8 plus wire type; for
				// example 10 is field 1 with type 2 (length-prefixed) and 64 is field 8 with type
				// 0 (varint). Keys for fields above 15 take more than one byte and never match
				// here.
				switch (keyByte)
				{
					case 10:
						instance.Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 18:
						instance.OldAllianceName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 26:
						instance.OldAllianceTag = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 34:
						instance.NewAllianceName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 42:
						instance.NewAllianceTag = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 50:
						instance.TargetPlayerName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 58:
						instance.IssuerPlayerName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					// Enum values are cast straight from the varint with no range check, so an
					// unknown number is kept as-is in the enum field.
					case 64:
						instance.Status = (RecruitmentStatus)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 72:
						instance.SecondsSinceReceived = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 80:
						instance.Read = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 88:
						instance.Type = (NoticeType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 96:
						instance.Saved = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				// Unmatched key bytes may begin a multi-byte varint key, so ReadKey takes the
				// first byte and reads the rest from the stream.
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
				// Unknown fields are skipped according to their wire type, which lets newer
				// senders add fields without breaking this reader.
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}

			return instance;
		}
		/// <summary>
		/// Same field handling as the end-of-stream reader, but stops at a byte limit worked out
		/// from the length prefix and requires a stream whose Position can be read.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail DeserializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail instance)
		{
			instance.Status = RecruitmentStatus.OPEN;
			// The prefix is read as a varint; for example a single byte 0x14 gives a body length
			// of 20.
			long length = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			// With Position at 5 after the prefix and length 20, the limit is 25.
			long limit = stream.Position + length;
			while (true)
			{
				// Ending exactly on the limit is success; landing past it, for example at 27
				// because a field's value crossed the boundary, means the prefix and body disagree
				// and an exception is thrown.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}

				int keyByte = stream.ReadByte();
				// Running out of data before the limit is an error here, unlike in the unbounded
				// reader.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						instance.Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 18:
						instance.OldAllianceName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 26:
						instance.OldAllianceTag = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 34:
						instance.NewAllianceName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 42:
						instance.NewAllianceTag = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 50:
						instance.TargetPlayerName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 58:
						instance.IssuerPlayerName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 64:
						instance.Status = (RecruitmentStatus)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 72:
						instance.SecondsSinceReceived = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 80:
						instance.Read = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 88:
						instance.Type = (NoticeType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 96:
						instance.Saved = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}

			return instance;
		}
		/// <summary>
		/// Behaves like DeserializeLengthDelimited except the length comes from the caller, so the
		/// limit starts at the current stream position.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail DeserializeLength(global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail instance)
		{
			instance.Status = RecruitmentStatus.OPEN;
			// A length of zero makes the limit equal to the current position, so the loop exits at
			// once and only Status is changed.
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
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						instance.Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 18:
						instance.OldAllianceName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 26:
						instance.OldAllianceTag = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 34:
						instance.NewAllianceName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 42:
						instance.NewAllianceTag = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 50:
						instance.TargetPlayerName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 58:
						instance.IssuerPlayerName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 64:
						instance.Status = (RecruitmentStatus)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 72:
						instance.SecondsSinceReceived = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 80:
						instance.Read = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 88:
						instance.Type = (NoticeType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 96:
						instance.Saved = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}

			return instance;
		}
		/// <summary>
		/// Serializes this object without a length prefix; the result can be read back with
		/// Deserialize(byte[]).
		/// </summary>
		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		/// <summary>
		/// Writes fields in ascending field order, each preceded by the same one-byte key the
		/// readers match on.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail instance)
		{
			var msField_stream = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// The check comes before anything is written, so a missing Id leaves the target stream
			// unchanged.
			if (instance.Id == null)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Id is required by the proto specification.");
			stream.WriteByte(10);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Id));
			// Optional strings are written only when non-null; an empty string is still written,
			// as a key followed by a zero length, and reads back as empty rather than null.
			if (instance.OldAllianceName != null)
			{
				stream.WriteByte(18);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.OldAllianceName));
			}
			if (instance.OldAllianceTag != null)
			{
				stream.WriteByte(26);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.OldAllianceTag));
			}
			if (instance.NewAllianceName != null)
			{
				stream.WriteByte(34);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.NewAllianceName));
			}
			if (instance.NewAllianceTag != null)
			{
				stream.WriteByte(42);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.NewAllianceTag));
			}
			if (instance.TargetPlayerName != null)
			{
				stream.WriteByte(50);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.TargetPlayerName));
			}
			if (instance.IssuerPlayerName != null)
			{
				stream.WriteByte(58);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.IssuerPlayerName));
			}
			// Varint and bool fields are always written, even when zero or false, so field 8 here
			// always replaces the OPEN default on read.
			stream.WriteByte(64);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Status);
			stream.WriteByte(72);
			// The ulong cast keeps the bit pattern, which is what lets the reader's long cast
			// restore negative values.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsSinceReceived);
			stream.WriteByte(80);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Read);
			stream.WriteByte(88);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Type);
			stream.WriteByte(96);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Saved);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField_stream);
		}
		/// <summary>
		/// Buffers the output in memory and returns a copy of exactly the bytes written.
		/// </summary>
		public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		/// <summary>
		/// Serializes into a temporary array first because the byte count has to be known before it
		/// can be written ahead of the body.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Mail.NoticeMail instance)
		{
			var data = SerializeToBytes(instance);
			// The length goes out as a varint, the same form DeserializeLengthDelimited reads with
			// ReadUInt32.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
}
