/*
 * Converts a message made of a 64-bit ObjectId and a nested WorldMapPosition between its field
 * values and the Protocol Buffers wire format, using the SilentOrbit ProtocolParser helpers. The
 * read entry points share three loops that stop at end of stream, at a length prefix read from the
 * stream, or at a length given by the caller. Each loop dispatches on the one-byte key, merges a
 * repeated Position into the existing object, and skips unknown fields. Writing always emits
 * ObjectId and then Position, using a pooled scratch stream to size Position before its length
 * prefix.
 */
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	/// <summary>
	/// Field 1 is ObjectId, a varint with key 8 (1 &lt;&lt; 3 | 0). Field 2 is Position,
	/// length-delimited with key 18 (2 &lt;&lt; 3 | 2), and it must be set when writing.
	/// </summary>
	[System.Serializable]
	public class WorldMapObjectPosition : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Written even when 0. The long is cast to ulong for the varint, so a negative id takes
		/// ten bytes and casts back to the same value on read.
		/// </summary>
		public long ObjectId;
		public WorldMapPosition Position;
		
		/// <summary>
		/// Fills this existing instance instead of a new one, so an ObjectId absent from buffer
		/// keeps its current value and Position is merged.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		
		/// <summary>
		/// Reads until the stream ends, so the stream must contain only this message.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition Deserialize(Stream stream)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition();
			Deserialize(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Expects the varint length prefix that SerializeLengthDelimited writes; the stream must
		/// support Position.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition DeserializeLengthDelimited(Stream stream)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// For a message with no prefix whose byte length the caller already knows.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition DeserializeLength(Stream stream, int length)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition Deserialize(byte[] buffer)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition Deserialize(byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Consumes the stream to its end. If ObjectId appears more than once in the input, the
		/// last value wins.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition Deserialize(Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition instance)
		{
			while (true)
			{
				var key = stream.ReadByte();
				if (key == -1)
					break;
				switch (key)
				{
					default:
						{
							// Keys for fields above 15 are multi-byte and also reach here. ReadKey
							// finishes the varint and SkipKey drops the value by its wire type.
							var keyStruct = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
							// Field 0 cannot occur in valid input, so it signals misaligned or
							// corrupt bytes.
							if (keyStruct.Field == 0)
								throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyStruct);
							continue;
						}
					case 8:
						instance.ObjectId = ((long)ProtocolParser.ReadUInt64(stream));
						continue;
					case 18:
						// A second Position in the input is merged into the first rather than
						// replacing it.
						if (instance.Position == null)
							instance.Position = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.Position);
						continue;
				}
				
			}
			
			return instance;
		}
		
		/// <summary>
		/// Reads a 32-bit varint length and parses exactly that many bytes. Running past the limit,
		/// or hitting end of stream before reaching it, throws.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition DeserializeLengthDelimited(Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition instance)
		{
			long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				// The loop must end exactly on the limit; landing beyond it means a field overran
				// the declared length.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				
				var key = stream.ReadByte();
				if (key == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (key)
				{
					default:
						{
							var keyStruct = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
							if (keyStruct.Field == 0)
								throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyStruct);
							continue;
						}
					case 8:
						instance.ObjectId = ((long)ProtocolParser.ReadUInt64(stream));
						continue;
					case 18:
						if (instance.Position == null)
							instance.Position = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.Position);
						continue;
				}
				
			}
			
			return instance;
		}
		
		/// <summary>
		/// Same bounded loop as above, with the length given by the caller. A length of 0 leaves
		/// instance unchanged.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition DeserializeLength(Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition instance)
		{
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				
				var key = stream.ReadByte();
				if (key == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (key)
				{
					default:
						{
							var keyStruct = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
							if (keyStruct.Field == 0)
								throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyStruct);
							continue;
						}
					case 8:
						instance.ObjectId = ((long)ProtocolParser.ReadUInt64(stream));
						continue;
					case 18:
						if (instance.Position == null)
							instance.Position = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.Position);
						continue;
				}
				
			}
			
			return instance;
		}
		
		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		/// <summary>
		/// ObjectId is written before Position is checked, so if Position is null the exception
		/// comes after key 8 and its value are already in stream.
		/// </summary>
		public static void Serialize(Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition instance)
		{
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ObjectId);
			
			if (instance.Position == null)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Position is required by the proto specification.");
			stream.WriteByte(18);
			// Position is serialized into the emptied scratch stream first so its byte count can
			// be written ahead of it.
			msField.SetLength(0);
			global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.Serialize(msField, instance.Position);
			uint PositionLength = (uint)msField.Length;
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, PositionLength);
			msField.WriteTo(stream);
			
			// Returns the scratch stream to ProtocolParser's shared stack for reuse.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}
		
		/// <summary>
		/// Uses a fresh MemoryStream, so the array holds just this message without a prefix.
		/// </summary>
		public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Prefixes the serialized bytes with their count as a varint, the framing
		/// DeserializeLengthDelimited expects; a 10-byte message gets the single prefix byte 0x0A.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
