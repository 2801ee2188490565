/*
 * Encodes and decodes a message pairing an integer id with a list of DeploymentStatData entries.
 * All the read paths share the same loop, which dispatches on the key byte and differs only in how
 * the end is found. The end is either end of stream, a varint length prefix, or a length supplied
 * by the caller. Writing mirrors reading: field 1 as a varint, then each nested entry
 * length-prefixed through a scratch stream taken from ProtocolParser.Stack and returned
 * afterwards.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Marches
{
	[global::System.Serializable]
	public class DeploymentData : SilentOrbit.ProtocolBuffers.IProtoBuf
	{

		/// <summary>
		/// Field 1, a varint. It is written unconditionally, including 0.
		/// </summary>
		public int WodId;
		
		/// <summary>
		/// Field 2, repeated nested DeploymentStatData messages. Each occurrence in the stream adds
		/// one entry.
		/// </summary>
		public List<DeploymentStatData> StatData;
		
		public DeploymentData()
		{
		}
		
		/// <summary>
		/// Fills this same object, so calling it twice accumulates StatData entries from both
		/// buffers while WodId takes the last value seen.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		public static DeploymentData Deserialize(Stream stream)
		{
			DeploymentData instance = new DeploymentData();
			Deserialize(stream, instance);
			return instance;
		}

		public static DeploymentData DeserializeLengthDelimited(Stream stream)
		{
			DeploymentData instance = new DeploymentData();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static DeploymentData DeserializeLength(Stream stream, int length)
		{
			DeploymentData instance = new DeploymentData();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static DeploymentData Deserialize(byte[] buffer)
		{
			DeploymentData instance = new DeploymentData();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static DeploymentData Deserialize(byte[] buffer, DeploymentData instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static DeploymentData Deserialize(Stream stream, DeploymentData instance)
		{
	// The list is made only when missing. Decoding into a reused instance appends to its old
	// entries.
	if(instance.StatData == null)
				instance.StatData = new List<DeploymentStatData>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
      			{
					case 8:
						// The varint is read as 64 bits and truncated to int. For example, -1 is
						// written as 0xFFFFFFFFFFFFFFFF, which is 10 bytes, and truncates back to
						// -1.
						instance.WodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						// Each nested entry reads its own length prefix, so this loop resumes
						// right after that entry's bytes.
						instance.StatData.Add(DeploymentStatData.DeserializeLengthDelimited(stream));
						continue;
				}
      			
				// Keys other than 8 and 18 are decoded as full varints and their payload is
				// skipped according to the wire type. Field number 0 is never valid in protobuf.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
      		}
			return instance;		
		}

		public static DeploymentData DeserializeLengthDelimited(Stream stream, DeploymentData instance)
		{
	if(instance.StatData == null)
				instance.StatData = new List<DeploymentStatData>();
			long length = ProtocolParser.ReadUInt32(stream);
			// The bound is absolute within the stream, so nested reads that leave Position past it
			// are detected on the next pass.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					// Stopping exactly at the limit is the only successful exit.
					if(stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
      			{
					case 8:
						instance.WodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.StatData.Add(DeploymentStatData.DeserializeLengthDelimited(stream));
						continue;
				}
      			
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
      		}
			return instance;		
		}

		public static DeploymentData DeserializeLength(Stream stream, int length, DeploymentData instance)
		{
	if(instance.StatData == null)
				instance.StatData = new List<DeploymentStatData>();
			// Same bounded loop as above, but the byte count comes from the caller instead of the
			// stream.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Premature end of stream inside the bound is an error here.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
      			{
					case 8:
						instance.WodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.StatData.Add(DeploymentStatData.DeserializeLengthDelimited(stream));
						continue;
				}
      			
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
      		}
			return instance;		
		}
		public byte[] ToBytes()
		{
			
			return SerializeToBytes(this);
		}
		
		public static void Serialize(Stream stream, DeploymentData instance)
		{
			// Scratch stream for measuring each nested entry. It must be pushed back at the end so
			// the shared stack does not run dry.
			var codedOutputStream = ProtocolParser.Stack.Pop();

			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.WodId);
			if(instance.StatData != null)
			foreach (var element in instance.StatData)
			{
				stream.WriteByte(18);
				// Clearing it before each element keeps the previous entry's bytes out of this
				// one's length and body.
				codedOutputStream.SetLength(0);
				DeploymentStatData.Serialize(codedOutputStream, element);
				// The measured size becomes the varint prefix written before the nested bytes.
				uint length = (uint)codedOutputStream.Length;
				ProtocolParser.WriteUInt32(stream, length);
				codedOutputStream.WriteTo(stream);
			}
			ProtocolParser.Stack.Push(codedOutputStream);
		}

		
		public static byte[] SerializeToBytes(DeploymentData instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		public static void SerializeLengthDelimited(Stream stream, DeploymentData instance)
		{
			// The whole message is built in memory first so its exact length can precede it.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		

	}
	
}
