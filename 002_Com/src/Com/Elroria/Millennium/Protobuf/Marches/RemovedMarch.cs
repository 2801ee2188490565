/*
 * Holds a march id and a removal reason as a protocol buffer message and converts it to and from
 * bytes or streams. Every read path ends in one of three parsing loops. The unbounded Deserialize
 * reads to end of stream, while DeserializeLength and DeserializeLengthDelimited stop at a
 * computed end offset and reject overruns. SerializeLengthDelimited puts a length in front of
 * Serialize's output so that DeserializeLengthDelimited can read it back from a shared stream.
 */
namespace Com.Elroria.Millennium.Protobuf.Marches
{
	[global::System.Serializable]
	public class RemovedMarch: SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, tag byte 8 (field number 1 shifted left three bits, varint wire type 0). It is
		/// written as its unsigned 64-bit reinterpretation, so a negative id takes ten bytes.
		/// </summary>
		public long MarchId = default(long);

		/// <summary>
		/// Field 2, tag byte 16 (2 shifted left three bits, varint). It is read by casting the
		/// varint, so a number with no named member is not rejected.
		/// </summary>
		public MarchRemovalReason Reason = default(MarchRemovalReason);

		public RemovedMarch()
		{
		}

		/// <summary>
		/// Parses buffer into this existing object; fields absent from the buffer keep their
		/// current values.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }
		public static RemovedMarch Deserialize(global::System.IO.Stream stream)
		{
			RemovedMarch instance = new RemovedMarch();
			Deserialize(stream, instance);
			return instance;
		}

		public static RemovedMarch DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			RemovedMarch instance = new RemovedMarch();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static RemovedMarch DeserializeLength(global::System.IO.Stream stream, int length)
		{
			RemovedMarch instance = new RemovedMarch();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static RemovedMarch Deserialize(byte[] buffer)
		{
			RemovedMarch instance = new RemovedMarch();
			using(var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static RemovedMarch Deserialize(byte[] buffer, RemovedMarch instance)
		{
			using(var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static RemovedMarch Deserialize(global::System.IO.Stream stream, RemovedMarch instance)
		{
			// Reads keys until ReadByte reports end of stream, so the message must fill the rest
			// of the stream. A field that appears twice overwrites the earlier value.
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch(keyByte)
				{
					case 8:
						instance.MarchId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.Reason = (MarchRemovalReason)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					// Any other key is decoded in full, since it may span several bytes, and its
					// value is skipped, so unknown fields are tolerated. Field number 0 is never
					// valid in protocol buffers and signals a corrupt stream.
					default:
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static RemovedMarch DeserializeLengthDelimited(global::System.IO.Stream stream, RemovedMarch instance)
		{
			// The varint prefix plus the position after it gives the absolute end offset. For
			// example, prefix 4 read from offset 0 leaves Position 1, which gives an end of 5.
			long pos = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			pos += stream.Position;
			while(stream.Position < pos)
			{
				int keyByte = stream.ReadByte();
				// Running out of data before the end offset means the message is truncated.
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 8:
						instance.MarchId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.Reason = (MarchRemovalReason)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			// A value that straddled the end offset leaves Position beyond it; this is rejected
			// rather than consuming bytes of the next message.
			if (stream.Position != pos)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			
			return instance;
		}

		public static RemovedMarch DeserializeLength(global::System.IO.Stream stream, int length, RemovedMarch instance)
		{
			// Same bounded loop as DeserializeLengthDelimited, but the caller supplies the length
			// instead of a prefix read from the stream.
			long pos = (long)stream.Position+length;
			while(stream.Position < pos)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 8:
						instance.MarchId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.Reason = (MarchRemovalReason)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			if (stream.Position != pos)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			
			return instance;
		}

		public byte[] ToBytes() { return SerializeToBytes(this); }
		public static void Serialize(global::System.IO.Stream stream, RemovedMarch instance)
		{
			var msField_1 = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// Both fields are written even when zero. For example, MarchId 5 and Reason 2 give the
			// bytes 08 05 10 02.
			stream.WriteByte((byte)8);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MarchId);
			stream.WriteByte((byte)16);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Reason);
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField_1);
		}

		public static byte[] SerializeToBytes(RemovedMarch instance)
		{
			using(var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Writes the byte count as a varint before the message so that a reader can tell where it
		/// ends among other data.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, RemovedMarch instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}

}
