/*
 * Converts a message holding one nested alliance and two integers to and from the protobuf wire
 * format, using SilentOrbit's ProtocolParser. Every deserialize overload ends in one of two loops.
 * One reads until the stream runs out; the other stops at a byte limit taken from a length prefix
 * or passed in. Decoding merges into the target instance rather than resetting it, so fields
 * absent from the input keep their earlier values. Serialization first writes the nested alliance
 * into a pooled scratch MemoryStream, because its byte length must go on the wire before its
 * bytes.
 */
#pragma warning disable 1591, 0612

#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Account {
	[global::System.Serializable]
	public class PrivatePlayerAllianceData : SilentOrbit.ProtocolBuffers.IProtoBuf {
		/// <summary>
		/// Field 1, sent length-delimited; null means absent, and a null alliance is then left out
		/// of the output entirely.
		/// </summary>
		public global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance Alliance;
		
		public int AllianceRankWodId;
		
		public int RalliesTargetingMembers;
		
		public PrivatePlayerAllianceData() {}
		
		#region IProtoBuf members
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			// Decodes into this same object, so any field the buffer does not contain keeps the
			// value it already had.
			return PrivatePlayerAllianceData.Deserialize(buffer, this);
		}
		
		public static PrivatePlayerAllianceData Deserialize(Stream stream)
		{
			var instance = new PrivatePlayerAllianceData();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PrivatePlayerAllianceData DeserializeLengthDelimited(Stream stream)
		{
			var instance = new PrivatePlayerAllianceData();
			PrivatePlayerAllianceData.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PrivatePlayerAllianceData DeserializeLength(Stream stream, int length)
		{
			var instance = new PrivatePlayerAllianceData();
			PrivatePlayerAllianceData.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PrivatePlayerAllianceData Deserialize(byte[] buffer)
		{
			var instance = new PrivatePlayerAllianceData();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PrivatePlayerAllianceData Deserialize(byte[] buffer, PrivatePlayerAllianceData instance)
		{
			using(MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PrivatePlayerAllianceData Deserialize(Stream stream, PrivatePlayerAllianceData instance)
		{
			// There is no length prefix here, so the stream's end is the message's end and every
			// remaining byte is read as part of this message.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				// A key byte is (field number << 3) | wire type: 10 is field 1 length-delimited,
				// 16 is field 2 varint, 24 is field 3 varint. Only these exact single-byte keys
				// are matched, and any other byte falls through to the generic key reader below.
				switch (keyByte)
				{
					
					case 10:
						// A second field-1 record merges into the alliance already present instead
						// of replacing it.
						if (instance.Alliance == null)
							instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
						
						continue;
					case 16:
						// The varint is read as 64 bits and truncated to int, so a negative value
						// written as ten bytes by Serialize comes back unchanged.
						instance.AllianceRankWodId = (int)pb.ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.RalliesTargetingMembers = (int)pb.ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				// Unmatched keys are decoded in full, possibly over several bytes, and their
				// payload is skipped according to the wire type; field number 0 is never valid
				// protobuf, so it stops decoding.
				pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
				if(key.Field == 0)
					throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				pb.ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;
		}
		
		public static PrivatePlayerAllianceData DeserializeLengthDelimited(Stream stream, PrivatePlayerAllianceData instance)
		{
			// The prefix is a varint byte count for the message body that follows.
			long length = (long)pb.ProtocolParser.ReadUInt32(stream);
			return PrivatePlayerAllianceData.DeserializeLength(stream, (int)length, instance);
		}
		
		public static PrivatePlayerAllianceData DeserializeLength(Stream stream, int length, PrivatePlayerAllianceData instance)
		{
			// The stream must report Position. Example: at Position 20 with length 7 the limit is
			// 27, so the loop ends cleanly at exactly 27 and throws if a field ends past it.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new pb.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Running out of stream before the limit is an error here, unlike the unbounded
				// Deserialize, where it just ends the message.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					
					case 10:
						if (instance.Alliance == null)
							instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
						
						continue;
					case 16:
						instance.AllianceRankWodId = (int)pb.ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.RalliesTargetingMembers = (int)pb.ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
				if(key.Field == 0)
					throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				pb.ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;
		}
		
		public byte[] ToBytes()
		{
			return PrivatePlayerAllianceData.SerializeToBytes(this);
		}
		
		public static void Serialize(Stream stream, PrivatePlayerAllianceData instance)
		{
			// Takes a reusable buffer from the parser's shared stack; it is pushed back once all
			// fields are written.
			var msField_ = pb.ProtocolParser.Stack.Pop();
			if (instance.Alliance != null)
			{
				stream.WriteByte(10);
				// Clearing the buffer first stops bytes left from an earlier use from being
				// counted into this length.
				msField_.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Alliance.Alliance.Serialize(msField_, instance.Alliance);
				uint length = (uint)msField_.Length;
				pb.ProtocolParser.WriteUInt32(stream, length);
				msField_.WriteTo(stream);
			}
			
			// Both integers are always written, even when zero. Example: a null alliance, rank id
			// 3 and 0 rallies encode as the four bytes 16, 3, 24, 0.
			stream.WriteByte(16);
			pb.ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceRankWodId);

			stream.WriteByte(24);
			pb.ProtocolParser.WriteUInt64(stream, (ulong)instance.RalliesTargetingMembers);

			pb.ProtocolParser.Stack.Push(msField_);
		}
		
		public static byte[] SerializeToBytes(PrivatePlayerAllianceData instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PrivatePlayerAllianceData instance)
		{
			// The body is built as an array first so its length is known before the varint prefix
			// is written.
			byte[] protoBytes = PrivatePlayerAllianceData.SerializeToBytes(instance);
			pb.ProtocolParser.WriteUInt32(stream, (uint)protoBytes.Length);
			stream.Write(protoBytes, 0, protoBytes.Length);
		}
		#endregion
		
	}
	
}
#endregion
