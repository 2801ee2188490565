/*
 * Defines two protobuf messages that share the same set of entry points. Whole-stream reads run
 * until end of stream. Length-delimited reads are bounded by a varint prefix, and the length
 * readers by a caller-given count. The first type has no fields: its readers only check and skip
 * keys, and its Serialize writes nothing, so it always encodes to zero bytes. The second carries
 * one optional nested ErrorMessage at field 1. It is read by key byte 10 and written with a length
 * prefix measured in a scratch stream from ProtocolParser.Stack.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Player {

	/// <summary>
	/// Carries no data; any fields found on the wire are discarded, so a round trip always yields
	/// an empty object.
	/// </summary>
	[global::System.Serializable]
	public class SetPlayerInactiveCheatRequest : pb::IProtoBuf {
		public SetPlayerInactiveCheatRequest() {
		}
		/// <summary>
		/// Parses buffer into this object and returns it; with no fields, only the keys are
		/// validated.
		/// </summary>
		public pb::IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }
		public static SetPlayerInactiveCheatRequest Deserialize(global::System.IO.Stream stream){
			var instance = new SetPlayerInactiveCheatRequest();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static SetPlayerInactiveCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			SetPlayerInactiveCheatRequest instance = new SetPlayerInactiveCheatRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static SetPlayerInactiveCheatRequest DeserializeLength(global::System.IO.Stream stream, int length)
		{
			SetPlayerInactiveCheatRequest instance = new SetPlayerInactiveCheatRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static SetPlayerInactiveCheatRequest Deserialize(byte[] buffer)
		{
			SetPlayerInactiveCheatRequest instance = new SetPlayerInactiveCheatRequest();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static SetPlayerInactiveCheatRequest Deserialize(byte[] buffer, SetPlayerInactiveCheatRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// With no switch on key bytes, every key goes to the skip path. Unknown fields are
		/// tolerated, but field number 0 still throws.
		/// </summary>
		public static SetPlayerInactiveCheatRequest Deserialize(global::System.IO.Stream stream, SetPlayerInactiveCheatRequest instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				// ReadKey may read further bytes after keyByte when the key's varint continues.
				// SkipKey then consumes the value according to its wire type.
				pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				pb::ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static SetPlayerInactiveCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream, SetPlayerInactiveCheatRequest instance)
		{
			// Limit is the prefix plus the position right after it. E.g. prefix 4 read ending at
			// position 2 gives 6, and stopping anywhere other than exactly 6 throws.
			long limit = pb::ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new pb::ProtocolBufferException("Read past max limit");
				// Running out of data before the limit means the prefix promised more bytes than
				// exist.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				pb::ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static SetPlayerInactiveCheatRequest DeserializeLength(global::System.IO.Stream stream, int length, SetPlayerInactiveCheatRequest instance)
		{
			// No prefix is read here, and a length of 0 returns at once without reading.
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
				pb::Key key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				pb::ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		

		public byte[] ToBytes() { return SerializeToBytes(this); }
		
		public static void Serialize(global::System.IO.Stream stream, SetPlayerInactiveCheatRequest instance)
		{
			// The stream is popped and pushed straight back without any write, so the stack is
			// left as it was and nothing reaches stream.
			var msField = pb::ProtocolParser.Stack.Pop();
			
			pb::ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(SetPlayerInactiveCheatRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, SetPlayerInactiveCheatRequest instance)
		{
			// Always writes the single byte 0 here, the varint for an empty body.
			byte[] buffer = SerializeToBytes(instance);
			pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}

#endregion

#region Designer generated code

namespace Com.Elroria.Millennium.Protobuf.Player {

	/// <summary>
	/// One optional nested ErrorMessage; null means the field was absent.
	/// </summary>
	[global::System.Serializable]
	public class SetPlayerInactiveCheatResponse : pb::IProtoBuf {
		/// <summary>
		/// Serialize skips this field when it is null, so an error-free response encodes to zero
		/// bytes.
		/// </summary>
		public ErrorMessage Error;
		public SetPlayerInactiveCheatResponse() {
		}
		/// <summary>
		/// Fills this existing object from buffer, merging into Error if it is already set, and
		/// returns it.
		/// </summary>
		public pb::IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }
		public static SetPlayerInactiveCheatResponse Deserialize(global::System.IO.Stream stream){
			var instance = new SetPlayerInactiveCheatResponse();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static SetPlayerInactiveCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			SetPlayerInactiveCheatResponse instance = new SetPlayerInactiveCheatResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static SetPlayerInactiveCheatResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			SetPlayerInactiveCheatResponse instance = new SetPlayerInactiveCheatResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static SetPlayerInactiveCheatResponse Deserialize(byte[] buffer)
		{
			SetPlayerInactiveCheatResponse instance = new SetPlayerInactiveCheatResponse();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static SetPlayerInactiveCheatResponse Deserialize(byte[] buffer, SetPlayerInactiveCheatResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Field 1 with wire type 2 arrives as key byte 10. Every other key is skipped after
		/// checking that its field number is not 0.
		/// </summary>
		public static SetPlayerInactiveCheatResponse Deserialize(global::System.IO.Stream stream, SetPlayerInactiveCheatResponse instance)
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
					case 10:
						// A second field-1 record merges into the ErrorMessage from the first
						// instead of replacing it.
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
				}
			}
			return instance;
		}
		
		public static SetPlayerInactiveCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream, SetPlayerInactiveCheatResponse instance)
		{
			long limit = pb::ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// The loop ends only when position equals limit exactly; an overshoot from a
				// nested read throws.
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new pb::ProtocolBufferException("Read past max limit");
				int keyByte = stream.ReadByte();
				// End of stream before the limit means the message was cut short.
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
		
		public static SetPlayerInactiveCheatResponse DeserializeLength(global::System.IO.Stream stream, int length, SetPlayerInactiveCheatResponse instance)
		{
			// Same loop as the length-delimited reader, with the bound taken from the caller's
			// length.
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
		
		public static void Serialize(global::System.IO.Stream stream, SetPlayerInactiveCheatResponse instance)
		{
			// The borrowed scratch stream lets the ErrorMessage length be measured before it is
			// written, and it goes back to the stack at the end.
			var msField = pb::ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Empties the reused stream so bytes from an earlier use are neither counted nor
				// copied.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				// E.g. 12 encoded bytes give key 10, length byte 12, then the 12 bytes, 14 in
				// total.
				uint sizeErrorMessage = (uint)msField.Length;
				pb::ProtocolParser.WriteUInt32(stream, sizeErrorMessage);
				msField.WriteTo(stream);
			}
			
			pb::ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(SetPlayerInactiveCheatResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				// ToArray copies the encoded bytes out before the MemoryStream is disposed.
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, SetPlayerInactiveCheatResponse instance)
		{
			// Encodes to a buffer first so its length is known for the varint prefix; an empty
			// message becomes the single byte 0.
			byte[] buffer = SerializeToBytes(instance);
			pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}

#endregion
