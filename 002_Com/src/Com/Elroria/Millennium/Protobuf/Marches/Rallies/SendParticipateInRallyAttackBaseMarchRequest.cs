/*
 * Converts a rally-participation march request between objects and protocol buffer bytes using the
 * SilentOrbit ProtocolBuffers runtime. The overloads that return a new object create an empty
 * instance and pass it to the matching overload that fills an existing one, and ToObject does the
 * same with this. The three fill loops share one switch over the field keys and differ only in
 * where they stop. Serialize writes fields 1 to 4 in order, measuring each nested message in a
 * scratch stream borrowed from ProtocolParser.Stack, and the byte-array and length-prefixed
 * writers are built on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Marches.Rallies
{
	[global::System.Serializable]
	public class SendParticipateInRallyAttackBaseMarchRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, a nested message. Serialize throws when it is null, while reading leaves it
		/// null if the field is absent.
		/// </summary>
		public global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition OwningBase;

		/// <summary>
		/// Field 2, written as a varint of its bits cast to ulong. A negative id such as -1 takes
		/// ten bytes and comes back as -1 through the reverse cast on read.
		/// </summary>
		public long TargetMarchId;

		/// <summary>
		/// Field 3, repeated, with each element written as its own length-prefixed entry. A null
		/// list writes nothing and reads back as an empty list.
		/// </summary>
		public List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitList;

		/// <summary>
		/// Field 4 is written even when false, so it appears in every serialized message.
		/// </summary>
		public bool ShouldBeAggressive;


		/// <summary>
		/// Decodes into this object rather than a new one. Nested fields therefore merge, scalars
		/// are overwritten, and decoded units are appended to any already in UnitList.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject (byte[] buffer)
		{
			return global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest.Deserialize(buffer, this);
		}
		public static global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest Deserialize(Stream stream)
		{
			var instance = new SendParticipateInRallyAttackBaseMarchRequest();
			global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest.Deserialize(stream, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest DeserializeLengthDelimited(Stream stream)
		{
			var instance = new SendParticipateInRallyAttackBaseMarchRequest();
			global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest DeserializeLength(Stream stream, int length)
		{
			var instance = new SendParticipateInRallyAttackBaseMarchRequest();
			global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest.DeserializeLength(stream, length, instance);
			return instance;
		}

		/// <summary>
		/// The whole array is treated as one message with no length prefix.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest Deserialize(byte[] buffer)
		{
			var instance = new SendParticipateInRallyAttackBaseMarchRequest();
			using (var ms = new MemoryStream(buffer))
				global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest.Deserialize(ms, instance);
			return instance;
		}
		public static global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest Deserialize(byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads key after key until ReadByte returns -1, so the message must fill the rest of the
		/// stream; any bytes after it would be parsed as more fields.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest Deserialize(Stream stream, global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest instance)
		{
			// The list is created here so case 26 can append without a null check. Existing items
			// are kept, so decoding twice into one instance doubles the list.
			if(instance.UnitList == null)
				instance.UnitList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();

			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
						break;
				switch (keyByte)
				{
					// Each key byte is the field number times eight plus the wire type. So 10 is
					// field 1 with type 2 (length-delimited), 16 is field 2 with type 0 (varint),
					// 26 is field 3 with type 2, and 32 is field 4 with type 0.
					case 10:
						// A repeated field 1 entry merges into the position already held instead
						// of replacing it.
						if(instance.OwningBase == null)
							instance.OwningBase = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
						continue;
					case 16:
						instance.TargetMarchId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.UnitList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						instance.ShouldBeAggressive = ProtocolParser.ReadBool(stream);
						continue;
					// Any other key is decoded in full and its value skipped, so unknown fields
					// are dropped rather than failing. This includes multi-byte keys for field
					// numbers above 15.
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						// Field number 0 is never valid, so the reader is out of step with the
						// byte boundaries.
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;

		}
	
		/// <summary>
		/// Reads a varint length and stops exactly at that many bytes past the prefix, which needs
		/// a stream that supports Position. For example, with the prefix at position 10, Position
		/// is 11 after reading it, so a length of 6 gives a limit of 17.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest DeserializeLengthDelimited(Stream stream, global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest instance)
		{
			if(instance.UnitList == null)
				instance.UnitList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			long length = (long)ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while(true){
				// Landing exactly on the limit ends the message. Going past it means a value ran
				// across the boundary, and that is reported as an error.
				if(stream.Position >= limit){
					if (stream.Position == limit)
						break;

					throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Running out of bytes before the limit is an error here, because the prefix
				// promised more data.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
			switch (keyByte)
			{
				case 10:
					if(instance.OwningBase == null)
						instance.OwningBase = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
					else
						global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
					continue;
				case 16:
						instance.TargetMarchId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				case 26:
					instance.UnitList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
					continue;
				case 32:
						instance.ShouldBeAggressive = ProtocolParser.ReadBool(stream);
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
		/// Works like the length-delimited reader, but the caller supplies the byte count instead
		/// of a prefix being read from the stream.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest DeserializeLength(Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest instance)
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
					if(instance.OwningBase == null)
						instance.OwningBase = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
					else
						global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
					continue;
				case 16:
						instance.TargetMarchId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				case 26:
					instance.UnitList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
					continue;
				case 32:
						instance.ShouldBeAggressive = ProtocolParser.ReadBool(stream);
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
		    return Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest.SerializeToBytes(this);
		} 
		/// <summary>
		/// The scratch stream is reused for every nested message. Each message is written into it,
		/// its length is written to the output as a varint, and then its bytes are copied, because
		/// the prefix must come before the content.
		/// </summary>
		public static void Serialize(Stream stream, global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest instance)
		{
			var msField1 = ProtocolParser.Stack.Pop();

			if(instance.OwningBase == null)
				throw new ProtocolBufferException("OwningBase is required by the proto specification.");

			stream.WriteByte(10);
			msField1.SetLength(0);
			global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.Serialize(msField1, instance.OwningBase);
			// For example, a position that serializes to 4 bytes is written as 0x0A, 0x04 and then
			// those 4 bytes.
			uint lengthField1 = (uint)msField1.Length;
			ProtocolParser.WriteUInt32(stream, lengthField1);
			msField1.WriteTo(stream);
	
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.TargetMarchId);

			if(instance.UnitList != null)
			{
			foreach(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity i in instance.UnitList)
			{	
				stream.WriteByte(26);
				// The scratch stream must be cleared before each unit; otherwise the previous
				// unit's bytes would be counted and copied again.
				msField1.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField1, i);
				uint length = (uint)msField1.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField1.WriteTo(stream);
			}
			}
	
			stream.WriteByte(32);
			ProtocolParser.WriteBool(stream, instance.ShouldBeAggressive);

			// The scratch stream is returned to the shared stack so later calls, including nested
			// Serialize calls, can reuse it.
			ProtocolParser.Stack.Push(msField1);

		}
		public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest instance)
		{

			using (var ms = new MemoryStream())
			{
				global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	
		/// <summary>
		/// The message is built in an array first because its length must be known before any byte
		/// is written. For example, a 300-byte message gets the two-byte prefix 0xAC 0x02.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest instance)
		{
			byte[] buffer = global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.SendParticipateInRallyAttackBaseMarchRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, ((uint)buffer.Length));
			stream.Write(buffer, 0, buffer.Length);
		}

	}

}
