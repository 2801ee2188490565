/*
 * Encodes and decodes a reply with an optional nested ErrorMessage and a repeated list of 64-bit
 * bookmark ids. Each read path runs the same key-byte loop and stops at end of stream, at a length
 * taken from a varint prefix, or at a caller-supplied length. Serialize writes Error only when it
 * is set, using a scratch stream from ProtocolParser.Stack to measure it first. It then writes
 * each id as its own key and varint pair.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[global::System.Serializable]
	public class DeleteWorldMapBookmarksResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{

		/// <summary>
		/// Field 1, a length-delimited nested message. It stays null if the stream has no such
		/// field.
		/// </summary>
		public ErrorMessage Error;
		
		/// <summary>
		/// Field 2, repeated varints. Each value appears with its own key byte 16, one per id.
		/// </summary>
		public List<long> RemainingWorldMapBookmarkIds;
		
		public DeleteWorldMapBookmarksResponse()
		{
		}
		
		/// <summary>
		/// Decodes into this object, so ids already in the list remain and new ones are appended.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		public static DeleteWorldMapBookmarksResponse Deserialize(Stream stream)
		{
			DeleteWorldMapBookmarksResponse instance = new DeleteWorldMapBookmarksResponse();
			Deserialize(stream, instance);
			return instance;
		}

		public static DeleteWorldMapBookmarksResponse DeserializeLengthDelimited(Stream stream)
		{
			DeleteWorldMapBookmarksResponse instance = new DeleteWorldMapBookmarksResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static DeleteWorldMapBookmarksResponse DeserializeLength(Stream stream, int length)
		{
			DeleteWorldMapBookmarksResponse instance = new DeleteWorldMapBookmarksResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static DeleteWorldMapBookmarksResponse Deserialize(byte[] buffer)
		{
			DeleteWorldMapBookmarksResponse instance = new DeleteWorldMapBookmarksResponse();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static DeleteWorldMapBookmarksResponse Deserialize(byte[] buffer, DeleteWorldMapBookmarksResponse instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static DeleteWorldMapBookmarksResponse Deserialize(Stream stream, DeleteWorldMapBookmarksResponse instance)
		{
	// Guarantees a list exists, which may be empty, even when no ids are present. An existing list
	// is reused as is.
	if(instance.RemainingWorldMapBookmarkIds == null)
				instance.RemainingWorldMapBookmarkIds = new List<long>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
      			{
					// Key byte 10 is field 1 with length-delimited wire type, and 16 is field 2
					// with varint wire type.
					case 10:
						// A second occurrence of field 1 is decoded into the existing ErrorMessage
						// rather than replacing it, so the two are merged.
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 16:
						// Each key/value pair adds one id. For example, bytes 16 5 16 7 give [5,
						// 7].
						instance.RemainingWorldMapBookmarkIds.Add((long)ProtocolParser.ReadUInt64(stream));
						continue;
				}
      			
				// Other keys are fully decoded and their payload skipped. A key whose field number
				// is 0 aborts the read.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
      		}
			return instance;		
		}

		public static DeleteWorldMapBookmarksResponse DeserializeLengthDelimited(Stream stream, DeleteWorldMapBookmarksResponse instance)
		{
	if(instance.RemainingWorldMapBookmarkIds == null)
				instance.RemainingWorldMapBookmarkIds = new List<long>();
			long length = ProtocolParser.ReadUInt32(stream);
			// The stop point is absolute. For example, a prefix of 12 read when Position becomes 4
			// stops at 16.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					// Only an exact stop at the limit succeeds. An overrun shows the nested error
					// or a skipped field extended past the declared size.
					if(stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// End of stream before the limit means the message was cut short.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
      			{
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 16:
						instance.RemainingWorldMapBookmarkIds.Add((long)ProtocolParser.ReadUInt64(stream));
						continue;
				}
      			
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
      		}
			return instance;		
		}

		public static DeleteWorldMapBookmarksResponse DeserializeLength(Stream stream, int length, DeleteWorldMapBookmarksResponse instance)
		{
	if(instance.RemainingWorldMapBookmarkIds == null)
				instance.RemainingWorldMapBookmarkIds = new List<long>();
			// The length is given by the caller, so nothing is read as a prefix.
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
				// Same truncation rule as the prefixed loop.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
      			{
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 16:
						instance.RemainingWorldMapBookmarkIds.Add((long)ProtocolParser.ReadUInt64(stream));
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
		
		public static void Serialize(Stream stream, DeleteWorldMapBookmarksResponse instance)
		{
			// Borrowed for measuring Error. It is pushed back at the end even when Error is null.
			var codedOutputStream = ProtocolParser.Stack.Pop();

			if(instance.Error != null)
			{
				stream.WriteByte(10);
				// Emptying the shared scratch stream keeps bytes left by an earlier use out of
				// this message.
				codedOutputStream.SetLength(0);
				ErrorMessage.Serialize(codedOutputStream, instance.Error);
				// The nested size is known only after serializing into the scratch stream, and it
				// must precede the bytes.
				uint length = (uint)codedOutputStream.Length;
				ProtocolParser.WriteUInt32(stream, length);
				codedOutputStream.WriteTo(stream);
			}
			// A null list writes nothing, and so does an empty one. Either way it decodes back as
			// an empty list.
			if(instance.RemainingWorldMapBookmarkIds != null)
			foreach (var element in instance.RemainingWorldMapBookmarkIds)
			{
				// Ids are written one key each, matching what the reader's case 16 expects.
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)element);
			}
			ProtocolParser.Stack.Push(codedOutputStream);
		}

		
		public static byte[] SerializeToBytes(DeleteWorldMapBookmarksResponse instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		public static void SerializeLengthDelimited(Stream stream, DeleteWorldMapBookmarksResponse instance)
		{
			// Built fully in memory so the varint length can be written ahead of the body.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		

	}
	
}
