/*
 * Encodes and decodes a protobuf message with one required string, MailId, as field 1, using the
 * SilentOrbit ProtocolBuffers runtime. The static Deserialize overloads all run into one of three
 * loops. These loops differ only in where the message ends: at end of stream, at a varint length
 * prefix read first, or at a length the caller supplies. Serialize writes the tag and the string.
 * SerializeToBytes and SerializeLengthDelimited build on Serialize, and ToObject and ToBytes route
 * the instance methods to these static helpers.
 */
#pragma warning disable 1591, 0612, 3021

#region Designer generated code

namespace Com.Elroria.Millennium.Protobuf.Mail {

	#region Messages

	[global::System.Serializable]
	public class GetOccupationReportRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf {
		/// <summary>
		/// Field 1 on the wire. Serialize rejects null, but an empty string is written as tag 0x0A
		/// followed by a zero length.
		/// </summary>
		public string MailId;

		public GetOccupationReportRequest() {
		}

		/// <summary>
		/// Decodes into this same object rather than a new one, and returns it. MailId changes only
		/// if the buffer contains field 1.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
			return Deserialize(buffer, this);
		}

		public static GetOccupationReportRequest Deserialize(global::System.IO.Stream stream) {
			var instance = new GetOccupationReportRequest();
			Deserialize(stream, instance);
			return instance;
		}

		public static GetOccupationReportRequest DeserializeLengthDelimited(global::System.IO.Stream stream) {
			var instance = new GetOccupationReportRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static GetOccupationReportRequest DeserializeLength(global::System.IO.Stream stream, int length) {
			var instance = new GetOccupationReportRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static GetOccupationReportRequest Deserialize(byte[] buffer) {
			var instance = new GetOccupationReportRequest();
			using(var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static GetOccupationReportRequest Deserialize(byte[] buffer, GetOccupationReportRequest instance) {
			using(var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Treats everything left in the stream as this one message. Framed or embedded messages
		/// need the length-based variants below.
		/// </summary>
		public static GetOccupationReportRequest Deserialize(global::System.IO.Stream stream, GetOccupationReportRequest instance) {
			while (true) {
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte) {
					// Key byte 10 is field 1 with wire type 2 (length-delimited): (1 << 3) | 2 =
					// 10. If the field appears more than once, the last value wins.
					case 10:
						instance.MailId = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					default:
						// Any other key may span several varint bytes, so ReadKey continues from
						// the byte already consumed. The unknown field's value is then skipped by
						// its wire type and not kept.
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						var field = key.Field;
						if (field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;
		}


		public static GetOccupationReportRequest DeserializeLengthDelimited(global::System.IO.Stream stream, GetOccupationReportRequest instance) {
			// The prefix counts bytes after itself, so the absolute end is the prefix plus the
			// Position reached after reading it. For example, a prefix of 6 read up to position 10
			// puts the limit at 16.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true) {
				// Stopping exactly at the limit is the normal end. Being past it means a value ran
				// over the declared length, and that raises an error.
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Here, unlike in the unbounded loop, running out of data before the limit means a
				// truncated message, not a clean end.
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte) {
					case 10:
						instance.MailId = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					default:
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						var field = key.Field;
						if (field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;
		}


		public static GetOccupationReportRequest DeserializeLength(global::System.IO.Stream stream, int length, GetOccupationReportRequest instance) {
			// The caller has already consumed any length prefix, so the end is the current
			// Position plus length.
			long limit = stream.Position + length;
			while (true) {
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte) {
					case 10:
						instance.MailId = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					default:
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						var field = key.Field;
						if (field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;
		}

		public byte[] ToBytes() {
			return SerializeToBytes(this);
		}


		public static void Serialize(global::System.IO.Stream stream, GetOccupationReportRequest instance) {
			var msTemp = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
				if (instance.MailId == null)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("MailId is required by the proto specification.");
				// Tag 0x0A is followed by WriteBytes, which puts the UTF-8 byte count as a varint
				// ahead of the bytes. For MailId "ab" the output is 0x0A 0x02 0x61 0x62.
				stream.WriteByte(0xA);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.MailId));
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msTemp);
		}


		public static byte[] SerializeToBytes(GetOccupationReportRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Serializes to a byte array first, because the length prefix must be known before the
		/// body is written. For the 4-byte "ab" example, the stream receives 0x04 and then those 4
		/// bytes.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, GetOccupationReportRequest instance) {
			var data = SerializeToBytes(instance);

			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);

		}

	}



	#endregion


}

#endregion Designer generated code
