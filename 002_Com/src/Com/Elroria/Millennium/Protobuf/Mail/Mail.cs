/*
 * Two message classes, a mail listing request and its response, convert between objects and
 * protocol buffer wire format through the SilentOrbit ProtocolParser helpers. Every Deserialize
 * overload ends in one of three loops: read until the stream ends, read up to a varint length
 * prefix, or read up to a caller-given length. Each loop reads a key byte, handles the single-byte
 * keys it knows and skips any other field. Serialize writes each field after its key; nested
 * messages go first into a buffer borrowed from ProtocolParser.Stack, so their length can be
 * written before their bytes. The buffer is pushed back when Serialize finishes.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace Com.Elroria.Millennium.Protobuf.Mail
{

	#region Messages

	/// <summary>
	/// Request message with a repeated Category enum as field 1 and PageIndex as field 2, both sent
	/// as varints.
	/// </summary>
	[global::System.Serializable]
	public class GetMailsRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1; each occurrence on the wire appends one value, so order and duplicates are
		/// kept.
		/// </summary>
		public global::System.Collections.Generic.List<Category> Category;

		/// <summary>
		/// Field 2; a plain int that is written even when it is 0.
		/// </summary>
		public int PageIndex;

		public GetMailsRequest()
		{
		}

		/// <summary>
		/// Decodes into this existing object instead of a new one, so values already in Category
		/// stay and decoded ones are appended after them.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		#region Deserialize
		public static GetMailsRequest Deserialize(global::System.IO.Stream stream)
		{
			var instance = new GetMailsRequest();
			Deserialize(stream, instance);
			return instance;
		}

		public static GetMailsRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new GetMailsRequest();
			GetMailsRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static GetMailsRequest DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new GetMailsRequest();
			GetMailsRequest.DeserializeLength(stream, length, instance);
			return instance;
		}

		/// <summary>
		/// Treats the whole buffer as one message with no length prefix, read until the buffer
		/// ends.
		/// </summary>
		public static GetMailsRequest Deserialize(byte[] buffer)
		{
			var instance = new GetMailsRequest();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Fills the given instance and returns that same reference.
		/// </summary>
		public static GetMailsRequest Deserialize(byte[] buffer, GetMailsRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static GetMailsRequest Deserialize(global::System.IO.Stream stream, GetMailsRequest instance)
		{
			// The list is created only when null, so decoding into a reused instance adds to its
			// earlier entries.
			if(instance.Category == null)
				instance.Category = new global::System.Collections.Generic.List<Category>();
			while (true)
			{
				// Here a message has no length, so reaching the end of the stream (-1) is the
				// normal way the loop ends.
				var keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					// Key 8 is field 1 with wire type 0 (1 << 3 | 0); one varint is read and cast
					// to Category.
					case 8:
{
	instance.Category.Add((Category)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
					break;
}
					case 16:
{
	// Key 16 is field 2, varint; a later occurrence overwrites an earlier one. The cast keeps the
	// low 32 bits, so -1, written as 0xFFFFFFFFFFFFFFFF, reads back as -1.
	instance.PageIndex = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					break;
}
				default:
				{
					// Keys that need more than one byte, or fields not listed above, are decoded
					// in full here to get the field number and wire type.
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					// Field number 0 cannot occur in valid protobuf data, so the stream is treated
					// as misaligned or corrupt.
					if(field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					// Consumes the value according to its wire type so that reading resumes at the
					// next key.
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					break;
				}
				}
			}

			return instance;
		}

		public static GetMailsRequest DeserializeLengthDelimited(global::System.IO.Stream stream, GetMailsRequest instance)
		{
			if(instance.Category == null)
				instance.Category = new global::System.Collections.Generic.List<Category>();
			// The varint prefix gives the body length and is added to the position after the
			// prefix; a prefix of 5 read at position 0 leaves position 1 and gives limit 6.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				var keyByte = stream.ReadByte();
				// Inside a bounded message, running out of data before the limit is an error
				// rather than an end.
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
{
	instance.Category.Add((Category)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
					break;
}
					case 16:
{
	instance.PageIndex = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					break;
}
				default:
				{
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if(field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					break;
				}
				}
			}
			// A value that runs across the limit leaves Position beyond it; that is rejected
			// instead of being accepted.
			if(stream.Position != limit)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		public static GetMailsRequest DeserializeLength(global::System.IO.Stream stream, int length, GetMailsRequest instance)
		{
			if(instance.Category == null)
				instance.Category = new global::System.Collections.Generic.List<Category>();
			// The caller already knows the body length, so no prefix is read; the stream must
			// support Position.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				var keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
{
	instance.Category.Add((Category)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
					break;
}
					case 16:
{
	instance.PageIndex = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					break;
}
				default:
				{
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if(field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					break;
				}
				}
			}
			if(stream.Position != limit)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		/// <summary>
		/// Same bytes as SerializeToBytes, with no length prefix.
		/// </summary>
		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		#endregion


		#region Serialize

		public static void Serialize(global::System.IO.Stream stream, GetMailsRequest instance)
		{
			// Borrows a buffer from the shared stack; the Push at the end must pair with this Pop.
			var binaryWriter = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// A null list writes nothing; each element gets its own key byte 8 and is not packed.
			if(instance.Category != null)
				foreach(var elem in instance.Category)
				{
	stream.WriteByte(8);
	global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)elem);
				}
			// PageIndex is always written; a negative value is sign-extended to ulong and takes a
			// 10-byte varint.
			stream.WriteByte(16);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.PageIndex);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(binaryWriter);
		}

		/// <summary>
		/// Serializes into a new MemoryStream and returns a copy of its contents.
		/// </summary>
		public static byte[] SerializeToBytes(GetMailsRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// The whole message is built as an array first so its length is known; that length goes
		/// out as a varint before the bytes, matching DeserializeLengthDelimited.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, GetMailsRequest instance)
		{
			var data = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		#endregion

	}

	/// <summary>
	/// Response message: the echoed categories, five repeated nested mail lists and an optional
	/// error, in fields 1 to 7.
	/// </summary>
	[global::System.Serializable]
	public class GetMailsResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, varint enum values, handled like the request's Category.
		/// </summary>
		public global::System.Collections.Generic.List<Category> Category;

		/// <summary>
		/// Field 2; each entry is a length-delimited nested ReportMail.
		/// </summary>
		public global::System.Collections.Generic.List<ReportMail> Reports;

		/// <summary>
		/// Field 3, nested InboxMail entries.
		/// </summary>
		public global::System.Collections.Generic.List<InboxMail> InboxMails;

		/// <summary>
		/// Field 4, nested NoticeMail entries.
		/// </summary>
		public global::System.Collections.Generic.List<NoticeMail> Notices;

		/// <summary>
		/// Field 5, stored as PlayerMailHeader entries.
		/// </summary>
		public global::System.Collections.Generic.List<PlayerMailHeader> AllianceMails;

		/// <summary>
		/// Field 6, nested SavedMail entries.
		/// </summary>
		public global::System.Collections.Generic.List<SavedMail> SavedMails;

		/// <summary>
		/// Field 7; stays null when the field is absent, and is written only when set.
		/// </summary>
		public ErrorMessage Error;

		public GetMailsResponse()
		{
		}

		/// <summary>
		/// Decodes into this object, so lists already filled keep their items and new ones are
		/// appended.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		#region Deserialize
		public static GetMailsResponse Deserialize(global::System.IO.Stream stream)
		{
			var instance = new GetMailsResponse();
			Deserialize(stream, instance);
			return instance;
		}

		public static GetMailsResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new GetMailsResponse();
			GetMailsResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static GetMailsResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new GetMailsResponse();
			GetMailsResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static GetMailsResponse Deserialize(byte[] buffer)
		{
			var instance = new GetMailsResponse();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static GetMailsResponse Deserialize(byte[] buffer, GetMailsResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static GetMailsResponse Deserialize(global::System.IO.Stream stream, GetMailsResponse instance)
		{
			// Every list is made non-null before reading, so after decoding a field that never
			// occurred is an empty list, not null.
			if(instance.Category == null)
				instance.Category = new global::System.Collections.Generic.List<Category>();
			if(instance.Reports == null)
				instance.Reports = new global::System.Collections.Generic.List<ReportMail>();
			if(instance.InboxMails == null)
				instance.InboxMails = new global::System.Collections.Generic.List<InboxMail>();
			if(instance.Notices == null)
				instance.Notices = new global::System.Collections.Generic.List<NoticeMail>();
			if(instance.AllianceMails == null)
				instance.AllianceMails = new global::System.Collections.Generic.List<PlayerMailHeader>();
			if(instance.SavedMails == null)
				instance.SavedMails = new global::System.Collections.Generic.List<SavedMail>();
			while (true)
			{
				var keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					case 8:
{
	instance.Category.Add((Category)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
					break;
}
					// Key 18 is field 2 with wire type 2 (2 << 3 | 2); the nested reader takes its
					// own length prefix and stops at the end of that entry.
					case 18:
{
	instance.Reports.Add(ReportMail.DeserializeLengthDelimited(stream));
					break;
}
					// Key 26 is field 3, length-delimited.
					case 26:
{
	instance.InboxMails.Add(InboxMail.DeserializeLengthDelimited(stream));
					break;
}
					// Key 34 is field 4, length-delimited.
					case 34:
{
	instance.Notices.Add(NoticeMail.DeserializeLengthDelimited(stream));
					break;
}
					// Key 42 is field 5, length-delimited.
					case 42:
{
	instance.AllianceMails.Add(PlayerMailHeader.DeserializeLengthDelimited(stream));
					break;
}
					// Key 50 is field 6, length-delimited.
					case 50:
{
	instance.SavedMails.Add(SavedMail.DeserializeLengthDelimited(stream));
					break;
}
					// Key 58 is field 7; a second occurrence is merged into the existing
					// ErrorMessage instead of replacing it.
					case 58:
{
	if(instance.Error == null)
		instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
	else
		ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					break;
}
				default:
				{
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if(field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					break;
				}
				}
			}

			return instance;
		}

		/// <summary>
		/// Same dispatch as Deserialize, but bounded by a length prefix read from the stream.
		/// </summary>
		public static GetMailsResponse DeserializeLengthDelimited(global::System.IO.Stream stream, GetMailsResponse instance)
		{
			if(instance.Category == null)
				instance.Category = new global::System.Collections.Generic.List<Category>();
			if(instance.Reports == null)
				instance.Reports = new global::System.Collections.Generic.List<ReportMail>();
			if(instance.InboxMails == null)
				instance.InboxMails = new global::System.Collections.Generic.List<InboxMail>();
			if(instance.Notices == null)
				instance.Notices = new global::System.Collections.Generic.List<NoticeMail>();
			if(instance.AllianceMails == null)
				instance.AllianceMails = new global::System.Collections.Generic.List<PlayerMailHeader>();
			if(instance.SavedMails == null)
				instance.SavedMails = new global::System.Collections.Generic.List<SavedMail>();
			// Limit is the prefix value plus the position just after the prefix.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				var keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
{
	instance.Category.Add((Category)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
					break;
}
					case 18:
{
	instance.Reports.Add(ReportMail.DeserializeLengthDelimited(stream));
					break;
}
					case 26:
{
	instance.InboxMails.Add(InboxMail.DeserializeLengthDelimited(stream));
					break;
}
					case 34:
{
	instance.Notices.Add(NoticeMail.DeserializeLengthDelimited(stream));
					break;
}
					case 42:
{
	instance.AllianceMails.Add(PlayerMailHeader.DeserializeLengthDelimited(stream));
					break;
}
					case 50:
{
	instance.SavedMails.Add(SavedMail.DeserializeLengthDelimited(stream));
					break;
}
					case 58:
{
	if(instance.Error == null)
		instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
	else
		ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					break;
}
				default:
				{
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if(field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					break;
				}
				}
			}
			// Overshooting the prefix length means a nested value ran past this message's end.
			if(stream.Position != limit)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		/// <summary>
		/// Same dispatch, bounded by a caller-given length instead of a prefix.
		/// </summary>
		public static GetMailsResponse DeserializeLength(global::System.IO.Stream stream, int length, GetMailsResponse instance)
		{
			if(instance.Category == null)
				instance.Category = new global::System.Collections.Generic.List<Category>();
			if(instance.Reports == null)
				instance.Reports = new global::System.Collections.Generic.List<ReportMail>();
			if(instance.InboxMails == null)
				instance.InboxMails = new global::System.Collections.Generic.List<InboxMail>();
			if(instance.Notices == null)
				instance.Notices = new global::System.Collections.Generic.List<NoticeMail>();
			if(instance.AllianceMails == null)
				instance.AllianceMails = new global::System.Collections.Generic.List<PlayerMailHeader>();
			if(instance.SavedMails == null)
				instance.SavedMails = new global::System.Collections.Generic.List<SavedMail>();
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				var keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
{
	instance.Category.Add((Category)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
					break;
}
					case 18:
{
	instance.Reports.Add(ReportMail.DeserializeLengthDelimited(stream));
					break;
}
					case 26:
{
	instance.InboxMails.Add(InboxMail.DeserializeLengthDelimited(stream));
					break;
}
					case 34:
{
	instance.Notices.Add(NoticeMail.DeserializeLengthDelimited(stream));
					break;
}
					case 42:
{
	instance.AllianceMails.Add(PlayerMailHeader.DeserializeLengthDelimited(stream));
					break;
}
					case 50:
{
	instance.SavedMails.Add(SavedMail.DeserializeLengthDelimited(stream));
					break;
}
					case 58:
{
	if(instance.Error == null)
		instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
	else
		ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					break;
}
				default:
				{
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if(field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					break;
				}
				}
			}
			// The same overshoot check as the prefixed overload.
			if(stream.Position != limit)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		#endregion


		#region Serialize

		/// <summary>
		/// Each nested item goes into the borrowed buffer first, so its byte length can be written
		/// ahead of it as a varint.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, GetMailsResponse instance)
		{
			var binaryWriter = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if(instance.Category != null)
				foreach(var elem in instance.Category)
				{
	stream.WriteByte(8);
	global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)elem);
				}
			// A null list is skipped; an empty list also writes nothing.
			if(instance.Reports != null)
				foreach(var elem in instance.Reports)
				{
	stream.WriteByte(18);
	// Clears what the previous item left, or the prefix and bytes would include earlier data.
	binaryWriter.SetLength(0);
	ReportMail.Serialize(binaryWriter, elem);
	// The buffer length is a long; it becomes the uint prefix written before the bytes.
	var __key__1 = (uint)binaryWriter.Length;
	global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, __key__1);
	// Copies the buffered item into the output after its key and length.
	binaryWriter.WriteTo(stream);
				}
			if(instance.InboxMails != null)
				foreach(var elem in instance.InboxMails)
				{
	stream.WriteByte(26);
	binaryWriter.SetLength(0);
	InboxMail.Serialize(binaryWriter, elem);
	var __key__2 = (uint)binaryWriter.Length;
	global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, __key__2);
	binaryWriter.WriteTo(stream);
				}
			if(instance.Notices != null)
				foreach(var elem in instance.Notices)
				{
	stream.WriteByte(34);
	binaryWriter.SetLength(0);
	NoticeMail.Serialize(binaryWriter, elem);
	var __key__3 = (uint)binaryWriter.Length;
	global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, __key__3);
	binaryWriter.WriteTo(stream);
				}
			if(instance.AllianceMails != null)
				foreach(var elem in instance.AllianceMails)
				{
	stream.WriteByte(42);
	binaryWriter.SetLength(0);
	PlayerMailHeader.Serialize(binaryWriter, elem);
	var __key__4 = (uint)binaryWriter.Length;
	global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, __key__4);
	binaryWriter.WriteTo(stream);
				}
			if(instance.SavedMails != null)
				foreach(var elem in instance.SavedMails)
				{
	stream.WriteByte(50);
	binaryWriter.SetLength(0);
	SavedMail.Serialize(binaryWriter, elem);
	var __key__5 = (uint)binaryWriter.Length;
	global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, __key__5);
	binaryWriter.WriteTo(stream);
				}
			// Error is written last and only when present, so a null error takes no bytes.
			if(instance.Error != null)
			{
	stream.WriteByte(58);
	binaryWriter.SetLength(0);
	ErrorMessage.Serialize(binaryWriter, instance.Error);
	var __key__6 = (uint)binaryWriter.Length;
	global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, __key__6);
	binaryWriter.WriteTo(stream);
			}
			// Returns the buffer to the stack for the next Serialize call.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(binaryWriter);
		}

		/// <summary>
		/// Builds the message without a length prefix in a new MemoryStream and returns a copy of
		/// its bytes.
		/// </summary>
		public static byte[] SerializeToBytes(GetMailsResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Writes the byte count as a varint before the message, the layout that
		/// DeserializeLengthDelimited and nested readers expect.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, GetMailsResponse instance)
		{
			var data = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		#endregion

	}

	#endregion

}

#pragma warning restore CS1591, CS0612, CS3021
