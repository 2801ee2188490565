/*
 * Converts a response holding an optional ErrorMessage at field 1 and an optional Alliance message
 * at field 2 to and from the protobuf wire format; both are length-delimited nested messages.
 * Readers stop at the end of the stream, at the end given by a varint prefix, or after a length
 * the caller gives, and they skip unknown fields by wire type. When a field is already set on the
 * target instance, new data for it is passed to that existing object's reader instead of creating
 * a new object. Serialize writes only non-null fields, staging each nested message in a scratch
 * stream from ProtocolParser.Stack so its length can be written first.
 */
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Alliance.General
{
	#region Api
	[global::System.Serializable]
	public class GetAllianceResponse : IProtoBuf
	{

		public ErrorMessage Error;

		/// <summary>
		/// Null unless field 2 was present in the data or the caller set it; Serialize omits it
		/// when null.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Alliance.Alliance Alliance;


			public GetAllianceResponse() {
			}
			/// <summary>
			/// Reads the buffer into this instance and returns it. Error and Alliance objects
			/// already set are reused by the readers below.
			/// </summary>
			public IProtoBuf ToObject(byte[] buffer) {
				return GetAllianceResponse.Deserialize(buffer, this);
			}
			public static GetAllianceResponse Deserialize(Stream stream)
			{
				GetAllianceResponse instance = new GetAllianceResponse();
				GetAllianceResponse.Deserialize(stream, instance);
				return instance;
			}
	
			public static GetAllianceResponse DeserializeLengthDelimited(Stream stream)
			{
				GetAllianceResponse instance = new GetAllianceResponse();
				GetAllianceResponse.DeserializeLengthDelimited(stream, instance);
				return instance;
			}
	
			public static GetAllianceResponse DeserializeLength(Stream stream, int length)
			{
				GetAllianceResponse instance = new GetAllianceResponse();
				GetAllianceResponse.DeserializeLength(stream, length, instance);
				return instance;
			}
	
			public static GetAllianceResponse Deserialize(byte[] buffer)
			{
				GetAllianceResponse instance = new GetAllianceResponse();
				using (var ms = new MemoryStream(buffer))
					GetAllianceResponse.Deserialize(ms, instance);
				return instance;
			}

			public static GetAllianceResponse Deserialize(byte[] buffer, GetAllianceResponse instance)
			{
				using (var ms = new MemoryStream(buffer))
					GetAllianceResponse.Deserialize(ms, instance);
				return instance;
			}

			/// <summary>
			/// Consumes the stream until ReadByte returns -1. An empty stream leaves both fields as
			/// they were.
			/// </summary>
			public static GetAllianceResponse Deserialize(Stream stream, GetAllianceResponse instance)
			{
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;

					// Key 10 is (field 1 << 3) | wire type 2 for Error, and key 18 is field 2 with
					// wire type 2 for Alliance. Both are read with their nested type's
					// length-delimited reader.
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
					// A second field 2, or an instance that already holds an Alliance, decodes
					// into the existing object rather than a new one.
					if(instance.Alliance == null)
						instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
					else
						Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
						continue;
					}
				
				}
				


				return instance;
			}
			public static GetAllianceResponse DeserializeLengthDelimited(Stream stream, GetAllianceResponse instance)
			{
				// Converts the varint prefix into an absolute end position. Example: prefix 40
				// with Position then at 5 gives limit 45.
				long limit = ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;

				while (true) {
				    // Ending exactly on limit closes the message. Passing it means a nested
				    // message claimed more bytes than this one declared, and the data is rejected.
				    if (stream.Position >= limit)
				        {if (stream.Position == limit)
				            break;
				        else
				            throw new ProtocolBufferException("Read past max limit"); }

					int keyByte = stream.ReadByte();
					// Running out of data before limit throws, because the prefix promised more
					// bytes.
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
					if(instance.Alliance == null)
						instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
					else
						Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
						continue;
					}
				
				}
				



				return instance;
			}
		public static GetAllianceResponse DeserializeLength(Stream stream, int length, GetAllianceResponse instance)
		{
			// Uses a length from the caller instead of a prefix. A length of 0 leaves the instance
			// unchanged.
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
				if(instance.Alliance == null)
					instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
				else
					Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
					continue;
				}
			
			}
			




			return instance;
		}
	

			public byte[] ToBytes() {
				return GetAllianceResponse.SerializeToBytes(this);
			}

			/// <summary>
			/// Writes Error, then Alliance, each only when non-null. An instance with both null
			/// produces no bytes.
			/// </summary>
			public static void Serialize(Stream stream, GetAllianceResponse instance)
			{
				// Holding the scratch stream off the stack keeps the nested Serialize calls below
				// from popping and overwriting it.
				var msField = ProtocolParser.Stack.Pop();
				
			
			if (instance.Error != null)
			{
				stream.WriteByte(0xA);
				// Clearing the stream before each field keeps the previous field's bytes out of
				// this length and body.
				msField.SetLength(0);
				
				ErrorMessage.Serialize(msField, instance.Error);
				uint msLen = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, msLen);
				msField.WriteTo(stream);
			}
			
			if (instance.Alliance != null)
			{
				// Tag 0x12 marks field 2 as length-delimited. The Alliance bytes are staged first
				// so their count can precede them.
				stream.WriteByte(0x12);
				msField.SetLength(0);
				
				Com.Elroria.Millennium.Protobuf.Alliance.Alliance.Serialize(msField, instance.Alliance);
				// Example: an Alliance that serializes to 130 bytes gets the two-byte varint
				// prefix 82 01 before its body.
				uint msLen = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, msLen);
				msField.WriteTo(stream);
			}
			

				ProtocolParser.Stack.Push(msField);
			}

			public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Alliance.General.GetAllianceResponse instance)
		{

			using (MemoryStream ms = new MemoryStream())
			{
				    Serialize(ms, instance);
				return ms.ToArray();
			}
		}
			/// <summary>
			/// Serializes the whole response into a new array so its length can be written as a
			/// varint before the bytes, the form DeserializeLengthDelimited expects.
			/// </summary>
			public static void SerializeLengthDelimited(Stream stream, Com.Elroria.Millennium.Protobuf.Alliance.General.GetAllianceResponse instance)
			{
				byte[] buffer = Com.Elroria.Millennium.Protobuf.Alliance.General.GetAllianceResponse.SerializeToBytes(instance);
				uint length = (uint)buffer.Length;
				ProtocolParser.WriteUInt32(stream, length);
				stream.Write(buffer, 0, buffer.Length);
			}
	}
	#endregion
	

}
