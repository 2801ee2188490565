/*
 * Encodes and decodes a one-field request carrying a 64-bit base id. The three read loops differ
 * only in where they stop: at end of stream, at a length read from a varint prefix, or at a length
 * the caller gives. Serialize always writes key byte 8 followed by the id as a varint.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Marches
{
	[global::System.Serializable]
	public class DeploymentInfoRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{

		/// <summary>
		/// Field 1, varint wire type. The default 0 is still written by Serialize.
		/// </summary>
		public long BaseId;
		
		public DeploymentInfoRequest()
		{
		}
		
		/// <summary>
		/// Reads the buffer into this existing object. BaseId is simply overwritten if present.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		public static DeploymentInfoRequest Deserialize(Stream stream)
		{
			DeploymentInfoRequest instance = new DeploymentInfoRequest();
			Deserialize(stream, instance);
			return instance;
		}

		public static DeploymentInfoRequest DeserializeLengthDelimited(Stream stream)
		{
			DeploymentInfoRequest instance = new DeploymentInfoRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static DeploymentInfoRequest DeserializeLength(Stream stream, int length)
		{
			DeploymentInfoRequest instance = new DeploymentInfoRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static DeploymentInfoRequest Deserialize(byte[] buffer)
		{
			DeploymentInfoRequest instance = new DeploymentInfoRequest();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static DeploymentInfoRequest Deserialize(byte[] buffer, DeploymentInfoRequest instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Key byte 8 means field 1, varint. Anything else falls through to the generic key
		/// handling below.
		/// </summary>
		public static DeploymentInfoRequest Deserialize(Stream stream, DeploymentInfoRequest instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				// Without a length, the message ends when the stream does.
				if (keyByte == -1)
					break;
				switch (keyByte)
      			{
					case 8:
						// Negative ids survive the round trip because the same 64 bits are cast
						// back to long.
						instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				}
      			
				// Unknown fields are read past and discarded, so newer senders with extra fields
				// can still be decoded.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
      		}
			return instance;		
		}

		public static DeploymentInfoRequest DeserializeLengthDelimited(Stream stream, DeploymentInfoRequest instance)
		{
			long length = ProtocolParser.ReadUInt32(stream);
			// For example, a prefix of 8 read when Position becomes 3 bounds the message at 11.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					// Equality means every declared byte was consumed. Going past it means a skip
					// overran the declared size.
					if(stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// A stream that ends before the declared length is reached is treated as
				// truncated.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
      			{
					case 8:
						instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				}
      			
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
      		}
			return instance;		
		}

		public static DeploymentInfoRequest DeserializeLength(Stream stream, int length, DeploymentInfoRequest instance)
		{
			// The caller supplies the byte count, so no prefix is read from the stream.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
      			{
					case 8:
						instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				}
      			
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
      		}
			return instance;		
		}
		public byte[] ToBytes()
		{
			
			return SerializeToBytes(this);
		}
		
		public static void Serialize(Stream stream, DeploymentInfoRequest instance)
		{
			var codedOutputStream = ProtocolParser.Stack.Pop();

			// The key and value are written directly, since there is no nested message to measure.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
			ProtocolParser.Stack.Push(codedOutputStream);
		}

		
		public static byte[] SerializeToBytes(DeploymentInfoRequest instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		public static void SerializeLengthDelimited(Stream stream, DeploymentInfoRequest instance)
		{
			// The body is produced first to obtain its size for the varint prefix.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		

	}
	
}
