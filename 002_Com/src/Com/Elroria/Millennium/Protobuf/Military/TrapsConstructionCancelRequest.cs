/*
 * Converts a request that carries a single 64-bit BaseId to and from protocol buffer wire bytes.
 * The three decoders share one key loop and differ only in how they find the end of the message:
 * end of stream, a varint length prefix, or a length passed in by the caller. Unknown keys are
 * parsed and skipped, and a key whose field number is 0 throws. Serialize always writes BaseId,
 * even when it is zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SilentOrbit.ProtocolBuffers;
using System.IO;
using Com.Elroria.Millennium.Protobuf.Commons;
namespace Com.Elroria.Millennium.Protobuf.Military
{
	[global::System.Serializable]
	public class TrapsConstructionCancelRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, encoded as a varint (key 8); the value is written even when it is 0.
		/// </summary>
		public long BaseId;
		public TrapsConstructionCancelRequest() {}
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
		    // Decodes into this instance, so a BaseId that appears in the buffer overwrites the
		    // current value.
		    return TrapsConstructionCancelRequest.Deserialize(buffer, this);
		}
		public static TrapsConstructionCancelRequest Deserialize(Stream stream)
		{
            TrapsConstructionCancelRequest instance = new TrapsConstructionCancelRequest();
            Deserialize(stream, instance);
            return instance;
		}
		public static TrapsConstructionCancelRequest DeserializeLengthDelimited(Stream stream)
		{
            TrapsConstructionCancelRequest instance = new TrapsConstructionCancelRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
		}
		public static TrapsConstructionCancelRequest DeserializeLength(Stream stream, int length)
		{
            TrapsConstructionCancelRequest instance = new TrapsConstructionCancelRequest();
            DeserializeLength(stream, length, instance);
            return instance;
		}
		public static TrapsConstructionCancelRequest Deserialize(byte[] buffer)
		{
			TrapsConstructionCancelRequest instance = new TrapsConstructionCancelRequest();
			using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
		}
		public static TrapsConstructionCancelRequest Deserialize(byte[] buffer, TrapsConstructionCancelRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
			    Deserialize(ms, instance);
			return instance;
		}
		public static TrapsConstructionCancelRequest Deserialize(Stream stream, TrapsConstructionCancelRequest instance)
		{		
			// End of stream (-1) is the normal end of the message in this unbounded form.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)			
					break;
				
				switch (keyByte)
				{
					// Key 8 is (field 1 << 3) | wire type 0 (varint); if the field repeats, the
					// last value wins.
					case 8:
						// The varint is read as unsigned and reinterpreted, so negative values
						// stored as two's complement come back unchanged.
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
		public static TrapsConstructionCancelRequest DeserializeLengthDelimited(Stream stream, TrapsConstructionCancelRequest instance)
		{
			// The varint prefix gives the body size, and it becomes an absolute end once Position
			// is added.
			long length = ProtocolParser.ReadUInt32(stream);
			
			length += stream.Position;
			while (stream.Position < length)
			{							
				int keyByte = stream.ReadByte();
				// End of data before the declared end throws, because the message is truncated.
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
			
			// Position past the end means a field read crossed the message boundary.
			if (stream.Position != length)			
				throw new ProtocolBufferException("Read past max limit");
				
			return instance;	
		}
		public static TrapsConstructionCancelRequest DeserializeLength(Stream stream, int length, TrapsConstructionCancelRequest instance)
		{
			// The caller gives a length with no prefix, and it is turned into an absolute stream
			// position.
			long limit = stream.Position + length;
			
			while (stream.Position < limit)
			{							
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
			
			if (stream.Position != limit)		
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;			
		}
		public byte[] ToBytes()
		{
			return TrapsConstructionCancelRequest.SerializeToBytes(this);
		}
		
		public static void Serialize(Stream stream, TrapsConstructionCancelRequest instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			
			// For example, BaseId 300 is written as 8, 0xAC, 0x02; a negative value cast to ulong
			// takes the full 10 varint bytes.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
			
			
			ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(TrapsConstructionCancelRequest instance)
		{
			using (var ms = new MemoryStream())
			{					
                Serialize(ms, instance);
                return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, TrapsConstructionCancelRequest instance)
		{
			// Builds the body first so that its length is known for the varint prefix written
			// before it.
			byte[] buffer = TrapsConstructionCancelRequest.SerializeToBytes(instance);
			uint length = (uint)buffer.Length;
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
