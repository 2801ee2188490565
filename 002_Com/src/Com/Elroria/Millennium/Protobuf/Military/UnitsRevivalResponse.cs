/*
 * Reads and writes UnitsRevivalResponse messages in the protocol buffer wire format. The message
 * holds an optional ErrorMessage (field 1), an instant flag (field 2), three repeated lists of
 * Stat and Quantity entries (fields 3 to 5) and an optional HospitalsTask (field 6). The
 * byte-array and plain-stream Deserialize overloads read until the stream ends, while
 * DeserializeLengthDelimited and DeserializeLength stop at a byte limit and throw if they
 * overshoot it. Deserializing into an existing instance merges: lists grow, nested messages are
 * merged into the objects already present, and scalars are replaced. Serialize writes the fields
 * in ascending field order using a scratch stream borrowed from ProtocolParser.Stack.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Com.Elroria.Millennium.Protobuf.Commons;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Military
{
	[global::System.Serializable]
	public class UnitsRevivalResponse : IProtoBuf
	{
		/// <summary>
		/// A null Error means Serialize omits field 1. After deserializing it stays null unless tag
		/// 10 appeared.
		/// </summary>
		public ErrorMessage Error;
		public bool IsInstant;
		public List<Stat> UpdatedStats;
		public List<Quantity> UpdatedBaseUnits;
		public List<Quantity> HospitalizedUnitsList;
		/// <summary>
		/// A null HospitalsTask likewise omits field 6 and stays null unless tag 50 appeared.
		/// </summary>
		public HospitalsTask HospitalsTask;

		/// <summary>
		/// Because this reuses the current object, calling it on an already filled response appends
		/// to the three lists instead of replacing them.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static UnitsRevivalResponse Deserialize(Stream stream)
		{
			var instance = new UnitsRevivalResponse();
			Deserialize(stream, instance);
			return instance;
		}

		public static UnitsRevivalResponse DeserializeLengthDelimited(Stream stream)
		{
			var instance = new UnitsRevivalResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static UnitsRevivalResponse DeserializeLength(Stream stream, int length)
		{
			var instance = new UnitsRevivalResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static UnitsRevivalResponse Deserialize(byte[] buffer)
		{
			var instance = new UnitsRevivalResponse();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static UnitsRevivalResponse Deserialize(byte[] buffer, UnitsRevivalResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static UnitsRevivalResponse Deserialize(Stream stream, UnitsRevivalResponse instance)
		{
			// All three lists are created before reading so the repeated-field cases can append.
			// After any call they are non-null, even if the message carried none of those fields.
			if (instance.UpdatedStats == null)
				instance.UpdatedStats = new List<Stat>();
			if (instance.UpdatedBaseUnits == null)
				instance.UpdatedBaseUnits = new List<Quantity>();
			if (instance.HospitalizedUnitsList == null)
				instance.HospitalizedUnitsList = new List<Quantity>();
			while (true)
			{
				var b = stream.ReadByte();
				if (b == -1)
					break;

				switch(b)
				{
					// Tag 10 is field 1 with wire type 2, a length-prefixed ErrorMessage. A second
					// occurrence is merged into the object from the first rather than replacing
					// it.
					case 10:
						if (instance.Error == null) instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						break;
					// Tag 16 is field 2 as a varint. Tags 26, 34 and 42 are fields 3, 4 and 5, and
					// each occurrence adds one nested entry to its list.
					case 16: instance.IsInstant = ProtocolParser.ReadBool(stream); break;
					case 26: instance.UpdatedStats.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream)); break;
					case 34: instance.UpdatedBaseUnits.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream)); break;
					case 42: instance.HospitalizedUnitsList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream)); break;
					// Tag 50 is field 6, merged into an existing HospitalsTask the same way as
					// Error.
					case 50:
						if (instance.HospitalsTask == null) instance.HospitalsTask = global::Com.Elroria.Millennium.Protobuf.Military.HospitalsTask.DeserializeLengthDelimited(stream);
						else global::Com.Elroria.Millennium.Protobuf.Military.HospitalsTask.DeserializeLengthDelimited(stream, instance.HospitalsTask);
						break;
					default:
						// Unknown fields are skipped rather than rejected, with the key decoded
						// from the byte already read. A key with field number 0 signals a corrupt
						// stream.
						Key key = ProtocolParser.ReadKey((byte)b, stream);
						uint field = key.Field;
						if (field == 0) throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;
		}

		public static UnitsRevivalResponse DeserializeLengthDelimited(Stream stream, UnitsRevivalResponse instance)
		{
			if (instance.UpdatedStats == null)
				instance.UpdatedStats = new List<Stat>();
			if (instance.UpdatedBaseUnits == null)
				instance.UpdatedBaseUnits = new List<Quantity>();
			if (instance.HospitalizedUnitsList == null)
				instance.HospitalizedUnitsList = new List<Quantity>();
			// The varint length prefix bounds the message. Limit is an absolute stream position,
			// and nested readers advance the stream, so the position is checked against limit
			// before each key.
			long length = (long)ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				// Stopping exactly at limit ends the message. Going past it means a nested length
				// disagreed with this one.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int b = stream.ReadByte();
				// End of stream before the limit is an error here, not a normal stop.
				if (b == -1)
					throw new EndOfStreamException();

				switch (b)
				{
					case 10:
						if (instance.Error == null) instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						break;
					case 16: instance.IsInstant = ProtocolParser.ReadBool(stream); break;
					case 26: instance.UpdatedStats.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream)); break;
					case 34: instance.UpdatedBaseUnits.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream)); break;
					case 42: instance.HospitalizedUnitsList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream)); break;
					case 50:
						if (instance.HospitalsTask == null) instance.HospitalsTask = global::Com.Elroria.Millennium.Protobuf.Military.HospitalsTask.DeserializeLengthDelimited(stream);
						else global::Com.Elroria.Millennium.Protobuf.Military.HospitalsTask.DeserializeLengthDelimited(stream, instance.HospitalsTask);
						break;
					default:
						Key key = ProtocolParser.ReadKey((byte)b, stream);
						uint field = key.Field;
						if (field == 0) throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;
		}

		public static UnitsRevivalResponse DeserializeLength(Stream stream, int length, UnitsRevivalResponse instance)
		{
			if (instance.UpdatedStats == null)
				instance.UpdatedStats = new List<Stat>();
			if (instance.UpdatedBaseUnits == null)
				instance.UpdatedBaseUnits = new List<Quantity>();
			if (instance.HospitalizedUnitsList == null)
				instance.HospitalizedUnitsList = new List<Quantity>();
			// The caller gives the body length: at position 100 with length 12, limit is 112, and
			// the loop must land on 112 exactly.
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
						if (instance.Error == null) instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						break;
					case 16: instance.IsInstant = ProtocolParser.ReadBool(stream); break;
					case 26: instance.UpdatedStats.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream)); break;
					case 34: instance.UpdatedBaseUnits.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream)); break;
					case 42: instance.HospitalizedUnitsList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream)); break;
					case 50:
						if (instance.HospitalsTask == null) instance.HospitalsTask = global::Com.Elroria.Millennium.Protobuf.Military.HospitalsTask.DeserializeLengthDelimited(stream);
						else global::Com.Elroria.Millennium.Protobuf.Military.HospitalsTask.DeserializeLengthDelimited(stream, instance.HospitalsTask);
						break;
					default:
						Key key = ProtocolParser.ReadKey((byte)b, stream);
						uint field = key.Field;
						if (field == 0) throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, UnitsRevivalResponse instance)
		{
			// The scratch stream is popped once, reused for every nested message in this call, and
			// pushed back at the end.
			var msField = ProtocolParser.Stack.Pop();
			//Error
			if (instance.Error != null)
			{
				// Each nested message is serialised into the cleared scratch stream first, so its
				// length can be written as a varint before WriteTo copies the bytes.
				stream.WriteByte(10);
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				uint length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
			//IsInstant
			stream.WriteByte(16);
			// IsInstant is written even when false, unlike the optional message fields.
			ProtocolParser.WriteBool(stream, instance.IsInstant);
			//UpdatedStats
			if (instance.UpdatedStats != null)
			{
				// A null list and an empty list both write nothing, so after a round trip the
				// reader returns an empty list in both cases.
				foreach(var item in instance.UpdatedStats)
				{
					stream.WriteByte(26);
					msField.SetLength(0);
					global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, item);
					uint length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length);
					msField.WriteTo(stream);
				}
			}
			//UpdatedBaseUnits
			if (instance.UpdatedBaseUnits != null)
			{
				foreach(var item in instance.UpdatedBaseUnits)
				{
					stream.WriteByte(34);
					msField.SetLength(0);
					global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, item);
					uint length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length);
					msField.WriteTo(stream);
				}
			}
			//HospitalizedUnitsList
			if (instance.HospitalizedUnitsList != null)
			{
				foreach(var item in instance.HospitalizedUnitsList)
				{
					stream.WriteByte(42);
					msField.SetLength(0);
					global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, item);
					uint length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length);
					msField.WriteTo(stream);
				}
			}
			//HospitalsTask
			if (instance.HospitalsTask != null)
			{
				stream.WriteByte(50);
				msField.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.Military.HospitalsTask.Serialize(msField, instance.HospitalsTask);
				uint length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}

			// Returning the buffer to the stack lets later Serialize calls reuse it.
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(UnitsRevivalResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, UnitsRevivalResponse instance)
		{
			// The message is serialised in full to learn its size before the length prefix and
			// body are written.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
	}
	
}
