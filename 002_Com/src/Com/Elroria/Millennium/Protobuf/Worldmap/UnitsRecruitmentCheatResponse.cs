/*
 * Carries an optional ErrorMessage as field 1 of a protocol buffer message and converts it to and
 * from bytes. The readers recognise key 10 (field 1, length-delimited), decode the nested
 * ErrorMessage from its own length prefix, and skip every other field. The writer serializes the
 * ErrorMessage into a scratch stream borrowed from ProtocolParser.Stack to learn its size, then
 * writes the key, the length and the bytes. A null Error produces no bytes at all, and decoding
 * empty input leaves Error null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[global::System.Serializable]
	public class UnitsRecruitmentCheatResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		public ErrorMessage Error;
		
		/// <summary>
		/// Decodes into this object and returns it; an existing Error is merged into rather than
		/// replaced.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return UnitsRecruitmentCheatResponse.Deserialize(buffer, this);
		}
		
		public static UnitsRecruitmentCheatResponse Deserialize(System.IO.Stream stream)
		{
			UnitsRecruitmentCheatResponse instance = new UnitsRecruitmentCheatResponse();
			UnitsRecruitmentCheatResponse.Deserialize(stream, instance);
			return instance;
		}
		
		public static UnitsRecruitmentCheatResponse DeserializeLengthDelimited(System.IO.Stream stream)
		{
			UnitsRecruitmentCheatResponse instance = new UnitsRecruitmentCheatResponse();
			UnitsRecruitmentCheatResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static UnitsRecruitmentCheatResponse DeserializeLength(System.IO.Stream stream, int length)
		{
			UnitsRecruitmentCheatResponse instance = new UnitsRecruitmentCheatResponse();
			UnitsRecruitmentCheatResponse.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static UnitsRecruitmentCheatResponse Deserialize(byte[] buffer)
		{
			UnitsRecruitmentCheatResponse instance = new UnitsRecruitmentCheatResponse();
			using (var ms = new System.IO.MemoryStream(buffer))
				UnitsRecruitmentCheatResponse.Deserialize(ms, instance);
			return instance;
		}

		public static UnitsRecruitmentCheatResponse Deserialize(byte[] buffer, UnitsRecruitmentCheatResponse instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				UnitsRecruitmentCheatResponse.Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Stops quietly at the end of the stream, so an empty buffer yields an object whose Error
		/// is null.
		/// </summary>
		public static UnitsRecruitmentCheatResponse Deserialize(System.IO.Stream stream, UnitsRecruitmentCheatResponse instance)
		{
			while (true)
			{
				int b = stream.ReadByte();
				if (b == -1)
					break;
				switch (b)
				{
					case 10:
					{
						// A second field 1 in the same input merges into the ErrorMessage created
						// by the first.
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					}
				}
				// Any other key is read in full and its value skipped; a field number of 0 means
				// the bytes are not a valid key and aborts the read.
				var key = ProtocolParser.ReadKey((byte)b, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static UnitsRecruitmentCheatResponse DeserializeLengthDelimited(System.IO.Stream stream, UnitsRecruitmentCheatResponse instance)
		{
			// The varint prefix bounds the body: reading stops exactly at Position + length,
			// overshooting throws, and running out of stream before the limit throws
			// EndOfStreamException.
			long length = (long)ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int b = stream.ReadByte();
				if (b == -1)
					throw new EndOfStreamException();
				switch (b)
				{
					case 10:
					{
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					}
				}
				var key = ProtocolParser.ReadKey((byte)b, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static UnitsRecruitmentCheatResponse DeserializeLength(System.IO.Stream stream, int length, UnitsRecruitmentCheatResponse instance)
		{
			// Uses the same bounded loop, but the body length comes from the caller instead of
			// from a prefix.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int b = stream.ReadByte();
				if (b == -1)
					throw new EndOfStreamException();
				switch (b)
				{
					case 10:
					{
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					}
				}
				var key = ProtocolParser.ReadKey((byte)b, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		public byte[] ToBytes()
		{
			return UnitsRecruitmentCheatResponse.SerializeToBytes(this);
		}
		
		public static void Serialize(System.IO.Stream stream, UnitsRecruitmentCheatResponse instance)
		{
			// The scratch stream is borrowed even when Error is null and is pushed back at the end
			// in both cases.
			var msField = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Clearing the borrowed stream drops bytes left from any earlier use. Example: an
				// ErrorMessage that encodes to 12 bytes gives the output 10, 12, then those 12
				// bytes.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				uint msKey_length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, msKey_length);
				msField.WriteTo(stream);
			}
			ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(UnitsRecruitmentCheatResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				UnitsRecruitmentCheatResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Serializes to an array first to know the body size, then writes that size as a varint
		/// prefix; a null Error gives a prefix of 0 and no body.
		/// </summary>
		public static void SerializeLengthDelimited(System.IO.Stream stream, UnitsRecruitmentCheatResponse instance)
		{
			byte[] buffer = UnitsRecruitmentCheatResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
