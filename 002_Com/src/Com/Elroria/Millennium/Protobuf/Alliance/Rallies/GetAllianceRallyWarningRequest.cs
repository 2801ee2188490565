/*
 * Represents a message with no fields of its own. Reading consumes and discards whatever fields
 * the input holds, and writing produces no bytes. It has the same three read framings as the other
 * messages: to end of stream, after a varint length prefix, or for a length the caller gives. It
 * also has byte-array wrappers and the IProtoBuf members ToObject and ToBytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Alliance.Rallies
{
	[global::System.Serializable]
	public partial class GetAllianceRallyWarningRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		public GetAllianceRallyWarningRequest() {
		}
		public IProtoBuf ToObject(byte[] buffer) {
			// Returns this same instance; with no fields, parsing only checks the keys and skips
			// their values.
			return  Deserialize(buffer, this); 
		}
		public static GetAllianceRallyWarningRequest Deserialize(Stream stream)
		{
			var instance = new GetAllianceRallyWarningRequest();
			Deserialize(stream, instance);
			return instance;
		}
		public static GetAllianceRallyWarningRequest DeserializeLengthDelimited(Stream stream)
		{
			GetAllianceRallyWarningRequest instance = new GetAllianceRallyWarningRequest();
			GetAllianceRallyWarningRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static GetAllianceRallyWarningRequest DeserializeLength(Stream stream, int length)
		{
			GetAllianceRallyWarningRequest instance = new GetAllianceRallyWarningRequest();
			GetAllianceRallyWarningRequest.DeserializeLength(stream, length, instance);
			return instance;
		}
		public static GetAllianceRallyWarningRequest Deserialize(byte[] buffer)
		{
			GetAllianceRallyWarningRequest instance = new GetAllianceRallyWarningRequest();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static GetAllianceRallyWarningRequest Deserialize(byte[] buffer, GetAllianceRallyWarningRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static GetAllianceRallyWarningRequest Deserialize(Stream stream, GetAllianceRallyWarningRequest instance)
		{
			// Reads until ReadByte returns -1, so the whole rest of the stream is consumed.
			while (true)
			{
				int num = stream.ReadByte();
				if (num == -1)
				{
					break;
				}
				// No field number is recognised, so every key is skipped; only a key with field
				// number 0 stops the read with an exception.
				Key key = ProtocolParser.ReadKey((byte)num, stream);
				uint field = key.Field;
				if (field == 0u)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		public static GetAllianceRallyWarningRequest DeserializeLengthDelimited(Stream stream, GetAllianceRallyWarningRequest instance)
		{
			// The prefix gives the body length, and adding the current Position turns it into an
			// absolute end mark, so the stream's Position must be readable. A zero prefix, which
			// is what SerializeLengthDelimited writes for this message, means the loop does not
			// run.
			long num = (long) ProtocolParser.ReadUInt32(stream);
			num += stream.Position;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				Key key = ProtocolParser.ReadKey((byte)num2, stream);
				uint field = key.Field;
				if (field == 0u)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			// A skipped field that extends past the end mark is caught here; a stream that ends
			// before the mark throws EndOfStreamException in the loop.
			if (stream.Position != num)
			{
				throw new ProtocolBufferException("Read past max limit");
			}
			return instance;
		}
		public static GetAllianceRallyWarningRequest DeserializeLength(Stream stream, int length, GetAllianceRallyWarningRequest instance)
		{
			// The caller's length replaces the prefix; a length of 0 reads nothing and returns at
			// once.
			long num = stream.Position + (long) length;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				Key key = ProtocolParser.ReadKey((byte)num2, stream);
				uint field = key.Field;
				if (field == 0u)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position != num)
			{
				throw new ProtocolBufferException("Read past max limit");
			}
			return instance;
		}
		public byte[] ToBytes()
		{
			return GetAllianceRallyWarningRequest.SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, GetAllianceRallyWarningRequest instance)
		{
			// Nothing is written: the scratch stream is only popped and pushed back, so
			// ProtocolParser's stack is left as it was.
			MemoryStream stream2 = ProtocolParser.Stack.Pop();
			ProtocolParser.Stack.Push(stream2);
		}
		/// <summary>
		/// Returns an empty array every time, since Serialize writes nothing.
		/// </summary>
		public static byte[] SerializeToBytes(GetAllianceRallyWarningRequest instance)
		{
			byte[] result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				GetAllianceRallyWarningRequest.Serialize(memoryStream, instance);
				result = memoryStream.ToArray();
			}
			return result;
		}
		public static void SerializeLengthDelimited(Stream stream, GetAllianceRallyWarningRequest instance)
		{
			// On the wire this is a single 0 byte, the varint length of an empty body.
			byte[] array = GetAllianceRallyWarningRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)array.Length);
			stream.Write(array, 0, array.Length);
		}
	}
}
