/*
 * Converts a message holding a single 64-bit id, AllianceId, to and from bytes as protobuf field 1
 * with the varint wire type. The Deserialize overloads differ only in how they find the end of the
 * message: end of stream, a varint length prefix, or a length passed by the caller. Each overload
 * skips unknown fields and keeps the last value seen for field 1. Serialize always writes the
 * field, so the encoded message is never empty, and the byte-array and length-delimited writers
 * wrap it.
 */
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Catalog
{
	#region Api
	[global::System.Serializable]
	public class GetAllianceStoreItemsRequest : IProtoBuf
	{

		/// <summary>
		/// Stored as the varint read back and cast to long, so negative ids return unchanged after
		/// Serialize's (ulong) cast.
		/// </summary>
		public long AllianceId;


			public GetAllianceStoreItemsRequest() {
			}
			public IProtoBuf ToObject(byte[] buffer) {
				return GetAllianceStoreItemsRequest.Deserialize(buffer, this);
			}
			public static GetAllianceStoreItemsRequest Deserialize(Stream stream)
			{
				GetAllianceStoreItemsRequest instance = new GetAllianceStoreItemsRequest();
				GetAllianceStoreItemsRequest.Deserialize(stream, instance);
				return instance;
			}
	
			public static GetAllianceStoreItemsRequest DeserializeLengthDelimited(Stream stream)
			{
				GetAllianceStoreItemsRequest instance = new GetAllianceStoreItemsRequest();
				GetAllianceStoreItemsRequest.DeserializeLengthDelimited(stream, instance);
				return instance;
			}
	
			public static GetAllianceStoreItemsRequest DeserializeLength(Stream stream, int length)
			{
				GetAllianceStoreItemsRequest instance = new GetAllianceStoreItemsRequest();
				GetAllianceStoreItemsRequest.DeserializeLength(stream, length, instance);
				return instance;
			}
	
			public static GetAllianceStoreItemsRequest Deserialize(byte[] buffer)
			{
				GetAllianceStoreItemsRequest instance = new GetAllianceStoreItemsRequest();
				using (var ms = new MemoryStream(buffer))
					GetAllianceStoreItemsRequest.Deserialize(ms, instance);
				return instance;
			}

			public static GetAllianceStoreItemsRequest Deserialize(byte[] buffer, GetAllianceStoreItemsRequest instance)
			{
				using (var ms = new MemoryStream(buffer))
					GetAllianceStoreItemsRequest.Deserialize(ms, instance);
				return instance;
			}

			/// <summary>
			/// Consumes the stream until ReadByte returns -1. An empty stream yields AllianceId 0,
			/// and a repeated field 1 leaves the last value.
			/// </summary>
			public static GetAllianceStoreItemsRequest Deserialize(Stream stream, GetAllianceStoreItemsRequest instance)
			{
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;

					switch (keyByte) {
						default:
							// Key byte 8 is field 1 with wire type 0. Other bytes start a key that
							// ReadKey completes, and that field is skipped by its wire type.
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
			public static GetAllianceStoreItemsRequest DeserializeLengthDelimited(Stream stream, GetAllianceStoreItemsRequest instance)
			{
				// Example: a prefix of 2 read so that Position is then 20 gives limit 22, enough
				// for the bytes 08 05.
				long limit = ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;

				while (true) {
				    // The loop must land exactly on limit. Overshooting means a field crossed the
				    // declared length, and the data is rejected.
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
		public static GetAllianceStoreItemsRequest DeserializeLength(Stream stream, int length, GetAllianceStoreItemsRequest instance)
		{
			// The caller gives the length, so no prefix is read. Hitting end of stream before
			// limit throws EndOfStreamException.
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
				return GetAllianceStoreItemsRequest.SerializeToBytes(this);
			}

			public static void Serialize(Stream stream, GetAllianceStoreItemsRequest instance)
			{
				var msField = ProtocolParser.Stack.Pop();
				
			
				// Tag 0x08 is written even for AllianceId 0, giving 08 00. AllianceId 5 gives 08
				// 05.
				stream.WriteByte(0x8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);

				ProtocolParser.Stack.Push(msField);
			}

			public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsRequest instance)
		{

			using (MemoryStream ms = new MemoryStream())
			{
				    Serialize(ms, instance);
				return ms.ToArray();
			}
		}
			/// <summary>
			/// Prefixes the serialized bytes with their count as a varint. Example: 08 05 is
			/// written as 02 08 05.
			/// </summary>
			public static void SerializeLengthDelimited(Stream stream, Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsRequest instance)
			{
				byte[] buffer = Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsRequest.SerializeToBytes(instance);
				uint length = (uint)buffer.Length;
				ProtocolParser.WriteUInt32(stream, length);
				stream.Write(buffer, 0, buffer.Length);
			}
	}
	#endregion
	

}
