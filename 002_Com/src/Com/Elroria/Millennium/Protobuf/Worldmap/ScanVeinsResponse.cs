/*
 * Reads and writes a protocol buffer message that holds an optional error, a list of world map
 * objects, two timer values and a list of cost quantities. Every Deserialize overload ends in one
 * of three loops, which differ only in where the message stops: at the end of the stream, after a
 * varint length prefix, or after a length the caller gives. Each loop reads a key byte, fills the
 * matching field and skips unknown fields. Serialize writes each field behind its tag byte and
 * stages nested messages in a pooled buffer to learn their length first.
 */
using System;
using System.Collections.Generic;
using D = System.Diagnostics;
using IO = System.IO;
using PB = global::SilentOrbit.ProtocolBuffers;
using st = global::System;
using scg = global::System.Collections.Generic;
namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[global::System.Serializable]
	public class ScanVeinsResponse : PB.IProtoBuf
	{
		public ScanVeinsResponse()
		{
		}
	#region Fields
		
		/// <summary>
		/// Written only when not null. A repeated field 1 on read merges into the existing
		/// ErrorMessage rather than replacing it.
		/// </summary>
		public ErrorMessage Error;
		
		/// <summary>
		/// Each element travels as its own tag-18 entry. The deserializers create the list when it
		/// is null and append to it, so reusing an instance keeps its earlier items.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject> WorldMapObject;
		
		/// <summary>
		/// Read as an unsigned varint and cast to int. It is written back as ulong, so a negative
		/// value sign-extends and takes ten varint bytes.
		/// </summary>
		public int SecondsUntilNextRenewal;
		
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> NextScanCost;
		
		/// <summary>
		/// Always written, even when zero, so a round trip never loses it.
		/// </summary>
		public long SecondsUntilNextFreeScan;
	#endregion
	

		/// <summary>
		/// Fills this instance from the buffer and returns it through the interface.
		/// </summary>
		public PB.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		public static ScanVeinsResponse Deserialize(IO.Stream stream)
		{
			var instance = new ScanVeinsResponse();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static ScanVeinsResponse DeserializeLengthDelimited(st::IO.Stream stream)
		{
			ScanVeinsResponse instance = new ScanVeinsResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static ScanVeinsResponse DeserializeLength(st::IO.Stream stream, int length)
		{
			ScanVeinsResponse instance = new ScanVeinsResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static ScanVeinsResponse Deserialize(byte[] buffer)
		{
			var instance = new ScanVeinsResponse();
			using (var ms = new IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static ScanVeinsResponse Deserialize(byte[] buffer, ScanVeinsResponse instance)
		{
			using(IO.MemoryStream ms = new IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		
		/// <summary>
		/// Reads until ReadByte returns -1, so the stream must hold only this message; any bytes
		/// that follow would be parsed as more fields.
		/// </summary>
		public static ScanVeinsResponse Deserialize(IO.Stream stream, ScanVeinsResponse instance)
		{
			if(instance.WorldMapObject == null)
				instance.WorldMapObject = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject>();
			if(instance.NextScanCost == null)
				instance.NextScanCost = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				// Each key byte is field number shifted left by three, OR wire type. For example,
				// 10 = (1<<3)|2, a length-delimited field 1; 24 = (3<<3)|0, a varint field 3; and
				// 40 = (5<<3)|0, a varint field 5.
				switch (keyByte)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.WorldMapObject.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream));
						continue;
					case 24:
						instance.SecondsUntilNextRenewal = (int)PB::ProtocolParser.ReadUInt64(stream);
						continue;
					case 34:
						instance.NextScanCost.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 40:
						instance.SecondsUntilNextFreeScan = (long)PB::ProtocolParser.ReadUInt64(stream);
						continue;
				}

				// Any other byte starts a key that ReadKey completes from the stream. Field 0 is
				// never valid and signals corrupt input. SkipKey drops the value by its wire type,
				// so fields unknown here do not stop parsing.
				PB::Key k = PB::ProtocolParser.ReadKey((byte)keyByte, stream);
				if(k.Field == 0)
					throw new PB::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				PB::ProtocolParser.SkipKey(stream, k);
			}
			
			return instance;
		}
		
		
		/// <summary>
		/// Reads a varint length and parses until Position reaches the start plus that length, so
		/// the stream must support Position. Running out of bytes before the limit throws instead
		/// of returning a partial message.
		/// </summary>
		public static ScanVeinsResponse DeserializeLengthDelimited(st::IO.Stream stream, ScanVeinsResponse instance)
		{
			if(instance.WorldMapObject == null)
				instance.WorldMapObject = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject>();
			if(instance.NextScanCost == null)
				instance.NextScanCost = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			long limit = (long)PB::ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				var keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new st::IO.EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.WorldMapObject.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream));
						continue;
					case 24:
						instance.SecondsUntilNextRenewal = (int)PB::ProtocolParser.ReadUInt64(stream);
						continue;
					case 34:
						instance.NextScanCost.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 40:
						instance.SecondsUntilNextFreeScan = (long)PB::ProtocolParser.ReadUInt64(stream);
						continue;
				}

				PB::Key k = PB::ProtocolParser.ReadKey((byte)keyByte, stream);
				if(k.Field == 0)
					throw new PB::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				PB::ProtocolParser.SkipKey(stream, k);
			}

			// A value that straddled the limit leaves Position beyond it. That is rejected rather
			// than silently accepting bytes that belong to the next message.
			if (stream.Position != limit)
				throw new PB::ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		
		
		/// <summary>
		/// Same loop as the length-delimited reader, but the caller supplies the byte count and no
		/// prefix is read.
		/// </summary>
		public static ScanVeinsResponse DeserializeLength(st::IO.Stream stream, int length, ScanVeinsResponse instance)
		{
			if(instance.WorldMapObject == null)
				instance.WorldMapObject = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject>();
			if(instance.NextScanCost == null)
				instance.NextScanCost = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				var keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new st::IO.EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.WorldMapObject.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream));
						continue;
					case 24:
						instance.SecondsUntilNextRenewal = (int)PB::ProtocolParser.ReadUInt64(stream);
						continue;
					case 34:
						instance.NextScanCost.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 40:
						instance.SecondsUntilNextFreeScan = (long)PB::ProtocolParser.ReadUInt64(stream);
						continue;
				}

				PB::Key k = PB::ProtocolParser.ReadKey((byte)keyByte, stream);
				if(k.Field == 0)
					throw new PB::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				PB::ProtocolParser.SkipKey(stream, k);
			}
			
			if (stream.Position != limit)
				throw new PB::ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		
		public static void Serialize(IO.Stream stream, ScanVeinsResponse instance)
		{
			// Borrows a reusable MemoryStream from the parser's shared stack. It goes back onto
			// the stack at the end, after all nested messages are written.
			var ms = PB::ProtocolParser.Stack.Pop();
			if(instance.Error != null)
			{
				stream.WriteByte(10);
				// The buffer is cleared before each nested message, so its Length is that message
				// alone. The length is written as a varint before the bytes, which is the layout
				// DeserializeLengthDelimited expects.
				ms.SetLength(0);
				ErrorMessage.Serialize(ms, instance.Error);
				PB::ProtocolParser.WriteUInt32(stream, (uint)ms.Length);
				ms.WriteTo(stream);
			}
			if(instance.WorldMapObject != null)
			{
				foreach(var i in instance.WorldMapObject)
				{
				stream.WriteByte(18);
				ms.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.Serialize(ms, i);
				PB::ProtocolParser.WriteUInt32(stream, (uint)ms.Length);
				ms.WriteTo(stream);
				}
			}
			{
			// Scalar fields have no null check and are emitted on every call.
			stream.WriteByte(24);
				PB::ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsUntilNextRenewal);
			}
			if(instance.NextScanCost != null)
			{
				foreach(var i in instance.NextScanCost)
				{
				stream.WriteByte(34);
				ms.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(ms, i);
				PB::ProtocolParser.WriteUInt32(stream, (uint)ms.Length);
				ms.WriteTo(stream);
				}
			}
			{
			stream.WriteByte(40);
				PB::ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsUntilNextFreeScan);
			}
			PB::ProtocolParser.Stack.Push(ms);
		}
		

		/// <summary>
		/// Produces the bare message with no length prefix, which suits Deserialize(byte[]).
		/// </summary>
		public static byte[] SerializeToBytes(ScanVeinsResponse instance)
		{
			using(var ms = new IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Prefixes the bytes with their varint length so several messages can share one stream.
		/// This is the counterpart of DeserializeLengthDelimited.
		/// </summary>
		public static void SerializeLengthDelimited(st::IO.Stream stream, ScanVeinsResponse instance)
		{
			var data = SerializeToBytes(instance);
			PB::ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
	
}
