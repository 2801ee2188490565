/*
 * Converts a mail delete request, a list of mail ids plus a category, to and from the protocol
 * buffer wire format using the SilentOrbit ProtocolParser helpers. The static Deserialize
 * overloads reduce to two read loops. One reads until the stream ends. The other reads until a
 * given byte count is consumed, and length-delimited reads take a varint length prefix before
 * running it. Serialize writes one field 1 per id and then field 2, and the byte-array and
 * length-delimited writers build on it.
 */
#pragma warning disable CS1591, CS0612, CS0618, CS3021, IDE1006
#region Designer generated code

using System.Collections.Generic;
namespace Com.Elroria.Millennium.Protobuf.Mail {
  #region Messages

    [global::System.SerializableAttribute()]
    public class DeleteMailRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
    {

        /// <summary>
        /// Repeated field 1. Every deserialize path creates the list when it is null and then
        /// appends, so reading into an existing instance adds ids after those already present.
        /// </summary>
        public List<string> MailId;
        
        /// <summary>
        /// Field 2, carried as a varint. When it appears more than once, the last value read wins.
        /// </summary>
        public Category Category;
		
		/// <summary>
		/// Reads into this same instance and returns it, so earlier MailId entries are kept and a
		/// Category found in the buffer overwrites the current one.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }
		
		public static DeleteMailRequest Deserialize(global::System.IO.Stream stream) { var instance = new DeleteMailRequest(); Deserialize(stream, instance); return instance; }
		
		public static DeleteMailRequest DeserializeLengthDelimited(global::System.IO.Stream stream) { var instance = new DeleteMailRequest(); DeserializeLengthDelimited(stream, instance); return instance; }
		
		public static DeleteMailRequest DeserializeLength(global::System.IO.Stream stream, int length) { var instance = new DeleteMailRequest(); DeserializeLength(stream, length, instance); return instance; }
		
		public static DeleteMailRequest Deserialize(byte[] buffer)
		{
			var instance = new DeleteMailRequest();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static DeleteMailRequest Deserialize(byte[] buffer, DeleteMailRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Ends without error once ReadByte reports end of stream, so everything left in the stream
		/// is taken as this message.
		/// </summary>
		public static DeleteMailRequest Deserialize(global::System.IO.Stream stream, DeleteMailRequest instance)
		{
			if (instance.MailId == null)
				instance.MailId = new List<string>();
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{

					// Key byte 10 is field 1 with wire type 2, length-delimited: (1 << 3) | 2.
					case 10:
						instance.MailId.Add(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream));
						continue;
					// Key byte 16 is field 2 with wire type 0, varint: (2 << 3) | 0. Truncating to
					// int before the enum cast undoes the sign extension done on write, so a
					// Category of -1 travels as 0xFFFFFFFFFFFFFFFF and comes back as -1.
					case 16:
						instance.Category = (Category)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					// Any other byte is decoded as a full key by ReadKey. Field number 0 throws,
					// and every other unknown field is skipped by its wire type.
					default:
						global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0: throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;

				}
			}
			return instance;
		}
		
		public static DeleteMailRequest DeserializeLengthDelimited(global::System.IO.Stream stream, DeleteMailRequest instance)
		{
			if (instance.MailId == null)
				instance.MailId = new List<string>();
			long len = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)len, instance);
		}
		
		public static DeleteMailRequest DeserializeLength(global::System.IO.Stream stream, int length, DeleteMailRequest instance)
		{
			if (instance.MailId == null)
				instance.MailId = new List<string>();
			// Needs a stream that reports Position. Reading stops exactly at position + length,
			// throws if a field read went past that mark, and throws EndOfStreamException if the
			// stream ends first.
			long limit = stream.Position + length;
			while(true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte)
				{

					case 10:
						instance.MailId.Add(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream));
						continue;
					case 16:
						instance.Category = (Category)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0: throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;

				}
			}
			return instance;
		}
		
		public byte[] ToBytes() { return SerializeToBytes(this); }
		
		public static void Serialize(global::System.IO.Stream stream, DeleteMailRequest instance)
		{
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.MailId != null)
			{
				foreach (var i in instance.MailId)
				{
					// Each id becomes its own tag 10 field holding its UTF-8 bytes. An empty list
					// writes nothing, and a null entry makes GetBytes throw.
					stream.WriteByte(10);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(i));
				}
			}
			// Category is always written, even when its value is 0.
			stream.WriteByte(16);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream,(ulong)(int)instance.Category);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(DeleteMailRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Serializes to a byte array first, so the varint length prefix can be written ahead of
		/// the body.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, DeleteMailRequest instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
  #endregion

}

#pragma warning restore CS1591, CS0612, CS0618, CS3021, IDE1006
#endregion Designer generated code
