/*
 * Converts a response to and from protocol buffer bytes. It holds an optional ErrorMessage as
 * field 1, a repeated list of AllianceHelp as field 2 and an optional DailyAllianceHelpBar as
 * field 3. All three are length-delimited submessages, so reading passes the stream to each type's
 * DeserializeLengthDelimited. Writing serializes each into a shared scratch MemoryStream to learn
 * its size before emitting key, length and body. Array and stream entry points lead into readers
 * that run to end of stream, to a length read from a prefix, or to a length passed in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Help
{
	[global::System.Serializable]
	public class GetAllianceHelpResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Null when field 1 was absent, and left out on write when null.
		/// </summary>
		public ErrorMessage Error;
		/// <summary>
		/// Never null after deserialization. Null and empty both write no bytes.
		/// </summary>
		public List<AllianceHelp> Helps;
		/// <summary>
		/// Written as field 3 only when non-null. When read, a later occurrence is decoded into
		/// this same object.
		/// </summary>
		public DailyAllianceHelpBar DailyFundsloyaltyHelpBar;

		public GetAllianceHelpResponse()
		{
		}

		#region Implementation of IProtoBuf

		/// <summary>
		/// Decodes into this object, so any AllianceHelp entries already in Helps stay and new ones
		/// are added after them.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		
		public static GetAllianceHelpResponse Deserialize(global::System.IO.Stream stream)
		{
			var instance= new GetAllianceHelpResponse();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static GetAllianceHelpResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			GetAllianceHelpResponse instance = new GetAllianceHelpResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static GetAllianceHelpResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			GetAllianceHelpResponse instance = new GetAllianceHelpResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		
		
		public static GetAllianceHelpResponse Deserialize(byte[] buffer)
		{
			var instance= new GetAllianceHelpResponse();
			using(var stream=new MemoryStream(buffer))
				Deserialize(stream, instance);
			return instance;
		}
		
		public static GetAllianceHelpResponse Deserialize(byte[] buffer, GetAllianceHelpResponse instance)
		{
			using(var stream=new MemoryStream(buffer))
				Deserialize(stream, instance);
			return instance;
		}
		
		public static GetAllianceHelpResponse Deserialize(Stream stream, GetAllianceHelpResponse instance)
		{
			// The list is created up front so the key-18 branch can append directly. An existing
			// list keeps its contents.
			if(instance.Helps == null)
				instance.Helps = new List<AllianceHelp>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				
				switch(keyByte)
				{
					// Key 10 is field 1, wire type 2. A repeated field 1 is read into the existing
					// ErrorMessage instead of replacing it.
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					// Key 18 is field 2, wire type 2. Each occurrence adds one AllianceHelp in
					// stream order.
					case 18:
						instance.Helps.Add(AllianceHelp.DeserializeLengthDelimited(stream));
						continue;
					// Key 26 is field 3, since (3 << 3) | 2 = 26. As with Error, a repeated
					// occurrence fills the existing DailyFundsloyaltyHelpBar.
					case 26:
						if(instance.DailyFundsloyaltyHelpBar == null)
							instance.DailyFundsloyaltyHelpBar = DailyAllianceHelpBar.DeserializeLengthDelimited(stream);
						else
							DailyAllianceHelpBar.DeserializeLengthDelimited(stream, instance.DailyFundsloyaltyHelpBar);
						continue;

					default:
						// Bytes with field number 16 or above, or other wire types, are finished
						// by ReadKey and skipped. Field 0 means the stream is corrupt.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static GetAllianceHelpResponse DeserializeLengthDelimited(Stream stream, GetAllianceHelpResponse instance)
		{
			if(instance.Helps == null)
				instance.Helps = new List<AllianceHelp>();
			// The varint prefix plus the position after it gives the end offset that every
			// submessage read must respect.
			long length = ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch(keyByte)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.Helps.Add(AllianceHelp.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						if(instance.DailyFundsloyaltyHelpBar == null)
							instance.DailyFundsloyaltyHelpBar = DailyAllianceHelpBar.DeserializeLengthDelimited(stream);
						else
							DailyAllianceHelpBar.DeserializeLengthDelimited(stream, instance.DailyFundsloyaltyHelpBar);
						continue;

					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			// Throws when a submessage or skipped value ran beyond the end taken from the prefix.
			if (stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;
		}


		public static GetAllianceHelpResponse DeserializeLength(Stream stream, int length, GetAllianceHelpResponse instance)
		{
			if(instance.Helps == null)
				instance.Helps = new List<AllianceHelp>();
			// Here the bound comes from the caller instead of a prefix. For example, a length of 0
			// yields an object with an empty Helps list and the other fields null.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch(keyByte)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.Helps.Add(AllianceHelp.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						if(instance.DailyFundsloyaltyHelpBar == null)
							instance.DailyFundsloyaltyHelpBar = DailyAllianceHelpBar.DeserializeLengthDelimited(stream);
						else
							DailyAllianceHelpBar.DeserializeLengthDelimited(stream, instance.DailyFundsloyaltyHelpBar);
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
		
		public static void Serialize(global::System.IO.Stream stream, GetAllianceHelpResponse instance)
		{
			// Holds the scratch buffer for all three fields, cleared before each use and returned
			// to the stack at the end.
			MemoryStream data = ProtocolParser.Stack.Pop ();
			
			if(instance.Error != null)
			{
				stream.WriteByte(10);
				data.SetLength(0);
				ErrorMessage.Serialize(data, instance.Error);
				// The size is measured after the submessage is written into the scratch buffer, so
				// a 12-byte ErrorMessage is emitted as 0A 0C followed by the 12 bytes.
				uint length = (uint)data.Length;
				ProtocolParser.WriteUInt32(stream, length);
				data.WriteTo(stream);
			}
			
			if(instance.Helps != null)
			{
			// Each element becomes its own key 18 record, and the reader rebuilds the list in this
			// same order.
			foreach(var r in instance.Helps)
			{
					stream.WriteByte(18);
					data.SetLength(0);
					AllianceHelp.Serialize(data, r);
					uint length = (uint)data.Length;
					ProtocolParser.WriteUInt32(stream, length);
					data.WriteTo(stream);
				}
			}
			
			// Written after the list, though the readers accept fields in any order because they
			// switch on each key separately.
			if(instance.DailyFundsloyaltyHelpBar != null)
			{
				stream.WriteByte(26);
				data.SetLength(0);
				DailyAllianceHelpBar.Serialize(data, instance.DailyFundsloyaltyHelpBar);
				uint length = (uint)data.Length;
				ProtocolParser.WriteUInt32(stream, length);
				data.WriteTo(stream);
			}
			
			ProtocolParser.Stack.Push (data);
		}
		
		
		public static byte[] SerializeToBytes(GetAllianceHelpResponse instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				
				return ms.ToArray ();
			}
		}
		
		
		/// <summary>
		/// Serializes to an array first so its length can be written as a varint before the body.
		/// DeserializeLengthDelimited consumes this layout.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, GetAllianceHelpResponse instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

		#endregion
	}
	
}
