/*
 * Encodes and decodes a protocol buffer message carrying a single NoticeMail in field 1, with the
 * length-delimited wire type. Three reading modes decide where the message ends: at end of stream,
 * at a varint length prefix, or at a length the caller gives. All three share the same field loop,
 * which creates Notice on first sight and merges any repeat into it. Serialize requires Notice and
 * buffers it in a MemoryStream borrowed from ProtocolParser.Stack to measure it before writing the
 * size and bytes. SerializeLengthDelimited wraps the whole message in one more size prefix.
 */
#pragma warning disable CS0162, CS0219, CS1591, CS0162, CS0219, CS0168


using global::System;
using global::System.Collections.Generic;

using global::SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
	/// <summary>
	/// Merge target for the Deserialize overloads and source for Serialize; its one field, Notice,
	/// may be null only until it is read.
	/// </summary>
	[global::System.Serializable]
	public class NewNotice : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>Default constructor</summary>
		public NewNotice()
		{
		}

		/// <summary>Used when creating object instance from asset</summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			// Reads the buffer into this object, so an existing Notice is merged into rather than
			// replaced.
			return Deserialize(buffer, this);
		}

        /// <summary>
        /// Required by Serialize, which throws when it is null; left null by deserialization when
        /// field 1 is absent.
        /// </summary>
        public NoticeMail Notice;

        /// <summary>
        /// Deserialize the NewNotice from the stream.
        /// </summary>
        public static NewNotice Deserialize(global::System.IO.Stream stream)
		{
			var instance = new NewNotice();
			Deserialize(stream, instance);
			return instance;
		}

		public static NewNotice DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new NewNotice();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static NewNotice DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new NewNotice();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static NewNotice Deserialize(byte[] buffer)
		{
			var instance = new NewNotice();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static NewNotice Deserialize(byte[] buffer, NewNotice instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);

			return instance;
		}

		/// <summary>
		/// Helper function for merge (Deserialize into existing instance), Only merges if field is present
		/// </summary>
		public static NewNotice Deserialize(global::System.IO.Stream stream, NewNotice instance)
		{
			// Only end of stream ends this loop, so the rest of the stream is read as this
			// message.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch(keyByte)
				{
					// Byte 10 is the key for field 1 with wire type 2; NoticeMail consumes the
					// nested length prefix and body.
					case 10:
					{
						// The first occurrence allocates Notice, and any later one merges its
						// fields into that same object.
						if (instance.Notice == null)
							instance.Notice = NoticeMail.DeserializeLengthDelimited(stream);
						else
							NoticeMail.DeserializeLengthDelimited(stream, instance.Notice);
						continue;
					}
				}
				
				// Unknown keys are completed from their first byte and their values skipped, so
				// fields this type does not know are ignored.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
				ProtocolParser.SkipKey(stream, key);
			}

			return instance;
		}
		
		/// <summary>
		/// Helper function for Deserialize which belive in length is existing
		/// </summary>
		public static NewNotice DeserializeLengthDelimited(global::System.IO.Stream stream, NewNotice instance)
		{
			// Limit is the position after the prefix plus its value; e.g. prefix 30 read at offset
			// 10 takes one byte, so the limit is 41.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				// Data ending before the limit throws here instead of ending the message.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 10:
					{
						if (instance.Notice == null)
							instance.Notice = NoticeMail.DeserializeLengthDelimited(stream);
						else
							NoticeMail.DeserializeLengthDelimited(stream, instance.Notice);
						continue;
					}
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
				ProtocolParser.SkipKey(stream, key);
			}

			// Throws when the last value read went past the limit.
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		
		/// <summary>
		/// Helper function for DeserializeLength which doesn't believe in existing length
		/// </summary>
		public static NewNotice DeserializeLength(global::System.IO.Stream stream, int length, NewNotice instance)
		{
			// The limit comes from the caller's length; no prefix is read.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 10:
					{
						if (instance.Notice == null)
							instance.Notice = NoticeMail.DeserializeLengthDelimited(stream);
						else
							NoticeMail.DeserializeLengthDelimited(stream, instance.Notice);
						continue;
					}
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
		public static void Serialize(global::System.IO.Stream stream, NewNotice instance)
		{
			// This stream from ProtocolParser.Stack is pushed back at the end; the code below
			// casts it to MemoryStream.
			var msField0 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// Validated before any output, so a missing Notice writes nothing to the stream.
			if(instance.Notice == null)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Notice is required by the proto specification.");
			stream.WriteByte(10);
			(msField0 as System.IO.MemoryStream).SetLength(0);
			NoticeMail.Serialize(msField0, instance.Notice);
			// The length is read from the buffer after serializing, because it must precede the
			// bytes: a 130-byte notice produces 0A 82 01 and then the body.
			uint sizeField0 = (uint)(msField0 as System.IO.MemoryStream).Length;
			ProtocolParser.WriteUInt32(stream, sizeField0);
			(msField0 as System.IO.MemoryStream).WriteTo(stream);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField0);
		}

		public static byte[] SerializeToBytes(NewNotice instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, NewNotice instance)
		{
			// Builds the array first so its length can be written as a varint ahead of it.
			var data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
	
}
#pragma warning restore CS0162, CS0219, CS1591, CS0162, CS0219, CS0168
