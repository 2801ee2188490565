/*
 * Encodes and decodes a protocol buffer message that wraps exactly one InboxMail as field 1, with
 * the length-delimited wire type. Reading can stop at end of stream, at a limit taken from a
 * varint prefix, or at a limit the caller passes. In every case the first field 1 creates Mail and
 * each later one merges into the same object. Writing demands a non-null Mail, serializes it into
 * a MemoryStream popped from ProtocolParser.Stack so its size is known, and emits key, size and
 * bytes in that order.
 */
#pragma warning disable CS0162, CS0219, CS1591, CS0162, CS0219, CS0168


using global::System;
using global::System.Collections.Generic;

using global::SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
	/// <summary>
	/// Holds one reference, Mail, which the Deserialize overloads fill or update and Serialize
	/// requires.
	/// </summary>
	[global::System.Serializable]
	public class NewInboxMail : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>Default constructor</summary>
		public NewInboxMail()
		{
		}

		/// <summary>Used when creating object instance from asset</summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			// Decodes the buffer into this same object, so the current Mail, if any, receives the
			// merged fields.
			return Deserialize(buffer, this);
		}

        /// <summary>
        /// Null until field 1 is read; Serialize throws if it is still null.
        /// </summary>
        public InboxMail Mail;

        /// <summary>
        /// Deserialize the NewInboxMail from the stream.
        /// </summary>
        public static NewInboxMail Deserialize(global::System.IO.Stream stream)
		{
			var instance = new NewInboxMail();
			Deserialize(stream, instance);
			return instance;
		}

		public static NewInboxMail DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new NewInboxMail();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static NewInboxMail DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new NewInboxMail();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static NewInboxMail Deserialize(byte[] buffer)
		{
			var instance = new NewInboxMail();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static NewInboxMail Deserialize(byte[] buffer, NewInboxMail instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);

			return instance;
		}

		/// <summary>
		/// Helper function for merge (Deserialize into existing instance), Only merges if field is present
		/// </summary>
		public static NewInboxMail Deserialize(global::System.IO.Stream stream, NewInboxMail instance)
		{
			// Any byte sequence up to end of stream is parsed as fields of this message.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch(keyByte)
				{
					// Key byte 10 (field 1, wire type 2); InboxMail reads the nested length prefix
					// itself.
					case 10:
					{
						// When field 1 occurs more than once, later occurrences merge into the
						// first InboxMail instead of replacing it.
						if (instance.Mail == null)
							instance.Mail = InboxMail.DeserializeLengthDelimited(stream);
						else
							InboxMail.DeserializeLengthDelimited(stream, instance.Mail);
						continue;
					}
				}
				
				// Keys other than 10 may span several bytes; ReadKey completes them from the first
				// byte, and SkipKey moves past the value so parsing can continue.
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
		public static NewInboxMail DeserializeLengthDelimited(global::System.IO.Stream stream, NewInboxMail instance)
		{
			// The prefix value is added to the position reached after reading the prefix; e.g.
			// prefix 12 at offset 0 takes one byte, so the limit is 13.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				// Running out of data inside the declared length is an error in this overload,
				// unlike the end-of-stream form.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 10:
					{
						if (instance.Mail == null)
							instance.Mail = InboxMail.DeserializeLengthDelimited(stream);
						else
							InboxMail.DeserializeLengthDelimited(stream, instance.Mail);
						continue;
					}
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
				ProtocolParser.SkipKey(stream, key);
			}

			// Throws when a nested value overran the limit, leaving Position past it.
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		
		/// <summary>
		/// Helper function for DeserializeLength which doesn't believe in existing length
		/// </summary>
		public static NewInboxMail DeserializeLength(global::System.IO.Stream stream, int length, NewInboxMail instance)
		{
			// No prefix is read; the limit is just the current position plus the caller's length.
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
						if (instance.Mail == null)
							instance.Mail = InboxMail.DeserializeLengthDelimited(stream);
						else
							InboxMail.DeserializeLengthDelimited(stream, instance.Mail);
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
		public static void Serialize(global::System.IO.Stream stream, NewInboxMail instance)
		{
			// The stream taken here is returned by the Push at the end; the casts below need it to
			// be a MemoryStream.
			var msField0 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// Checked before writing, so nothing reaches the output when Mail is missing.
			if(instance.Mail == null)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Mail is required by the proto specification.");
			stream.WriteByte(10);
			(msField0 as System.IO.MemoryStream).SetLength(0);
			InboxMail.Serialize(msField0, instance.Mail);
			// The nested size must be known before the bytes are written, hence the buffer: 5
			// bytes of mail give 0A 05 and then the 5 bytes.
			uint sizeField0 = (uint)(msField0 as System.IO.MemoryStream).Length;
			ProtocolParser.WriteUInt32(stream, sizeField0);
			(msField0 as System.IO.MemoryStream).WriteTo(stream);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField0);
		}

		public static byte[] SerializeToBytes(NewInboxMail instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, NewInboxMail instance)
		{
			// The array is built first because its length is written, as a varint, ahead of it.
			var data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
	
}
#pragma warning restore CS0162, CS0219, CS1591, CS0162, CS0219, CS0168
