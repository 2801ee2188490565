/*
 * Holds a response whose only content is an optional ErrorMessage, and converts it to and from the
 * protocol buffer wire format. Reading runs either until the stream ends (Deserialize) or up to a
 * byte limit (DeserializeLength, which the length-delimited forms reach after reading a varint
 * length prefix). Field 1 is decoded as a nested length-delimited ErrorMessage; other fields are
 * skipped. Serialize writes that field only when Error is set, sizing it through a scratch stream
 * borrowed from ProtocolParser.Stack.
 */
#region Using Directives

using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

#endregion

namespace Com.Elroria.Millennium.Protobuf.Account
{
	[global::System.Serializable]
	public class ResendConfirmEmailResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Null means no error field: Serialize then writes nothing, and Deserialize leaves it null
		/// unless field 1 appears.
		/// </summary>
		public ErrorMessage Error;
		/// <summary>
		/// Parses the buffer into this object, merging with any Error already present, and returns
		/// this.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize (buffer, this); }

		public static ResendConfirmEmailResponse Deserialize (global::System.IO.Stream stream)
		{
			var instance = new ResendConfirmEmailResponse();
			Deserialize(stream, instance);
			return instance;
		}

		public static ResendConfirmEmailResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new ResendConfirmEmailResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static ResendConfirmEmailResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new ResendConfirmEmailResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static ResendConfirmEmailResponse Deserialize(byte[] buffer)
		{
			var instance = new ResendConfirmEmailResponse();
			using(var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static ResendConfirmEmailResponse Deserialize(byte[] buffer, ResendConfirmEmailResponse instance)
		{
			using(var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static ResendConfirmEmailResponse Deserialize(global::System.IO.Stream stream, ResendConfirmEmailResponse instance)
		{
			while (true)
			{
				int key_byte = stream.ReadByte();
				if (key_byte == -1)
					break;

				// Byte 10 is the key for field 1 with wire type 2, since (1 << 3) | 2 = 10; it is
				// checked directly so the usual case skips ReadKey.
				if (key_byte == 10)
				{
					// A repeated field 1 is merged into the existing ErrorMessage instead of
					// replacing it, following protobuf merge behaviour for embedded messages.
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
						// Unknown fields are stepped over by wire type so newer senders do not
						// break parsing.
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			
			return instance;
		}

		public static ResendConfirmEmailResponse DeserializeLengthDelimited(global::System.IO.Stream stream, ResendConfirmEmailResponse instance)
		{
			long len = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)len, instance);
		}

		public static ResendConfirmEmailResponse DeserializeLength(global::System.IO.Stream stream, int length, ResendConfirmEmailResponse instance)
		{
			// The message ends at Position + length, for example 10 + 4 = 14; reads must land
			// exactly there.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}

				int key_byte = stream.ReadByte();
				// End of stream before the limit means the declared length was larger than the
				// data.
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
		public static void Serialize(global::System.IO.Stream stream, ResendConfirmEmailResponse instance)
		{

			// Pop hands out a scratch MemoryStream that must be pushed back at the end so later
			// calls, including nested ones, can reuse it.
			var msField_tmp = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// SetLength(0) clears bytes left from an earlier use so the measured length covers
				// only this ErrorMessage.
				msField_tmp.SetLength(0);
				ErrorMessage.Serialize(msField_tmp, instance.Error);
				uint msField_tmp_len = (uint)msField_tmp.Length;
				// The length goes before the body: a 3-byte ErrorMessage is written as 10, 3, then
				// its 3 bytes.
				ProtocolParser.WriteUInt32 (stream, (uint)msField_tmp_len);
				msField_tmp.WriteTo (stream);
			}
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField_tmp);
		}
		#endregion
		
		public static byte[] SerializeToBytes(ResendConfirmEmailResponse instance)
		{
			using(var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, ResendConfirmEmailResponse instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			// The whole message is built first so its byte count can be written as a varint prefix
			// ahead of the body.
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
}
