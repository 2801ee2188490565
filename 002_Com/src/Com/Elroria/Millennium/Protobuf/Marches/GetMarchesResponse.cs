/*
 * Encodes and decodes a protobuf response with an optional ErrorMessage (field 1) and three
 * repeated embedded-message lists: marches (field 2), players (field 3) and alliances (field 4).
 * Each decoding overload first makes sure the three lists exist. It then runs a loop that ends at
 * end of stream, at a varint length prefix, or at a caller-given length, appending one decoded
 * element for each occurrence of a list field. Serialize writes the error and then every list
 * element in order, each as tag, varint size and body. One scratch stream from
 * ProtocolParser.Stack is used to size every body.
 */
#pragma warning disable 1591, 0612, 3021

#region Designer generated code

namespace Com.Elroria.Millennium.Protobuf.Marches {

	#region Messages

	[global::System.Serializable]
	public class GetMarchesResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf {
		/// <summary>
		/// Field 1, an optional embedded message. A repeated occurrence merges into the existing
		/// instance.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
		/// <summary>
		/// Field 2, repeated. Each element is its own tagged entry on the wire, so order is kept
		/// and duplicates are allowed.
		/// </summary>
		public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Marches.March> Marches;
		/// <summary>
		/// Field 3, repeated, encoded the same way as Marches.
		/// </summary>
		public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Player.Player> Players;
		/// <summary>
		/// Field 4, repeated, encoded the same way as Marches.
		/// </summary>
		public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance> Alliances;

		public GetMarchesResponse() {
		}

		/// <summary>
		/// Decodes into this object. Lists it already holds are appended to, not cleared.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
			return Deserialize(buffer, this);
		}

		public static GetMarchesResponse Deserialize(global::System.IO.Stream stream) {
			var instance = new GetMarchesResponse();
			Deserialize(stream, instance);
			return instance;
		}

		public static GetMarchesResponse DeserializeLengthDelimited(global::System.IO.Stream stream) {
			var instance = new GetMarchesResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static GetMarchesResponse DeserializeLength(global::System.IO.Stream stream, int length) {
			var instance = new GetMarchesResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static GetMarchesResponse Deserialize(byte[] buffer) {
			var instance = new GetMarchesResponse();
			using(var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static GetMarchesResponse Deserialize(byte[] buffer, GetMarchesResponse instance) {
			using(var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads to the end of the stream, so the stream must contain only this message.
		/// </summary>
		public static GetMarchesResponse Deserialize(global::System.IO.Stream stream, GetMarchesResponse instance) {
			// Lists are created only when null, so decoding into a reused instance appends to its
			// existing entries. After any decode all three lists are non-null, even when the data
			// had no entries for them.
			if (instance.Marches == null)
				instance.Marches = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if (instance.Players == null)
				instance.Players = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Player.Player>();
			if (instance.Alliances == null)
				instance.Alliances = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>();
			while (true) {
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte) {
					// Key 10 is field 1 with wire type 2. A later occurrence is merged into the
					// Error already decoded.
					case 10:
						if (instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					// Each key 18 (field 2, wire type 2) adds one March, decoded from its own
					// length prefix. Entries of different lists may be interleaved on the wire and
					// still land in the right list.
					case 18:
						instance.Marches.Add(Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream));
						continue;
					// Key 26 is field 3: (3 << 3) | 2.
					case 26:
						instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
						continue;
					// Key 34 is field 4: (4 << 3) | 2.
					case 34:
						instance.Alliances.Add(Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream));
						continue;
					default:
						// Unknown keys, possibly several varint bytes long, have their values
						// skipped by wire type and are not kept.
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						var field = key.Field;
						if (field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;
		}


		public static GetMarchesResponse DeserializeLengthDelimited(global::System.IO.Stream stream, GetMarchesResponse instance) {
			if (instance.Marches == null)
				instance.Marches = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if (instance.Players == null)
				instance.Players = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Player.Player>();
			if (instance.Alliances == null)
				instance.Alliances = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>();
			// The lists are ensured before the prefix is read. The limit is the prefix plus the
			// Position after it. For example, a prefix of 40 read up to position 100 means the
			// message ends at 140.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true) {
				// Ending exactly at the limit is normal. Overshooting means an element or skipped
				// value crossed the declared length, and that raises an error.
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Data that ends before the limit is treated as truncation and throws.
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (keyByte) {
					case 10:
						if (instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.Marches.Add(Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.Alliances.Add(Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream));
						continue;
					default:
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						var field = key.Field;
						if (field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;
		}


		public static GetMarchesResponse DeserializeLength(global::System.IO.Stream stream, int length, GetMarchesResponse instance) {
			if (instance.Marches == null)
				instance.Marches = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Marches.March>();
			if (instance.Players == null)
				instance.Players = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Player.Player>();
			if (instance.Alliances == null)
				instance.Alliances = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>();
			// Here the caller supplies the length, so no prefix is read and the end is the current
			// Position plus length.
			long limit = stream.Position + length;
			while (true) {
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte) {
					case 10:
						if (instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.Marches.Add(Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.Players.Add(Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.Alliances.Add(Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream));
						continue;
					default:
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						var field = key.Field;
						if (field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;
		}

		public byte[] ToBytes() {
			return SerializeToBytes(this);
		}


		/// <summary>
		/// Fields are written in order 1 through 4. Null lists and empty lists both write nothing,
		/// and decoding such output gives empty, non-null lists.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, GetMarchesResponse instance) {
			var msTemp = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Error != null) {
				stream.WriteByte(0xA);

				// The scratch stream is emptied before each body, so each size covers only the
				// current element. The size goes out as a varint, then the body is copied.
				msTemp.SetLength(0);
				Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msTemp, instance.Error);
				var __size = (uint)msTemp.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, __size);
				msTemp.WriteTo(stream);
			}
			// Every element gets its own tag 0x12 and size. A list of three marches therefore
			// produces three tag-size-body groups, not one combined block.
			if (instance.Marches != null)
				foreach (var i in instance.Marches){
				stream.WriteByte(0x12);
				msTemp.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(msTemp, i);
				var __size = (uint)msTemp.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, __size);
				msTemp.WriteTo(stream);
			};
			// Tag 0x1A is field 3 with wire type 2, matching key 26 in the decoders.
			if (instance.Players != null)
				foreach (var i in instance.Players){
				stream.WriteByte(0x1A);
				msTemp.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Player.Player.Serialize(msTemp, i);
				var __size = (uint)msTemp.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, __size);
				msTemp.WriteTo(stream);
			};
			// Tag 0x22 is field 4 with wire type 2, matching key 34 in the decoders.
			if (instance.Alliances != null)
				foreach (var i in instance.Alliances){
				stream.WriteByte(0x22);
				msTemp.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Alliance.Alliance.Serialize(msTemp, i);
				var __size = (uint)msTemp.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, __size);
				msTemp.WriteTo(stream);
			};
			// Returns the scratch stream to the shared stack once all fields are written.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msTemp);
		}


		/// <summary>
		/// Builds the full encoding in a fresh MemoryStream and copies it out as an array.
		/// </summary>
		public static byte[] SerializeToBytes(GetMarchesResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Serializes to an array first, because the varint length prefix must be written before
		/// the body. The output is what DeserializeLengthDelimited expects.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, GetMarchesResponse instance) {
			var data = SerializeToBytes(instance);

			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);

		}

	}



	#endregion


}

#endregion Designer generated code
