/*
 * Holds a pair of single-precision coordinates and converts them to and from the protocol buffer
 * wire format as fixed 32-bit fields 1 and 2. Parsing has three loops with different stopping
 * rules: end of stream, a varint length prefix, or a length given by the caller. Each loop reads
 * keys directly from the stream and reads the floats through a BinaryReader laid over that same
 * stream. Serialize writes both coordinates every time through a BinaryWriter, so any instance
 * encodes to exactly ten bytes. SerializeLengthDelimited adds the length prefix that
 * DeserializeLengthDelimited reads back.
 */
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[global::System.Serializable]
	public class TileFloatPosition : SilentOrbit.ProtocolBuffers.IProtoBuf
	{

		public float X;

		public float Y;



		public TileFloatPosition ()
		{

		}

		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject (byte[] buffer)
		{
			return Deserialize (buffer, this);
		}

		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition Deserialize (global::System.IO.Stream stream)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition ();
			Deserialize (stream, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition DeserializeLengthDelimited (global::System.IO.Stream stream)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition ();
			DeserializeLengthDelimited (stream, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition DeserializeLength (global::System.IO.Stream stream, int length)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition ();
			DeserializeLength (stream, length, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition Deserialize (byte[] buffer)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition ();
			using (var ms = new global::System.IO.MemoryStream (buffer))
				Deserialize (ms, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition Deserialize (byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition instance)
		{
			using (var ms = new global::System.IO.MemoryStream (buffer))
				Deserialize (ms, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition Deserialize (global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition instance)
		{
			// Leaving the reader undisposed keeps the caller's stream open, since disposing a
			// BinaryReader closes the stream it wraps. ReadSingle takes four little-endian bytes,
			// which matches the protocol buffer fixed32 layout.
			BinaryReader br = new BinaryReader (stream);
			while (true) {
				int keyByte = stream.ReadByte ();
				if (keyByte == -1)
					break;

				switch (keyByte) {
				
					// Key 13 is field 1 with wire type 5 (fixed 32-bit), that is (1 << 3) | 5, and
					// 21 is field 2 likewise. The next four bytes are the float itself, with no
					// length or varint encoding.
					case 13:
						instance.X = br.ReadSingle ();
						continue;
					case 21:
						instance.Y = br.ReadSingle ();
						continue;
				
					// A coordinate sent under field 1 or 2 with another wire type, such as a
					// fixed64 double under key 9, lands here and is skipped, leaving the
					// coordinate unchanged.
					default:
						Key key = ProtocolParser.ReadKey ((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException ("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey (stream, key);
						continue;
				}
			}
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition DeserializeLengthDelimited (global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition instance)
		{
			BinaryReader br = new BinaryReader (stream);
			// The length prefix plus Position gives an absolute end offset, so the stream needs a
			// usable Position.
			long limit = ProtocolParser.ReadUInt32 (stream);
			limit += stream.Position;
			while (true) {
				// Ending exactly at the limit is success; overshooting means a field straddled the
				// boundary, and that throws.
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException ("Read past max limit");
				}
				int keyByte = stream.ReadByte ();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException ();

				switch (keyByte) {
				
					case 13:
						instance.X = br.ReadSingle ();
						continue;
					case 21:
						instance.Y = br.ReadSingle ();
						continue;
				
					default:
						Key key = ProtocolParser.ReadKey ((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException ("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey (stream, key);
						continue;
				}
			}
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition DeserializeLength (global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition instance)
		{
			BinaryReader br = new BinaryReader (stream);
			// The length is given by the caller; with 0, nothing is read and the coordinates keep
			// their values.
			long limit = stream.Position + length;
			while (true) {
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException ("Read past max limit");
				}
				int keyByte = stream.ReadByte ();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException ();

				switch (keyByte) {
				
					case 13:
						instance.X = br.ReadSingle ();
						continue;
					case 21:
						instance.Y = br.ReadSingle ();
						continue;
				
					default:
						Key key = ProtocolParser.ReadKey ((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException ("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey (stream, key);
						continue;
				}
			}
			return instance;
		}
		public byte[] ToBytes ()
		{
			return SerializeToBytes (this);
		}

		public static void Serialize (global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition instance)
		{
			// Each coordinate goes out as its key byte followed by four little-endian bytes.
			// Example: X = 1.0f and Y = 0 encode as 13, 00 00 80 3F, 21, 00 00 00 00.
			BinaryWriter bw = new BinaryWriter (stream);
			var msField = ProtocolParser.Stack.Pop ();
			stream.WriteByte (13);
			bw.Write (instance.X);
			stream.WriteByte (21);
			bw.Write (instance.Y);
			ProtocolParser.Stack.Push (msField);
		}

		public static byte[] SerializeToBytes (global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition instance)
		{
			using (var ms = new global::System.IO.MemoryStream ()) {
				Serialize (ms, instance);
				return ms.ToArray ();
			}
		}


		/// <summary>
		/// The body is built first to learn its length, which for this type is always 10, written
		/// as a single-byte prefix.
		/// </summary>
		public static void SerializeLengthDelimited (global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.TileFloatPosition instance)
		{
			byte[] buffer = SerializeToBytes (instance);
			ProtocolParser.WriteUInt32 (stream, (uint)buffer.Length);
			stream.Write (buffer, 0, buffer.Length);
		}
	}
}
