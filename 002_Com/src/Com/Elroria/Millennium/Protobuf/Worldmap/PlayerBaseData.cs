/*
 * Encodes and decodes a world-map base record made of a required name string plus an owner id,
 * level, shield flag, remaining shield seconds, a BaseState value and remaining burning seconds,
 * all carried as varints. Each Deserialize variant resets State to REGULAR and then assigns fields
 * by matching the raw key byte, skipping unknown fields. The variants differ only in where reading
 * stops, and the byte-array and instance-less forms delegate to the stream forms. Serialize
 * rejects a null Name and otherwise writes all seven fields every time, so zero and false values
 * still appear on the wire.
 */
#region "Usings"

using System;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

#endregion

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[global::System.Serializable]
	public class PlayerBaseData : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// This field is required: Serialize throws ProtocolBufferException when it is null, while
		/// reading leaves it null if field 1 is absent.
		/// </summary>
		public string Name;

		public long OwnerId;

		public int Level;

		public bool HasShield;

		public long ShieldSecondsRemaining;

		/// <summary>
		/// Read and written as the enum's underlying number; a read that does not contain field 7
		/// leaves it at REGULAR.
		/// </summary>
		public global::Com.Elroria.Millennium.Protobuf.Worldmap.BaseState State;

		public long BurningSecondsRemaining;

		public PlayerBaseData()
		{
		}
				
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject (byte[] buffer)
		{
			return Deserialize (buffer, this);
		}
				
		public static PlayerBaseData Deserialize(Stream stream)
		{
			PlayerBaseData instance = new PlayerBaseData();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PlayerBaseData DeserializeLengthDelimited(Stream stream)
		{
			PlayerBaseData instance = new PlayerBaseData();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PlayerBaseData DeserializeLength(Stream stream, int length)
		{
			PlayerBaseData instance = new PlayerBaseData();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PlayerBaseData Deserialize(byte[] buffer)
		{
			PlayerBaseData instance = new PlayerBaseData();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PlayerBaseData Deserialize(byte[] buffer, PlayerBaseData instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PlayerBaseData Deserialize(Stream stream, PlayerBaseData instance)
		{	
			// State is set before the loop so that a missing field 7 means REGULAR. No other field
			// is reset, so when an instance is reused, any field missing from the input keeps its
			// old value.
			instance.State = global::Com.Elroria.Millennium.Protobuf.Worldmap.BaseState.REGULAR;
			while (true)
			{
				int key = stream.ReadByte();
				if (key == -1)
					break;
				
				// Keys follow (field << 3) | wire type. Key 10 is field 1, length-delimited; keys
				// 16, 32, 40, 48, 56 and 64 are fields 2, 4, 5, 6, 7 and 8 as varints. There is no
				// case for field 3, so it falls to the default branch and is skipped.
				switch (key)
				{
					case 10:
						instance.Name = ProtocolParser.ReadString(stream);
						continue;
					case 16:
						// Values are read as unsigned 64-bit varints and cast back, so a negative
						// long written as its two's-complement ulong comes back unchanged.
						instance.OwnerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						// The cast keeps only the low 32 bits. A Level of -1 is written as
						// 0xFFFFFFFFFFFFFFFF and truncates back to -1.
						instance.Level = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.HasShield = ProtocolParser.ReadBool(stream);
						continue;
					case 48:
						instance.ShieldSecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						// Any number is accepted and cast to the enum, including numbers that
						// match no named member.
						instance.State = (global::Com.Elroria.Millennium.Protobuf.Worldmap.BaseState)ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.BurningSecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Other keys, including the multi-byte keys of field numbers 16 and above,
						// are decoded in full and skipped.
						Key k = ProtocolParser.ReadKey((byte)key, stream);
						uint field = k.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, k);
						continue;
				}
			}
			return instance;
		}
			
		public static PlayerBaseData DeserializeLengthDelimited(Stream stream, PlayerBaseData instance)
		{
			instance.State = global::Com.Elroria.Millennium.Protobuf.Worldmap.BaseState.REGULAR;
			// The prefix counts the bytes after itself, so it is added to the position reached
			// after reading it: a prefix of 12 ending at position 1 gives a limit of 13.
			long limit = (long)ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int key = stream.ReadByte();
				if (key == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (key)
				{
					case 10:
						instance.Name = ProtocolParser.ReadString(stream);
						continue;
					case 16:
						instance.OwnerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.Level = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.HasShield = ProtocolParser.ReadBool(stream);
						continue;
					case 48:
						instance.ShieldSecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						instance.State = (global::Com.Elroria.Millennium.Protobuf.Worldmap.BaseState)ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.BurningSecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key k = ProtocolParser.ReadKey((byte)key, stream);
						uint field = k.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, k);
						continue;
				}
			}
			// A value that ends beyond the limit leaves Position past it; this is reported here
			// instead of letting the read run into the following data.
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		
		public static PlayerBaseData DeserializeLength(Stream stream, int length, PlayerBaseData instance)
		{
			instance.State = global::Com.Elroria.Millennium.Protobuf.Worldmap.BaseState.REGULAR;
			// Here the caller supplies the byte count; no prefix is read from the stream.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int key = stream.ReadByte();
				if (key == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (key)
				{
					case 10:
						instance.Name = ProtocolParser.ReadString(stream);
						continue;
					case 16:
						instance.OwnerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.Level = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.HasShield = ProtocolParser.ReadBool(stream);
						continue;
					case 48:
						instance.ShieldSecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						instance.State = (global::Com.Elroria.Millennium.Protobuf.Worldmap.BaseState)ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.BurningSecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key k = ProtocolParser.ReadKey((byte)key, stream);
						uint field = k.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, k);
						continue;
				}
			}
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		
		public byte[] ToBytes()
		{
			return SerializeToBytes (this);
		}
				
		public static void Serialize(Stream stream, PlayerBaseData instance)
		{
			byte[] data;
			// The pooled stream is pushed back before the throw so the shared stack stays balanced
			// on the error path as well as on the normal path at the end.
			MemoryStream msTemp = ProtocolParser.Stack.Pop();
			if(instance.Name == null)
			{
				ProtocolParser.Stack.Push(msTemp);
				throw new ProtocolBufferException("Name is required by the proto specification.");	
			}
			stream.WriteByte(10);
			// The name is UTF-8 encoded and written as a length-delimited value, so the length
			// counts bytes, not characters.
			data = Encoding.UTF8.GetBytes(instance.Name);
			ProtocolParser.WriteBytes(stream, data);
			// Numeric fields are written unconditionally, in field order, with no check for
			// default values.
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.OwnerId);
			stream.WriteByte(32);
			// Level is converted to ulong with sign extension, so a negative level takes the full
			// 10-byte varint.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.Level);
			stream.WriteByte(40);
			ProtocolParser.WriteBool(stream, instance.HasShield);
			stream.WriteByte(48);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.ShieldSecondsRemaining);
			stream.WriteByte(56);
			// The enum is written as its underlying number, which the readers cast straight back.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.State);
			stream.WriteByte(64);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BurningSecondsRemaining);
			ProtocolParser.Stack.Push(msTemp);
		}

		public static byte[] SerializeToBytes(PlayerBaseData instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PlayerBaseData instance)
		{
			// The record is fully encoded first so its byte length can be written as the varint
			// prefix that DeserializeLengthDelimited reads.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
