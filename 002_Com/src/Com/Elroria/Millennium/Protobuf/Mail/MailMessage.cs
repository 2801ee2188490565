/*
 * Converts a mail entry between objects and protobuf bytes. It has eleven fields: strings, varint
 * numbers, repeated strings and repeated nested world-map messages. The three deserialize loops
 * share one switch on the single-byte key and differ only in how they find the end: end of stream,
 * a varint length prefix, or a length the caller passes in. Each loop first makes sure the four
 * lists exist so that repeated fields can be appended. Serialize writes the fields in field-number
 * order, throws when a required string is null, and length-prefixes nested messages through a
 * MemoryStream borrowed from ProtocolParser.Stack.
 */
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
	[global::System.Serializable]
	public class MailMessage : IProtoBuf
	{
		/// <summary>
		/// Field 1. Serialize requires it, but the deserializers never check for it, so a decoded
		/// message that lacks it keeps null here and will throw when it is serialized again.
		/// </summary>
		public string SenderName;
		/// <summary>
		/// Field 2, a varint. It is written even when 0.
		/// </summary>
		public long SecondsSinceReceived;
		/// <summary>
		/// Field 3, required by Serialize in the same way as SenderName.
		/// </summary>
		public string OriginalText;
		/// <summary>
		/// Field 4, written only when it is not null.
		/// </summary>
		public string TranslatedText;
		/// <summary>
		/// Fields 5 and 6 are repeated strings. Each element gets its own key and length-prefixed
		/// UTF-8 bytes.
		/// </summary>
		public System.Collections.Generic.List<string> BadwordsInOriginalText;
		public System.Collections.Generic.List<string> BadwordsInTranslatedText;
		/// <summary>
		/// Field 7 is a repeated embedded message. Each element is length-prefixed on its own.
		/// </summary>
		public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition> Coordinates;
		public string AllianceTag;
		/// <summary>
		/// Field 9, a varint that is always written.
		/// </summary>
		public int VisualWodId;
		/// <summary>
		/// Field 10 is a repeated embedded message, encoded the same way as Coordinates.
		/// </summary>
		public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark> WorldMapBookmarks;
		/// <summary>
		/// Field 11, a varint that is always written.
		/// </summary>
		public long AllianceId;
		/// <summary>
		/// Decodes into this object. Its lists keep their current entries and receive the new ones
		/// as well.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static MailMessage Deserialize(System.IO.Stream stream)
		{
			var instance = new MailMessage();
			Deserialize(stream, instance);
			return instance;
		}

		public static MailMessage DeserializeLengthDelimited(System.IO.Stream stream)
		{
			var instance = new MailMessage();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static MailMessage DeserializeLength(System.IO.Stream stream, int length)
		{
			var instance = new MailMessage();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static MailMessage Deserialize(byte[] buffer)
		{
			var instance = new MailMessage();
			using (var ms = new System.IO.MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		public static MailMessage Deserialize(byte[] buffer, MailMessage instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		public static MailMessage Deserialize(System.IO.Stream stream, MailMessage instance)
		{
		// The lists are created before the loop so each case can call Add. On an instance that is
		// reused, entries are appended, so repeated fields build up, while scalar fields keep the
		// last value read.
		if(instance.BadwordsInOriginalText == null)
			instance.BadwordsInOriginalText = new List<string>();
		if(instance.BadwordsInTranslatedText == null)
			instance.BadwordsInTranslatedText = new List<string>();
		if(instance.Coordinates == null)
			instance.Coordinates = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition>();
		if(instance.WorldMapBookmarks == null)
			instance.WorldMapBookmarks = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				// Each key is (field << 3) | wire type. 10, 26, 34, 42, 50, 58, 66 and 82 are
				// length-delimited; 16, 72 and 88 are varints. Fields 1 to 15 fit in one key byte,
				// which is why this switch can match the raw byte.
				switch(keyByte)
				{
				case 10:
					instance.SenderName = ProtocolParser.ReadString(stream);
					continue;
				case 16:
					// The varint is read as unsigned and cast, so a value written from a negative
					// long comes back unchanged.
					instance.SecondsSinceReceived = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 26:
					instance.OriginalText = ProtocolParser.ReadString(stream);
					continue;
				case 34:
					instance.TranslatedText = ProtocolParser.ReadString(stream);
					continue;
				case 42:
					instance.BadwordsInOriginalText.Add(ProtocolParser.ReadString(stream));
					continue;
				case 50:
					instance.BadwordsInTranslatedText.Add(ProtocolParser.ReadString(stream));
					continue;
				case 58:
          // The nested reader consumes its own length prefix, so the outer loop continues right
          // after the element.
          instance.Coordinates.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream));
					continue;
				case 66:
					instance.AllianceTag = ProtocolParser.ReadString(stream);
					continue;
				case 72:
					// The cast keeps only the low 32 bits. Serialize sign-extends a negative int,
					// so -1 is written as a ten-byte varint of all ones and reads back as -1.
					instance.VisualWodId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 82:
          instance.WorldMapBookmarks.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream));
					continue;
				case 88:
					instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				default:
					// Any other byte starts a key this class does not map. It is decoded in full
					// and its payload skipped, and field 0 is rejected as corruption.
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field; 
					if (field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
		 	}
			return instance;
		}

		public static MailMessage DeserializeLengthDelimited(System.IO.Stream stream, MailMessage instance)
		{
		if(instance.BadwordsInOriginalText == null)
			instance.BadwordsInOriginalText = new List<string>();
		if(instance.BadwordsInTranslatedText == null)
			instance.BadwordsInTranslatedText = new List<string>();
		if(instance.Coordinates == null)
			instance.Coordinates = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition>();
		if(instance.WorldMapBookmarks == null)
			instance.WorldMapBookmarks = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark>();
			// The end offset is the prefix value plus the Position after the prefix. For example,
			// a prefix of 20 ending at offset 3 means parsing stops at 23.
			long length = (long)ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch(keyByte)
				{
				case 10:
					instance.SenderName = ProtocolParser.ReadString(stream);
					continue;
				case 16:
					instance.SecondsSinceReceived = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 26:
					instance.OriginalText = ProtocolParser.ReadString(stream);
					continue;
				case 34:
					instance.TranslatedText = ProtocolParser.ReadString(stream);
					continue;
				case 42:
					instance.BadwordsInOriginalText.Add(ProtocolParser.ReadString(stream));
					continue;
				case 50:
					instance.BadwordsInTranslatedText.Add(ProtocolParser.ReadString(stream));
					continue;
				case 58:
          instance.Coordinates.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream));
					continue;
				case 66:
					instance.AllianceTag = ProtocolParser.ReadString(stream);
					continue;
				case 72:
					instance.VisualWodId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 82:
          instance.WorldMapBookmarks.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream));
					continue;
				case 88:
					instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				default:
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field; 
					if (field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
		 	}

		 	// A field that crosses the bound leaves Position past the end, so the message is
		 	// rejected instead of consuming bytes that belong to the next message.
		 	if (stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		public static MailMessage DeserializeLength(System.IO.Stream stream, int length, MailMessage instance)
		{
		if(instance.BadwordsInOriginalText == null)
			instance.BadwordsInOriginalText = new List<string>();
		if(instance.BadwordsInTranslatedText == null)
			instance.BadwordsInTranslatedText = new List<string>();
		if(instance.Coordinates == null)
			instance.Coordinates = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition>();
		if(instance.WorldMapBookmarks == null)
			instance.WorldMapBookmarks = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark>();
			// The caller supplies the byte count directly, and no prefix is read from the stream.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch(keyByte)
				{
				case 10:
					instance.SenderName = ProtocolParser.ReadString(stream);
					continue;
				case 16:
					instance.SecondsSinceReceived = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 26:
					instance.OriginalText = ProtocolParser.ReadString(stream);
					continue;
				case 34:
					instance.TranslatedText = ProtocolParser.ReadString(stream);
					continue;
				case 42:
					instance.BadwordsInOriginalText.Add(ProtocolParser.ReadString(stream));
					continue;
				case 50:
					instance.BadwordsInTranslatedText.Add(ProtocolParser.ReadString(stream));
					continue;
				case 58:
          instance.Coordinates.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream));
					continue;
				case 66:
					instance.AllianceTag = ProtocolParser.ReadString(stream);
					continue;
				case 72:
					instance.VisualWodId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 82:
          instance.WorldMapBookmarks.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.DeserializeLengthDelimited(stream));
					continue;
				case 88:
					instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				default:
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field; 
					if (field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
		 	}

		 	if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		public byte[] ToBytes() { return SerializeToBytes(this); }

		/// <summary>
		/// The output is built directly on the target stream, field by field, in ascending
		/// field-number order.
		/// </summary>
		public static void Serialize(System.IO.Stream stream, MailMessage instance)
		{
			// This scratch buffer is used only for nested messages, whose length must be known
			// before their bytes are written.
			var msField = ProtocolParser.Stack.Pop();
		// Required strings cause an exception instead of being left out.
		if(instance.SenderName == null)
			throw new ProtocolBufferException("SenderName is required by the proto specification.");
	  stream.WriteByte(10);
			ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.SenderName));
	  // Fields 2, 9 and 11 are plain numbers with no null state, so they are always emitted,
	  // including zero values.
	  stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsSinceReceived);
		if(instance.OriginalText == null)
			throw new ProtocolBufferException("OriginalText is required by the proto specification.");
	  stream.WriteByte(26);
			ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.OriginalText));
		// Optional strings are omitted entirely when null, which the reader sees as absence.
		if(instance.TranslatedText != null)
		{
	  stream.WriteByte(34);
			ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.TranslatedText));
		}
		if (instance.BadwordsInOriginalText != null)
		{
			foreach(var element in instance.BadwordsInOriginalText)
			{
				stream.WriteByte(42);
				ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(element));
			}
		}
		if (instance.BadwordsInTranslatedText != null)
		{
			foreach(var element in instance.BadwordsInTranslatedText)
			{
				stream.WriteByte(50);
				ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(element));
			}
		}
		if (instance.Coordinates != null)
		{
			foreach(var element in instance.Coordinates)
			{
				stream.WriteByte(58);
				// The scratch buffer is shared by every nested element, so it is cleared before
				// each one. For example, a position that serializes to 4 bytes produces 3A 04
				// followed by those 4 bytes.
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.Serialize(msField, element);
				uint lengthField = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, lengthField);
				msField.WriteTo(stream);
			}
		}
		if(instance.AllianceTag != null)
		{
	  stream.WriteByte(66);
			ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.AllianceTag));
		}
	  // Casting int to ulong sign-extends, so a negative VisualWodId takes the full ten varint
	  // bytes.
	  stream.WriteByte(72);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.VisualWodId);
		if (instance.WorldMapBookmarks != null)
		{
			foreach(var element in instance.WorldMapBookmarks)
			{
				stream.WriteByte(82);
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark.Serialize(msField, element);
				uint lengthField = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, lengthField);
				msField.WriteTo(stream);
			}
		}
	  stream.WriteByte(88);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
			// The scratch stream goes back onto the shared stack for the next Serialize call.
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(MailMessage instance)
		{
			using (var ms = new MemoryStream())
			{
			Serialize(ms, instance);
			return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(System.IO.Stream stream, MailMessage instance)
		{
			// The message is built into an array first so its length can be written as a varint
			// ahead of the body.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
   		stream.Write(buffer, 0, buffer.Length);
		}
	
	}

}
