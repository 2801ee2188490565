/*
 * Holds two 64-bit identifiers and converts them to and from the protocol buffer wire format, with
 * both written as varints under field numbers 1 and 2. Every read entry point builds or takes an
 * instance and passes it to one of three parsing loops: read to the end of the stream, read a
 * varint length prefix and then that many bytes, or read a byte count given by the caller. Writing
 * goes the other way: Serialize emits both fields, SerializeToBytes runs it over a memory stream,
 * and SerializeLengthDelimited adds the length prefix that DeserializeLengthDelimited expects.
 * Unknown fields are skipped rather than rejected, and a field seen twice keeps its last value.
 */
using System.Collections;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy
{
	[global::System.Serializable]
	public class TransferAllianceLeaderRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{

		public long AllianceId;

		public long NewAllianceLeaderId;


		public TransferAllianceLeaderRequest ()
		{

		}

		/// <summary>
		/// Parses into this same object, so a field absent from the buffer keeps its current value
		/// instead of being reset to zero.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject (byte[] buffer)
		{
			return Deserialize (buffer, this);
		}

		public static global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest Deserialize (global::System.IO.Stream stream)
		{
			global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest instance = new global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest ();
			Deserialize (stream, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest DeserializeLengthDelimited (global::System.IO.Stream stream)
		{
			global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest instance = new global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest ();
			DeserializeLengthDelimited (stream, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest DeserializeLength (global::System.IO.Stream stream, int length)
		{
			global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest instance = new global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest ();
			DeserializeLength (stream, length, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest Deserialize (byte[] buffer)
		{
			global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest instance = new global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest ();
			using (var ms = new global::System.IO.MemoryStream (buffer))
				Deserialize (ms, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest Deserialize (byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream (buffer))
				Deserialize (ms, instance);
			return instance;
		}

		/// <summary>
		/// Treats the whole remaining stream as one message: end of stream (ReadByte returning -1)
		/// is the normal stop. It cannot be used on a stream that carries more data after the
		/// message.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest Deserialize (global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest instance)
		{
			while (true) {
				int keyByte = stream.ReadByte ();
				if (keyByte == -1)
					break;

				switch (keyByte) {
				
					// Key byte 8 is field 1 with wire type 0 (varint), that is (1 << 3) | 0, and
					// 16 is field 2 likewise. Values are read as unsigned 64-bit and cast, so a
					// negative id sent as a ten-byte varint comes back with its sign.
					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64 (stream);
						continue;
					case 16:
						instance.NewAllianceLeaderId = (long)ProtocolParser.ReadUInt64 (stream);
						continue;
				
					// Any other key is decoded in full from this first byte and its value is
					// skipped. This includes field 1 or 2 arriving with a different wire type, and
					// multi-byte keys for field numbers 16 and up. Field number 0 cannot occur in
					// valid data, so it signals that the reader has lost its place in the stream.
					default:
						Key key = ProtocolParser.ReadKey ((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException ("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey (stream, key);
						continue;
				}
			}
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest DeserializeLengthDelimited (global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest instance)
		{
			// The prefix is a varint byte count, and adding the current Position turns it into an
			// absolute end offset, so the stream must support Position. Example: a prefix of 4,
			// read when Position becomes 10, gives a limit of 14.
			long limit = ProtocolParser.ReadUInt32 (stream);
			limit += stream.Position;
			while (true) {
				// Stopping exactly at the limit is success. Passing it means a field value ran
				// across the message boundary, which throws instead of returning a partly read
				// message.
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException ("Read past max limit");
				}
				// Inside a bounded message, running out of bytes before the limit is an error,
				// unlike the unbounded loop above.
				int keyByte = stream.ReadByte ();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException ();

				switch (keyByte) {
				
					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64 (stream);
						continue;
					case 16:
						instance.NewAllianceLeaderId = (long)ProtocolParser.ReadUInt64 (stream);
						continue;
				
					default:
						Key key = ProtocolParser.ReadKey ((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException ("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey (stream, key);
						continue;
				}
			}
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest DeserializeLength (global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest instance)
		{
			// The length comes from the caller, not from the stream; a length of 0 returns the
			// instance untouched.
			long limit = stream.Position + length;
			while (true) {
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException ("Read past max limit");
				}
				int keyByte = stream.ReadByte ();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException ();

				switch (keyByte) {
				
					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64 (stream);
						continue;
					case 16:
						instance.NewAllianceLeaderId = (long)ProtocolParser.ReadUInt64 (stream);
						continue;
				
					default:
						Key key = ProtocolParser.ReadKey ((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException ("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey (stream, key);
						continue;
				}
			}
			return instance;
		}
		public byte[] ToBytes ()
		{
			return SerializeToBytes (this);
		}

		public static void Serialize (global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest instance)
		{
			var msField = ProtocolParser.Stack.Pop ();
			// Both fields are written every time, even when zero, so a default instance serializes
			// to the four bytes 8, 0, 16, 0. Example: AllianceId 300 becomes 8, 0xAC, 0x02. The
			// cast to ulong keeps the bit pattern, so -1 is written as a ten-byte varint.
			stream.WriteByte (8);
			ProtocolParser.WriteUInt64 (stream, (ulong)instance.AllianceId);
			stream.WriteByte (16);
			ProtocolParser.WriteUInt64 (stream, (ulong)instance.NewAllianceLeaderId);
			ProtocolParser.Stack.Push (msField);
		}

		public static byte[] SerializeToBytes (global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream ()) {
				Serialize (ms, instance);
				return ms.ToArray ();
			}
		}


		/// <summary>
		/// Serializes into a separate buffer first because the varint length must be written before
		/// the body and is only known once the body exists.
		/// </summary>
		public static void SerializeLengthDelimited (global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy.TransferAllianceLeaderRequest instance)
		{
			byte[] buffer = SerializeToBytes (instance);
			ProtocolParser.WriteUInt32 (stream, (uint)buffer.Length);
			stream.Write (buffer, 0, buffer.Length);
		}
	}
}
