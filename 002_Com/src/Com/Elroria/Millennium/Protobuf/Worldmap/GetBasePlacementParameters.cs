/*
 * Defines two protobuf messages: a request with no fields, and a response that carries an optional
 * error message (field 1) and a repeated list of placement parameter entries (field 2). Both
 * follow the same pattern. The public Deserialize overloads create or reuse an instance and run
 * one of three read loops: to the end of the stream, to a varint length prefix, or to a given
 * length. The writers all go through Serialize. Because the request has no fields, its readers
 * only skip whatever fields arrive and its writer emits no bytes. The response's Serialize borrows
 * a scratch MemoryStream from ProtocolParser.Stack to measure each nested message before writing
 * it.
 */
namespace Com.Elroria.Millennium.Protobuf.Worldmap {
    [global::System.Serializable]
    public class GetBasePlacementParametersCheatRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf {
		
		public GetBasePlacementParametersCheatRequest() {
			
		}
		/// <summary>
		/// Decodes the buffer into this object. With no fields to fill, it only reads the buffer's
		/// keys and skips their data.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
			return GetBasePlacementParametersCheatRequest.Deserialize(buffer, this);
		}
		
		public static GetBasePlacementParametersCheatRequest Deserialize(global::System.IO.Stream stream) {
			global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatRequest instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatRequest();
			GetBasePlacementParametersCheatRequest.Deserialize(stream, instance);
			return instance;
		}
		
		public static GetBasePlacementParametersCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatRequest instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatRequest();
			GetBasePlacementParametersCheatRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static GetBasePlacementParametersCheatRequest DeserializeLength(global::System.IO.Stream stream, int length)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatRequest instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatRequest();
			GetBasePlacementParametersCheatRequest.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static GetBasePlacementParametersCheatRequest Deserialize(byte[] buffer)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatRequest instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatRequest();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				GetBasePlacementParametersCheatRequest.Deserialize(ms, instance);
			return instance;
		}
		
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatRequest Deserialize(byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				GetBasePlacementParametersCheatRequest.Deserialize(ms, instance);
			return instance;
		}
	
		/// <summary>
		/// Every key read here is unknown to this message, so each field is decoded by ReadKey and
		/// then skipped. An empty stream returns the instance unchanged.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatRequest Deserialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatRequest instance)
		{
			while(true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				// Field number 0 cannot occur in valid protobuf, so decoding stops with an
				// exception instead of skipping bytes of unknown meaning.
				if (field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatRequest instance)
		{
			// The varint prefix gives the body size, which is added to the current Position to
			// form an absolute end. A prefix of 0 ends the loop at once.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(true)
			{
				// Reaching limit exactly ends the message. Overshooting means a skipped field
				// claimed more bytes than the prefix allowed, which throws.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// End of stream before limit means the prefix overstated the body, so this throws
				// instead of returning a partial read.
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
		
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatRequest DeserializeLength(global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatRequest instance)
		{
			// Same as the length-delimited loop, but the byte count comes from the caller. For
			// example, Position 10 and length 4 stop the loop at 14.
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
			return GetBasePlacementParametersCheatRequest.SerializeToBytes(this);
		}
		
		/// <summary>
		/// There are no fields, so nothing is written to stream and any instance serializes to zero
		/// bytes.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatRequest instance)
		{
			var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
		}
		
		public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				GetBasePlacementParametersCheatRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// For this empty message the output is a single varint 0 byte, which
		/// DeserializeLengthDelimited reads back as an empty body.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatRequest instance)
		{
			var data = GetBasePlacementParametersCheatRequest.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		
	
	}
	
    [global::System.Serializable]
    public partial class GetBasePlacementParametersCheatResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf {
		/// <summary>
		/// Field 1. It is null when absent and skipped on output while null.
		/// </summary>
		public global::Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
		/// <summary>
		/// Field 2, repeated. The readers create the list when it is null and append to it, so
		/// reusing an instance accumulates entries.
		/// </summary>
		public System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementParameterCheat> Parameters;
		
		public GetBasePlacementParametersCheatResponse() {
			
		}
		/// <summary>
		/// Merges the buffer into this object's current values instead of starting fresh.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
			return GetBasePlacementParametersCheatResponse.Deserialize(buffer, this);
		}
		
		public static GetBasePlacementParametersCheatResponse Deserialize(global::System.IO.Stream stream) {
			global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatResponse instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatResponse();
			GetBasePlacementParametersCheatResponse.Deserialize(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads a varint length, then exactly that many bytes, leaving the stream positioned just
		/// after the message.
		/// </summary>
		public static GetBasePlacementParametersCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatResponse instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatResponse();
			GetBasePlacementParametersCheatResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static GetBasePlacementParametersCheatResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatResponse instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatResponse();
			GetBasePlacementParametersCheatResponse.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static GetBasePlacementParametersCheatResponse Deserialize(byte[] buffer)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatResponse instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatResponse();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				GetBasePlacementParametersCheatResponse.Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Decodes into the caller's instance. Its existing Parameters are kept and new ones are
		/// appended.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatResponse Deserialize(byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				GetBasePlacementParametersCheatResponse.Deserialize(ms, instance);
			return instance;
		}
	
		/// <summary>
		/// Stops at the end of the stream, so the message must be the last thing in it. To decode
		/// one message from a longer stream, use a length-bounded reader.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatResponse Deserialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatResponse instance)
		{
			if(instance.Parameters == null)
				instance.Parameters = new System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementParameterCheat>();
			while(true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				
				switch(keyByte)
				{
					// Key byte 10 means field 1, length-delimited (1 << 3 | 2). A second
					// occurrence is merged into the existing Error.
					case 10:
						if(instance.Error == null)
							instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					// Key byte 18 means field 2, length-delimited (2 << 3 | 2). Each occurrence
					// becomes one list entry, in stream order.
					case 18:
						instance.Parameters.Add(global::Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementParameterCheat.DeserializeLengthDelimited(stream));
						continue;
				}
				
				
				// Other key bytes begin a key that ReadKey finishes reading. The field is then
				// skipped, so unrecognised fields are tolerated.
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatResponse instance)
		{
			if(instance.Parameters == null)
				instance.Parameters = new System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementParameterCheat>();
			// For example, a prefix of 20 read when Position becomes 7 gives limit 27, and the
			// loop must land on 27 exactly.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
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
				switch(keyByte)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.Parameters.Add(global::Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementParameterCheat.DeserializeLengthDelimited(stream));
						continue;
				}
				
				
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatResponse DeserializeLength(global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatResponse instance)
		{
			if(instance.Parameters == null)
				instance.Parameters = new System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementParameterCheat>();
			// The caller-given length replaces the prefix. Otherwise the loop and its exact-end
			// check match the length-delimited reader.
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
				switch(keyByte)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.Parameters.Add(global::Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementParameterCheat.DeserializeLengthDelimited(stream));
						continue;
				}
				
				
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		public byte[] ToBytes() {
			return GetBasePlacementParametersCheatResponse.SerializeToBytes(this);
		}
		
		public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatResponse instance)
		{
			// The scratch stream from ProtocolParser.Stack is shared by every nested message in
			// this call and pushed back once at the end.
			var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if(instance.Error != null)
			{
				stream.WriteByte((byte) 10);
				// Reset before each use so that the size written below covers only the Error just
				// serialized.
				ms.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(ms, instance.Error);
				// The nested size is known only after writing to ms. That is why the body goes to
				// the scratch stream before the length and the bytes reach stream.
				uint size = (uint) ms.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size);
				ms.WriteTo(stream);
			}
			// Null and empty lists both produce no field 2 bytes. Otherwise each entry gets its
			// own key, length and body.
			if(instance.Parameters != null)
			foreach(var i in instance.Parameters)
			{
				stream.WriteByte((byte) 18);
				ms.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.Worldmap.BasePlacementParameterCheat.Serialize(ms, i);
				uint size = (uint) ms.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size);
				ms.WriteTo(stream);
			}
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
		}
		
		/// <summary>
		/// Returns the body, without a prefix, as a new array. The MemoryStream is disposed after
		/// ToArray copies it.
		/// </summary>
		public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				GetBasePlacementParametersCheatResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Prefixes the body with its varint byte count so that DeserializeLengthDelimited can read
		/// it back, even when other data shares the same stream.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.GetBasePlacementParametersCheatResponse instance)
		{
			var data = GetBasePlacementParametersCheatResponse.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		
	
	}
	
}
