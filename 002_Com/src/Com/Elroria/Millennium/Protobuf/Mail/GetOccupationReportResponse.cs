/*
 * Encodes and decodes a protobuf response with two optional embedded messages: an OccupationReport
 * as field 1 and an ErrorMessage as field 2. The decoding overloads share three loop shapes: read
 * to end of stream, read to a varint length prefix, or read to a caller-given length. Each loop
 * hands an embedded field to that type's own DeserializeLengthDelimited. Serialize writes each
 * non-null field as tag, varint size and body. It sizes each body by first writing it into a
 * scratch stream borrowed from ProtocolParser.Stack. Neither field is required, so a response may
 * carry a report, an error, both or neither.
 */
#pragma warning disable 1591, 0612, 3021

#region Designer generated code

namespace Com.Elroria.Millennium.Protobuf.Mail {

	#region Messages

	[global::System.Serializable]
	public class GetOccupationReportResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf {
		/// <summary>
		/// Field 1. It stays null after decoding if no field 1 was present, and Serialize skips it
		/// when null.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Mail.OccupationReport Report;
		/// <summary>
		/// Field 2, optional in the same way as Report.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;

		public GetOccupationReportResponse() {
		}

		/// <summary>
		/// Decodes into this object. Embedded messages already present are merged into, not
		/// replaced.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
			return Deserialize(buffer, this);
		}

		public static GetOccupationReportResponse Deserialize(global::System.IO.Stream stream) {
			var instance = new GetOccupationReportResponse();
			Deserialize(stream, instance);
			return instance;
		}

		public static GetOccupationReportResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
			var instance = new GetOccupationReportResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static GetOccupationReportResponse DeserializeLength(global::System.IO.Stream stream, int length) {
			var instance = new GetOccupationReportResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static GetOccupationReportResponse Deserialize(byte[] buffer) {
			var instance = new GetOccupationReportResponse();
			using(var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static GetOccupationReportResponse Deserialize(byte[] buffer, GetOccupationReportResponse instance) {
			using(var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads until the stream ends, so the stream must hold only this message.
		/// </summary>
		public static GetOccupationReportResponse Deserialize(global::System.IO.Stream stream, GetOccupationReportResponse instance) {
			while (true) {
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte) {
					case 10:
						// Key 10 is field 1 with wire type 2. If a report already exists, later
						// occurrences are decoded into it, so fields they carry overwrite earlier
						// values and fields they omit are kept.
						if (instance.Report == null)
							instance.Report = Com.Elroria.Millennium.Protobuf.Mail.OccupationReport.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Mail.OccupationReport.DeserializeLengthDelimited(stream, instance.Report);
						continue;
					// Key 18 is field 2 with wire type 2: (2 << 3) | 2. It follows the same merge
					// rule as Report.
					case 18:
						if (instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					default:
						// Unknown keys may be multi-byte varints. Their values are skipped by wire
						// type and dropped.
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


		public static GetOccupationReportResponse DeserializeLengthDelimited(global::System.IO.Stream stream, GetOccupationReportResponse instance) {
			// The limit is absolute: the prefix value plus the Position just after the prefix.
			// This requires a stream that reports Position.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true) {
				// Reaching the limit exactly ends the message. Going beyond it means an embedded
				// message or skipped value crossed the declared length.
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Data ending before the limit is a truncated message and throws.
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte) {
					case 10:
						if (instance.Report == null)
							instance.Report = Com.Elroria.Millennium.Protobuf.Mail.OccupationReport.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Mail.OccupationReport.DeserializeLengthDelimited(stream, instance.Report);
						continue;
					case 18:
						if (instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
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


		public static GetOccupationReportResponse DeserializeLength(global::System.IO.Stream stream, int length, GetOccupationReportResponse instance) {
			// The caller has already read the length, so the end is the current Position plus
			// length.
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
						if (instance.Report == null)
							instance.Report = Com.Elroria.Millennium.Protobuf.Mail.OccupationReport.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Mail.OccupationReport.DeserializeLengthDelimited(stream, instance.Report);
						continue;
					case 18:
						if (instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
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


		/// <summary>
		/// With both fields null nothing is written, and zero bytes decode back to a response with
		/// both fields null.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, GetOccupationReportResponse instance) {
			var msTemp = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Report != null) {
				stream.WriteByte(0xA);

				// The one scratch stream serves every field, so it is emptied before each body is
				// written. Otherwise the earlier field's bytes would be counted and copied again.
				msTemp.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Mail.OccupationReport.Serialize(msTemp, instance.Report);
				// The nested body is written into msTemp first, because its size must precede it
				// on the wire. The varint size is written next, then the body is copied. For
				// example, a 5-byte report body produces 0x0A 0x05 followed by those 5 bytes.
				var __size = (uint)msTemp.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, __size);
				msTemp.WriteTo(stream);
			}
			if (instance.Error != null) {
				stream.WriteByte(0x12);

				msTemp.SetLength(0);
				Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msTemp, instance.Error);
				var __size = (uint)msTemp.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, __size);
				msTemp.WriteTo(stream);
			}
			// Hands the scratch stream back to the shared stack for later Serialize calls.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msTemp);
		}


		public static byte[] SerializeToBytes(GetOccupationReportResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Serializes to a byte array first so its length can be written as a varint prefix.
		/// DeserializeLengthDelimited reads that framing back.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, GetOccupationReportResponse instance) {
			var data = SerializeToBytes(instance);

			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);

		}

	}



	#endregion


}

#endregion Designer generated code
