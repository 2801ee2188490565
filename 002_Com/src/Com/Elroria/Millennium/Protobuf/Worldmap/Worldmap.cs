/*
 * Converts a world map deep scan request and its response to and from the protocol buffer wire
 * format using the SilentOrbit ProtocolParser helpers. The request carries one base id. The
 * response carries an optional error, lists of map objects, costs and stats, and two timer values.
 * In each class the public Deserialize overloads reduce to two loops: one reads until the stream
 * ends, the other until a given number of bytes is consumed, and length-delimited reads first take
 * a varint length prefix. Nested messages are read through their own DeserializeLengthDelimited.
 * They are written by serializing into a scratch MemoryStream that Serialize pops from the shared
 * ProtocolParser.Stack at the start and pushes back at the end.
 */
#pragma warning disable CS1591, CS0612, CS0618, CS3021, IDE1006
#region Designer generated code

using System.Collections.Generic;
namespace Com.Elroria.Millennium.Protobuf.Worldmap {
	#region Messages
	[global::System.SerializableAttribute()]
	public class DeepScanRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		
		/// <summary>
		/// Field 1, a varint holding the long's two's-complement bits, so a negative id takes ten
		/// bytes and is restored by the cast back to long when read.
		/// </summary>
		public long BaseId;
		
		/// <summary>
		/// Reads into this same instance and returns it. A field 1 in the buffer overwrites BaseId,
		/// and otherwise BaseId keeps its value.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }
		
		public static DeepScanRequest Deserialize(global::System.IO.Stream stream) { var instance = new DeepScanRequest(); Deserialize(stream, instance); return instance; }
		
		public static DeepScanRequest DeserializeLengthDelimited(global::System.IO.Stream stream) { var instance = new DeepScanRequest(); DeserializeLengthDelimited(stream, instance); return instance; }
		
		public static DeepScanRequest DeserializeLength(global::System.IO.Stream stream, int length) { var instance = new DeepScanRequest(); DeserializeLength(stream, length, instance); return instance; }
		
		public static DeepScanRequest Deserialize(byte[] buffer)
		{
			var instance = new DeepScanRequest();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static DeepScanRequest Deserialize(byte[] buffer, DeepScanRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads key bytes until ReadByte reports end of stream. If field 1 occurs more than once,
		/// the last value is kept.
		/// </summary>
		public static DeepScanRequest Deserialize(global::System.IO.Stream stream, DeepScanRequest instance)
		{
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{

					// Key byte 8 is field 1 with wire type 0, varint: (1 << 3) | 0.
					case 8:
						instance.BaseId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					// Any other byte is decoded as a full key by ReadKey. Field number 0 throws,
					// and other unknown fields are skipped by their wire type.
					default:
						global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0: throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;

				}
			}
			return instance;
		}
		
		/// <summary>
		/// The prefix is a varint read as uint and narrowed to int for DeserializeLength.
		/// </summary>
		public static DeepScanRequest DeserializeLengthDelimited(global::System.IO.Stream stream, DeepScanRequest instance)
		{
			long len = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)len, instance);
		}
		
		/// <summary>
		/// Requires a stream with Position. For example, at position 100 with length 11 the limit
		/// is 111. Reading ends cleanly at 111, throws if a field read carried it past 111, and
		/// throws EndOfStreamException if the stream ends first.
		/// </summary>
		public static DeepScanRequest DeserializeLength(global::System.IO.Stream stream, int length, DeepScanRequest instance)
		{
			long limit = stream.Position + length;
			while(true)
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
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte)
				{

					case 8:
						instance.BaseId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0: throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;

				}
			}
			return instance;
		}
		
		public byte[] ToBytes() { return SerializeToBytes(this); }
		
		public static void Serialize(global::System.IO.Stream stream, DeepScanRequest instance)
		{
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// BaseId is always written, including when it is 0.
			stream.WriteByte(8);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream,(ulong)instance.BaseId);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(DeepScanRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Serializes to a byte array first, so the length is known and can be written as the
		/// varint prefix before the body.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, DeepScanRequest instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
	[global::System.SerializableAttribute()]
	public class DeepScanResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{

        /// <summary>
        /// Field 1, a nested message. It stays null when absent on the wire, and Serialize writes
        /// nothing for it while it is null.
        /// </summary>
        public ErrorMessage Error;
        
        /// <summary>
        /// Field 2, repeated nested messages. Deserializing appends, so entries already in the list
        /// are kept.
        /// </summary>
        public List<WorldMapObject> WorldMapObject;
        
        /// <summary>
        /// Field 3, a varint. The int is sign-extended to ulong on write and truncated back to int
        /// on read, so -5 round-trips as -5.
        /// </summary>
        public int SecondsUntilNextRenewal;

        /// <summary>
        /// Field 4, repeated nested messages, handled the same way as WorldMapObject.
        /// </summary>
        public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> NextScanCost;

        /// <summary>
        /// Field 5, a varint carrying the long's bit pattern.
        /// </summary>
        public long SecondsUntilNextFreeScan;
        
        /// <summary>
        /// Fields 6 and 7 both hold Stat messages. Only the field number tells them apart: 6 for
        /// StatList, 7 for StatsConsumed.
        /// </summary>
        public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;

        public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatsConsumed;
		
		/// <summary>
		/// Merges the buffer into this instance. Lists grow, and an Error already present is
		/// updated in place rather than replaced.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }
		
		public static DeepScanResponse Deserialize(global::System.IO.Stream stream) { var instance = new DeepScanResponse(); Deserialize(stream, instance); return instance; }
		
		public static DeepScanResponse DeserializeLengthDelimited(global::System.IO.Stream stream) { var instance = new DeepScanResponse(); DeserializeLengthDelimited(stream, instance); return instance; }
		
		public static DeepScanResponse DeserializeLength(global::System.IO.Stream stream, int length) { var instance = new DeepScanResponse(); DeserializeLength(stream, length, instance); return instance; }
		
		public static DeepScanResponse Deserialize(byte[] buffer)
		{
			var instance = new DeepScanResponse();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static DeepScanResponse Deserialize(byte[] buffer, DeepScanResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// All four lists are created when null before reading, so after any deserialize call they
		/// are non-null even if the message had none of those fields.
		/// </summary>
		public static DeepScanResponse Deserialize(global::System.IO.Stream stream, DeepScanResponse instance)
		{
			if(instance.WorldMapObject == null)
				instance.WorldMapObject = new List<WorldMapObject>();
            if (instance.NextScanCost == null)
                instance.NextScanCost = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            if (instance.StatList == null)
                instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            if (instance.StatsConsumed == null)
                instance.StatsConsumed = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{

                    // Key 10 is field 1, length-delimited. A second Error field, or one read into
                    // an instance that already has an Error, merges into the existing object.
                    case 10:
                        if(instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;

                    // Key 18 is field 2, (2 << 3) | 2. Each occurrence adds one WorldMapObject
                    // read with its own length prefix.
                    case 18:
                        instance.WorldMapObject.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream));
						continue;
						
					// Key 24 is field 3, varint: (3 << 3) | 0.
					case 24:
						instance.SecondsUntilNextRenewal = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
						
					// Keys 34, 50 and 58 are fields 4, 6 and 7, all length-delimited: (4 << 3) | 2
					// = 34, (6 << 3) | 2 = 50, (7 << 3) | 2 = 58.
					case 34:
						instance.NextScanCost.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
						
					// Key 40 is field 5, varint: (5 << 3) | 0.
					case 40:
						instance.SecondsUntilNextFreeScan = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;

                    case 50:
                        instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;
						
					case 58:
						instance.StatsConsumed.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					// Other bytes are decoded as full keys by ReadKey. Field 0 throws, and unknown
					// fields are skipped, so a response with extra fields still parses.
					default:
						global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0: throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;

				}
			}
			return instance;
		}
		
		public static DeepScanResponse DeserializeLengthDelimited(global::System.IO.Stream stream, DeepScanResponse instance)
		{
			if(instance.WorldMapObject == null)
				instance.WorldMapObject = new List<WorldMapObject>();
            if (instance.NextScanCost == null)
                instance.NextScanCost = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            if (instance.StatList == null)
                instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            if (instance.StatsConsumed == null)
                instance.StatsConsumed = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			long len = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)len, instance);
		}
		
		/// <summary>
		/// Same field handling as the unbounded loop, but stops at position + length, so bytes
		/// after a framed response are left unread. Overrunning the limit or reaching end of stream
		/// early throws.
		/// </summary>
		public static DeepScanResponse DeserializeLength(global::System.IO.Stream stream, int length, DeepScanResponse instance)
		{
			if(instance.WorldMapObject == null)
				instance.WorldMapObject = new List<WorldMapObject>();
			if (instance.NextScanCost == null)
                instance.NextScanCost = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            if (instance.StatList == null)
                instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
            if (instance.StatsConsumed == null)
                instance.StatsConsumed = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			long limit = stream.Position + length;
			while(true)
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
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte)
				{

                    case 10:
                        if(instance.Error == null)
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                        else
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                        continue;

                    case 18:
                        instance.WorldMapObject.Add(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream));
						continue;
						
					case 24:
						instance.SecondsUntilNextRenewal = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
						
					case 34:
						instance.NextScanCost.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
						
					case 40:
						instance.SecondsUntilNextFreeScan = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;

                    case 50:
                        instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
                        continue;

                    case 58:
                        instance.StatsConsumed.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					default:
						global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0: throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;

				}
			}
			return instance;
		}
		
		public byte[] ToBytes() { return SerializeToBytes(this); }
		
		/// <summary>
		/// The scratch buffer is reused for every nested field. SetLength(0) clears it, the child
		/// is serialized into it, its length goes out as a varint after the tag, and WriteTo copies
		/// the bytes. The child must be serialized first because its length is only known
		/// afterwards.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, DeepScanResponse instance)
		{
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // Error is written only when non-null. A null Error produces no field 1.
            if (instance.Error != null)
            {
                stream.WriteByte(10);
                msField.SetLength(0);
                ErrorMessage.Serialize(msField, instance.Error);
                uint msField_Length = (uint)msField.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msField_Length);
                msField.WriteTo(stream);
            }
			// A null or empty list writes nothing, and each entry becomes its own tag 18 field.
			if(instance.WorldMapObject != null)
			{
				foreach(var entry in instance.WorldMapObject)
				{
					stream.WriteByte(18);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.Serialize(msField, entry);
					uint msField_Length = (uint)msField.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msField_Length);
					msField.WriteTo(stream);
				}
			}
			// Fields 3 and 5 are always written, even when 0. The output as a whole follows
			// field-number order from 1 to 7.
			stream.WriteByte(24);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream,(ulong)instance.SecondsUntilNextRenewal);
			if(instance.NextScanCost != null)
			{
				foreach(var entry in instance.NextScanCost)
				{
					stream.WriteByte(34);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, entry);
					uint msField_Length = (uint)msField.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msField_Length);
					msField.WriteTo(stream);
				}
			}
			stream.WriteByte(40);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream,(ulong)instance.SecondsUntilNextFreeScan);
            if (instance.StatList != null)
            {
                foreach (var entry in instance.StatList)
                {
                    stream.WriteByte(50);
                    msField.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, entry);
                    uint msField_Length = (uint)msField.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msField_Length);
                    msField.WriteTo(stream);
                }
            }
            // StatsConsumed uses the same Stat serializer as StatList, so only tag 58 rather than
            // 50 tells them apart when read back.
            if (instance.StatsConsumed != null)
			{
				foreach(var entry in instance.StatsConsumed)
				{
					stream.WriteByte(58);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, entry);
					uint msField_Length = (uint)msField.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msField_Length);
					msField.WriteTo(stream);
				}
			}
			// Returns the scratch buffer to ProtocolParser.Stack, so later Serialize calls can pop
			// it again.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(DeepScanResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Serializes the whole response to a byte array, then writes its length as a varint prefix
		/// followed by the bytes. This is the framing DeserializeLengthDelimited reads.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, DeepScanResponse instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
#endregion
}

#pragma warning restore CS1591, CS0612, CS0618, CS3021, IDE1006
#endregion Designer generated code
