/*
 * Reads and writes a protocol buffers message that has no fields of its own. Every decoder reads
 * each key and skips its value, so any input gives an empty instance. The one exception is a key
 * with field number 0, which throws. Serialize emits no bytes, so SerializeToBytes returns an
 * empty array and SerializeLengthDelimited writes only the length byte 0. The byte[] and
 * instance-creating overloads all feed into three stream decoders: read to end of stream, read a
 * length prefix, or read a caller-given length.
 */
using System;
using System.Collections.Generic;

namespace Com.Elroria.Millennium.Protobuf.Account
{
	[Serializable]
	public class LoginInDifferentPlaceUpdateNotice:SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		public LoginInDifferentPlaceUpdateNotice ()
		{
		}

		/// <summary>
		/// Decodes the buffer into this instance and returns it; with no fields to fill, the object
		/// comes back unchanged.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer){ return Deserialize (buffer, this); }

		public static LoginInDifferentPlaceUpdateNotice Deserialize(global::System.IO.Stream stream){
			LoginInDifferentPlaceUpdateNotice instance = new LoginInDifferentPlaceUpdateNotice();
			LoginInDifferentPlaceUpdateNotice.Deserialize(stream, instance);
			return instance;
		}

		public static LoginInDifferentPlaceUpdateNotice DeserializeLengthDelimited(global::System.IO.Stream stream){
			LoginInDifferentPlaceUpdateNotice instance = new LoginInDifferentPlaceUpdateNotice();
			LoginInDifferentPlaceUpdateNotice.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static LoginInDifferentPlaceUpdateNotice DeserializeLength(global::System.IO.Stream stream, int length){
			LoginInDifferentPlaceUpdateNotice instance = new LoginInDifferentPlaceUpdateNotice();
			LoginInDifferentPlaceUpdateNotice.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static LoginInDifferentPlaceUpdateNotice Deserialize(byte[] buffer)
		{
			var instance = new LoginInDifferentPlaceUpdateNotice();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static LoginInDifferentPlaceUpdateNotice Deserialize(byte[] buffer, LoginInDifferentPlaceUpdateNotice instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static LoginInDifferentPlaceUpdateNotice Deserialize(global::System.IO.Stream stream, LoginInDifferentPlaceUpdateNotice instance)
		{
			// Runs until ReadByte returns -1, which here is the normal end of the message and not
			// an error.
			while (true)
			{
				int num = stream.ReadByte();
				if (num == -1){
					break;
				}
				switch (num){
				default:
					// ReadKey joins this first byte with any further varint bytes to get the field
					// number and wire type; SkipKey then uses the wire type to step over the
					// value.
					SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
					uint field = key.Field;
					if (field == 0u)
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					break;
				}
			}
			return instance;
		}

		public static LoginInDifferentPlaceUpdateNotice DeserializeLengthDelimited(global::System.IO.Stream stream, LoginInDifferentPlaceUpdateNotice instance)
		{
			// The varint prefix gives the body size, and adding the current Position turns it into
			// an absolute end offset. For example, prefix 4 read when Position is then 1 gives an
			// end of 5. The stream must support Position.
			long length = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length)
			{
				int num = stream.ReadByte();
				if (num == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (num){
				default:
					SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
					uint field = key.Field;
					if (field == 0u)
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					break;
				}
			}
			// A skipped value that ran past the end offset leaves Position beyond it. This check
			// reports that instead of letting the read run on into the next message.
			if (stream.Position != length)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		public static LoginInDifferentPlaceUpdateNotice DeserializeLength(global::System.IO.Stream stream, int length, LoginInDifferentPlaceUpdateNotice instance)
		{
			// Same bounded loop as the length-prefixed form, but the byte count comes from the
			// caller; a stream that ends early throws EndOfStreamException.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int num = stream.ReadByte();
				if (num == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (num){
				default:
					SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
					uint field = key.Field;
					if (field == 0u)
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					break;
				}
			}
			if (stream.Position != limit)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		public byte[] ToBytes()
		{
			return LoginInDifferentPlaceUpdateNotice.SerializeToBytes(this);
		}

		public static void Serialize(global::System.IO.Stream stream, LoginInDifferentPlaceUpdateNotice instance)
		{
			// Takes a scratch stream from the shared parser stack and puts it straight back
			// without writing, so the output stays zero bytes.
			var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(LoginInDifferentPlaceUpdateNotice instance){
			using (var ms = new global::System.IO.MemoryStream())
			{
				LoginInDifferentPlaceUpdateNotice.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(global::System.IO.Stream stream, LoginInDifferentPlaceUpdateNotice instance)
		{
			var data = LoginInDifferentPlaceUpdateNotice.SerializeToBytes(instance);
			// The varint body length goes first; for this message that is the single byte 0 with
			// no body after it.
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
}
