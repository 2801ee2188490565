/*
 * Holds the reply to setting an alliance's open-recruitment option as a protocol buffer message
 * with two optional embedded messages: an error at field 1 and an alliance at field 2. The class
 * converts that message to and from bytes. Every read entry point creates or takes an instance and
 * runs one of three loops, which differ only in where they stop: at end of stream, at the end
 * given by a varint length prefix, or after a length the caller passes in. Serialize borrows a
 * scratch MemoryStream from ProtocolParser.Stack to measure each embedded message before writing
 * it, and returns it when done. The byte-array helpers wrap these stream methods.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment {
	[global::System.Serializable]
	public class SetAllianceOpenRecruitmentOptionResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {
		public ErrorMessage Error;
		public Alliance Alliance;

		public SetAllianceOpenRecruitmentOptionResponse() {
		}
		/// <summary>
		/// Fills this existing object rather than a new one, so embedded messages already present
		/// are merged into, and returns it through the IProtoBuf interface.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		
		public static SetAllianceOpenRecruitmentOptionResponse Deserialize(global::System.IO.Stream stream)
		{
			SetAllianceOpenRecruitmentOptionResponse instance = new SetAllianceOpenRecruitmentOptionResponse();
			Deserialize(stream, instance);
			return instance;
		}

		public static SetAllianceOpenRecruitmentOptionResponse DeserializeLengthDelimited(System.IO.Stream stream)
		{
			SetAllianceOpenRecruitmentOptionResponse instance = new SetAllianceOpenRecruitmentOptionResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static SetAllianceOpenRecruitmentOptionResponse DeserializeLength(System.IO.Stream stream, int length)
		{
			SetAllianceOpenRecruitmentOptionResponse instance = new SetAllianceOpenRecruitmentOptionResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static SetAllianceOpenRecruitmentOptionResponse Deserialize(byte[] buffer)
		{
			SetAllianceOpenRecruitmentOptionResponse instance = new SetAllianceOpenRecruitmentOptionResponse();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static SetAllianceOpenRecruitmentOptionResponse Deserialize(byte[] buffer, SetAllianceOpenRecruitmentOptionResponse instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static SetAllianceOpenRecruitmentOptionResponse Deserialize(System.IO.Stream stream, SetAllianceOpenRecruitmentOptionResponse instance)
		{
			// Reads fields until ReadByte reports end of stream, so the stream must hold exactly
			// this message; any bytes after it would be parsed as more fields of this message.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				// A one-byte key is (field << 3) | wire type, so 10 is field 1 and 18 is field 2,
				// both with wire type 2 (length-prefixed). Matching the raw byte avoids decoding a
				// varint key for the known fields.
				switch(keyByte)
				{
					case 10:
                        // When field 1 occurs again, it is read into the existing ErrorMessage
                        // instead of replacing it, so later occurrences merge over earlier ones.
                        if(instance.Error == null) {
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
							continue;
						}
						else {
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
							continue;
						}

					case 18:
                        if(instance.Alliance == null) {
							instance.Alliance = Alliance.DeserializeLengthDelimited(stream);
							continue;
						}
						else {
							Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
							continue;
						}
				}
				
				// Any other byte starts a key that may span several varint bytes. Examples are a
				// higher field number, or field 1 sent with a different wire type. That key is
				// decoded here and its value is skipped.
				var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static SetAllianceOpenRecruitmentOptionResponse DeserializeLengthDelimited(System.IO.Stream stream, SetAllianceOpenRecruitmentOptionResponse instance)
		{
			// The varint prefix is the body length, and adding the current position turns it into
			// an absolute end. For example, a prefix of 12 read leaving Position at 5 gives a
			// limit of 17. The stream must support Position.
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				// Inside a bounded body, end of stream means the data was cut short, so it throws
				// instead of stopping normally.
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				
				switch(keyByte)
				{
					case 10:
                        if(instance.Error == null) {
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
							continue;
						}
						else {
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
							continue;
						}

					case 18:
                        if(instance.Alliance == null) {
							instance.Alliance = Alliance.DeserializeLengthDelimited(stream);
							continue;
						}
						else {
							Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
							continue;
						}
				}
				
				var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			
			// A nested read that ran past the limit leaves Position beyond it; this check reports
			// that instead of accepting it.
			if(stream.Position != limit)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}
		
		public static SetAllianceOpenRecruitmentOptionResponse DeserializeLength(System.IO.Stream stream, int length, SetAllianceOpenRecruitmentOptionResponse instance)
		{
			// Works like the length-prefixed loop, but the caller supplies the length, so no
			// varint prefix is read.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				
				switch(keyByte)
				{
					case 10:
                        if(instance.Error == null) {
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
							continue;
						}
						else {
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
							continue;
						}

					case 18:
                        if(instance.Alliance == null) {
							instance.Alliance = Alliance.DeserializeLengthDelimited(stream);
							continue;
						}
						else {
							Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
							continue;
						}
				}
				
				var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			
			if(stream.Position != limit)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}
	
	
		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		
		public static void Serialize(System.IO.Stream stream, SetAllianceOpenRecruitmentOptionResponse instance)
		{
			// The scratch stream comes from the shared ProtocolParser.Stack and is pushed back at
			// the end, so later Serialize calls can reuse it.
			var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				// The embedded message is written to the scratch stream first, because its length
				// must come before its bytes: key, then varint length, then contents. SetLength(0)
				// clears whatever an earlier field left in the scratch stream.
				stream.WriteByte(10);
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				uint msFieldLength = (uint)msField.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msFieldLength);
				msField.WriteTo(stream);
			}
			// Fields that are null are omitted, so a reply with neither field set serializes to
			// zero bytes.
			if (instance.Alliance != null)
			{
				stream.WriteByte(18);
				msField.SetLength(0);
				Alliance.Serialize(msField, instance.Alliance);
				uint msFieldLength = (uint)msField.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msFieldLength);
				msField.WriteTo(stream);
			}
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(SetAllianceOpenRecruitmentOptionResponse instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(System.IO.Stream stream, SetAllianceOpenRecruitmentOptionResponse instance)
		{
			// Serializes to an array first, because the length prefix must be known before the
			// body is written.
			byte[] buffer = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
