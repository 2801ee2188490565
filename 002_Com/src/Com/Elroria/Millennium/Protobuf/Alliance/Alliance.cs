/*
 * Converts an alliance record to and from the Protocol Buffers wire format with SilentOrbit's
 * ProtocolParser. The static Deserialize overloads that build a new instance or take a byte array
 * all end in one of three read loops: whole stream until end, a varint length prefix, or a
 * caller-given length. Each loop switches on single key bytes and hands nested Player,
 * AllianceSize and Stat messages to their own length-delimited readers. Serialize writes fields in
 * field-number order and measures each nested message in a MemoryStream taken from
 * ProtocolParser.Stack, which it pushes back at the end.
 */
#region Generated code. Do not change.

using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Com.Elroria.Millennium.Protobuf.Alliance {
	[global::System.Serializable]
	public class Alliance : SilentOrbit.ProtocolBuffers.IProtoBuf {
		
		public long AllianceId;
		
		/// <summary>
		/// Required when writing: Serialize throws ProtocolBufferException if this is null.
		/// </summary>
		public string AllianceName;
		
		/// <summary>
		/// Required when writing, like AllianceName.
		/// </summary>
		public string AllianceTag;
		
		public int AllianceLanguageWodId;
		
		/// <summary>
		/// Optional nested message (field 5); when it is already set, reading merges into the
		/// existing object instead of replacing it.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Player.Player AllianceLeader;
		
		/// <summary>
		/// Every read loop resets this to ON before parsing, so a stream without field 6 yields ON
		/// rather than the enum's zero value.
		/// </summary>
		public global::Com.Elroria.Millennium.Protobuf.Alliance.OpenRecruitmentOption AllianceOpenRecruitment;
		
		public global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceSize AllianceSize;
		
		public int AllianceSymbolWodId;
		
		public string AllianceDescription;
		
		public string AllianceHeadline;
		
		/// <summary>
		/// Repeated field 11; reads append to this list and never clear it, so reading twice into
		/// one instance accumulates entries.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> AllianceStats;

		public Alliance() {
        }
		
		/// <summary>
		/// Reads the whole buffer into this object: fields present in the buffer overwrite current
		/// values, stats are appended, and absent fields keep their old values except
		/// AllianceOpenRecruitment.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
            return Deserialize(buffer, this);
        }
		
		public static Alliance Deserialize(Stream stream) {
            Alliance instance = new Alliance();
            Deserialize(stream, instance);
            return instance;
        }
		
		public static Alliance DeserializeLengthDelimited(global::System.IO.Stream stream) {
			Alliance instance = new Alliance();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static Alliance DeserializeLength(Stream stream, int length) {
            Alliance instance = new Alliance();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static Alliance Deserialize(byte[] buffer) {
            Alliance instance = new Alliance();
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static Alliance Deserialize(byte[] buffer, Alliance instance) {
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Consumes the stream to its end, so it only suits a stream holding exactly one message;
        /// embedded messages need the length-bounded variants.
        /// </summary>
        public static Alliance Deserialize(Stream stream, Alliance instance) {
			instance.AllianceOpenRecruitment = global::Com.Elroria.Millennium.Protobuf.Alliance.OpenRecruitmentOption.ON;
			if(instance.AllianceStats == null)
				instance.AllianceStats = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			while(true)
            {
                int keyByte = stream.ReadByte();
                if(keyByte == -1)
                    break;
                // Switching on one byte works because every known field number is 1 to 11, whose
                // keys (field << 3 | wire type) stay below 128 and fit one varint byte; for
                // example 90 is 11 << 3 | 2, field 11 with length-delimited type.
                switch(keyByte)
                {
					case 8:
						// The varint is read as unsigned and cast, so a negative id written as a
						// ten-byte two's-complement varint comes back as the same negative value.
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.AllianceName = ProtocolParser.ReadString(stream);
						continue;
					case 26:
						instance.AllianceTag = ProtocolParser.ReadString(stream);
						continue;
					case 32:
						// Casting to int keeps only the low 32 bits of the varint.
						instance.AllianceLanguageWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 42:
						if(instance.AllianceLeader == null)
							instance.AllianceLeader = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.AllianceLeader);
						continue;
					case 48:
						instance.AllianceOpenRecruitment = (global::Com.Elroria.Millennium.Protobuf.Alliance.OpenRecruitmentOption)ProtocolParser.ReadUInt64(stream);
						continue;
					case 58:
						if(instance.AllianceSize == null)
							instance.AllianceSize = global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceSize.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceSize.DeserializeLengthDelimited(stream, instance.AllianceSize);
						continue;
					case 64:
						instance.AllianceSymbolWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 74:
						instance.AllianceDescription = ProtocolParser.ReadString(stream);
						continue;
					case 82:
						instance.AllianceHeadline = ProtocolParser.ReadString(stream);
						continue;
					case 90:
						instance.AllianceStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
                    // Unknown keys, including multi-byte ones, are decoded by ReadKey and skipped
                    // by wire type, so fields this class does not know are ignored rather than
                    // failing.
                    default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        // Field number 0 is never valid in the format, so it signals a misaligned
                        // or corrupt stream.
                        if(field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
			
            return instance;
        }

        /// <summary>
        /// Same field handling as the whole-stream loop, but bounded by a leading varint length,
        /// which is how nested copies of this message are read.
        /// </summary>
        public static Alliance DeserializeLengthDelimited(Stream stream, Alliance instance) {
			instance.AllianceOpenRecruitment = global::Com.Elroria.Millennium.Protobuf.Alliance.OpenRecruitmentOption.ON;
			if(instance.AllianceStats == null)
				instance.AllianceStats = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			// The end is an absolute position: with the stream at 10 and a prefix of 25, parsing
			// stops once Position reaches 35; the stream must support Position.
			long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // Running out of bytes before the limit means the prefix promised more data than
                // exists.
                if(keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch(keyByte)
                {
					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.AllianceName = ProtocolParser.ReadString(stream);
						continue;
					case 26:
						instance.AllianceTag = ProtocolParser.ReadString(stream);
						continue;
					case 32:
						instance.AllianceLanguageWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 42:
						if(instance.AllianceLeader == null)
							instance.AllianceLeader = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.AllianceLeader);
						continue;
					case 48:
						instance.AllianceOpenRecruitment = (global::Com.Elroria.Millennium.Protobuf.Alliance.OpenRecruitmentOption)ProtocolParser.ReadUInt64(stream);
						continue;
					case 58:
						if(instance.AllianceSize == null)
							instance.AllianceSize = global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceSize.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceSize.DeserializeLengthDelimited(stream, instance.AllianceSize);
						continue;
					case 64:
						instance.AllianceSymbolWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 74:
						instance.AllianceDescription = ProtocolParser.ReadString(stream);
						continue;
					case 82:
						instance.AllianceHeadline = ProtocolParser.ReadString(stream);
						continue;
					case 90:
						instance.AllianceStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
                    default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if(field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
			// Position can end beyond the limit when the last field's value runs past it; that is
			// rejected instead of silently accepted.
			if(stream.Position != limit)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			
            return instance;
        }

        /// <summary>
        /// Like the length-prefixed variant, except the caller supplies the byte count instead of
        /// it being read from the stream.
        /// </summary>
        public static Alliance DeserializeLength(Stream stream, int length, Alliance instance) {
			instance.AllianceOpenRecruitment = global::Com.Elroria.Millennium.Protobuf.Alliance.OpenRecruitmentOption.ON;
			if(instance.AllianceStats == null)
				instance.AllianceStats = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			long limit = stream.Position + length;
            while(stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if(keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch(keyByte)
                {
					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.AllianceName = ProtocolParser.ReadString(stream);
						continue;
					case 26:
						instance.AllianceTag = ProtocolParser.ReadString(stream);
						continue;
					case 32:
						instance.AllianceLanguageWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 42:
						if(instance.AllianceLeader == null)
							instance.AllianceLeader = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.AllianceLeader);
						continue;
					case 48:
						instance.AllianceOpenRecruitment = (global::Com.Elroria.Millennium.Protobuf.Alliance.OpenRecruitmentOption)ProtocolParser.ReadUInt64(stream);
						continue;
					case 58:
						if(instance.AllianceSize == null)
							instance.AllianceSize = global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceSize.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Alliance.AllianceSize.DeserializeLengthDelimited(stream, instance.AllianceSize);
						continue;
					case 64:
						instance.AllianceSymbolWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 74:
						instance.AllianceDescription = ProtocolParser.ReadString(stream);
						continue;
					case 82:
						instance.AllianceHeadline = ProtocolParser.ReadString(stream);
						continue;
					case 90:
						instance.AllianceStats.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
                    default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if(field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
			if(stream.Position != limit)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			
            return instance;
        }
		
		/// <summary>
		/// Returns this object encoded as a fresh byte array with no length prefix.
		/// </summary>
		public byte[] ToBytes() {
			return SerializeToBytes(this);
		}
		
		public static void Serialize(Stream stream, Alliance instance) {
			// The popped buffer is reused for each nested message below and pushed back after the
			// last field is written.
			var msbuf = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// Field 1 is always written, even when zero, and so are fields 4, 6 and 8 further
			// down.
			stream.WriteByte(0x8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
			// The null check comes after field 1 has been written, so a failure here leaves a
			// partly written message on the stream.
			if(instance.AllianceName == null)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("AllianceName is required by the proto specification.");
			stream.WriteByte(0x12);
			ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.AllianceName));
			if(instance.AllianceTag == null)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("AllianceTag is required by the proto specification.");
			stream.WriteByte(0x1a);
			ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.AllianceTag));
			stream.WriteByte(0x20);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceLanguageWodId);
			// Optional nested messages are omitted entirely when null.
			if(instance.AllianceLeader != null)
			{
				stream.WriteByte(0x2a);
				// Clearing the buffer first keeps the measured length to this message only, since
				// msbuf is shared with AllianceSize and each stat.
				msbuf.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Player.Player.Serialize(msbuf, instance.AllianceLeader);
				// Nested messages are written as key, varint byte length, then the serialized
				// bytes, which is the layout DeserializeLengthDelimited expects.
				uint alliance_AllianceLeaderKeyLength = (uint)msbuf.Length;
				ProtocolParser.WriteUInt32(stream, alliance_AllianceLeaderKeyLength);
				msbuf.WriteTo(stream);
			}
			stream.WriteByte(0x30);
			// The enum is written by its numeric value as a varint.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceOpenRecruitment);
			if(instance.AllianceSize != null)
			{
				stream.WriteByte(0x3a);
				msbuf.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Alliance.AllianceSize.Serialize(msbuf, instance.AllianceSize);
				uint alliance_AllianceSizeKeyLength = (uint)msbuf.Length;
				ProtocolParser.WriteUInt32(stream, alliance_AllianceSizeKeyLength);
				msbuf.WriteTo(stream);
			}
			stream.WriteByte(0x40);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceSymbolWodId);
			// Description and headline are optional and skipped when null, unlike name and tag.
			if(instance.AllianceDescription != null)
			{
				stream.WriteByte(0x4a);
				ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.AllianceDescription));
			}
			if(instance.AllianceHeadline != null)
			{
				stream.WriteByte(0x52);
				ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.AllianceHeadline));
			}
			if(instance.AllianceStats != null)
			{
				// Each stat is written as its own field-11 record with its own length prefix; an
				// empty or null list writes nothing.
				foreach(var instanceAllianceStats in instance.AllianceStats)
				{
					stream.WriteByte(0x5a);
					msbuf.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msbuf, instanceAllianceStats);
					uint alliance_AllianceStatsKeyLength = (uint)msbuf.Length;
					ProtocolParser.WriteUInt32(stream, alliance_AllianceStatsKeyLength);
					msbuf.WriteTo(stream);
				}
			}
		    global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msbuf);
		}
		
		
		
		/// <summary>
		/// Serializes into a temporary MemoryStream and copies it out, so the result holds only
		/// this message.
		/// </summary>
		public static byte[] SerializeToBytes(Alliance instance) {
            using (var ms = new MemoryStream()) {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Serializes to bytes first so the total length is known, then writes that length as a
        /// varint ahead of the data, matching DeserializeLengthDelimited.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, Alliance instance) {
            byte[] data = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
		
	}
	
}

#endregion
