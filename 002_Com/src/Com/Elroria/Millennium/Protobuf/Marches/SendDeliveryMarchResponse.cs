/*
 * Converts a delivery march response between .NET objects and the protocol buffers wire format.
 * The message holds an optional error, an optional march, two repeated nested lists and a varint
 * shield counter. Three stream readers share the same key dispatch and differ only in where they
 * stop: at end of stream, at a varint length read first, or at a length the caller gives. Each
 * reader merges into the instance it is given, so nested messages are updated in place and list
 * entries are appended. Serialize writes fields in field-number order and borrows a scratch buffer
 * from ProtocolParser.Stack to measure each nested message before writing its length.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace Com.Elroria.Millennium.Protobuf.Marches
{
	[Serializable]
	public class SendDeliveryMarchResponse : IProtoBuf
	{
		public ErrorMessage Error; // field order = 1

		public March March; // field order = 2

		public List<Quantity> UnitList; // field order = 3

		public List<Stat> RemainingAmountOfResourcesOnBase; // field order = 4

		/// <summary>
		/// Serialize writes this field every time, even when it is zero, so an encoded response
		/// always ends with key 40 and at least one varint byte.
		/// </summary>
		public long ShieldSecondsRemaining; // field order = 5

		/// <summary>
		/// Parses into this object rather than a new one, so lists that already hold entries keep
		/// them and gain the decoded ones; calling this twice with the same bytes doubles each
		/// list.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return SendDeliveryMarchResponse.Deserialize(buffer, this);
		}

		/// <summary>
		/// Reads until the stream reports its end, so the stream must contain this one message and
		/// nothing after it.
		/// </summary>
		public static SendDeliveryMarchResponse Deserialize(Stream stream)
		{
			SendDeliveryMarchResponse instance = new SendDeliveryMarchResponse();
			SendDeliveryMarchResponse.Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Expects a varint byte count in front of the message body, in the form
		/// SerializeLengthDelimited writes.
		/// </summary>
		public static SendDeliveryMarchResponse DeserializeLengthDelimited(Stream stream)
		{
			SendDeliveryMarchResponse instance = new SendDeliveryMarchResponse();
			SendDeliveryMarchResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static SendDeliveryMarchResponse DeserializeLength(Stream stream, int length)
		{
			SendDeliveryMarchResponse instance = new SendDeliveryMarchResponse();
			SendDeliveryMarchResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static SendDeliveryMarchResponse Deserialize(byte[] buffer)
		{
			SendDeliveryMarchResponse instance = new SendDeliveryMarchResponse();
			using (MemoryStream ms = new MemoryStream(buffer))
				SendDeliveryMarchResponse.Deserialize(ms, instance);
			return instance;
		}

		public static SendDeliveryMarchResponse Deserialize(byte[] buffer, SendDeliveryMarchResponse instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
				SendDeliveryMarchResponse.Deserialize(ms, instance);
			return instance;
		}

		public static SendDeliveryMarchResponse Deserialize(Stream stream, SendDeliveryMarchResponse instance)
		{
			// Both lists are created here if null so the repeated-field cases can append without
			// checks.
			if(instance.UnitList == null)
				instance.UnitList = new List<Quantity>();
			if(instance.RemainingAmountOfResourcesOnBase == null)
				instance.RemainingAmountOfResourcesOnBase = new List<Stat>();
			while (true)
			{
				// A single byte is read as the key. Every known key here is below 128, so one
				// varint byte is the whole key, and each key equals the field number shifted left
				// three bits plus the wire type.
				int key = stream.ReadByte();
				// Ending exactly at a key boundary is the normal finish for an unframed message.
				if (key == -1)
				{
					break;
				}
				switch (key)
				{
					// Key 10 is field 1 with wire type 2. A second occurrence merges into the
					// existing ErrorMessage instead of replacing it.
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if (instance.March == null)
							instance.March = March.DeserializeLengthDelimited(stream);
						else
							March.DeserializeLengthDelimited(stream, instance.March);
						continue;
					// Key 26 is field 3 with wire type 2. Each occurrence adds one Quantity, so
					// the list keeps the order the entries had on the wire.
					case 26:
						instance.UnitList.Add(Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.RemainingAmountOfResourcesOnBase.Add(Stat.DeserializeLengthDelimited(stream));
						continue;
					// Key 40 is field 5 with wire type 0. The unsigned varint is reinterpreted as
					// long, so a negative value encoded in ten bytes comes back signed, and a
					// later occurrence overwrites an earlier one.
					case 40:
						instance.ShieldSecondsRemaining = (long) ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Any other byte goes to ReadKey as the first byte of a possibly
						// multi-byte key. This covers field numbers above 15 and known fields that
						// arrive with an unexpected wire type.
						Key keyObject = ProtocolParser.ReadKey((byte)key, stream);
						uint field = keyObject.Field;
						// Field 0 is not a valid protobuf field number, so it signals a misaligned
						// stream. Other unknown fields are skipped by wire type and parsing
						// continues.
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, keyObject);
						continue;
				}
			}
			
			return instance;
		}
	
		/// <summary>
		/// Reads a varint length first and stops when Position reaches the start plus that length,
		/// so the stream must support Position.
		/// </summary>
		public static SendDeliveryMarchResponse DeserializeLengthDelimited(Stream stream, SendDeliveryMarchResponse instance)
		{
			if(instance.UnitList == null)
				instance.UnitList = new List<Quantity>();
			if(instance.RemainingAmountOfResourcesOnBase == null)
				instance.RemainingAmountOfResourcesOnBase = new List<Stat>();
			long length = (long)ProtocolParser.ReadUInt32(stream);
			// Example: if the prefix ends at position 6 and encodes 12, limit is 18 and reading
			// stops once Position is 18.
			long limit = stream.Position + length;
			while (true)
			{
				// Landing beyond the limit means a nested field ran across the message boundary,
				// and this is reported instead of ignored.
				if(stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int key = stream.ReadByte();
				if (key == -1)
				{
					// Inside a framed message, the stream ending before limit means the input was
					// truncated, unlike the unframed reader where it is the normal end.
					throw new EndOfStreamException();
				}
				switch (key)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if (instance.March == null)
							instance.March = March.DeserializeLengthDelimited(stream);
						else
							March.DeserializeLengthDelimited(stream, instance.March);
						continue;
					case 26:
						instance.UnitList.Add(Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.RemainingAmountOfResourcesOnBase.Add(Stat.DeserializeLengthDelimited(stream));
						continue;
					case 40:
						instance.ShieldSecondsRemaining = (long) ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key keyObject = ProtocolParser.ReadKey((byte)key, stream);
						uint field = keyObject.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, keyObject);
						continue;
				}
			}
			
			return instance;
		}
	
		/// <summary>
		/// Works like DeserializeLengthDelimited, but the byte count comes from the caller instead
		/// of the stream. A length of 0 returns the instance with only its lists created.
		/// </summary>
		public static SendDeliveryMarchResponse DeserializeLength(Stream stream, int length, SendDeliveryMarchResponse instance)
		{
			if(instance.UnitList == null)
				instance.UnitList = new List<Quantity>();
			if(instance.RemainingAmountOfResourcesOnBase == null)
				instance.RemainingAmountOfResourcesOnBase = new List<Stat>();
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int key = stream.ReadByte();
				if (key == -1)
				{
					throw new EndOfStreamException();
				}
				switch (key)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if (instance.March == null)
							instance.March = March.DeserializeLengthDelimited(stream);
						else
							March.DeserializeLengthDelimited(stream, instance.March);
						continue;
					case 26:
						instance.UnitList.Add(Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.RemainingAmountOfResourcesOnBase.Add(Stat.DeserializeLengthDelimited(stream));
						continue;
					case 40:
						instance.ShieldSecondsRemaining = (long) ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key keyObject = ProtocolParser.ReadKey((byte)key, stream);
						uint field = keyObject.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, keyObject);
						continue;
				}
			}
			
			return instance;
		}

		public byte[] ToBytes()
		{
			return SendDeliveryMarchResponse.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, SendDeliveryMarchResponse instance)
		{
			// The borrowed MemoryStream is reused for every nested message and returned at the
			// end, so each use first resets it with SetLength(0).
			var msField = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				// The nested message is encoded into the scratch buffer first because its byte
				// length must come before it on the wire as a varint.
				uint LengthErr = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, LengthErr);
				msField.WriteTo(stream);
			}

			if (instance.March != null)
			{
				stream.WriteByte(18);
				msField.SetLength(0);
				March.Serialize(msField, instance.March);
				uint LengthMar = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, LengthMar);
				msField.WriteTo(stream);
			}

			// A null list and an empty list both write nothing. Each element gets its own key and
			// length prefix.
			if (instance.UnitList != null)
			{
				foreach(Quantity i in instance.UnitList)
				{
				stream.WriteByte(26);
				msField.SetLength(0);
				Quantity.Serialize(msField, i);
				uint LengthUni = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, LengthUni);
				msField.WriteTo(stream);
				}
			}

			if (instance.RemainingAmountOfResourcesOnBase != null)
			{
				foreach(Stat i in instance.RemainingAmountOfResourcesOnBase)
				{
				stream.WriteByte(34);
				msField.SetLength(0);
				Stat.Serialize(msField, i);
				uint LengthRem = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, LengthRem);
				msField.WriteTo(stream);
				}
			}

			stream.WriteByte(40);
			ProtocolParser.WriteUInt64(stream, (ulong) instance.ShieldSecondsRemaining);
			
			// Returns the scratch buffer to the shared stack for the next Serialize call.
			ProtocolParser.Stack.Push(msField);
		}	
		
		public static byte[] SerializeToBytes(SendDeliveryMarchResponse instance)
		{
			using(var ms = new MemoryStream())
			{
				SendDeliveryMarchResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	
		/// <summary>
		/// Serializes to a temporary array first so its length is known, then writes a varint
		/// length followed by the bytes, the framing that DeserializeLengthDelimited reads.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, SendDeliveryMarchResponse instance)
		{
			byte[] data = SendDeliveryMarchResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	
	}

}
