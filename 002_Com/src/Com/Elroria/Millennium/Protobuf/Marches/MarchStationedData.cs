/*
 * Wraps a single WorldMapPosition as protobuf field 1 and leaves the position's own encoding to
 * WorldMapPosition. Three reading loops handle a message that runs to the end of the stream, one
 * bounded by a varint length prefix, and one bounded by a length the caller passes. The remaining
 * overloads create an instance or wrap a byte array and call those loops. Serialize requires the
 * position to be set, writes it through a scratch stream borrowed from the ProtocolParser stack to
 * learn its length, then returns the stream to the stack.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using pbc = global::System.Collections.Generic;
using pbd = global::System.Diagnostics;
using pbi = global::System.IO;
using pbr = global::SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Marches {
	[global::System.Serializable]
	public class MarchStationedData : pb::IProtoBuf {
		/// <summary>
		/// Field 1, required on write; reading does not check for it, so a message without field 1
		/// leaves it as it was, which is null on a new instance.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition CurrentPosition;

		public MarchStationedData() {}

		/// <summary>
		/// Reads into this object, so an existing CurrentPosition is passed to WorldMapPosition's
		/// reader instead of being replaced.
		/// </summary>
		public pb::IProtoBuf ToObject(byte[] buffer) {
			return Deserialize(buffer, this);
		}

		public static MarchStationedData Deserialize(pbi::Stream stream) {
			var instance = new MarchStationedData();
			Deserialize(stream, instance);
			return instance;
		}

		public static MarchStationedData DeserializeLengthDelimited(pbi::Stream stream) {
			var instance = new MarchStationedData();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static MarchStationedData DeserializeLength(pbi::Stream stream, int length) {
			var instance = new MarchStationedData();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static MarchStationedData Deserialize(byte[] buffer) {
			var instance = new MarchStationedData();
			using (var ms = new pbi::MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static MarchStationedData Deserialize(byte[] buffer, MarchStationedData instance) {
			using (var ms = new pbi::MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static MarchStationedData Deserialize(pbi::Stream stream, MarchStationedData instance) {
			while (true) {
				// An empty stream gives an instance whose CurrentPosition is null.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				// 10 is field 1 with the length-delimited wire type, and the nested reader
				// consumes the length prefix itself.
				if (keyByte == 10) {
					if (instance.CurrentPosition == null)
						instance.CurrentPosition = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
					else
						Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.CurrentPosition);
					continue;
				}
				// Other keys, including multi-byte ones, are decoded in full and their values
				// skipped; field 0 is rejected.
				var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				pb::ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static MarchStationedData DeserializeLengthDelimited(pbi::Stream stream, MarchStationedData instance) {
			// Example: a prefix of 7 at Position 0 leaves Position at 1, so limit is 8. Ending at
			// 8 is normal, and passing it throws.
			long limit = pb::ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true) {
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					throw new pb::ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Data that ends before the limit means the prefix overstated the length.
				if (keyByte == -1)
					throw new pbi::EndOfStreamException();
				if (keyByte == 10) {
					if (instance.CurrentPosition == null)
						instance.CurrentPosition = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
					else
						Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.CurrentPosition);
					continue;
				}
				var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				pb::ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static MarchStationedData DeserializeLength(pbi::Stream stream, int length, MarchStationedData instance) {
			// Same bounds as the prefixed reader, with the length given by the caller.
			long limit = stream.Position + length;
			while (true) {
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					throw new pb::ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new pbi::EndOfStreamException();
				if (keyByte == 10) {
					if (instance.CurrentPosition == null)
						instance.CurrentPosition = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream);
					else
						Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.DeserializeLengthDelimited(stream, instance.CurrentPosition);
					continue;
				}
				var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				pb::ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public byte[] ToBytes() {
			return SerializeToBytes(this);
		}

		public static void Serialize(pbi::Stream stream, MarchStationedData instance) {
			var msField = pb::ProtocolParser.Stack.Pop();
			// The check comes before anything is written to the output, so a missing position
			// throws without leaving a partial message in the stream.
			if (instance.CurrentPosition == null)
				throw new pb::ProtocolBufferException("CurrentPosition is required by the proto specification.");
			stream.WriteByte(10);
			// The shared scratch stream is cleared so only this position's bytes are measured and
			// copied.
			msField.SetLength(0);
			Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition.Serialize(msField, instance.CurrentPosition);
			// The nested message's length must precede its bytes, which is why the message is
			// buffered first.
			uint length = (uint)msField.Length;
			pb::ProtocolParser.WriteUInt32(stream, length);
			msField.WriteTo(stream);
			pb::ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(MarchStationedData instance) {
			using (var ms = new pbi::MemoryStream()) {
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// The whole message is serialized first so its length can be written as the varint prefix.
		/// </summary>
		public static void SerializeLengthDelimited(pbi::Stream stream, MarchStationedData instance) {
			var data = SerializeToBytes(instance);
			pb::ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
	
}

#endregion
