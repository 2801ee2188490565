/*
 * Converts a message holding a delivered amount and a list of stat changes to and from the
 * protobuf wire format. All the static Deserialize entry points create or fill an instance and
 * then run one of three read loops. Deserialize reads to the end of the stream,
 * DeserializeLengthDelimited first reads a varint length prefix, and DeserializeLength uses a
 * length passed in by the caller. Serialize writes field 1 as a varint and then each Stat as a
 * length-prefixed nested message. It borrows a scratch stream from ProtocolParser.Stack to measure
 * each Stat and returns the stream when done.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Marches
{
	[global::System.Serializable]
	public class DeliveryMarchReportNotice : SilentOrbit.ProtocolBuffers.IProtoBuf
	{

		/// <summary>
		/// Field 1, a varint. Serialize writes it even when it is 0, so a round trip always carries
		/// it.
		/// </summary>
		public long MillenniumDelivered;
		
		/// <summary>
		/// Field 2, repeated. Each element travels as its own length-prefixed Stat message under
		/// key byte 18.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatChanges;
		
		public DeliveryMarchReportNotice()
		{
		}
		
		/// <summary>
		/// Deserializes into this object rather than a new one, so StatChanges entries already
		/// present are kept and the decoded ones are appended after them.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		public static DeliveryMarchReportNotice Deserialize(Stream stream)
		{
			DeliveryMarchReportNotice instance = new DeliveryMarchReportNotice();
			Deserialize(stream, instance);
			return instance;
		}

		public static DeliveryMarchReportNotice DeserializeLengthDelimited(Stream stream)
		{
			DeliveryMarchReportNotice instance = new DeliveryMarchReportNotice();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static DeliveryMarchReportNotice DeserializeLength(Stream stream, int length)
		{
			DeliveryMarchReportNotice instance = new DeliveryMarchReportNotice();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static DeliveryMarchReportNotice Deserialize(byte[] buffer)
		{
			DeliveryMarchReportNotice instance = new DeliveryMarchReportNotice();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static DeliveryMarchReportNotice Deserialize(byte[] buffer, DeliveryMarchReportNotice instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Key byte 8 is field 1 with varint wire type (1&lt;&lt;3|0), and 18 is field 2 with
		/// length-delimited wire type (2&lt;&lt;3|2). The switch only matches these single-byte
		/// keys.
		/// </summary>
		public static DeliveryMarchReportNotice Deserialize(Stream stream, DeliveryMarchReportNotice instance)
		{
	// Creates the list so the Add calls below cannot hit null. A list that already exists is not
	// cleared.
	if(instance.StatChanges == null)
				instance.StatChanges = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				// Running out of bytes is the normal end of a message read without a length.
				if (keyByte == -1)
					break;
				switch (keyByte)
      			{
					case 8:
						// A negative value round-trips through the ulong cast. For example, -1 is
						// written as a 10-byte varint and casting it back to long gives -1 again.
						instance.MillenniumDelivered = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.StatChanges.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
				}
      			
				// Any other key is decoded in full, since it may span several bytes, and its value
				// is skipped. Unknown fields are therefore dropped rather than stored.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
      		}
			return instance;		
		}

		public static DeliveryMarchReportNotice DeserializeLengthDelimited(Stream stream, DeliveryMarchReportNotice instance)
		{
	if(instance.StatChanges == null)
				instance.StatChanges = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			// The prefix counts only the bytes after itself. For example, a prefix of 5 read when
			// Position becomes 10 gives a limit of 15. This relies on the stream reporting
			// Position.
			long length = ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					// Landing exactly on the limit ends the message. A nested read that ran past
					// it means the length and the contents disagree, so the read fails.
					if(stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Within a declared length, end of stream means the data was cut short, unlike the
				// unbounded loop above.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
      			{
					case 8:
						instance.MillenniumDelivered = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.StatChanges.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
				}
      			
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
      		}
			return instance;		
		}

		public static DeliveryMarchReportNotice DeserializeLength(Stream stream, int length, DeliveryMarchReportNotice instance)
		{
	if(instance.StatChanges == null)
				instance.StatChanges = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			// The caller already consumed or knows the length, so no prefix is read here.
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
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
      			{
					case 8:
						instance.MillenniumDelivered = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.StatChanges.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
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
		
		public static void Serialize(Stream stream, DeliveryMarchReportNotice instance)
		{
			// The borrowed stream is used to learn each Stat's encoded size before its length
			// prefix is written.
			var codedOutputStream = ProtocolParser.Stack.Pop();

			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.MillenniumDelivered);
			if(instance.StatChanges != null)
			foreach (var element in instance.StatChanges)
			{
				stream.WriteByte(18);
				// The scratch stream is shared by every element, so it is emptied before each one.
				codedOutputStream.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(codedOutputStream, element);
				uint length = (uint)codedOutputStream.Length;
				ProtocolParser.WriteUInt32(stream, length);
				codedOutputStream.WriteTo(stream);
			}
			// Returns the borrowed stream so later Serialize calls can reuse it.
			ProtocolParser.Stack.Push(codedOutputStream);
		}

		
		public static byte[] SerializeToBytes(DeliveryMarchReportNotice instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		public static void SerializeLengthDelimited(Stream stream, DeliveryMarchReportNotice instance)
		{
			// Serializes to a byte array first because the length prefix must be written before
			// the body.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		

	}
	
}
