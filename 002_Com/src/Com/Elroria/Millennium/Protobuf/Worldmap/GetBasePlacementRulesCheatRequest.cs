/*
 * Defines a protobuf message with no fields. Its readers only walk the input, decoding each key
 * and skipping its data, and its writer emits no bytes. The public Deserialize overloads create or
 * reuse an instance and hand it to one of three loops. The loops differ only in where they stop:
 * at the end of the stream, at a varint length prefix, or at a length the caller gives.
 * SerializeToBytes therefore returns an empty array, and SerializeLengthDelimited writes only a
 * zero length.
 */
namespace Com.Elroria.Millennium.Protobuf.Worldmap {
    [global::System.Serializable]
    public class GetBasePlacementRulesCheatRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf {
		
		public GetBasePlacementRulesCheatRequest() {
			
		}
		/// <summary>
		/// Runs the whole-stream reader over the buffer. The object has no state, so this only
		/// walks and checks the keys, then returns the object itself.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
			return GetBasePlacementRulesCheatRequest.Deserialize(buffer, this);
		}
		
		public static GetBasePlacementRulesCheatRequest Deserialize(global::System.IO.Stream stream) {
			global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementRulesCheatRequest instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementRulesCheatRequest();
			GetBasePlacementRulesCheatRequest.Deserialize(stream, instance);
			return instance;
		}
		
		public static GetBasePlacementRulesCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementRulesCheatRequest instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementRulesCheatRequest();
			GetBasePlacementRulesCheatRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static GetBasePlacementRulesCheatRequest DeserializeLength(global::System.IO.Stream stream, int length)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementRulesCheatRequest instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementRulesCheatRequest();
			GetBasePlacementRulesCheatRequest.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static GetBasePlacementRulesCheatRequest Deserialize(byte[] buffer)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementRulesCheatRequest instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementRulesCheatRequest();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				GetBasePlacementRulesCheatRequest.Deserialize(ms, instance);
			return instance;
		}
		
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementRulesCheatRequest Deserialize(byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementRulesCheatRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				GetBasePlacementRulesCheatRequest.Deserialize(ms, instance);
			return instance;
		}
	
		/// <summary>
		/// Reads to the end of the stream. An empty stream returns at once, and any field present
		/// is skipped, since none is known.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementRulesCheatRequest Deserialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementRulesCheatRequest instance)
		{
			while(true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				// A decoded field number of 0 is invalid protobuf and means the input is corrupt
				// or out of step, so this throws.
				if (field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementRulesCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementRulesCheatRequest instance)
		{
			// The body size from the varint prefix plus the current Position gives the absolute
			// end. For example, prefix 6 at Position 2 gives limit 8.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(true)
			{
				// Landing exactly on limit ends the body. Passing it means a skipped field overran
				// the declared size, which throws.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Running out of input before limit throws, because the prefix promised more
				// bytes.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementRulesCheatRequest DeserializeLength(global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementRulesCheatRequest instance)
		{
			// The caller supplies the byte count; otherwise this is identical to the
			// length-delimited reader.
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
					throw new System.IO.EndOfStreamException();
				
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		public byte[] ToBytes() {
			return GetBasePlacementRulesCheatRequest.SerializeToBytes(this);
		}
		
		/// <summary>
		/// There are no fields, so nothing reaches stream.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementRulesCheatRequest instance)
		{
			var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
		}
		
		public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementRulesCheatRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				GetBasePlacementRulesCheatRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Writes a lone varint 0 length followed by the empty body.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementRulesCheatRequest instance)
		{
			var data = GetBasePlacementRulesCheatRequest.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		
	
	}
	
}
