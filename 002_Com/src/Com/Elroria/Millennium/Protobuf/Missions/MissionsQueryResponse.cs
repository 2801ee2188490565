/*
 * Carries a mission query result, made of an optional error, a refresh delay, a mission type and a
 * list of missions, in protocol buffer form. Deserialization uses one key loop in three variants
 * that end at end of stream, at a varint length prefix, or at a caller-given length. Serialize
 * writes the fields in field-number order. Error and each mission are nested messages, staged in
 * one scratch stream borrowed from ProtocolParser.Stack, so their lengths can be written before
 * their bytes.
 */
namespace Com.Elroria.Millennium.Protobuf.Missions {
	[global::System.Serializable]
	public class MissionsQueryResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {
		/// <summary>
		/// Field 1. It is optional: written only when non-null, and left null by decoding unless
		/// present.
		/// </summary>
		public ErrorMessage Error = null;
		/// <summary>
		/// Field 2, varint. It is always written.
		/// </summary>
		public int SecondsUntilRefresh = default(int);
		public MissionType Type;
		/// <summary>
		/// Field 4, repeated. Decoding creates the list if needed and appends to it. A null list is
		/// written as no elements.
		/// </summary>
		public System.Collections.Generic.List<MissionData> MissionList;
		public MissionsQueryResponse() {}
		
		/// <summary>
		/// Merges the buffer into this object. Missions are appended to any already held.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
			return MissionsQueryResponse.Deserialize(buffer, this);
		}

		public static MissionsQueryResponse Deserialize(global::System.IO.Stream stream) {
			MissionsQueryResponse instance = new MissionsQueryResponse();
			MissionsQueryResponse.Deserialize(stream, instance);
			return instance;
		}
		
		public static MissionsQueryResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
			MissionsQueryResponse instance = new MissionsQueryResponse();
			MissionsQueryResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static MissionsQueryResponse DeserializeLength(global::System.IO.Stream stream, int length) {
			MissionsQueryResponse instance = new MissionsQueryResponse();
			MissionsQueryResponse.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static MissionsQueryResponse Deserialize(byte[] buffer) {
			MissionsQueryResponse instance = new MissionsQueryResponse();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				MissionsQueryResponse.Deserialize(ms, instance);
			return instance;
		}
		
		public static MissionsQueryResponse Deserialize(byte[] buffer, MissionsQueryResponse instance) {
			using (var ms = new global::System.IO.MemoryStream(buffer))
				MissionsQueryResponse.Deserialize(ms, instance);
			return instance;
		}

		public static MissionsQueryResponse Deserialize(global::System.IO.Stream stream, MissionsQueryResponse instance) {
			// The list exists after any decode, even if no missions arrived, so callers can
			// enumerate it without a null check.
			if(instance.MissionList == null)
				instance.MissionList = new global::System.Collections.Generic.List<MissionData>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					// 10 is field 1, length-delimited. A repeated error is merged into the
					// existing object.
					case 10:
						if(instance.Error == null)
							instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 16:
						// The varint is read as 64 bits and cast to int, keeping the low 32 bits
						// in the default unchecked context. Together with Serialize's sign
						// extension this restores negatives. For example, -5 is written as
						// 18446744073709551611 and read back as -5.
						instance.SecondsUntilRefresh = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						// 24 is field 3, a varint cast to MissionType without a range check.
						instance.Type = (global::Com.Elroria.Millennium.Protobuf.Missions.MissionType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 34:
						// 34 is field 4, length-delimited. Each occurrence decodes one mission and
						// appends it.
						instance.MissionList.Add(global::Com.Elroria.Millennium.Protobuf.Missions.MissionData.DeserializeLengthDelimited(stream));
						continue;
					// Other keys are decoded fully and skipped by wire type. Field number 0
					// signals a corrupt stream.
					default:
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if(key.Field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static MissionsQueryResponse DeserializeLengthDelimited(global::System.IO.Stream stream, MissionsQueryResponse instance) {
			if(instance.MissionList == null)
				instance.MissionList = new global::System.Collections.Generic.List<MissionData>();
			// The varint prefix gives the body length. The limit is that length added to the
			// position just after the prefix.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(true)
			{
				// The loop ends only when the position equals the limit exactly. A field that
				// overruns it raises an error.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// A stream that ends before the limit is treated as truncated.
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 16:
						instance.SecondsUntilRefresh = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.Type = (global::Com.Elroria.Millennium.Protobuf.Missions.MissionType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 34:
						instance.MissionList.Add(global::Com.Elroria.Millennium.Protobuf.Missions.MissionData.DeserializeLengthDelimited(stream));
						continue;
					default:
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if(key.Field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static MissionsQueryResponse DeserializeLength(global::System.IO.Stream stream, int length, MissionsQueryResponse instance) {
			if(instance.MissionList == null)
				instance.MissionList = new global::System.Collections.Generic.List<MissionData>();
			// Same loop bounded by a caller-given length instead of a prefix.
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
							instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 16:
						instance.SecondsUntilRefresh = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.Type = (global::Com.Elroria.Millennium.Protobuf.Missions.MissionType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 34:
						instance.MissionList.Add(global::Com.Elroria.Millennium.Protobuf.Missions.MissionData.DeserializeLengthDelimited(stream));
						continue;
					default:
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if(key.Field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;
		}
		
		public byte[] ToBytes() {
			return MissionsQueryResponse.SerializeToBytes(this);
		}
		
		/// <summary>
		/// Borrows a scratch memory stream, which is returned to the stack at the end.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, MissionsQueryResponse instance) {
			var msField_Error = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// The error key and body are omitted entirely when Error is null, so it decodes back
			// as null.
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				msField_Error.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField_Error, instance.Error);
				uint num = (uint)msField_Error.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, num);
				msField_Error.WriteTo(stream);
			}
			// An int is widened to ulong with sign extension, so a negative value takes the full
			// 10-byte varint. Zero takes one byte after the key.
			stream.WriteByte(16);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsUntilRefresh);
			stream.WriteByte(24);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Type);
			// Missions go last, each as key 34, a varint length and its bytes.
			if (instance.MissionList != null)
			{
				foreach(var mission in instance.MissionList)
				{
					stream.WriteByte(34);
					// Reset before each mission so no bytes from the error or the previous mission
					// remain.
					msField_Error.SetLength(0);
					global::Com.Elroria.Millennium.Protobuf.Missions.MissionData.Serialize(msField_Error, mission);
					uint num = (uint)msField_Error.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, num);
					msField_Error.WriteTo(stream);
				}
			}
		 	// Puts the scratch stream back for later serializations.
		 	global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField_Error);
		}
		
		/// <summary>
		/// Encodes into a new memory stream and returns a copy of its contents.
		/// </summary>
		public static byte[] SerializeToBytes(MissionsQueryResponse instance) {
			using (var ms = new global::System.IO.MemoryStream()) {
				MissionsQueryResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Serializes fully first so the varint length can come before the body, in the form
		/// DeserializeLengthDelimited expects.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, MissionsQueryResponse instance) {
			var data = MissionsQueryResponse.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
}
