/*
 * Holds a protobuf message with one optional nested ErrorMessage at field 1 and converts it to and
 * from the wire format. Every reader runs the same key loop. Key byte 10 fills or merges Error,
 * and any other key is read and skipped. Serialize encodes Error into a scratch stream taken from
 * ProtocolParser.Stack to learn its length before writing it. The byte-array helpers wrap these
 * calls in a MemoryStream.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Misc {

	[global::System.Serializable]
	public class SleepAndReplyResponse : pb::IProtoBuf {
		/// <summary>
		/// Null means the field is absent; Serialize then writes nothing for it.
		/// </summary>
		public ErrorMessage Error;
		public SleepAndReplyResponse() {
		}
		/// <summary>
		/// Parses buffer into this same object and returns it, so fields already set are merged or
		/// overwritten.
		/// </summary>
		public pb::IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }
		public static SleepAndReplyResponse Deserialize(global::System.IO.Stream stream){
			var instance = new SleepAndReplyResponse();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static SleepAndReplyResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			SleepAndReplyResponse instance = new SleepAndReplyResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static SleepAndReplyResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			SleepAndReplyResponse instance = new SleepAndReplyResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static SleepAndReplyResponse Deserialize(byte[] buffer)
		{
			SleepAndReplyResponse instance = new SleepAndReplyResponse();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static SleepAndReplyResponse Deserialize(byte[] buffer, SleepAndReplyResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// The whole rest of the stream is taken as one message, since only end of stream (ReadByte
		/// returning -1) ends the loop.
		/// </summary>
		public static SleepAndReplyResponse Deserialize(global::System.IO.Stream stream, SleepAndReplyResponse instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					default:
						pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						pb::ProtocolParser.SkipKey(stream, key);
						continue;
					// 10 is (1 << 3) | 2, field 1 with wire type 2 (length-delimited), the only
					// key this message knows.
					case 10:
						// If Error already exists, the new data is merged into it instead of
						// replacing it.
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
				}
			}
			return instance;
		}
		
		public static SleepAndReplyResponse DeserializeLengthDelimited(global::System.IO.Stream stream, SleepAndReplyResponse instance)
		{
			// The varint prefix counts bytes from just after itself; e.g. prefix 7 read ending at
			// position 3 gives limit 10. Needs a stream with Position.
			long limit = pb::ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Landing exactly on limit ends the message; overshooting means the prefix and
				// contents disagree, so it throws.
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new pb::ProtocolBufferException("Read past max limit");
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte)
				{
					default:
						pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						pb::ProtocolParser.SkipKey(stream, key);
						continue;
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
				}
			}
			return instance;
		}
		
		public static SleepAndReplyResponse DeserializeLength(global::System.IO.Stream stream, int length, SleepAndReplyResponse instance)
		{
			// Same loop, but the caller gives the length instead of a prefix being read.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new pb::ProtocolBufferException("Read past max limit");
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte)
				{
					default:
						pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						pb::ProtocolParser.SkipKey(stream, key);
						continue;
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
				}
			}
			return instance;
		}
		

		public byte[] ToBytes() { return SerializeToBytes(this); }
		
		public static void Serialize(global::System.IO.Stream stream, SleepAndReplyResponse instance)
		{
			// Error's length is only known after encoding it, so it is written first to a borrowed
			// scratch stream that is pushed back at the end.
			var msField = pb::ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				// E.g. an ErrorMessage encoding to 5 bytes yields 10, 5, then the 5 bytes: 7 in
				// all. A null Error gives an empty message.
				uint sizeErrorMessage = (uint)msField.Length;
				pb::ProtocolParser.WriteUInt32(stream, sizeErrorMessage);
				msField.WriteTo(stream);
			}
			
			pb::ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(SleepAndReplyResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, SleepAndReplyResponse instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			// An empty message becomes the single byte 0.
			pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}

#endregion
