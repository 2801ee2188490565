/*
 * Carries an optional error message and a list of active buffs, and converts them to and from the
 * protocol buffer wire format. Both are length-delimited embedded messages, under fields 1 and 2.
 * The three parsing loops differ only in where they stop: end of stream, a varint length prefix,
 * or a byte count given by the caller. Each loop hands the nested bytes to ErrorMessage and
 * ActiveBuff, which read their own length prefix. Serialize writes each nested message into a
 * scratch stream taken from ProtocolParser.Stack to learn its length before copying it out.
 * Parsing into an existing instance merges: the error is updated in place and buffs are appended.
 */
using System.Collections;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Player
{
	[global::System.Serializable]
	public class TerminateBuffCheatResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{

		/// <summary>
		/// Null means no error field was present; Serialize omits the field when this is null.
		/// </summary>
		public ErrorMessage Error;

		/// <summary>
		/// After any Deserialize call this is non-null, though possibly empty. Serialize writes one
		/// field-2 entry per element, and nothing when the list is null or empty.
		/// </summary>
		public List<global::Com.Elroria.Millennium.Protobuf.Commons.ActiveBuff> BuffList;


		public TerminateBuffCheatResponse ()
		{

		}

		/// <summary>
		/// Parses into this object, so buffs already in BuffList stay there and newly read ones are
		/// added after them.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject (byte[] buffer)
		{
			return Deserialize (buffer, this);
		}

		public static global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse Deserialize (global::System.IO.Stream stream)
		{
			global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse instance = new global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse ();
			Deserialize (stream, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse DeserializeLengthDelimited (global::System.IO.Stream stream)
		{
			global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse instance = new global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse ();
			DeserializeLengthDelimited (stream, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse DeserializeLength (global::System.IO.Stream stream, int length)
		{
			global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse instance = new global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse ();
			DeserializeLength (stream, length, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse Deserialize (byte[] buffer)
		{
			global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse instance = new global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse ();
			using (var ms = new global::System.IO.MemoryStream (buffer))
				Deserialize (ms, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse Deserialize (byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream (buffer))
				Deserialize (ms, instance);
			return instance;
		}

		public static global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse Deserialize (global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse instance)
		{
			// The list is created before the loop so that a message with no field-2 entries still
			// yields an empty list rather than null.
			if (instance.BuffList == null)
				instance.BuffList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.ActiveBuff> ();
			while (true) {
				int keyByte = stream.ReadByte ();
				if (keyByte == -1)
					break;

				switch (keyByte) {
				
					// Key 10 is field 1 with wire type 2, that is (1 << 3) | 2. If a second error
					// field arrives, it is merged into the existing ErrorMessage instead of
					// replacing it, as protocol buffers treat a repeated embedded message.
					case 10:
						if (instance.Error == null)
							instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited (stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited (stream, instance.Error);
						continue;
					// Key 18 is field 2 with wire type 2. Each occurrence is one separate buff, so
					// the list grows by one entry per key.
					case 18:
						instance.BuffList.Add (global::Com.Elroria.Millennium.Protobuf.Commons.ActiveBuff.DeserializeLengthDelimited (stream));
						continue;
				
					// Other keys are decoded fully and their values skipped. Field number 0 means
					// the reader has lost its place in the stream.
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

		public static global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse DeserializeLengthDelimited (global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse instance)
		{
			if (instance.BuffList == null)
				instance.BuffList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.ActiveBuff> ();
			// The varint prefix becomes an absolute end offset by adding Position. The nested
			// DeserializeLengthDelimited calls below each consume their own prefix, so Position
			// lands exactly on the limit after the last field of well-formed input.
			long limit = ProtocolParser.ReadUInt32 (stream);
			limit += stream.Position;
			while (true) {
				// Reaching the limit ends the message. Having moved past it means a nested field
				// ran over the boundary, which throws.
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
				
					case 10:
						if (instance.Error == null)
							instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited (stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited (stream, instance.Error);
						continue;
					case 18:
						instance.BuffList.Add (global::Com.Elroria.Millennium.Protobuf.Commons.ActiveBuff.DeserializeLengthDelimited (stream));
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

		public static global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse DeserializeLength (global::System.IO.Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse instance)
		{
			if (instance.BuffList == null)
				instance.BuffList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.ActiveBuff> ();
			// The length is supplied by the caller. BuffList is still created above even when the
			// length is 0 and no bytes are read.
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
				
					case 10:
						if (instance.Error == null)
							instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited (stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited (stream, instance.Error);
						continue;
					case 18:
						instance.BuffList.Add (global::Com.Elroria.Millennium.Protobuf.Commons.ActiveBuff.DeserializeLengthDelimited (stream));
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

		public static void Serialize (global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse instance)
		{
			// msField is scratch space shared by every nested field written here, and it is pushed
			// back onto the stack once both fields are done.
			var msField = ProtocolParser.Stack.Pop ();
			if (instance.Error != null) {
				stream.WriteByte (10);
				// Truncating the scratch stream before each nested message keeps the previous
				// field's bytes out of both the length and the copied body. Example: an
				// ErrorMessage that encodes to 5 bytes is written as 10, 5, then those 5 bytes.
				msField.SetLength (0);
				global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize (msField, instance.Error);
				uint SerErrorLength = (uint)msField.Length;
				ProtocolParser.WriteUInt32 (stream, SerErrorLength);
				msField.WriteTo (stream);
			}
			if (instance.BuffList != null) {

				// Elements are written in list order, each with its own key 18 and its own length
				// prefix, so reading them back preserves the order.
				foreach (global::Com.Elroria.Millennium.Protobuf.Commons.ActiveBuff i1 in instance.BuffList) {
					stream.WriteByte (18);
					msField.SetLength (0);
					global::Com.Elroria.Millennium.Protobuf.Commons.ActiveBuff.Serialize (msField, i1);
					uint Ser1Length = (uint)msField.Length;
					ProtocolParser.WriteUInt32 (stream, Ser1Length);
					msField.WriteTo (stream);
				}
			}
			ProtocolParser.Stack.Push (msField);
		}

		public static byte[] SerializeToBytes (global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream ()) {
				Serialize (ms, instance);
				return ms.ToArray ();
			}
		}


		/// <summary>
		/// The body is serialized first because its length prefix has to come before it.
		/// </summary>
		public static void SerializeLengthDelimited (global::System.IO.Stream stream, global::Com.Elroria.Millennium.Protobuf.Player.TerminateBuffCheatResponse instance)
		{
			byte[] buffer = SerializeToBytes (instance);
			ProtocolParser.WriteUInt32 (stream, (uint)buffer.Length);
			stream.Write (buffer, 0, buffer.Length);
		}
	}
}
