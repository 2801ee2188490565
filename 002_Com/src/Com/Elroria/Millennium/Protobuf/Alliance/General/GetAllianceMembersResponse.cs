/*
 * Converts a response holding an optional ErrorMessage and a list of AllianceMember entries to and
 * from protocol buffer bytes. Every static Deserialize overload ends in one of three read loops,
 * which differ only in where they stop: at the end of the stream, at a length prefix read from the
 * stream, or at a length the caller gives. Serialize writes each present field as a tag, then a
 * length, then a body, and borrows a scratch MemoryStream from ProtocolParser.Stack so it can
 * measure each nested body first. ToObject and ToBytes are the instance entry points of the
 * IProtoBuf contract.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Alliance.General
{
	[global::System.Serializable]
	public class GetAllianceMembersResponse : IProtoBuf
	{
		/// <summary>
		/// Stays null until a field 1 entry is read, and Serialize omits it while it is null.
		/// </summary>
		public ErrorMessage Error = null;
		/// <summary>
		/// Left null until a Deserialize call creates it; deserializing into an instance that
		/// already has items appends to them rather than replacing them.
		/// </summary>
		public List<AllianceMember> AllianceMembers;


		/// <summary>
		/// Decodes the buffer into this same object, so values already set are merged into or
		/// appended to, not cleared.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return GetAllianceMembersResponse.Deserialize(buffer, this);
		}

		public static GetAllianceMembersResponse Deserialize(Stream stream)
		{
			GetAllianceMembersResponse instance = new GetAllianceMembersResponse();
			GetAllianceMembersResponse.Deserialize(stream, instance);
			return instance;
		}

		public static GetAllianceMembersResponse DeserializeLengthDelimited(Stream stream)
		{
			GetAllianceMembersResponse instance = new GetAllianceMembersResponse();
			GetAllianceMembersResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static GetAllianceMembersResponse DeserializeLength(Stream stream, int length)
		{
			GetAllianceMembersResponse instance = new GetAllianceMembersResponse();
			GetAllianceMembersResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static GetAllianceMembersResponse Deserialize(byte[] buffer)
		{
			GetAllianceMembersResponse instance = new GetAllianceMembersResponse();
			using (var ms = new MemoryStream(buffer))
				GetAllianceMembersResponse.Deserialize(ms, instance);
			return instance;
		}

		public static GetAllianceMembersResponse Deserialize(byte[] buffer, GetAllianceMembersResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				GetAllianceMembersResponse.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads until ReadByte returns -1, so the stream must end exactly where the message ends;
		/// any bytes after it would be parsed as more fields.
		/// </summary>
		public static GetAllianceMembersResponse Deserialize(Stream stream, GetAllianceMembersResponse instance)
		{
			if(instance.AllianceMembers == null)
				instance.AllianceMembers = new List<AllianceMember>();
			while(true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				
				// Single-byte tags are matched directly: 10 is field 1 and 18 is field 2, both
				// with wire type 2 (length-delimited), since a tag is the field number shifted
				// left three bits plus the wire type, e.g. 2<<3|2 = 18.
				switch (keyByte)
				{
					case 10:
					// A repeated field 1 hands the existing ErrorMessage in to be decoded into,
					// rather than replacing it.
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				case 18:
					instance.AllianceMembers.Add(AllianceMember.DeserializeLengthDelimited(stream));
					continue;
			
				}
				
				// Any other tag, including a multi-byte one, is decoded from its first byte plus
				// the bytes that follow, and its payload is skipped; field number 0 is rejected.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static GetAllianceMembersResponse DeserializeLengthDelimited(Stream stream, GetAllianceMembersResponse instance)
		{
			if(instance.AllianceMembers == null)
				instance.AllianceMembers = new List<AllianceMember>();
			// The limit is an absolute stream position: a length prefix of 5 that ends at position
			// 1 gives a limit of 6. The stream must support Position.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				// A stream that ends before the limit holds a truncated message, so this throws
				// instead of returning partial data.
				if(keyByte == -1)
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
					instance.AllianceMembers.Add(AllianceMember.DeserializeLengthDelimited(stream));
					continue;
	
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtocolParser.SkipKey(stream, key);
			}
			// Reached when a nested field or a skipped payload ran past the limit, meaning the
			// inner lengths disagree with the outer one.
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		public static GetAllianceMembersResponse DeserializeLength(Stream stream, int length, GetAllianceMembersResponse instance)
		{
			if(instance.AllianceMembers == null)
				instance.AllianceMembers = new List<AllianceMember>();
			// Same loop as the length-delimited form, except that the caller supplies the byte
			// count instead of it being read from the stream.
			long limit = stream.Position + length;
			while(stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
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
					instance.AllianceMembers.Add(AllianceMember.DeserializeLengthDelimited(stream));
					continue;
	
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtocolParser.SkipKey(stream, key);
			}
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, GetAllianceMembersResponse instance)
		{
			// The scratch stream is taken off the shared stack for the whole method and pushed
			// back at the end; each nested body is written into it first so that its byte length
			// can be written ahead of it.
			var msField = ProtocolParser.Stack.Pop();
		
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				uint key = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, key);
				msField.WriteTo(stream);
			}

			if (instance.AllianceMembers != null)
			{
				foreach(var i in instance.AllianceMembers)
				{
				stream.WriteByte(18);
				// Clearing the buffer before each member keeps the previous member's bytes from
				// being written again.
				msField.SetLength(0);
				AllianceMember.Serialize(msField, i);
				uint key = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, key);
				msField.WriteTo(stream);
				
				}
			}
		
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(GetAllianceMembersResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, GetAllianceMembersResponse instance)
		{
			// The whole body is built into an array first because its length has to be written
			// before it.
			var data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}

}
