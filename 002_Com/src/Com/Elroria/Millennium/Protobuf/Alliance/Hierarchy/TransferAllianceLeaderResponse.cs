/*
 * Converts a message holding an error, an alliance and an old leader to and from protocol buffer
 * wire bytes, and each of the three fields is an embedded message. Every Deserialize variant runs
 * the same key switch. They differ only in where reading stops: at end of stream, at a length
 * prefix read from the stream, or at a length the caller passes. Each decoder can fill a supplied
 * instance, so any field that is already set is merged rather than replaced. Serialize borrows a
 * scratch MemoryStream from ProtocolParser.Stack to measure each nested message before it writes
 * the length prefix, then pushes the stream back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SilentOrbit.ProtocolBuffers;
using System.IO;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Alliance;
namespace Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy
{
	[global::System.Serializable]
	public class TransferAllianceLeaderResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1 on the wire; a null value means the field is left out when serializing, and
		/// decoding sets it only if key 10 appears.
		/// </summary>
		public ErrorMessage Error;
		/// <summary>
		/// Field 2 on the wire (key 18); like Error, a null value is omitted from the output.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Alliance.Alliance Alliance;
		/// <summary>
		/// Field 3 on the wire (key 26); a null value is omitted from the output.
		/// </summary>
		public AllianceMember OldLeader;
		public TransferAllianceLeaderResponse() {}
		/// <summary>
		/// Decodes into this object rather than a new one, so fields already set are merged with
		/// the incoming data.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
		    return TransferAllianceLeaderResponse.Deserialize(buffer, this);
		}
		/// <summary>
		/// Treats the whole rest of the stream as one message, so the stream must end where the
		/// message ends.
		/// </summary>
		public static TransferAllianceLeaderResponse Deserialize(Stream stream)
		{
            TransferAllianceLeaderResponse instance = new TransferAllianceLeaderResponse();
            Deserialize(stream, instance);
            return instance;
		}
		/// <summary>
		/// Expects a varint byte count in front of the message and reads exactly that many bytes.
		/// </summary>
		public static TransferAllianceLeaderResponse DeserializeLengthDelimited(Stream stream)
		{
            TransferAllianceLeaderResponse instance = new TransferAllianceLeaderResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
		}
		/// <summary>
		/// Reads exactly length bytes starting at the current position, with no prefix in the
		/// stream.
		/// </summary>
		public static TransferAllianceLeaderResponse DeserializeLength(Stream stream, int length)
		{
            TransferAllianceLeaderResponse instance = new TransferAllianceLeaderResponse();
            DeserializeLength(stream, length, instance);
            return instance;
		}
		public static TransferAllianceLeaderResponse Deserialize(byte[] buffer)
		{
			TransferAllianceLeaderResponse instance = new TransferAllianceLeaderResponse();
			using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
		}
		public static TransferAllianceLeaderResponse Deserialize(byte[] buffer, TransferAllianceLeaderResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
			    Deserialize(ms, instance);
			return instance;
		}
		/// <summary>
		/// Reads keys until ReadByte returns -1, so hitting end of stream here is the normal finish
		/// and not an error.
		/// </summary>
		public static TransferAllianceLeaderResponse Deserialize(Stream stream, TransferAllianceLeaderResponse instance)
		{		
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)			
					break;
				
				switch (keyByte)
				{
					// Key 10 is (field 1 << 3) | wire type 2, meaning a length-delimited embedded
					// message.
					case 10:
						// A repeated field 1 is merged into the existing ErrorMessage instead of
						// replacing it, which follows protobuf merge rules for message fields.
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if (instance.Alliance == null)
							instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
						continue;
					case 26:
						if (instance.OldLeader == null)
							instance.OldLeader = AllianceMember.DeserializeLengthDelimited(stream);
						else
							AllianceMember.DeserializeLengthDelimited(stream, instance.OldLeader);
						continue;
				}
			
			
				// Any other byte, such as a key for an unknown field or a key of two or more
				// bytes, is parsed in full here so its value can be skipped.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				// Field number 0 is never valid in protobuf, so a zero here means the stream is
				// out of step.
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
			
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;		
		}
		public static TransferAllianceLeaderResponse DeserializeLengthDelimited(Stream stream, TransferAllianceLeaderResponse instance)
		{
			// The prefix is a varint, which is widened to long so that adding Position cannot
			// overflow.
			long length = ProtocolParser.ReadUInt32(stream);
			
			// Converts the relative length into an absolute end position, which needs a stream
			// that supports Position.
			length += stream.Position;
			while (stream.Position < length)
			{							
				int keyByte = stream.ReadByte();
				// Running out of data before the declared end means the message is truncated, so
				// unlike the unbounded Deserialize this throws.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if (instance.Alliance == null)
							instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
						continue;
					case 26:
						if (instance.OldLeader == null)
							instance.OldLeader = AllianceMember.DeserializeLengthDelimited(stream);
						else
							AllianceMember.DeserializeLengthDelimited(stream, instance.OldLeader);
						continue;
				}
			
			
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
			
				ProtocolParser.SkipKey(stream, key);
			}
			
			// A nested read that ran past the declared end leaves Position beyond length, and this
			// check catches it.
			if (stream.Position != length)			
				throw new ProtocolBufferException("Read past max limit");
				
			return instance;	
		}
		public static TransferAllianceLeaderResponse DeserializeLength(Stream stream, int length, TransferAllianceLeaderResponse instance)
		{
			// The limit is absolute, so the loop and the final check compare it with Position
			// directly.
			long limit = stream.Position + length;
			
			while (stream.Position < limit)
			{							
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if (instance.Alliance == null)
							instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
						continue;
					case 26:
						if (instance.OldLeader == null)
							instance.OldLeader = AllianceMember.DeserializeLengthDelimited(stream);
						else
							AllianceMember.DeserializeLengthDelimited(stream, instance.OldLeader);
						continue;
				}
			
			
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
			
				ProtocolParser.SkipKey(stream, key);
			}
			
			if (stream.Position != limit)		
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;			
		}
		public byte[] ToBytes()
		{
			return TransferAllianceLeaderResponse.SerializeToBytes(this);
		}
		
		public static void Serialize(Stream stream, TransferAllianceLeaderResponse instance)
		{
			// The borrowed scratch stream holds each nested message so that its byte count is
			// known before the prefix is written.
			var msField = ProtocolParser.Stack.Pop();
			
			if (instance.Error != null)
			{	
				stream.WriteByte(10);
				// Clears the previous field's bytes so that they are not counted or copied again.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				// For example, a 4-byte ErrorMessage produces the bytes 10, 4 and then those 4
				// bytes.
				uint length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
			
			if (instance.Alliance != null)
			{	
				stream.WriteByte(18);
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Alliance.Alliance.Serialize(msField, instance.Alliance);
				uint length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
			
			if (instance.OldLeader != null)
			{	
				stream.WriteByte(26);
				msField.SetLength(0);
				AllianceMember.Serialize(msField, instance.OldLeader);
				uint length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
			
			
			// Returns the scratch stream to the shared stack so that later Serialize calls can
			// reuse it.
			ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(TransferAllianceLeaderResponse instance)
		{
			using (var ms = new MemoryStream())
			{					
                Serialize(ms, instance);
                return ms.ToArray();
			}
		}

		/// <summary>
		/// Serializes to an array first because the varint length prefix has to come before the
		/// body; a 5-byte body is written as 0x05 followed by the 5 bytes.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, TransferAllianceLeaderResponse instance)
		{
			byte[] buffer = TransferAllianceLeaderResponse.SerializeToBytes(instance);
			uint length = (uint)buffer.Length;
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
