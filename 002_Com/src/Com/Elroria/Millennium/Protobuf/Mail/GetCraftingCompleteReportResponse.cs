/*
 * Protocol Buffers message that carries an optional error, an optional equipment item and a mail
 * id string, and converts them to and from the wire format. The readers take one key byte at a
 * time and dispatch on it; nested messages are read through their own length-delimited readers and
 * merged into any instance already present. Unknown fields are skipped. Writing emits fields 1 to
 * 3 in that order and omits null fields; nested messages are first written to a pooled scratch
 * stream taken from ProtocolParser.Stack so their byte length can precede their body.
 */
using System;
namespace Com.Elroria.Millennium.Protobuf.Mail
{
	[global::System.Serializable]
	public class GetCraftingCompleteReportResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, key byte 0x0A; left null when the field is absent on the wire and skipped when
		/// writing while null.
		/// </summary>
		public ErrorMessage Error;
		public Com.Elroria.Millennium.Protobuf.Equipment.Equipment Equipment;
		public string MailId;
		
		public GetCraftingCompleteReportResponse()
		{
		}
		/// <summary>
		/// Merges the buffer into this existing instance rather than a new one, so fields missing
		/// from the buffer keep their current values.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		
		public static GetCraftingCompleteReportResponse Deserialize(global::System.IO.Stream stream)
		{
			var instance = new GetCraftingCompleteReportResponse();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static GetCraftingCompleteReportResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new GetCraftingCompleteReportResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static GetCraftingCompleteReportResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new GetCraftingCompleteReportResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static GetCraftingCompleteReportResponse Deserialize(byte[] buffer)
		{
			var instance = new GetCraftingCompleteReportResponse();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static GetCraftingCompleteReportResponse Deserialize(byte[] buffer, GetCraftingCompleteReportResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads until the stream ends, with no length limit, so everything left in the stream is
		/// treated as this one message.
		/// </summary>
		public static GetCraftingCompleteReportResponse Deserialize(global::System.IO.Stream stream, GetCraftingCompleteReportResponse instance)
		{
			while (true)
			{
				var key = stream.ReadByte();
				if (key == -1)
					break;

				// A single-byte key is field number shifted left by three, ORed with wire type; 10
				// = (1<<3)|2, 18 = (2<<3)|2, 26 = (3<<3)|2, all length-delimited.
				switch (key)
				{
					case 10:
						// A repeated field 1 is merged into the existing ErrorMessage instead of
						// replacing it, following protobuf merge rules for embedded messages.
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					
					case 18:
						if (instance.Equipment == null)
							instance.Equipment = Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream, instance.Equipment);
						continue;
					
					case 26:
						// Strings are replaced, not merged, so the last occurrence of field 3
						// wins.
						instance.MailId = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					
					default:
						// Reached for unknown fields, other wire types and keys longer than one
						// byte; ReadKey finishes decoding the key from this first byte, and
						// SkipKey discards the value by wire type.
						var pair = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) key, stream);
						if (pair.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, pair);
						continue;
				}
			}
			return instance;
		}
		
		public static GetCraftingCompleteReportResponse DeserializeLengthDelimited(global::System.IO.Stream stream, GetCraftingCompleteReportResponse instance)
		{
			// The varint prefix gives the body length, and the limit is measured from the position
			// after the prefix; for example, a prefix of 5 read from position 3 leaves position 4
			// and a limit of 9.
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			
			while (true)
			{
				// Parsing must stop exactly on the limit; ending past it means the last field
				// crossed the message boundary.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						return instance;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}

				var key = stream.ReadByte();
				// Running out of data before the limit means the message is truncated, unlike the
				// unbounded reader where end of stream is normal termination.
				if (key == -1)
					throw new global::System.IO.EndOfStreamException();

				switch (key)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					
					case 18:
						if (instance.Equipment == null)
							instance.Equipment = Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream, instance.Equipment);
						continue;
					
					case 26:
						instance.MailId = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					
					default:
						var pair = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) key, stream);
						if (pair.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, pair);
						continue;
				}
			}
		}
		
		public static GetCraftingCompleteReportResponse DeserializeLength(global::System.IO.Stream stream, int length, GetCraftingCompleteReportResponse instance)
		{
			// Same loop as the length-delimited reader, but the caller supplies the length and no
			// prefix is read from the stream.
			long limit = stream.Position + length;
			
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						return instance;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}

				var key = stream.ReadByte();
				if (key == -1)
					throw new global::System.IO.EndOfStreamException();

				switch (key)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					
					case 18:
						if (instance.Equipment == null)
							instance.Equipment = Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream, instance.Equipment);
						continue;
					
					case 26:
						instance.MailId = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					
					default:
						var pair = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) key, stream);
						if (pair.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, pair);
						continue;
				}
			}
		}
		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		
		public static void Serialize(global::System.IO.Stream stream, GetCraftingCompleteReportResponse instance)
		{
			// The scratch stream is reused for both nested messages; SetLength(0) clears it before
			// each one, and it is pushed back onto the shared stack when writing ends.
			var ms = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(0x0A);
				ms.SetLength(0);
				ErrorMessage.Serialize(ms, instance.Error);
				var instanceKeyLength = (uint)ms.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instanceKeyLength);
				ms.WriteTo(stream);
			}
			if (instance.Equipment != null)
			{
				stream.WriteByte(0x12);
				ms.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Equipment.Equipment.Serialize(ms, instance.Equipment);
				var instanceKeyLength = (uint)ms.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instanceKeyLength);
				ms.WriteTo(stream);
			}
			if (instance.MailId != null)
			{
				stream.WriteByte(0x1A);
				// WriteBytes writes a varint length and then the UTF-8 bytes, so an empty but
				// non-null MailId still produces key 0x1A followed by a zero length.
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.MailId));
			}
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
		}
		
		public static byte[] SerializeToBytes(GetCraftingCompleteReportResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, GetCraftingCompleteReportResponse instance)
		{
			// The whole message is serialized into a buffer first, because its length must be
			// written before its body.
			byte[] buffer = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
	}
	
}
