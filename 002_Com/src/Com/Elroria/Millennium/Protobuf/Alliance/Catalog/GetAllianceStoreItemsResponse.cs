/*
 * Reads and writes a protobuf message that holds an optional error message (field 1) and a
 * repeated list of quantity entries (field 2). Every public Deserialize overload creates or reuses
 * an instance and hands it to one of three read loops. The loops differ only in where they stop:
 * at the end of the stream, at a varint length prefix, or at a length the caller gives. Each loop
 * handles key bytes 10 and 18 directly and skips any other field. Serialize first writes each
 * nested message into a pooled scratch MemoryStream taken from ProtocolParser.Stack, so its length
 * can be written before its bytes. The byte-array and length-delimited writers are built on
 * Serialize.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.Catalog {
    [global::System.Serializable]
    public partial class GetAllianceStoreItemsResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf {
		/// <summary>
		/// Field 1. It stays null when the input has no such field, and it is left out of the
		/// output while null.
		/// </summary>
		public global::Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
		/// <summary>
		/// Field 2, repeated. The readers create this list when it is null and then append to it,
		/// so decoding into an instance that already has items adds to them instead of replacing
		/// them.
		/// </summary>
		public System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity> AllianceStoreItems;
		
		public GetAllianceStoreItemsResponse() {
			
		}
		/// <summary>
		/// Decodes the buffer into this same object, merging with any values already set, and
		/// returns it.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
			return GetAllianceStoreItemsResponse.Deserialize(buffer, this);
		}
		
		public static GetAllianceStoreItemsResponse Deserialize(global::System.IO.Stream stream) {
			global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsResponse instance = new global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsResponse();
			GetAllianceStoreItemsResponse.Deserialize(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Expects a varint byte count before the message body; the instance overload uses that
		/// count to find where the message ends.
		/// </summary>
		public static GetAllianceStoreItemsResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsResponse instance = new global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsResponse();
			GetAllianceStoreItemsResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static GetAllianceStoreItemsResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsResponse instance = new global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsResponse();
			GetAllianceStoreItemsResponse.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static GetAllianceStoreItemsResponse Deserialize(byte[] buffer)
		{
			global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsResponse instance = new global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsResponse();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				GetAllianceStoreItemsResponse.Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reuses the caller's instance, so its existing Error is merged into and its list is
		/// appended to.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsResponse Deserialize(byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				GetAllianceStoreItemsResponse.Deserialize(ms, instance);
			return instance;
		}
	
		/// <summary>
		/// Reads until the stream itself ends, so the stream must hold only this message. A clean
		/// end of stream between fields is the normal stop, not an error.
		/// </summary>
		public static global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsResponse Deserialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsResponse instance)
		{
			if(instance.AllianceStoreItems == null)
				instance.AllianceStoreItems = new System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			while(true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				
				switch(keyByte)
				{
					// Key byte 10 is field 1 with wire type 2 (1 << 3 | 2). A repeated field 1 is
					// merged into the Error already read instead of replacing it.
					case 10:
						if(instance.Error == null)
							instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					// Key byte 18 is field 2 with wire type 2 (2 << 3 | 2). Each occurrence adds
					// one entry, so the list keeps the order of the stream.
					case 18:
						instance.AllianceStoreItems.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
				}
				
				
				// Any other key byte, including the first byte of a multi-byte key, is decoded
				// here as a full key. The field is then skipped, so unknown fields do not stop
				// decoding.
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				// Field number 0 is not valid in protobuf, so it signals corrupt or misaligned
				// input.
				if (field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsResponse DeserializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsResponse instance)
		{
			if(instance.AllianceStoreItems == null)
				instance.AllianceStoreItems = new System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// The prefix is a count of bytes, and it is turned into an absolute end position. For
			// example, a prefix of 5 read when Position becomes 3 gives limit 8. This needs a
			// stream that reports Position.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(true)
			{
				// Stopping exactly at limit is success. Being past it means a nested field ran
				// over the declared size, which throws.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Unlike the whole-stream loop, running out of bytes before limit is an error
				// here, because the prefix promised more.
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
						instance.AllianceStoreItems.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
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
		
		public static global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsResponse DeserializeLength(global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsResponse instance)
		{
			if(instance.AllianceStoreItems == null)
				instance.AllianceStoreItems = new System.Collections.Generic.List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// Same bounded loop as the length-delimited reader, but the caller supplies the byte
			// count instead of it being read from the stream.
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
						instance.AllianceStoreItems.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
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
			return GetAllianceStoreItemsResponse.SerializeToBytes(this);
		}
		
		public static void Serialize(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsResponse instance)
		{
			// A scratch MemoryStream is borrowed from the shared ProtocolParser.Stack and returned
			// at the end. Each nested message is written into it first, because its length must
			// come before its bytes.
			var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if(instance.Error != null)
			{
				stream.WriteByte((byte) 10);
				// Clearing the scratch stream before each nested message keeps earlier bytes out
				// of both the measured size and the copy.
				ms.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(ms, instance.Error);
				uint size = (uint) ms.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size);
				ms.WriteTo(stream);
			}
			// A null or empty list writes nothing. This decodes back to an empty list, since the
			// readers create one.
			if(instance.AllianceStoreItems != null)
			foreach(var i in instance.AllianceStoreItems)
			{
				stream.WriteByte((byte) 18);
				ms.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(ms, i);
				uint size = (uint) ms.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size);
				ms.WriteTo(stream);
			}
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
		}
		
		/// <summary>
		/// Builds the message in a fresh MemoryStream and returns a copy of its bytes, with no
		/// length prefix.
		/// </summary>
		public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				GetAllianceStoreItemsResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Writes a varint byte count and then the body, which is the form
		/// DeserializeLengthDelimited reads back. The body is built in full first so its length is
		/// known.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Alliance.Catalog.GetAllianceStoreItemsResponse instance)
		{
			var data = GetAllianceStoreItemsResponse.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		
	
	}
	
}
