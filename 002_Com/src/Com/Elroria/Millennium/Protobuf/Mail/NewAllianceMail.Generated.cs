/*
 * Encodes and decodes a protocol buffer message whose only field is a nested PlayerMailHeader,
 * stored as field 1 with the length-delimited wire type. The Deserialize overloads read a message
 * that ends at the end of the stream, after a varint length prefix, or after a length the caller
 * gives. Each overload merges into an instance: it creates the header the first time field 1
 * appears and merges any later occurrence into it. Serialize rejects a missing header, writes the
 * nested message into a MemoryStream taken from ProtocolParser.Stack to learn its size, and then
 * writes that size before the bytes.
 */
#pragma warning disable CS0162, CS0219, CS1591, CS0162, CS0219, CS0168


using global::System;
using global::System.Collections.Generic;

using global::SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
	/// <summary>
	/// Merge target for the Deserialize overloads; AllianceMail stays null until a field 1 entry is
	/// read.
	/// </summary>
	[global::System.Serializable]
	public class NewAllianceMail : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>Default constructor</summary>
		public NewAllianceMail()
		{
		}

		/// <summary>Used when creating object instance from asset</summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			// Merges into this instance, so an existing AllianceMail is updated in place rather
			// than replaced.
			return Deserialize(buffer, this);
		}

        /// <summary>
        /// Required when serializing, where Serialize throws if it is null; deserializing leaves it
        /// null when field 1 never appears.
        /// </summary>
        public PlayerMailHeader AllianceMail;

        /// <summary>
        /// Deserialize the NewAllianceMail from the stream.
        /// </summary>
        public static NewAllianceMail Deserialize(global::System.IO.Stream stream)
		{
			var instance = new NewAllianceMail();
			Deserialize(stream, instance);
			return instance;
		}

		public static NewAllianceMail DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new NewAllianceMail();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static NewAllianceMail DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new NewAllianceMail();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static NewAllianceMail Deserialize(byte[] buffer)
		{
			var instance = new NewAllianceMail();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static NewAllianceMail Deserialize(byte[] buffer, NewAllianceMail instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);

			return instance;
		}

		/// <summary>
		/// Helper function for merge (Deserialize into existing instance), Only merges if field is present
		/// </summary>
		public static NewAllianceMail Deserialize(global::System.IO.Stream stream, NewAllianceMail instance)
		{
			// Stops only at end of stream, so everything that remains is taken as this message.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch(keyByte)
				{
					// Key byte 10 is field 1 with wire type 2. The nested reader consumes its own
					// length prefix before the header bytes.
					case 10:
					{
						// A repeated field 1 merges into the header already present instead of
						// replacing it.
						if (instance.AllianceMail == null)
							instance.AllianceMail = PlayerMailHeader.DeserializeLengthDelimited(stream);
						else
							PlayerMailHeader.DeserializeLengthDelimited(stream, instance.AllianceMail);
						continue;
					}
				}
				
				// Any other key is decoded fully from the byte already read, and its value is
				// skipped by wire type so unknown fields do not break parsing.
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
		public static NewAllianceMail DeserializeLengthDelimited(global::System.IO.Stream stream, NewAllianceMail instance)
		{
			// The limit is the position after the prefix plus the prefix value; e.g. prefix 20
			// read at offset 3 ends at offset 4 and gives limit 24.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			// End of data before reaching the limit throws here instead of ending the loop.
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 10:
					{
						if (instance.AllianceMail == null)
							instance.AllianceMail = PlayerMailHeader.DeserializeLengthDelimited(stream);
						else
							PlayerMailHeader.DeserializeLengthDelimited(stream, instance.AllianceMail);
						continue;
					}
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
				ProtocolParser.SkipKey(stream, key);
			}

			// Rejects a nested header whose declared length ran past this message's own limit.
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		
		/// <summary>
		/// Helper function for DeserializeLength which doesn't believe in existing length
		/// </summary>
		public static NewAllianceMail DeserializeLength(global::System.IO.Stream stream, int length, NewAllianceMail instance)
		{
			// The caller supplies the byte count; nothing is read from the stream to find it.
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
						if (instance.AllianceMail == null)
							instance.AllianceMail = PlayerMailHeader.DeserializeLengthDelimited(stream);
						else
							PlayerMailHeader.DeserializeLengthDelimited(stream, instance.AllianceMail);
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
		public static void Serialize(global::System.IO.Stream stream, NewAllianceMail instance)
		{
			// The MemoryStream casts below expect this stream from ProtocolParser.Stack, which is
			// pushed back once the header bytes have been copied out.
			var msField0 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// The check runs before any byte is written, so a missing header leaves the output
			// stream untouched.
			if(instance.AllianceMail == null)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("AllianceMail is required by the proto specification.");
			stream.WriteByte(10);
			(msField0 as System.IO.MemoryStream).SetLength(0);
			PlayerMailHeader.Serialize(msField0, instance.AllianceMail);
			// The size is known only after the header is fully serialized, which is why the header
			// goes through the buffer: a 20-byte header produces 0A 14 followed by those 20 bytes.
			uint sizeField0 = (uint)(msField0 as System.IO.MemoryStream).Length;
			ProtocolParser.WriteUInt32(stream, sizeField0);
			(msField0 as System.IO.MemoryStream).WriteTo(stream);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField0);
		}

		public static byte[] SerializeToBytes(NewAllianceMail instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, NewAllianceMail instance)
		{
			// Serializes to an array first so the total length can be written as a varint before
			// the content.
			var data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
	
}
#pragma warning restore CS0162, CS0219, CS1591, CS0162, CS0219, CS0168
