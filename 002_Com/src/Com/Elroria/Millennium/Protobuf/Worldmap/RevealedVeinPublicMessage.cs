/*
 * Holds the publicly visible details of a revealed vein and converts them to and from the protocol
 * buffer wire format. Every read path ends in one of three field loops. The loops differ only in
 * where they stop: at the end of the stream, at a length read from a varint prefix, or at a length
 * the caller passes. Each loop dispatches on single-byte tags for fields 1 to 4 and 7 and hands
 * any other key to ProtocolParser to check and skip. Writing goes through Serialize, which the
 * byte-array and length-prefixed helpers wrap; it borrows a scratch MemoryStream from
 * ProtocolParser.Stack to size the nested Stat before writing it.
 */
using System;
using System.IO;
using Com.Elroria.Millennium.Protobuf.Commons;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[global::System.Serializable]
	public class RevealedVeinPublicMessage : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, required when writing: Serialize throws if it is null. The readers do not check
		/// it, so a parsed message can leave it null.
		/// </summary>
		public string OwnerName;
		/// <summary>
		/// Field 2, a varint sent as ulong. A negative value such as -1 goes out as
		/// 0xFFFFFFFFFFFFFFFF, which takes ten varint bytes, and is cast back to -1 when read.
		/// </summary>
		public long Millennium;
		public string OwnerAllianceTag;
		public string OwnerAllianceName;
		/// <summary>
		/// Field 7, required when writing. Like OwnerName, it may still be null after parsing if
		/// the stream lacked it.
		/// </summary>
		public global::Com.Elroria.Millennium.Protobuf.Commons.Stat VeinStats;

		public RevealedVeinPublicMessage()
		{
		}

		/// <summary>
		/// Merges the buffer into this instance rather than a fresh one, so fields absent from the
		/// buffer keep their current values.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static RevealedVeinPublicMessage Deserialize(global::System.IO.Stream stream)
		{
			RevealedVeinPublicMessage instance = new RevealedVeinPublicMessage();
			Deserialize(stream, instance);
			return instance;
		}

		public static RevealedVeinPublicMessage DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			RevealedVeinPublicMessage instance = new RevealedVeinPublicMessage();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static RevealedVeinPublicMessage DeserializeLength(global::System.IO.Stream stream, int length)
		{
			RevealedVeinPublicMessage instance = new RevealedVeinPublicMessage();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static RevealedVeinPublicMessage Deserialize(byte[] buffer)
		{
			RevealedVeinPublicMessage instance = new RevealedVeinPublicMessage();
			using (var ms = new MemoryStream(buffer))
			    Deserialize(ms, instance);
			return instance;
		}

		public static RevealedVeinPublicMessage Deserialize(byte[] buffer, RevealedVeinPublicMessage instance)
		{
			using (var ms = new MemoryStream(buffer))
			    Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads tagged fields until ReadByte reports end of stream, so the whole rest of the
		/// stream is taken as one message. A repeated string or varint field overwrites the earlier
		/// value, while a repeated field 7 is merged into the existing Stat.
		/// </summary>
		public static RevealedVeinPublicMessage Deserialize(Stream stream, RevealedVeinPublicMessage instance)
		{
			while (true)
			{
				int num = stream.ReadByte();
				switch (num)
				{
					case -1:
						return instance;
					// Tag 10 is (1 << 3) | 2: field 1, length-delimited.
					case 10:
						instance.OwnerName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					// Tag 16 is field 2 with wire type 0, a varint.
					case 16:
						instance.Millennium = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.OwnerAllianceTag = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 34:
						instance.OwnerAllianceName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					// Tag 58 is (7 << 3) | 2. Fields 5 and 6 have no case here, so they fall
					// through and are skipped.
					case 58:
						if (instance.VeinStats == null)
							instance.VeinStats = global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream, instance.VeinStats);
						continue;
				}

				// Tags not matched above, including keys longer than one byte, are decoded by
				// ReadKey starting from the byte already read. Field 0 never occurs in valid data,
				// so it signals a misaligned stream.
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num, stream);
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
		}

		/// <summary>
		/// Reads a varint length prefix, then reads fields until the stream position is exactly
		/// that many bytes further on. For example, a prefix byte 0x05 read at position 0 leaves
		/// Position at 1 and sets limit to 6. The stream must support Position.
		/// </summary>
		public static RevealedVeinPublicMessage DeserializeLengthDelimited(Stream stream, RevealedVeinPublicMessage instance)
		{
			long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				// A field whose value runs past the limit leaves Position beyond it; that is
				// reported here instead of silently eating into the next message.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int num = stream.ReadByte();
				switch (num)
				{
					// Unlike the unbounded reader, end of stream here means the data is shorter
					// than its prefix claimed.
					case -1:
						throw new EndOfStreamException();
					case 10:
						instance.OwnerName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 16:
						instance.Millennium = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.OwnerAllianceTag = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 34:
						instance.OwnerAllianceName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 58:
						if (instance.VeinStats == null)
							instance.VeinStats = global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream, instance.VeinStats);
						continue;
				}

				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num, stream);
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		/// <summary>
		/// Same bounded loop as DeserializeLengthDelimited, but the caller supplies the length, so
		/// no prefix is read.
		/// </summary>
		public static RevealedVeinPublicMessage DeserializeLength(Stream stream, int length, RevealedVeinPublicMessage instance)
		{
			long endPosition = stream.Position + length;
			while (true)
			{
				if(stream.Position == endPosition)
					break;
				if(stream.Position > endPosition)
				    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				int num = stream.ReadByte();
				switch (num)
				{
					case -1:
						throw new EndOfStreamException();
					case 10:
						instance.OwnerName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 16:
						instance.Millennium = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.OwnerAllianceTag = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 34:
						instance.OwnerAllianceName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 58:
						if (instance.VeinStats == null)
							instance.VeinStats = global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream, instance.VeinStats);
						continue;
				}

				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) num, stream);
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		/// <summary>
		/// Writes fields in field-number order, each preceded by the one-byte tag 8 * field + wire
		/// type.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, RevealedVeinPublicMessage instance)
		{
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.OwnerName == null)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("OwnerName is required by the proto specification.");
			// OwnerName goes out as a varint byte count followed by its UTF-8 bytes, the form
			// ReadString reads back.
			stream.WriteByte(8 * 1 + 2);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.OwnerName));
			// Millennium is always written, even when it is 0, because there is no presence check
			// for it.
			stream.WriteByte(8 * 2 + 0);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Millennium);
			if (instance.OwnerAllianceTag != null)
			{
				stream.WriteByte(8 * 3 + 2);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.OwnerAllianceTag));
			}
			if (instance.OwnerAllianceName != null)
			{
				stream.WriteByte(8 * 4 + 2);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.OwnerAllianceName));
			}
			// This check runs after the earlier fields are already in stream, so when it throws,
			// stream holds a partial message.
			if (instance.VeinStats == null)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("VeinStats is required by the proto specification.");
			stream.WriteByte(8 * 7 + 2);
			// The nested Stat is written into the scratch buffer first because its byte count must
			// precede its bytes. SetLength(0) clears whatever a previous use left in the pooled
			// buffer.
			msField.SetLength(0);
			global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, instance.VeinStats);
			uint lengthField0 = (uint)msField.Length;
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, lengthField0);
			msField.WriteTo(stream);
			// Returns the scratch buffer to the pool for the next Serialize call.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}

		/// <summary>
		/// ToArray copies the written bytes out, so the returned array stays valid after the
		/// MemoryStream is disposed.
		/// </summary>
		public static byte[] SerializeToBytes(RevealedVeinPublicMessage instance)
		{
			using(var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Produces the prefix-then-body layout that DeserializeLengthDelimited expects.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, RevealedVeinPublicMessage instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
}
