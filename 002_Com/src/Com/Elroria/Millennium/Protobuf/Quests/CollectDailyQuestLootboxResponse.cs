/*
 * Holds the result of a collect call: an optional error plus three repeated lists of stat changes,
 * current inventory and reward, each entry an embedded message. Decoding sends tag bytes 10, 18,
 * 26 and 34, which are fields 1 to 4 with wire type 2, to the nested types'
 * DeserializeLengthDelimited, appending list items in arrival order and merging a repeated Error
 * into the one already read. The three Deserialize loops share that dispatch and differ only in
 * where they stop. Serialize writes each nested message into a scratch stream taken from
 * ProtocolParser.Stack so its length can go before its bytes, and pushes that stream back at the
 * end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Quests
{
	[Serializable]
	public class CollectDailyQuestLootboxResponse : IProtoBuf
	{
		/// <summary>
		/// Optional: stays null when field 1 is absent, and Serialize writes it only when set.
		/// </summary>
		public ErrorMessage Error;
		/// <summary>
		/// Repeated field 2; decoding appends, so reusing an instance keeps the earlier entries.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> ChangedStat;
		/// <summary>
		/// Repeated field 3, with the same append rule as ChangedStat.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> CurrentInventory;
		/// <summary>
		/// Repeated field 4; same element type as CurrentInventory but a different tag, so the two
		/// lists never mix.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> Reward;
		
		public CollectDailyQuestLootboxResponse()
		{
		}
		/// <summary>
		/// Decodes into this object, so lists already filled keep their items and gain the new
		/// ones.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return(CollectDailyQuestLootboxResponse.Deserialize(buffer,this));
		}
		
		public static CollectDailyQuestLootboxResponse Deserialize(Stream stream){
			CollectDailyQuestLootboxResponse instance = new CollectDailyQuestLootboxResponse();
			CollectDailyQuestLootboxResponse.Deserialize(stream, instance);
			return instance;
		}


		public static CollectDailyQuestLootboxResponse DeserializeLengthDelimited(Stream stream)
		{
			CollectDailyQuestLootboxResponse instance = new CollectDailyQuestLootboxResponse();
			CollectDailyQuestLootboxResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static CollectDailyQuestLootboxResponse DeserializeLength(Stream stream, int length)
		{
			CollectDailyQuestLootboxResponse instance = new CollectDailyQuestLootboxResponse();
			CollectDailyQuestLootboxResponse.DeserializeLength(stream, length, instance);
			return instance;
		}			
		
		public static CollectDailyQuestLootboxResponse Deserialize(byte[] buffer){
			CollectDailyQuestLootboxResponse instance = new CollectDailyQuestLootboxResponse();
			using (var ms = new MemoryStream(buffer))
				CollectDailyQuestLootboxResponse.Deserialize(ms, instance);
			return instance;
		}

		public static CollectDailyQuestLootboxResponse Deserialize(byte[] buffer, CollectDailyQuestLootboxResponse instance)
		{
			using(var ms = new MemoryStream(buffer))
				CollectDailyQuestLootboxResponse.Deserialize(ms, instance);
			return instance;
		}						

		public static CollectDailyQuestLootboxResponse Deserialize(Stream stream, CollectDailyQuestLootboxResponse instance)
		{
			// Lists are created before reading so the cases below can Add without null checks;
			// existing lists are kept, not cleared, and a message with no items still leaves empty
			// rather than null lists.
			if(instance.ChangedStat==null)
				instance.ChangedStat = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if(instance.CurrentInventory==null)
				instance.CurrentInventory = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.Reward==null)
				instance.Reward = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte) {
					case 10:
						// A second field 1 in the same input is merged into the first ErrorMessage
						// instead of replacing it, as protobuf does for a non-repeated embedded
						// message.
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						// Each item carries its own length prefix, so Stat's reader consumes
						// exactly one element and the loop resumes at the next tag.
						instance.ChangedStat.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.CurrentInventory.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.Reward.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
				}
				
				// Tags not matched above, including multi-byte keys, drop through to generic
				// skipping.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}

			return instance;
		}	

		public static CollectDailyQuestLootboxResponse DeserializeLengthDelimited(Stream stream, CollectDailyQuestLootboxResponse instance)
		{
			if(instance.ChangedStat==null)
				instance.ChangedStat = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if(instance.CurrentInventory==null)
				instance.CurrentInventory = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.Reward==null)
				instance.Reward = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// The prefix plus Position is the absolute end offset, so a prefix of 12 read at
			// Position 3 stops reading at 15.
			long length = ProtocolParser.ReadUInt32(stream);
			length += stream.Position;

			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch (keyByte) {
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.ChangedStat.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.CurrentInventory.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.Reward.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}

			// A nested item that read past the end mark is caught here.
			if(stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");

			return instance;
		}

		public static CollectDailyQuestLootboxResponse DeserializeLength(Stream stream, int length, CollectDailyQuestLootboxResponse instance)
		{
			if(instance.ChangedStat==null)
				instance.ChangedStat = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if(instance.CurrentInventory==null)
				instance.CurrentInventory = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.Reward==null)
				instance.Reward = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// The caller's length counts from the current Position; no prefix is read.
			long limit = stream.Position + length;
			
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch (keyByte) {
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.ChangedStat.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.CurrentInventory.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.Reward.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}

			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");

			return instance;
		}

		public byte[] ToBytes()
		{
			return CollectDailyQuestLootboxResponse.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, CollectDailyQuestLootboxResponse instance)
		{
			// msField is the scratch stream for every nested message below; it is reused, so each
			// message is truncated into it and copied out before the next.
			var msField = ProtocolParser.Stack.Pop();

			if(instance.Error != null)
			{
				stream.WriteByte(10);
				// Truncating drops the previous field's bytes; without it the length would include
				// stale data.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				// The length is known only after the nested message is in msField: a 7-byte Error
				// yields 10, then 7, then those 7 bytes.
				uint ErrorMessageKeyLength = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, ErrorMessageKeyLength);
				msField.WriteTo(stream);
			}
			// Null lists are skipped and an empty list writes nothing, so either way decoding
			// gives back an empty list.
			if (instance.ChangedStat != null)
				foreach(var ChangedStatKeyItem in instance.ChangedStat)
				{
					stream.WriteByte(18);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, ChangedStatKeyItem);
					uint ChangedStatKeyItemKeyLength = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, ChangedStatKeyItemKeyLength);
					msField.WriteTo(stream);
				}
			if (instance.CurrentInventory != null)
				foreach(var CurrentInventoryKeyItem in instance.CurrentInventory)
				{
					// Inventory and reward both hold Quantity items; only the tag byte, 26 or 34,
					// tells them apart on the wire.
					stream.WriteByte(26);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, CurrentInventoryKeyItem);
					uint CurrentInventoryKeyItemKeyLength = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, CurrentInventoryKeyItemKeyLength);
					msField.WriteTo(stream);
				}
			if (instance.Reward != null)
				foreach(var RewardKeyItem in instance.Reward)
				{
					stream.WriteByte(34);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, RewardKeyItem);
					uint RewardKeyItemKeyLength = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, RewardKeyItemKeyLength);
					msField.WriteTo(stream);
				}
			
			// Pushing the scratch stream back lets later Serialize calls take it again.
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(CollectDailyQuestLootboxResponse instance)
		{
			using(var ms = new MemoryStream())
			{
				CollectDailyQuestLootboxResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

			public static void SerializeLengthDelimited(Stream stream, CollectDailyQuestLootboxResponse instance)
		{
			// The whole message is buffered first because its length prefix must come before it.
			byte[] buffer = CollectDailyQuestLootboxResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
}
