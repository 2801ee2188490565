/*
 * Encodes and decodes two protocol buffers messages: a request carrying an EmailPasswordData in
 * field 1 and a response carrying an optional ErrorMessage in field 1. Both use tag byte 10, which
 * is field 1 with wire type 2, so the nested message travels as a varint length followed by its
 * bytes. The decoders pass that tag to the nested type's DeserializeLengthDelimited and skip every
 * other key. Serialize builds the nested bytes in a scratch MemoryStream from ProtocolParser.Stack
 * so their length is known before it is written. The request refuses to serialize without its
 * field, while the response simply leaves out a null Error.
 */
using System;
using System.Collections.Generic;

namespace Com.Elroria.Millennium.Protobuf.Account
{
	[Serializable]
	public class LinkEmailRequest:SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Must be non-null when serializing; decoding leaves it null if field 1 never appears in
		/// the input.
		/// </summary>
		public EmailPasswordData NewCredentials;

		public LinkEmailRequest ()
		{
		}

		/// <summary>
		/// Decodes into this instance. Fields absent from the buffer keep their current values, and
		/// a present field 1 is decoded into any existing object.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer){ return Deserialize (buffer, this); }

		public static LinkEmailRequest Deserialize(global::System.IO.Stream stream){
			LinkEmailRequest instance = new LinkEmailRequest();
			LinkEmailRequest.Deserialize(stream, instance);
			return instance;
		}

		public static LinkEmailRequest DeserializeLengthDelimited(global::System.IO.Stream stream){
			LinkEmailRequest instance = new LinkEmailRequest();
			LinkEmailRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static LinkEmailRequest DeserializeLength(global::System.IO.Stream stream, int length){
			LinkEmailRequest instance = new LinkEmailRequest();
			LinkEmailRequest.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static LinkEmailRequest Deserialize(byte[] buffer)
		{
			var instance = new LinkEmailRequest();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static LinkEmailRequest Deserialize(byte[] buffer, LinkEmailRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static LinkEmailRequest Deserialize(global::System.IO.Stream stream, LinkEmailRequest instance)
		{
			while (true)
			{
				int num = stream.ReadByte();
				if (num == -1){
					break;
				}
				switch (num){
				default:
					// Any tag byte other than 10 is a key for another field. ReadKey may consume
					// more bytes for a multi-byte varint key, and SkipKey steps over the value
					// before the loop goes on.
					if (num != 10){
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
						uint field = key.Field;
						if (field == 0u)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
					}
					// A repeated field 1 is decoded into the object already held rather than
					// replacing it, so later occurrences merge into earlier ones.
					if (instance.NewCredentials == null)
						instance.NewCredentials = EmailPasswordData.DeserializeLengthDelimited(stream);
					else
						EmailPasswordData.DeserializeLengthDelimited(stream, instance.NewCredentials);
					// This break leaves only the switch, so the loop keeps reading keys until the
					// stream ends.
					break;
				}
			}
			return instance;
		}

		public static LinkEmailRequest DeserializeLengthDelimited(global::System.IO.Stream stream, LinkEmailRequest instance)
		{
			// Example: prefix 20 read when Position is then 2 gives end offset 22. The loop stops
			// at 22, and a nested read that overshoots makes the check below throw Read past max
			// limit.
			long length = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length)
			{
				int num = stream.ReadByte();
				if (num == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (num){
				default:
					if (num != 10){
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
						uint field = key.Field;
						if (field == 0u)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
					}
					if (instance.NewCredentials == null)
						instance.NewCredentials = EmailPasswordData.DeserializeLengthDelimited(stream);
					else
						EmailPasswordData.DeserializeLengthDelimited(stream, instance.NewCredentials);
					break;
				}
			}
			if (stream.Position != length)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		public static LinkEmailRequest DeserializeLength(global::System.IO.Stream stream, int length, LinkEmailRequest instance)
		{
			// The caller-given length bounds the read instead of a prefix; running out of stream
			// before the limit throws EndOfStreamException.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int num = stream.ReadByte();
				if (num == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (num){
				default:
					if (num != 10){
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
						uint field = key.Field;
						if (field == 0u)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
					}
					if (instance.NewCredentials == null)
						instance.NewCredentials = EmailPasswordData.DeserializeLengthDelimited(stream);
					else
						EmailPasswordData.DeserializeLengthDelimited(stream, instance.NewCredentials);
					break;
				}
			}
			if (stream.Position != limit)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		public byte[] ToBytes()
		{
			return LinkEmailRequest.SerializeToBytes(this);
		}

		public static void Serialize(global::System.IO.Stream stream, LinkEmailRequest instance)
		{
			// The scratch stream comes from the shared ProtocolParser.Stack and is pushed back at
			// the end so later serializations can reuse it.
			var msNewCre = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// A null NewCredentials throws before any byte is written to the output stream.
			if (instance.NewCredentials == null)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("NewCredentials is required by the proto specification.");

			stream.WriteByte(10);
			// Clears bytes left in the reused scratch stream so that only this nested message is
			// measured and copied.
			msNewCre.SetLength(0);
			EmailPasswordData.Serialize(msNewCre, instance.NewCredentials);
			// The nested bytes must exist before anything is written, because their length comes
			// first. For example, a 300-byte body is written as varint bytes 0xAC 0x02 followed by
			// the 300 bytes.
			var length = (uint)msNewCre.Length;
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
			msNewCre.WriteTo(stream);
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msNewCre);
		}

		public static byte[] SerializeToBytes(LinkEmailRequest instance){
			using (var ms = new global::System.IO.MemoryStream())
			{
				LinkEmailRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(global::System.IO.Stream stream, LinkEmailRequest instance)
		{
			// Serializes into a separate buffer first so the total size is known for the prefix.
			var data = LinkEmailRequest.SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
}

namespace Com.Elroria.Millennium.Protobuf.Account
{
	[Serializable]
	public class LinkEmailResponse:SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Optional field 1; when null it is neither written, and a decode that never sees tag 10
		/// leaves it null.
		/// </summary>
		public ErrorMessage Error;

		public LinkEmailResponse ()
		{
		}

		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer){ return Deserialize (buffer, this); }

		public static LinkEmailResponse Deserialize(global::System.IO.Stream stream){
			LinkEmailResponse instance = new LinkEmailResponse();
			LinkEmailResponse.Deserialize(stream, instance);
			return instance;
		}

		public static LinkEmailResponse DeserializeLengthDelimited(global::System.IO.Stream stream){
			LinkEmailResponse instance = new LinkEmailResponse();
			LinkEmailResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static LinkEmailResponse DeserializeLength(global::System.IO.Stream stream, int length){
			LinkEmailResponse instance = new LinkEmailResponse();
			LinkEmailResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static LinkEmailResponse Deserialize(byte[] buffer)
		{
			var instance = new LinkEmailResponse();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static LinkEmailResponse Deserialize(byte[] buffer, LinkEmailResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static LinkEmailResponse Deserialize(global::System.IO.Stream stream, LinkEmailResponse instance)
		{
			while (true)
			{
				int num = stream.ReadByte();
				if (num == -1){
					break;
				}
				switch (num){
				default:
					if (num != 10){
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
						uint field = key.Field;
						if (field == 0u)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
					}
					// As in the request, a second field 1 is decoded into the existing
					// ErrorMessage rather than a new one.
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					break;
				}
			}
			return instance;
		}

		public static LinkEmailResponse DeserializeLengthDelimited(global::System.IO.Stream stream, LinkEmailResponse instance)
		{
			// Bounded by the prefix length in the same way as the request's version; field 1 is
			// handled just as in the unbounded loop.
			long length = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length)
			{
				int num = stream.ReadByte();
				if (num == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (num){
				default:
					if (num != 10){
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
						uint field = key.Field;
						if (field == 0u)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
					}
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					break;
				}
			}
			if (stream.Position != length)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		public static LinkEmailResponse DeserializeLength(global::System.IO.Stream stream, int length, LinkEmailResponse instance)
		{
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int num = stream.ReadByte();
				if (num == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (num){
				default:
					if (num != 10){
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
						uint field = key.Field;
						if (field == 0u)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
					}
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					break;
				}
			}
			if (stream.Position != limit)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		public byte[] ToBytes()
		{
			return LinkEmailResponse.SerializeToBytes(this);
		}

		public static void Serialize(global::System.IO.Stream stream, LinkEmailResponse instance)
		{
			var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// Field 1 is written only when Error is set, so a response without an error serializes
			// to zero bytes.
			if (instance.Error != null){
				stream.WriteByte(10);
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				var length = (uint)msField.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
			// The scratch stream goes back on the stack whether or not it was used.
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(LinkEmailResponse instance){
			using (var ms = new global::System.IO.MemoryStream())
			{
				LinkEmailResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(global::System.IO.Stream stream, LinkEmailResponse instance)
		{
			var data = LinkEmailResponse.SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
}
