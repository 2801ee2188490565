/*
 * Holds a pair of integer tile coordinates and converts them to and from the protocol buffer wire
 * format as varint fields 1 and 2. The three parsing loops share one field switch and differ only
 * in where they stop: end of stream, a varint length prefix, or a byte count given by the caller.
 * Serialize always writes both coordinates. SerializeToBytes and SerializeLengthDelimited wrap it
 * for byte arrays and for length-prefixed streams.
 */
using System.Collections;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[global::System.Serializable]
	public class TilePosition : SilentOrbit.ProtocolBuffers.IProtoBuf
	{

		public int X;

		public int Y;



		public TilePosition ()
		{

		}

		/// <summary>
		/// Parses into this instance, so a coordinate missing from the buffer keeps its current
		/// value instead of becoming 0.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject (byte[] buffer)
		{
			return Deserialize (buffer, this);
		}

		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition Deserialize (global::System.IO.Stream stream)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition ();
			Deserialize (stream, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition DeserializeLengthDelimited (global::System.IO.Stream stream)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition ();
			DeserializeLengthDelimited (stream, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition DeserializeLength (global::System.IO.Stream stream, int length)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition ();
			DeserializeLength (stream, length, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition Deserialize (byte[] buffer)
		{
			global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition instance = new global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition ();
			using (var ms = new global::System.IO.MemoryStream (buffer))
				Deserialize (ms, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition Deserialize (byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition instance)
		{
			using (var ms = new global::System.IO.MemoryStream (buffer))
				Deserialize (ms, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition Deserialize (global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition instance)
		{
			// Reading to the end of the stream is the normal stop here, so the stream must hold
			// only this message.
			while (true) {
				int keyByte = stream.ReadByte ();
				if (keyByte == -1)
					break;

				switch (keyByte) {
				
					// Key 8 is field 1 as a varint and 16 is field 2. The value is read as 64 bits
					// and cast to int, keeping the low 32 bits, so a negative coordinate written
					// as a ten-byte varint comes back unchanged.
					case 8:
						instance.X = (int)ProtocolParser.ReadUInt64 (stream);
						continue;
					case 16:
						instance.Y = (int)ProtocolParser.ReadUInt64 (stream);
						continue;
				
					// Other keys are decoded in full and their values skipped. Field 0 shows the
					// input is out of step with the key boundaries.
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

		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition DeserializeLengthDelimited (global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition instance)
		{
			// The varint prefix plus Position gives an absolute end offset. Example: a prefix of 4
			// read when Position reaches 20 gives a limit of 24.
			long limit = ProtocolParser.ReadUInt32 (stream);
			limit += stream.Position;
			while (true) {
				// Landing exactly on the limit ends the message; overshooting throws instead of
				// returning a partial result.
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
				
					case 8:
						instance.X = (int)ProtocolParser.ReadUInt64 (stream);
						continue;
					case 16:
						instance.Y = (int)ProtocolParser.ReadUInt64 (stream);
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

		public static global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition DeserializeLength (global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition instance)
		{
			// With a caller-given length of 0 the loop exits at once and the coordinates are
			// untouched.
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
				
					case 8:
						instance.X = (int)ProtocolParser.ReadUInt64 (stream);
						continue;
					case 16:
						instance.Y = (int)ProtocolParser.ReadUInt64 (stream);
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

		public static void Serialize (global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition instance)
		{
			var msField = ProtocolParser.Stack.Pop ();
			// Casting to ulong sign-extends, so X = -1 becomes a ten-byte varint while X = 5 is
			// the single byte 5. A zero instance encodes to 8, 0, 16, 0.
			stream.WriteByte (8);
			ProtocolParser.WriteUInt64 (stream, (ulong)instance.X);
			stream.WriteByte (16);
			ProtocolParser.WriteUInt64 (stream, (ulong)instance.Y);
			ProtocolParser.Stack.Push (msField);
		}

		public static byte[] SerializeToBytes (global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition instance)
		{
			using (var ms = new global::System.IO.MemoryStream ()) {
				Serialize (ms, instance);
				return ms.ToArray ();
			}
		}


		/// <summary>
		/// The body is serialized first so that its length can be written ahead of it.
		/// </summary>
		public static void SerializeLengthDelimited (global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition instance)
		{
			byte[] buffer = SerializeToBytes (instance);
			ProtocolParser.WriteUInt32 (stream, (uint)buffer.Length);
			stream.Write (buffer, 0, buffer.Length);
		}
	}
}
