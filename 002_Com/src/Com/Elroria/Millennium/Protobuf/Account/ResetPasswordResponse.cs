/*
 * Represents a response that may carry an ErrorMessage, with parsing and writing in protocol
 * buffer form. Parsing either consumes the stream to its end (Deserialize) or stops at a byte
 * limit (DeserializeLength), and the length-delimited forms read a varint prefix before delegating
 * to DeserializeLength. Only field 1, a length-delimited ErrorMessage, is recognised; anything
 * else is skipped. On output, Error is written only when non-null, measured in a scratch stream
 * from ProtocolParser.Stack before its length and bytes are copied out.
 */
#region Using Directives

using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

#endregion

namespace Com.Elroria.Millennium.Protobuf.Account
{
	[global::System.Serializable]
	public class ResetPasswordResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Left null when the message carries no field 1; a null value makes Serialize produce an
		/// empty message.
		/// </summary>
		public ErrorMessage Error;
		/// <summary>
		/// Fills this object from the buffer, merging into an existing Error, and returns this.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize (buffer, this); }

		public static ResetPasswordResponse Deserialize (global::System.IO.Stream stream)
		{
			var instance = new ResetPasswordResponse();
			Deserialize(stream, instance);
			return instance;
		}

		public static ResetPasswordResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new ResetPasswordResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static ResetPasswordResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new ResetPasswordResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static ResetPasswordResponse Deserialize(byte[] buffer)
		{
			var instance = new ResetPasswordResponse();
			using(var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static ResetPasswordResponse Deserialize(byte[] buffer, ResetPasswordResponse instance)
		{
			using(var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static ResetPasswordResponse Deserialize(global::System.IO.Stream stream, ResetPasswordResponse instance)
		{
			while (true)
			{
				// -1 from ReadByte is the only way this loop ends without an exception, so the
				// message must fill the rest of the stream.
				int key_byte = stream.ReadByte();
				if (key_byte == -1)
					break;

				// 10 encodes field 1 with wire type 2 (length-delimited), so the nested message
				// follows as a varint length and body.
				if (key_byte == 10)
				{
					// Reusing an existing Error means a second field 1 updates the same object
					// rather than discarding the first.
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				}

				var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key_byte, stream);
				switch (key.Field)
				{
					// Field 0 never appears in valid protobuf data, so parsing stops here.
					case 0: throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					default:
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			
			return instance;
		}

		public static ResetPasswordResponse DeserializeLengthDelimited(global::System.IO.Stream stream, ResetPasswordResponse instance)
		{
			long len = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)len, instance);
		}

		public static ResetPasswordResponse DeserializeLength(global::System.IO.Stream stream, int length, ResetPasswordResponse instance)
		{
			// Requires a stream with a usable Position; a length of 0 makes limit equal Position
			// and returns at once with nothing read.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					// Overshooting the limit means a nested value claimed more bytes than the
					// enclosing length allowed.
					if (stream.Position == limit)
						break;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}

				int key_byte = stream.ReadByte();
				// Hitting end of stream inside a bounded message is an error here.
				if (key_byte == -1)
					throw new global::System.IO.EndOfStreamException();

				if (key_byte == 10)
				{
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				}

				var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key_byte, stream);
				switch (key.Field)
				{
					case 0: throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					default:
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			
			return instance;
		}
		public byte[] ToBytes() { return SerializeToBytes(this); }

		#region Generated Serialize methods 
		public static void Serialize(global::System.IO.Stream stream, ResetPasswordResponse instance)
		{

			// The borrowed scratch stream must go back onto ProtocolParser.Stack at the end for
			// reuse by later serialisations.
			var msField_tmp = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Resetting the length discards bytes from a previous use so only this
				// ErrorMessage is counted.
				msField_tmp.SetLength(0);
				ErrorMessage.Serialize(msField_tmp, instance.Error);
				uint msField_tmp_len = (uint)msField_tmp.Length;
				// Length precedes body: an ErrorMessage of 5 bytes is written as 10, 5, then those
				// 5 bytes.
				ProtocolParser.WriteUInt32 (stream, (uint)msField_tmp_len);
				msField_tmp.WriteTo (stream);
			}
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField_tmp);
		}
		#endregion
		
		public static byte[] SerializeToBytes(ResetPasswordResponse instance)
		{
			using(var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, ResetPasswordResponse instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			// The prefix is the varint of the body length, which is 0 when Error is null.
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
}
