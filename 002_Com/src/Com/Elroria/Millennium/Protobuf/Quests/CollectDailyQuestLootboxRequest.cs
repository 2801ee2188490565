/*
 * Represents a request message with no fields, so its only work is framing. Reading walks the
 * input key by key and discards each field it finds, stopping at end of stream, after as many
 * bytes as a varint prefix states, or after a byte count the caller supplies. Writing produces no
 * body at all, so the length-delimited form is just a prefix of 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Quests
{
	[Serializable]
	public class CollectDailyQuestLootboxRequest : IProtoBuf
	{
		
		public CollectDailyQuestLootboxRequest()
		{
		}
		/// <summary>
		/// Decodes into this instance and returns it; as no field is stored, the call only checks
		/// that the buffer is well formed.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return(CollectDailyQuestLootboxRequest.Deserialize(buffer,this));
		}
		
		public static CollectDailyQuestLootboxRequest Deserialize(Stream stream){
			CollectDailyQuestLootboxRequest instance = new CollectDailyQuestLootboxRequest();
			CollectDailyQuestLootboxRequest.Deserialize(stream, instance);
			return instance;
		}


		public static CollectDailyQuestLootboxRequest DeserializeLengthDelimited(Stream stream)
		{
			CollectDailyQuestLootboxRequest instance = new CollectDailyQuestLootboxRequest();
			CollectDailyQuestLootboxRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static CollectDailyQuestLootboxRequest DeserializeLength(Stream stream, int length)
		{
			CollectDailyQuestLootboxRequest instance = new CollectDailyQuestLootboxRequest();
			CollectDailyQuestLootboxRequest.DeserializeLength(stream, length, instance);
			return instance;
		}			
		
		public static CollectDailyQuestLootboxRequest Deserialize(byte[] buffer){
			CollectDailyQuestLootboxRequest instance = new CollectDailyQuestLootboxRequest();
			using (var ms = new MemoryStream(buffer))
				CollectDailyQuestLootboxRequest.Deserialize(ms, instance);
			return instance;
		}

		public static CollectDailyQuestLootboxRequest Deserialize(byte[] buffer, CollectDailyQuestLootboxRequest instance)
		{
			using(var ms = new MemoryStream(buffer))
				CollectDailyQuestLootboxRequest.Deserialize(ms, instance);
			return instance;
		}						

		public static CollectDailyQuestLootboxRequest Deserialize(Stream stream, CollectDailyQuestLootboxRequest instance)
		{
			// Stops only when ReadByte reports end of stream, so all remaining bytes are taken as
			// one message.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				// Field number 0 is never valid in protobuf, so a key decoding to it means the
				// reader is out of step with the data.
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}

			return instance;
		}	

		public static CollectDailyQuestLootboxRequest DeserializeLengthDelimited(Stream stream, CollectDailyQuestLootboxRequest instance)
		{
			// The prefix counts the bytes after itself; adding Position turns it into an absolute
			// offset, so a prefix of 0 read at Position 1 ends the loop at once.
			long length = ProtocolParser.ReadUInt32(stream);
			length += stream.Position;

			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}

			if(stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");

			return instance;
		}

		public static CollectDailyQuestLootboxRequest DeserializeLength(Stream stream, int length, CollectDailyQuestLootboxRequest instance)
		{
			// The caller's length is measured from wherever the stream stands now.
			long limit = stream.Position + length;
			
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}

			// Landing beyond the limit means a skipped value straddled it.
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");

			return instance;
		}

		public byte[] ToBytes()
		{
			return CollectDailyQuestLootboxRequest.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, CollectDailyQuestLootboxRequest instance)
		{
			var msField = ProtocolParser.Stack.Pop();

			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(CollectDailyQuestLootboxRequest instance)
		{
			using(var ms = new MemoryStream())
			{
				CollectDailyQuestLootboxRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

			public static void SerializeLengthDelimited(Stream stream, CollectDailyQuestLootboxRequest instance)
		{
			// SerializeToBytes yields an empty array here, so the prefix written is 0 and no body
			// follows.
			byte[] buffer = CollectDailyQuestLootboxRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
}
