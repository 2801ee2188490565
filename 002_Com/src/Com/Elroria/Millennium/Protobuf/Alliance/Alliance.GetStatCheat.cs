/*
 * Converts two messages to and from the protocol buffers wire format. The request holds one 64-bit
 * id as field 1. The response holds an optional nested error as field 1 and a repeated list of
 * nested stat messages as field 2. Each Deserialize overload leads into one of three readers that
 * differ only in where they stop: at the end of the stream, at the end given by a varint length
 * prefix, or after a length the caller passes. Serialize writes the fields in field order, and the
 * byte-array and length-delimited writers wrap it. Nested messages are staged in a scratch stream
 * popped from ProtocolParser.Stack and pushed back afterward.
 */
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Alliance
{
	#region Api
	/// <summary>
	/// Carries one field, AllianceId, encoded as protobuf field 1 with the varint wire type.
	/// ToBytes and ToObject are the instance entry points, and the static methods do the work.
	/// </summary>
	[global::System.Serializable]
	public class GetAllianceStatsCheatRequest : IProtoBuf
	{

		/// <summary>
		/// Read back as an unsigned varint cast to long, so a negative id written through the
		/// (ulong) cast in Serialize returns to the same value. A later occurrence of field 1 in
		/// the stream overwrites an earlier one.
		/// </summary>
		public long AllianceId;


			public GetAllianceStatsCheatRequest() {
			}
			/// <summary>
			/// Fills this instance from the whole buffer and returns it; fields absent from the
			/// buffer keep their current values.
			/// </summary>
			public IProtoBuf ToObject(byte[] buffer) {
				return GetAllianceStatsCheatRequest.Deserialize(buffer, this);
			}
			public static GetAllianceStatsCheatRequest Deserialize(Stream stream)
			{
				GetAllianceStatsCheatRequest instance = new GetAllianceStatsCheatRequest();
				GetAllianceStatsCheatRequest.Deserialize(stream, instance);
				return instance;
			}
	
			public static GetAllianceStatsCheatRequest DeserializeLengthDelimited(Stream stream)
			{
				GetAllianceStatsCheatRequest instance = new GetAllianceStatsCheatRequest();
				GetAllianceStatsCheatRequest.DeserializeLengthDelimited(stream, instance);
				return instance;
			}
	
			public static GetAllianceStatsCheatRequest DeserializeLength(Stream stream, int length)
			{
				GetAllianceStatsCheatRequest instance = new GetAllianceStatsCheatRequest();
				GetAllianceStatsCheatRequest.DeserializeLength(stream, length, instance);
				return instance;
			}
	
			/// <summary>
			/// Wraps the buffer in a MemoryStream so the stream reader stops at its end. An empty
			/// buffer yields an instance with AllianceId 0.
			/// </summary>
			public static GetAllianceStatsCheatRequest Deserialize(byte[] buffer)
			{
				GetAllianceStatsCheatRequest instance = new GetAllianceStatsCheatRequest();
				using (var ms = new MemoryStream(buffer))
					GetAllianceStatsCheatRequest.Deserialize(ms, instance);
				return instance;
			}

			public static GetAllianceStatsCheatRequest Deserialize(byte[] buffer, GetAllianceStatsCheatRequest instance)
			{
				using (var ms = new MemoryStream(buffer))
					GetAllianceStatsCheatRequest.Deserialize(ms, instance);
				return instance;
			}

			/// <summary>
			/// Reads key bytes until ReadByte returns -1, so it consumes the stream to its end and
			/// cannot separate this message from anything written after it.
			/// </summary>
			public static GetAllianceStatsCheatRequest Deserialize(Stream stream, GetAllianceStatsCheatRequest instance)
			{
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;

					// Keys that fit in one byte are matched directly: 8 is (field 1 << 3) | wire
					// type 0, the varint AllianceId. Any other byte, including the first byte of a
					// multi-byte key, falls to the default case.
					switch (keyByte) {
						default:
							// ReadKey starts from the byte already read and reads any remaining
							// key bytes. The field is then skipped according to its wire type, so
							// unknown fields do not stop parsing.
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint fieldId = key.Field;
							// Field number 0 is never valid in protobuf, so seeing it means the
							// reader is misaligned with the data.
							if (fieldId == 0) {
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							}
							ProtocolParser.SkipKey(stream, key);
							// Leaves only the switch; the while loop then reads the next key, just
							// as continue does in the known cases.
							break;
					case 8:
						instance.AllianceId = (global::System.Int64)ProtocolParser.ReadUInt64(stream);
						continue;
					}
				
				}
				


				return instance;
			}
			public static GetAllianceStatsCheatRequest DeserializeLengthDelimited(Stream stream, GetAllianceStatsCheatRequest instance)
			{
				// The varint prefix is turned into an absolute end position, which needs a stream
				// with a meaningful Position. Example: a one-byte prefix 3 at position 10 leaves
				// Position at 11, so limit is 14.
				long limit = ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;

				while (true) {
				    // Stopping exactly on limit ends the message. Landing past it means a field
				    // ran over the declared length, and the data is rejected rather than read into
				    // whatever follows.
				    if (stream.Position >= limit)
				        {if (stream.Position == limit)
				            break;
				        else
				            throw new ProtocolBufferException("Read past max limit"); }

					int keyByte = stream.ReadByte();
					// Unlike the plain reader, running out of bytes before limit throws, because
					// the prefix promised more.
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();

					switch (keyByte) {
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint fieldId = key.Field;
							if (fieldId == 0) {
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							}
							ProtocolParser.SkipKey(stream, key);
							break;
					case 8:
						instance.AllianceId = (global::System.Int64)ProtocolParser.ReadUInt64(stream);
						continue;
					}
				
				}
				



				return instance;
			}
		/// <summary>
		/// Works like the length-delimited reader, except the caller supplies the length and no
		/// prefix is read. A length of 0 returns the instance unchanged.
		/// </summary>
		public static GetAllianceStatsCheatRequest DeserializeLength(Stream stream, int length, GetAllianceStatsCheatRequest instance)
		{
			long limit = stream.Position + length;
			while (true) {
			    if (stream.Position >= limit)
			        {if (stream.Position == limit)
			            break;
			        else
			            throw new ProtocolBufferException("Read past max limit"); }

				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch (keyByte) {
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint fieldId = key.Field;
						if (fieldId == 0) {
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						ProtocolParser.SkipKey(stream, key);
						break;
				case 8:
					instance.AllianceId = (global::System.Int64)ProtocolParser.ReadUInt64(stream);
					continue;
				}
			
			}
			




			return instance;
		}
	

			public byte[] ToBytes() {
				return GetAllianceStatsCheatRequest.SerializeToBytes(this);
			}

			/// <summary>
			/// Always writes field 1, even when AllianceId is 0, so the message is at least the two
			/// bytes 08 00. Example: AllianceId 300 becomes 08 AC 02, because 300 splits into low
			/// seven bits 0x2C with the continuation bit set, then 0x02.
			/// </summary>
			public static void Serialize(Stream stream, GetAllianceStatsCheatRequest instance)
			{
				var msField = ProtocolParser.Stack.Pop();
				
			
				stream.WriteByte(0x8);
				// A negative id becomes a large unsigned value through the cast, which encodes as
				// a ten-byte varint.
				ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);

				ProtocolParser.Stack.Push(msField);
			}

			public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Alliance.GetAllianceStatsCheatRequest instance)
		{

			using (MemoryStream ms = new MemoryStream())
			{
				    Serialize(ms, instance);
				return ms.ToArray();
			}
		}
			/// <summary>
			/// Serializes into a separate array first, so the length is known before the prefix is
			/// written. Example: AllianceId 300 gives 08 AC 02, written as 03 08 AC 02, the form
			/// DeserializeLengthDelimited reads back.
			/// </summary>
			public static void SerializeLengthDelimited(Stream stream, Com.Elroria.Millennium.Protobuf.Alliance.GetAllianceStatsCheatRequest instance)
			{
				byte[] buffer = Com.Elroria.Millennium.Protobuf.Alliance.GetAllianceStatsCheatRequest.SerializeToBytes(instance);
				uint length = (uint)buffer.Length;
				ProtocolParser.WriteUInt32(stream, length);
				stream.Write(buffer, 0, buffer.Length);
			}
	}
	#endregion
	
	#region Api
	/// <summary>
	/// Response with an optional ErrorMessage at field 1 and any number of Stat messages at field
	/// 2, both length-delimited nested messages.
	/// </summary>
	[global::System.Serializable]
	public class GetAllianceStatsCheatResponse : IProtoBuf
	{

		public ErrorMessage Error;

		/// <summary>
		/// Left null by the constructor. Each deserializer creates an empty list if it is null, and
		/// Serialize writes nothing for a null or empty list.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> Stats;

		public GetAllianceStatsCheatResponse()
		{
		}

			public IProtoBuf ToObject(byte[] buffer) {
				return GetAllianceStatsCheatResponse.Deserialize(buffer, this);
			}
			public static GetAllianceStatsCheatResponse Deserialize(Stream stream)
			{
				GetAllianceStatsCheatResponse instance = new GetAllianceStatsCheatResponse();
				GetAllianceStatsCheatResponse.Deserialize(stream, instance);
				return instance;
			}
	
			public static GetAllianceStatsCheatResponse DeserializeLengthDelimited(Stream stream)
			{
				GetAllianceStatsCheatResponse instance = new GetAllianceStatsCheatResponse();
				GetAllianceStatsCheatResponse.DeserializeLengthDelimited(stream, instance);
				return instance;
			}
	
			public static GetAllianceStatsCheatResponse DeserializeLength(Stream stream, int length)
			{
				GetAllianceStatsCheatResponse instance = new GetAllianceStatsCheatResponse();
				GetAllianceStatsCheatResponse.DeserializeLength(stream, length, instance);
				return instance;
			}
	
			public static GetAllianceStatsCheatResponse Deserialize(byte[] buffer)
			{
				GetAllianceStatsCheatResponse instance = new GetAllianceStatsCheatResponse();
				using (var ms = new MemoryStream(buffer))
					GetAllianceStatsCheatResponse.Deserialize(ms, instance);
				return instance;
			}

			public static GetAllianceStatsCheatResponse Deserialize(byte[] buffer, GetAllianceStatsCheatResponse instance)
			{
				using (var ms = new MemoryStream(buffer))
					GetAllianceStatsCheatResponse.Deserialize(ms, instance);
				return instance;
			}

			public static GetAllianceStatsCheatResponse Deserialize(Stream stream, GetAllianceStatsCheatResponse instance)
			{
				// The list is created only when null, so deserializing into an instance that
				// already has stats appends to them instead of replacing them. ToObject on a
				// reused instance therefore accumulates entries.
				if(instance.Stats == null)
					instance.Stats = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;

					switch (keyByte) {
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint fieldId = key.Field;
							if (fieldId == 0) {
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							}
							ProtocolParser.SkipKey(stream, key);
							break;
					case 10:
					// Key 10 is (field 1 << 3) | wire type 2. If an error object already exists, a
					// repeated field 1 is decoded into that same object rather than into a new
					// one.
					if(instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						// Key 18 is field 2 with wire type 2. Each occurrence is one
						// length-prefixed Stat, appended in stream order, so the list keeps the
						// encoded order.
						instance.Stats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					}
				
				}
				


				return instance;
			}
			public static GetAllianceStatsCheatResponse DeserializeLengthDelimited(Stream stream, GetAllianceStatsCheatResponse instance)
			{
				// Follows the same list rule as the plain reader, then the prefix-and-limit loop
				// used by the request's length-delimited reader.
				if(instance.Stats == null)
					instance.Stats = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
				long limit = ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;

				while (true) {
				    if (stream.Position >= limit)
				        {if (stream.Position == limit)
				            break;
				        else
				            throw new ProtocolBufferException("Read past max limit"); }

					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();

					switch (keyByte) {
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint fieldId = key.Field;
							if (fieldId == 0) {
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							}
							ProtocolParser.SkipKey(stream, key);
							break;
					case 10:
					if(instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.Stats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					}
				
				}
				



				return instance;
			}
		public static GetAllianceStatsCheatResponse DeserializeLength(Stream stream, int length, GetAllianceStatsCheatResponse instance)
		{
			if(instance.Stats == null)
				instance.Stats = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			long limit = stream.Position + length;
			while (true) {
			    if (stream.Position >= limit)
			        {if (stream.Position == limit)
			            break;
			        else
			            throw new ProtocolBufferException("Read past max limit"); }

				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch (keyByte) {
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint fieldId = key.Field;
						if (fieldId == 0) {
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						ProtocolParser.SkipKey(stream, key);
						break;
				case 10:
				if(instance.Error == null)
					instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
				else
					ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				case 18:
					instance.Stats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
					continue;
				}
			
			}
			




			return instance;
		}
	

			public byte[] ToBytes() {
				return GetAllianceStatsCheatResponse.SerializeToBytes(this);
			}

			/// <summary>
			/// Writes Error before Stats and leaves out null fields, so an instance with neither
			/// serializes to zero bytes.
			/// </summary>
			public static void Serialize(Stream stream, GetAllianceStatsCheatResponse instance)
			{
				// Holding the scratch stream off the shared stack while this message uses it means
				// the nested Serialize calls below cannot pop this same stream.
				var msField = ProtocolParser.Stack.Pop();
				
			
			if (instance.Error != null)
			{
				stream.WriteByte(0xA);
				// Clearing the scratch stream before each nested message keeps bytes from the
				// previous field out of this one's length and body.
				msField.SetLength(0);
				
				ErrorMessage.Serialize(msField, instance.Error);
				// The nested message is written to the scratch stream first because its byte
				// length must come before it as a varint.
				uint msLen = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, msLen);
				msField.WriteTo(stream);
			}
			
			if(instance.Stats != null){
				foreach(var elem in instance.Stats)
				{
				// Each Stat gets its own 0x12 tag and length prefix; the list is not packed, which
				// matches the per-item Add in the readers.
				stream.WriteByte(0x12);
				msField.SetLength(0);
				
					Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, elem);
				uint msLen = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, msLen);
				msField.WriteTo(stream);
				}
			}
			

				// Returned to the stack so that later Serialize calls can reuse it.
				ProtocolParser.Stack.Push(msField);
			}

			public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Alliance.GetAllianceStatsCheatResponse instance)
		{

			using (MemoryStream ms = new MemoryStream())
			{
				    Serialize(ms, instance);
				return ms.ToArray();
			}
		}
			/// <summary>
			/// Builds the whole body in a new array, then writes its length as a varint followed by
			/// the bytes, so a reader knows where this message ends.
			/// </summary>
			public static void SerializeLengthDelimited(Stream stream, Com.Elroria.Millennium.Protobuf.Alliance.GetAllianceStatsCheatResponse instance)
			{
				byte[] buffer = Com.Elroria.Millennium.Protobuf.Alliance.GetAllianceStatsCheatResponse.SerializeToBytes(instance);
				uint length = (uint)buffer.Length;
				ProtocolParser.WriteUInt32(stream, length);
				stream.Write(buffer, 0, buffer.Length);
			}
	}
	#endregion
	

}
