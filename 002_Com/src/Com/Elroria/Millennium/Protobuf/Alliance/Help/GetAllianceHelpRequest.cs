/*
 * Converts a request carrying one AllianceId to and from protocol buffer bytes, with the id as
 * field 1 in varint form. Static Deserialize overloads over a byte array or stream either create
 * an object or fill a given one. They delegate to a loop that reads until end of stream, one that
 * reads a varint length prefix and stops there, or one that stops at a caller-given length.
 * Serialize writes the key and value, and SerializeLengthDelimited puts their size in front.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Help
{
	[global::System.Serializable]
	public class GetAllianceHelpRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// The sign survives because the value is cast to ulong for writing and back to long after
		/// reading, but a negative value takes ten varint bytes.
		/// </summary>
		public long AllianceId;

		public GetAllianceHelpRequest()
		{
		}

		#region Implementation of IProtoBuf

		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			// Decodes over this object, so a buffer without field 1 leaves AllianceId unchanged
			// rather than zeroing it.
			return Deserialize(buffer, this);
		}

		public static GetAllianceHelpRequest Deserialize(global::System.IO.Stream stream)
		{
			var instance= new GetAllianceHelpRequest();
			Deserialize(stream, instance);
			return instance;
		}

		public static GetAllianceHelpRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			GetAllianceHelpRequest instance = new GetAllianceHelpRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static GetAllianceHelpRequest DeserializeLength(global::System.IO.Stream stream, int length)
		{
			GetAllianceHelpRequest instance = new GetAllianceHelpRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}



		/// <summary>
		/// An empty buffer yields AllianceId 0, because the loop ends at the first ReadByte.
		/// </summary>
		public static GetAllianceHelpRequest Deserialize(byte[] buffer)
		{
			var instance= new GetAllianceHelpRequest();
			using(var stream=new MemoryStream(buffer))
				Deserialize(stream, instance);
			return instance;
		}

		public static GetAllianceHelpRequest Deserialize(byte[] buffer, GetAllianceHelpRequest instance)
		{
			using(var stream=new MemoryStream(buffer))
				Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// End of stream is the only normal exit. If the field appears twice, the last value wins.
		/// </summary>
		public static GetAllianceHelpRequest Deserialize(Stream stream, GetAllianceHelpRequest instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				
				switch(keyByte)
				{
					// Key byte 8 is field number 1 shifted left three bits, OR'd with wire type 0
					// (varint).
					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;

					default:
						// Multi-byte or unexpected keys end up here. The field-0 check catches key
						// bytes 0 to 7, and any other unknown field is skipped by its wire type.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static GetAllianceHelpRequest DeserializeLengthDelimited(Stream stream, GetAllianceHelpRequest instance)
		{
			// Read as a 32-bit varint, then made absolute by adding the position just after it.
			long length = ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				// A stream that ends before the declared end is truncated, so this throws instead
				// of returning a partial object.
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch(keyByte)
				{
					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;

					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			// Catches a last field whose bytes extended beyond the declared end.
			if (stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		
		
		public static GetAllianceHelpRequest DeserializeLength(Stream stream, int length, GetAllianceHelpRequest instance)
		{
			// For example, a length of 3 at position 20 gives a limit of 23, which fits exactly
			// key 08 plus a two-byte varint.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch(keyByte)
				{
					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;

					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;
		}


		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		/// <summary>
		/// Writes 08 and then the varint regardless of value, so an id of 1 produces exactly the
		/// bytes 08 01.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, GetAllianceHelpRequest instance)
		{
			MemoryStream data = ProtocolParser.Stack.Pop ();
			
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
			
			ProtocolParser.Stack.Push (data);
		}
		
		
		public static byte[] SerializeToBytes(GetAllianceHelpRequest instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				
				return ms.ToArray ();
			}
		}
		
		
		/// <summary>
		/// Serializes to an array first so the varint length prefix can be written before the body.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, GetAllianceHelpRequest instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

		#endregion
	}
	
}
