/*
 * Converts a request holding a single 64-bit AllianceId to and from protocol buffer bytes. The
 * Deserialize overloads feed one of three read loops, which stop at the end of the stream, at a
 * length prefix read from the stream, or at a length the caller gives; unknown fields are skipped.
 * Serialize always writes the id as a field 1 varint, and the length-delimited form puts the
 * body's size in front of it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Rallies
{
	[global::System.Serializable]
	public class GetAllianceRalliesRequest : IProtoBuf
	{
		/// <summary>
		/// Stays 0 when field 1 is absent from the input.
		/// </summary>
		public long AllianceId;


		/// <summary>
		/// Overwrites AllianceId on this object when field 1 is present, and returns the same
		/// object.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return GetAllianceRalliesRequest.Deserialize(buffer, this);
		}

		public static GetAllianceRalliesRequest Deserialize(Stream stream)
		{
			GetAllianceRalliesRequest instance = new GetAllianceRalliesRequest();
			GetAllianceRalliesRequest.Deserialize(stream, instance);
			return instance;
		}

		public static GetAllianceRalliesRequest DeserializeLengthDelimited(Stream stream)
		{
			GetAllianceRalliesRequest instance = new GetAllianceRalliesRequest();
			GetAllianceRalliesRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static GetAllianceRalliesRequest DeserializeLength(Stream stream, int length)
		{
			GetAllianceRalliesRequest instance = new GetAllianceRalliesRequest();
			GetAllianceRalliesRequest.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static GetAllianceRalliesRequest Deserialize(byte[] buffer)
		{
			GetAllianceRalliesRequest instance = new GetAllianceRalliesRequest();
			using (var ms = new MemoryStream(buffer))
				GetAllianceRalliesRequest.Deserialize(ms, instance);
			return instance;
		}

		public static GetAllianceRalliesRequest Deserialize(byte[] buffer, GetAllianceRalliesRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				GetAllianceRalliesRequest.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads until the stream ends, so the stream passed in should hold exactly one message.
		/// </summary>
		public static GetAllianceRalliesRequest Deserialize(Stream stream, GetAllianceRalliesRequest instance)
		{
			while(true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				
				switch (keyByte)
				{

					// Tag 8 is field 1 with wire type 0 (1<<3|0), a varint. The unsigned value is
					// cast back to long, so an id written as -1 (sent as 0xFFFFFFFFFFFFFFFF) comes
					// back as -1.
					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
			
				}
				
				// Other tags are decoded in full and their payload is skipped; a field number of 0
				// means the bytes are not a valid message.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static GetAllianceRalliesRequest DeserializeLengthDelimited(Stream stream, GetAllianceRalliesRequest instance)
		{
			// Adding the current position to the length prefix gives the absolute position where
			// the message ends in the stream.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{

					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
	
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtocolParser.SkipKey(stream, key);
			}
			// Reached only when Position has gone past the limit, because a varint or a skipped
			// field ran beyond the declared length.
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		public static GetAllianceRalliesRequest DeserializeLength(Stream stream, int length, GetAllianceRalliesRequest instance)
		{
			// The caller's length takes the place of the prefix; a length of zero means the loop
			// never runs and the instance is left unchanged.
			long limit = stream.Position + length;
			while(stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{

					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
	
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtocolParser.SkipKey(stream, key);
			}
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, GetAllianceRalliesRequest instance)
		{
			var msField = ProtocolParser.Stack.Pop();
		
			// Written even when AllianceId is 0, so the output is never empty; an id of 0 gives
			// the two bytes 8 and 0.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
		
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(GetAllianceRalliesRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, GetAllianceRalliesRequest instance)
		{
			// An id of 5 gives the body bytes 8 and 5, so the prefix 2 is written before them.
			var data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}

}
