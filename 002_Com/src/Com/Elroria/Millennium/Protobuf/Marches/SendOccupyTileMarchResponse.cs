/*
 * Converts the reply to an occupy-tile march between objects and protocol buffer bytes using the
 * SilentOrbit ProtocolBuffers runtime. There are three readers: one runs to the end of the stream,
 * one reads a length prefix, and one takes a length from the caller. Each fills an instance that
 * the convenience overloads or ToObject supply, and all share one switch over the four field keys.
 * The writer emits Error and March only when set, every UnitList entry, and ShieldSecondsRemaining
 * every time. It measures each nested message in a scratch stream from ProtocolParser.Stack before
 * writing that message's length prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Marches
{
	[global::System.Serializable]
	public class SendOccupyTileMarchResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1 is optional in both directions: it is not written when null and stays null when
		/// absent from the input.
		/// </summary>
		public ErrorMessage Error;

		/// <summary>
		/// Field 2 is optional like Error. A second entry for it on read merges into the March
		/// already held.
		/// </summary>
		public March March;

		/// <summary>
		/// Field 3, repeated. Reading appends to this list, which is created empty before any field
		/// is read, so a reply with no units gives an empty list, not null.
		/// </summary>
		public List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitList;

		/// <summary>
		/// Field 4 is a varint that is always written, so a value of 0 still costs two bytes, 0x20
		/// and 0x00. Negative values go through the ulong cast and take ten bytes.
		/// </summary>
		public long ShieldSecondsRemaining;


		/// <summary>
		/// Fills this object in place, merging into existing Error and March objects and appending
		/// to the current UnitList.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject (byte[] buffer)
		{
			return global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse.Deserialize(buffer, this);
		}
		public static global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse Deserialize(Stream stream)
		{
			var instance = new SendOccupyTileMarchResponse();
			global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse.Deserialize(stream, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse DeserializeLengthDelimited(Stream stream)
		{
			var instance = new SendOccupyTileMarchResponse();
			global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse DeserializeLength(Stream stream, int length)
		{
			var instance = new SendOccupyTileMarchResponse();
			global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

		/// <summary>
		/// The buffer is taken to hold exactly one message with no length prefix.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse Deserialize(byte[] buffer)
		{
			var instance = new SendOccupyTileMarchResponse();
			using (var ms = new MemoryStream(buffer))
				global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse.Deserialize(ms, instance);
			return instance;
		}
		public static global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse Deserialize(byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Stops only when ReadByte returns -1, so the stream must end where the message ends.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse Deserialize(Stream stream, global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse instance)
		{
			// The list is initialized before the loop so the field 3 case can always append.
			if(instance.UnitList == null)
				instance.UnitList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();

			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
						break;
				switch (keyByte)
				{
					// The key bytes are 10 for field 1 and 18 for field 2, both length-delimited
					// messages. 26 is field 3, also length-delimited, and 32 is field 4 as a
					// varint.
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if(instance.March == null)
							instance.March = global::Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
						continue;
					case 26:
						instance.UnitList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.ShieldSecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					// Unknown keys are parsed and their values skipped, so added fields do not
					// break this reader.
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						// A zero field number cannot occur in valid data and signals a misaligned
						// read.
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;

		}
	
		/// <summary>
		/// Reads a varint length and treats the next that many bytes as the message. For example, a
		/// prefix of 0x03 followed by 0x20 0x05 and one more byte ends after exactly three bytes.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse DeserializeLengthDelimited(Stream stream, global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse instance)
		{
			if(instance.UnitList == null)
				instance.UnitList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			long length = (long)ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while(true){
				// The loop ends only exactly on the limit. Overshooting is reported, and reaching
				// the end of the stream early throws EndOfStreamException.
				if(stream.Position >= limit){
					if (stream.Position == limit)
						break;

					throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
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
				case 18:
					if(instance.March == null)
						instance.March = global::Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
					else
						global::Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
					continue;
				case 26:
					instance.UnitList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
					continue;
				case 32:
						instance.ShieldSecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				default:
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

					ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			return instance;
		}

		/// <summary>
		/// The byte count comes from the caller, and no prefix is read here.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse DeserializeLength(Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse instance)
		{
			if(instance.UnitList == null)
				instance.UnitList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			long limit = stream.Position + length;
			while(true){
				if(stream.Position >= limit){
					if (stream.Position == limit)
						break;

					throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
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
				case 18:
					if(instance.March == null)
						instance.March = global::Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
					else
						global::Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
					continue;
				case 26:
					instance.UnitList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
					continue;
				case 32:
						instance.ShieldSecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				default:
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

					ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			return instance;
		}
	
		public byte[] ToBytes()
		{
		    return Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse.SerializeToBytes(this);
		} 
		/// <summary>
		/// Each nested message is first written to the borrowed scratch stream so its length is
		/// known. The length is then written as a varint, followed by a copy of the bytes.
		/// </summary>
		public static void Serialize(Stream stream, global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse instance)
		{
			var msField1 = ProtocolParser.Stack.Pop();

			if(instance.Error != null)
			{	
				stream.WriteByte(10);
				// Clearing the scratch stream drops whatever the previous caller or field left in
				// it.
				msField1.SetLength(0);
				ErrorMessage.Serialize(msField1, instance.Error);
				uint length = (uint)msField1.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField1.WriteTo(stream);
			}

			if(instance.March != null)
			{	
				stream.WriteByte(18);
				msField1.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(msField1, instance.March);
				uint length = (uint)msField1.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField1.WriteTo(stream);
			}

			if(instance.UnitList != null)
			{
			foreach(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity i in instance.UnitList)
			{	
				stream.WriteByte(26);
				// The scratch stream is cleared per element so each unit's length covers only its
				// own bytes.
				msField1.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField1, i);
				uint length = (uint)msField1.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField1.WriteTo(stream);
			}
			}
	
			// Field 4 is written whether or not it was set, unlike the two optional messages
			// above.
			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.ShieldSecondsRemaining);

			// The scratch stream is pushed back so the shared stack keeps it available for the
			// next Serialize call.
			ProtocolParser.Stack.Push(msField1);

		}
		public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse instance)
		{

			using (var ms = new MemoryStream())
			{
				global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	
		/// <summary>
		/// Builds the full message in memory first, then writes its size as a varint followed by
		/// the bytes. For example, 5 bytes become 0x05 and then the 5 bytes.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse instance)
		{
			byte[] buffer = global::Com.Elroria.Millennium.Protobuf.Marches.SendOccupyTileMarchResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, ((uint)buffer.Length));
			stream.Write(buffer, 0, buffer.Length);
		}

	}

}
