/*
 * Encodes and decodes a message with three fields: an optional embedded error (field 1), a base id
 * varint (field 2) and a repeated list of stats (field 3). The decode overloads share one field
 * switch and differ only in where they stop. Nested error and stat records are each handed to that
 * type's length-delimited reader. Serialize writes the fields in number order, buffering each
 * nested message in a scratch stream taken from the shared parser stack so its length can be
 * written first.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace Com.Elroria.Millennium.Protobuf.Building
{
	[System.Serializable]
	public class RemoveBuildingResponse : IProtoBuf
	{
		/// <summary>
		/// Null means no error. A null value is not written at all.
		/// </summary>
		public ErrorMessage Error;

		/// <summary>
		/// Always written, even when 0, so a decoded instance has it whenever the sender used this
		/// serializer.
		/// </summary>
		public long BaseId;

		/// <summary>
		/// Null and an empty list encode the same way, as no bytes. Decoding always leaves a list
		/// here, which is empty when there were no stats.
		/// </summary>
		public List<Stat> StatList;


		public RemoveBuildingResponse()
		{
		}

		/// <summary>
		/// Decodes into this object. Stats are appended to the existing list and an existing Error
		/// is merged into, so clear them first if fresh contents are needed.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return RemoveBuildingResponse.Deserialize(buffer, this);
		}

		public static RemoveBuildingResponse Deserialize(Stream stream)
		{
			RemoveBuildingResponse instance = new RemoveBuildingResponse();
			Deserialize(stream, instance);
			return instance;
		}

		public static RemoveBuildingResponse DeserializeLengthDelimited(Stream stream)
		{
			RemoveBuildingResponse instance = new RemoveBuildingResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static RemoveBuildingResponse DeserializeLength(Stream stream, int length)
		{
			RemoveBuildingResponse instance = new RemoveBuildingResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static RemoveBuildingResponse Deserialize(byte[] buffer)
		{
			RemoveBuildingResponse instance = new RemoveBuildingResponse();
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static RemoveBuildingResponse Deserialize(byte[] buffer, RemoveBuildingResponse instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static RemoveBuildingResponse Deserialize(Stream stream, RemoveBuildingResponse instance)
		{
			// Created before the loop so each field-3 record can be added directly, and so a
			// message without stats still yields an empty list.
			if (instance.StatList == null)
				instance.StatList = new List<Stat>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
				default:
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				case 10:
					// A repeated error record is merged into the one already decoded, following
					// the protocol buffer rule for embedded messages.
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				// Key 16 is field 2 as a varint, and a later occurrence overwrites an earlier one.
				case 16:
					instance.BaseId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				case 26:
					// Key 26 is field 3 with wire type 2. Each record is one Stat, and records are
					// kept in wire order.
					instance.StatList.Add(Stat.DeserializeLengthDelimited(stream));
					continue;
				}
				break;
			}
			return instance;
		}

		public static RemoveBuildingResponse DeserializeLengthDelimited(Stream stream, RemoveBuildingResponse instance)
		{
			if (instance.StatList == null)
				instance.StatList = new List<Stat>();
			// The stream must support Position, because the limit is the position after this
			// varint prefix plus its value.
			long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				// Stopping exactly on the limit ends the message. Overshooting it means a nested
				// record ran past the declared size, and that throws.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Running out of input inside a declared length is reported as end of stream
				// rather than treated as a normal finish.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
				default:
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				case 10:
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				case 16:
					instance.BaseId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				case 26:
					instance.StatList.Add(Stat.DeserializeLengthDelimited(stream));
					continue;
				}
				break;
			}
			return instance;
		}

		public static RemoveBuildingResponse DeserializeLength(Stream stream, int length, RemoveBuildingResponse instance)
		{
			if (instance.StatList == null)
				instance.StatList = new List<Stat>();
			// The caller provides the body size, so no prefix is read.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
				default:
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				case 10:
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				case 16:
					instance.BaseId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				case 26:
					instance.StatList.Add(Stat.DeserializeLengthDelimited(stream));
					continue;
				}
				break;
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return RemoveBuildingResponse.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, RemoveBuildingResponse instance)
		{
			// Borrowed scratch stream, returned to the shared stack at the end of this method.
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Empties the scratch stream so the length measured next covers only this nested
				// message.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				// The nested length is known only after encoding into the scratch stream, and it
				// must be written before the body bytes.
				uint length = (uint)msField.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
			// With no error and no stats, BaseId 7 encodes to just 10 07.
			stream.WriteByte(16);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
			if (instance.StatList != null)
			{
				
				// Each stat is written as its own record with tag 26 and a length prefix, rather
				// than packed together.
				foreach (Stat entry1 in instance.StatList)
				{
					stream.WriteByte(26);
					msField.SetLength(0);
					Stat.Serialize(msField, entry1);
					uint length = (uint)msField.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					msField.WriteTo(stream);
				}
			}
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(RemoveBuildingResponse instance)
		{
			using(var ms = new MemoryStream())
			{
				RemoveBuildingResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Wraps the full encoding in a varint size prefix so DeserializeLengthDelimited can find
		/// where the message ends.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, RemoveBuildingResponse instance)
		{
			var data = RemoveBuildingResponse.SerializeToBytes(instance);
			var count = (uint)data.Length;
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, count);
			stream.Write(data, 0, data.Length);
		}
	}
}
