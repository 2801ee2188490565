/*
 * Encodes and decodes a protocol buffer message that holds one boolean and two integer fields,
 * using the SilentOrbit ProtocolParser primitives. The static Deserialize overloads differ only in
 * where the message ends: at the end of the stream, after a varint length prefix, or after a
 * length the caller gives. Each overload fills an instance and overwrites only the fields that
 * appear in the data. Serialization writes every field unconditionally. SerializeLengthDelimited
 * puts the byte count in front, so DeserializeLengthDelimited can read the result back.
 */
#pragma warning disable CS0162, CS0219, CS1591, CS0162, CS0219, CS0168


using global::System;
using global::System.Collections.Generic;

using global::SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Events
{
	/// <summary>
	/// All state lives in three public fields, so one instance can be filled again and again by the
	/// merging Deserialize overloads.
	/// </summary>
	[global::System.Serializable]
	public class MtxPayload : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>Default constructor</summary>
		public MtxPayload()
		{
		}

		/// <summary>Used when creating object instance from asset</summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			// Merges the buffer into this instance instead of a new one, so any field the buffer
			// lacks keeps its current value.
			return Deserialize(buffer, this);
		}

        /// <summary>
        /// Field 1 on the wire, key byte 8: field number 1 shifted left by 3, with varint wire type
        /// 0.
        /// </summary>
        public bool IsBoosted;
        /// <summary>
        /// Field 2, key byte 16; it is written as a varint of the value widened to ulong.
        /// </summary>
        public int MilestonePricePointId;
        /// <summary>
        /// Field 3, key byte 24; a negative value round-trips because the read narrows the 64-bit
        /// varint back to its low 32 bits, e.g. -1 becomes ulong 0xFFFFFFFFFFFFFFFF and narrows
        /// back to -1.
        /// </summary>
        public int CurrentPricePointId;

        /// <summary>
        /// Deserialize the MtxPayload from the stream.
        /// </summary>
        public static MtxPayload Deserialize(global::System.IO.Stream stream)
		{
			var instance = new MtxPayload();
			Deserialize(stream, instance);
			return instance;
		}

		public static MtxPayload DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new MtxPayload();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static MtxPayload DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new MtxPayload();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static MtxPayload Deserialize(byte[] buffer)
		{
			var instance = new MtxPayload();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static MtxPayload Deserialize(byte[] buffer, MtxPayload instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);

			return instance;
		}

		/// <summary>
		/// Helper function for merge (Deserialize into existing instance), Only merges if field is present
		/// </summary>
		public static MtxPayload Deserialize(global::System.IO.Stream stream, MtxPayload instance)
		{
			// Reads until the stream reports end of data, so this overload consumes everything
			// left in the stream as one message.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				// Keys of the known fields fit in one byte and are matched directly; any other
				// byte is treated as the first byte of a key that may span several bytes.
				switch(keyByte)
				{
					case 8:
						instance.IsBoosted = ProtocolParser.ReadBool(stream);
						continue;
					case 16:
						instance.MilestonePricePointId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.CurrentPricePointId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				// ReadKey finishes decoding the varint key from the byte already consumed. SkipKey
				// then discards the unknown field's value according to its wire type, so later
				// fields stay aligned.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				// Field number 0 never occurs in valid data, so it signals a corrupt or misaligned
				// stream.
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
				ProtocolParser.SkipKey(stream, key);
			}

			return instance;
		}
		
		/// <summary>
		/// Helper function for Deserialize which belive in length is existing
		/// </summary>
		public static MtxPayload DeserializeLengthDelimited(global::System.IO.Stream stream, MtxPayload instance)
		{
			// The prefix is read first and the limit is measured from the position after it: a
			// prefix of 7 read at offset 0 moves to offset 1, which gives limit 8.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			// Needs a stream that supports Position. Here, end of data before the limit is an
			// error rather than a normal stop.
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 8:
						instance.IsBoosted = ProtocolParser.ReadBool(stream);
						continue;
					case 16:
						instance.MilestonePricePointId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.CurrentPricePointId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
				ProtocolParser.SkipKey(stream, key);
			}

			// A value that straddles the limit leaves Position beyond it, and that case is
			// rejected.
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		
		/// <summary>
		/// Helper function for DeserializeLength which doesn't believe in existing length
		/// </summary>
		public static MtxPayload DeserializeLength(global::System.IO.Stream stream, int length, MtxPayload instance)
		{
			// Same loop as the length-delimited form, but the caller supplies the byte count and
			// no prefix is read.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 8:
						instance.IsBoosted = ProtocolParser.ReadBool(stream);
						continue;
					case 16:
						instance.MilestonePricePointId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.CurrentPricePointId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
				ProtocolParser.SkipKey(stream, key);
			}

			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		
		/// <summary>
		/// Serialize the instance into the stream
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, MtxPayload instance)
		{
			// Pop and the matching Push at the end keep ProtocolParser.Stack balanced across
			// Serialize calls.
			var msField0 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// Every field is written even when it holds its default, so the output always has
			// three keys; e.g. true, 5 and 300 give 08 01 10 05 18 AC 02.
			stream.WriteByte(8);
			ProtocolParser.WriteBool(stream, instance.IsBoosted);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.MilestonePricePointId);
			stream.WriteByte(24);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.CurrentPricePointId);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField0);
		}

		public static byte[] SerializeToBytes(MtxPayload instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				// ToArray copies only the bytes written, not the MemoryStream's spare capacity.
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, MtxPayload instance)
		{
			// The whole message is buffered first because its length has to come before it as a
			// varint.
			var data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
	
}
#pragma warning restore CS0162, CS0219, CS1591, CS0162, CS0219, CS0168
