/*
 * Four message classes read and write themselves in the protocol buffer wire format through the
 * SilentOrbit ProtocolParser helpers. One is a request that carries an alliance id and a list of
 * per-player entries, and each entry holds a player id and an enum value. The other two are
 * responses that carry an optional error message and a list of nested alliance or player records.
 * Every class has the same layout: byte-array and stream entry points that lead into three stream
 * loops (read to end of stream, read a varint length prefix and then that many bytes, or read a
 * length the caller gives), plus serializers that write fields in field-number order. Nested
 * messages are written through a scratch MemoryStream taken from the shared ProtocolParser.Stack
 * and pushed back afterwards. Deserializing into an existing instance merges: lists grow, and an
 * existing error is filled in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
using Com.Elroria.Millennium.Protobuf.Player;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment
{
	/// <summary>
	/// Response holding an optional error (field 1) and the repeated field 2 of nested alliance
	/// records; both are length-delimited sub-messages on the wire.
	/// </summary>
	[global::System.Serializable]
	public class BlockUnblockAllianceResponse : IProtoBuf
	{
		/// <summary>
		/// Null means absent: Serialize skips field 1 entirely when it is null, and the readers
		/// only create it when key 10 appears.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.ErrorMessage Error = null;
		/// <summary>
		/// Left null by the constructor; every deserialize path creates an empty list before
		/// reading, so a parsed instance never has it null, while Serialize treats null like an
		/// empty list and writes nothing for it.
		/// </summary>
		public List<Alliance> BlockedAlliances;

        public BlockUnblockAllianceResponse()
		{
        }

        /// <summary>
        /// Fills this existing instance from the whole buffer rather than a new one, so entries
        /// already in BlockedAlliances stay and decoded ones are appended after them.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
		{
			return BlockUnblockAllianceResponse.Deserialize(buffer, this);
		}

        /// <summary>
        /// Reads until the stream reports its end, so the stream must contain exactly this one
        /// message and nothing after it.
        /// </summary>
        public static BlockUnblockAllianceResponse Deserialize(Stream stream)
		{
            BlockUnblockAllianceResponse instance = new BlockUnblockAllianceResponse();
			BlockUnblockAllianceResponse.Deserialize(stream, instance);
			return instance;
		}

        /// <summary>
        /// Expects a varint byte count in front of the message, in the form
        /// SerializeLengthDelimited writes it.
        /// </summary>
        public static BlockUnblockAllianceResponse DeserializeLengthDelimited(Stream stream)
		{
            BlockUnblockAllianceResponse instance = new BlockUnblockAllianceResponse();
			BlockUnblockAllianceResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

        /// <summary>
        /// The caller supplies the byte count, for when the length has already been read elsewhere.
        /// </summary>
        public static BlockUnblockAllianceResponse DeserializeLength(Stream stream, int length)
		{
            BlockUnblockAllianceResponse instance = new BlockUnblockAllianceResponse();
			BlockUnblockAllianceResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

        /// <summary>
        /// The MemoryStream wraps the whole buffer, so the entire array is treated as one message.
        /// </summary>
        public static BlockUnblockAllianceResponse Deserialize(byte[] buffer)
		{
            BlockUnblockAllianceResponse instance = new BlockUnblockAllianceResponse();
			using (MemoryStream ms = new MemoryStream(buffer))
				BlockUnblockAllianceResponse.Deserialize(ms, instance);
			return instance;
		}

        /// <summary>
        /// Same as the previous overload, but it merges into the given instance, which is also the
        /// value returned.
        /// </summary>
        public static BlockUnblockAllianceResponse Deserialize(byte[] buffer, BlockUnblockAllianceResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				BlockUnblockAllianceResponse.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Unbounded reader: loops one key at a time until ReadByte returns -1, so end of stream is
		/// the normal way out; a message cut off inside a nested field fails in the nested reader,
		/// not here.
		/// </summary>
		public static BlockUnblockAllianceResponse Deserialize(Stream stream, BlockUnblockAllianceResponse instance)
		{
			if(instance.BlockedAlliances == null)
				instance.BlockedAlliances = new List<Alliance>();
			while(true)
			{
				// A key byte is the field number shifted left by three, or'd with the wire type;
				// keys for fields 1 to 15 fit in one byte, so the switch can match raw key bytes.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					// Key 10 is field 1 with wire type 2 (1<<3 | 2), a length-prefixed nested
					// message.
					case 10:
						// A repeated field 1 merges into the error read earlier instead of
						// replacing it, which follows protobuf's rule for embedded messages.
						if (instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;


                    // Key 18 is field 2 with wire type 2 (2<<3 | 2); each occurrence adds one
                    // element, so the list keeps wire order and keeps duplicates.
                    case 18:
                        instance.BlockedAlliances.Add(Alliance.DeserializeLengthDelimited(stream));
						continue;


					// Any other key byte is an unknown field or the start of a multi-byte key;
					// ReadKey decodes the full key from the byte already consumed, and SkipKey
					// discards its payload by wire type, so messages with extra fields still
					// parse.
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						// Field number 0 is reserved in protobuf, so seeing it means the reader
						// has lost its place in the bytes.
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;	
		}

		/// <summary>
		/// Reads a varint length first, then fields until the stream position reaches the end of
		/// that span; the stream's Position must be readable.
		/// </summary>
		public static BlockUnblockAllianceResponse DeserializeLengthDelimited(Stream stream, BlockUnblockAllianceResponse instance)
		{
			if(instance.BlockedAlliances == null)
				instance.BlockedAlliances = new List<Alliance>();
			long length = (long)ProtocolParser.ReadUInt32(stream);
			// Turns the byte count into an absolute end offset. Example: a prefix of 5 read from
			// offset 0 leaves Position at 1, so the loop stops at offset 6.
			length += stream.Position;
			while(stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				// Inside a declared length, running out of bytes means the input is truncated, so
				// this throws instead of breaking as the unbounded reader does.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;


					case 18:
						instance.BlockedAlliances.Add(Alliance.DeserializeLengthDelimited(stream));
						continue;


					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			// A nested field or skipped payload that runs past the declared end leaves Position
			// beyond the limit; the loop then exits and this check rejects the message.
			if(stream.Position != length)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}


        public static BlockUnblockAllianceResponse DeserializeLength(Stream stream, int length, BlockUnblockAllianceResponse instance)
		{
			if(instance.BlockedAlliances == null)
				instance.BlockedAlliances = new List<Alliance>();
			// Same bounded loop as DeserializeLengthDelimited, but the limit comes from the length
			// argument: Position 20 with length 8 stops reading at offset 28.
			long limit = stream.Position + length;
			while(stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.BlockedAlliances.Add(Alliance.DeserializeLengthDelimited(stream));
						continue;


					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			if(stream.Position != limit)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}



		/// <summary>
		/// Produces the same bytes as SerializeToBytes, with no length prefix.
		/// </summary>
		public byte[] ToBytes()
		{
			return BlockUnblockAllianceResponse.SerializeToBytes(this);
		}

        /// <summary>
        /// Writes field 1 and then field 2, each as key byte, varint length and body; each body is
        /// first written into a scratch stream because its length has to go before it.
        /// </summary>
        public static void Serialize(Stream stream, BlockUnblockAllianceResponse instance)
		{
			// The scratch stream comes from the shared ProtocolParser.Stack and is pushed back at
			// the end; nested Serialize calls pop their own, so this one is not overwritten while
			// in use.
			var msField = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Clears the scratch stream before each nested body so earlier content does not
				// leak into the next length or bytes.
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
				uint length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}

            // Each element becomes its own field-2 record; an empty or null list writes no bytes
            // at all.
            if (instance.BlockedAlliances != null)
			{
				foreach(var item in instance.BlockedAlliances)
				{
					stream.WriteByte(18);
					msField.SetLength(0);
					Alliance.Serialize(msField, item);
					uint length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length);
					msField.WriteTo(stream);
				}
			}
			ProtocolParser.Stack.Push(msField);
		}

		/// <summary>
		/// The result has no length prefix; Deserialize(byte[]) reads it back.
		/// </summary>
		public static byte[] SerializeToBytes(BlockUnblockAllianceResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				BlockUnblockAllianceResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Serializes into a separate array first so its size is known, then writes that size as a
		/// varint followed by the bytes, the framing DeserializeLengthDelimited expects. Example: a
		/// 3-byte body goes out as 4 bytes, 03 and then the body.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, BlockUnblockAllianceResponse instance)
		{
			byte[] buffer = BlockUnblockAllianceResponse.SerializeToBytes(instance);
			uint length = (uint)buffer.Length;
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}

    /// <summary>
    /// Per-player entry: field 1 is a player id and field 2 an AllianceBlockPlayer enum value, both
    /// carried as varints.
    /// </summary>
    [global::System.Serializable]
	public class BlockUnblockPlayerParameters : IProtoBuf
	{
		/// <summary>
		/// Stored as signed but carried as a 64-bit varint; a negative value is written as its
		/// two's-complement ulong, which takes ten bytes, and the cast on read restores it.
		/// </summary>
		public long TargetPlayerId = default(long);
        
		/// <summary>
		/// Keeps the enum's zero value when field 2 never appears in the input.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AllianceBlockPlayer ShouldBlockPlayer = default(Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AllianceBlockPlayer);


        public BlockUnblockPlayerParameters()
		{
        }

        public IProtoBuf ToObject(byte[] buffer)
		{
			return BlockUnblockPlayerParameters.Deserialize(buffer, this);
		}

        public static BlockUnblockPlayerParameters Deserialize(Stream stream)
		{
            BlockUnblockPlayerParameters instance = new BlockUnblockPlayerParameters();
			BlockUnblockPlayerParameters.Deserialize(stream, instance);
			return instance;
		}

        /// <summary>
        /// Returns a new entry read from a varint length prefix and the bytes it counts.
        /// </summary>
        public static BlockUnblockPlayerParameters DeserializeLengthDelimited(Stream stream)
		{
            BlockUnblockPlayerParameters instance = new BlockUnblockPlayerParameters();
			BlockUnblockPlayerParameters.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

        public static BlockUnblockPlayerParameters DeserializeLength(Stream stream, int length)
		{
            BlockUnblockPlayerParameters instance = new BlockUnblockPlayerParameters();
			BlockUnblockPlayerParameters.DeserializeLength(stream, length, instance);
			return instance;
		}

        public static BlockUnblockPlayerParameters Deserialize(byte[] buffer)
		{
            BlockUnblockPlayerParameters instance = new BlockUnblockPlayerParameters();
			using (MemoryStream ms = new MemoryStream(buffer))
				BlockUnblockPlayerParameters.Deserialize(ms, instance);
			return instance;
		}

        public static BlockUnblockPlayerParameters Deserialize(byte[] buffer, BlockUnblockPlayerParameters instance)
		{
			using (var ms = new MemoryStream(buffer))
				BlockUnblockPlayerParameters.Deserialize(ms, instance);
			return instance;
		}

        /// <summary>
        /// Fields 1 and 2 are plain varints, so a repeated key simply overwrites the earlier value
        /// and the last one wins.
        /// </summary>
        public static BlockUnblockPlayerParameters Deserialize(Stream stream, BlockUnblockPlayerParameters instance)
		{
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					// Key 8 is field 1 with wire type 0 (1<<3 | 0), a varint.
					case 8:
						instance.TargetPlayerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					// Key 16 is field 2 with wire type 0. The varint is cast straight to the enum
					// with no range check, so an unlisted number is kept as it is.
					case 16:
						instance.ShouldBlockPlayer = (Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AllianceBlockPlayer)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;


					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;	
		}

		/// <summary>
		/// Bounded reader for one entry; the request's field-2 case reads each entry through this
		/// method.
		/// </summary>
		public static BlockUnblockPlayerParameters DeserializeLengthDelimited(Stream stream, BlockUnblockPlayerParameters instance)
		{
			long length = (long)ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while(stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
						instance.TargetPlayerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.ShouldBlockPlayer = (Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AllianceBlockPlayer)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;


					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			if(stream.Position != length)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}


        public static BlockUnblockPlayerParameters DeserializeLength(Stream stream, int length, BlockUnblockPlayerParameters instance)
		{
			long limit = stream.Position + length;
			while(stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
						instance.TargetPlayerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.ShouldBlockPlayer = (Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AllianceBlockPlayer)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;


					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			if(stream.Position != limit)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}



		public byte[] ToBytes()
		{
			return BlockUnblockPlayerParameters.SerializeToBytes(this);
		}

        /// <summary>
        /// Unlike the responses, both fields are written every time, even when zero, so an encoded
        /// entry is never empty: the smallest is the four bytes 08 00 10 00.
        /// </summary>
        public static void Serialize(Stream stream, BlockUnblockPlayerParameters instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.TargetPlayerId);
			stream.WriteByte(16);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ShouldBlockPlayer);
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(BlockUnblockPlayerParameters instance)
		{
			using (var ms = new MemoryStream())
			{
				BlockUnblockPlayerParameters.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, BlockUnblockPlayerParameters instance)
		{
			byte[] buffer = BlockUnblockPlayerParameters.SerializeToBytes(instance);
			uint length = (uint)buffer.Length;
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}


    /// <summary>
    /// Request naming an alliance (field 1, varint) and a list of per-player entries (field 2, each
    /// a nested BlockUnblockPlayerParameters).
    /// </summary>
    [global::System.Serializable]
	public class BlockUnblockPlayerRequest : IProtoBuf
	{
		/// <summary>
		/// Always written by Serialize, even when it is 0.
		/// </summary>
		public long AllianceId = default(long);
		/// <summary>
		/// Null after construction; the readers create it before parsing, and Serialize writes
		/// nothing for null.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.BlockUnblockPlayerParameters> TargetPlayers;

        public BlockUnblockPlayerRequest()
		{
        }

        public IProtoBuf ToObject(byte[] buffer)
		{
			return BlockUnblockPlayerRequest.Deserialize(buffer, this);
		}

        public static BlockUnblockPlayerRequest Deserialize(Stream stream)
		{
            BlockUnblockPlayerRequest instance = new BlockUnblockPlayerRequest();
			BlockUnblockPlayerRequest.Deserialize(stream, instance);
			return instance;
		}

        public static BlockUnblockPlayerRequest DeserializeLengthDelimited(Stream stream)
		{
            BlockUnblockPlayerRequest instance = new BlockUnblockPlayerRequest();
			BlockUnblockPlayerRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

        public static BlockUnblockPlayerRequest DeserializeLength(Stream stream, int length)
		{
            BlockUnblockPlayerRequest instance = new BlockUnblockPlayerRequest();
			BlockUnblockPlayerRequest.DeserializeLength(stream, length, instance);
			return instance;
		}

        public static BlockUnblockPlayerRequest Deserialize(byte[] buffer)
		{
            BlockUnblockPlayerRequest instance = new BlockUnblockPlayerRequest();
			using (MemoryStream ms = new MemoryStream(buffer))
				BlockUnblockPlayerRequest.Deserialize(ms, instance);
			return instance;
		}

        public static BlockUnblockPlayerRequest Deserialize(byte[] buffer, BlockUnblockPlayerRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				BlockUnblockPlayerRequest.Deserialize(ms, instance);
			return instance;
		}

        /// <summary>
        /// Same loop shape as the other classes: key 8 sets the alliance id, and key 18 appends an
        /// entry read through BlockUnblockPlayerParameters.DeserializeLengthDelimited, which
        /// consumes that entry's own length prefix.
        /// </summary>
        public static BlockUnblockPlayerRequest Deserialize(Stream stream, BlockUnblockPlayerRequest instance)
		{
			if(instance.TargetPlayers == null)
				instance.TargetPlayers = new List<BlockUnblockPlayerParameters>();
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.TargetPlayers.Add(Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.BlockUnblockPlayerParameters.DeserializeLengthDelimited(stream));
						continue;


					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;	
		}

		public static BlockUnblockPlayerRequest DeserializeLengthDelimited(Stream stream, BlockUnblockPlayerRequest instance)
		{
			if(instance.TargetPlayers == null)
				instance.TargetPlayers = new List<BlockUnblockPlayerParameters>();
			// The uint length widens to long, so adding Position cannot overflow 32 bits.
			long length = ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while(stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.TargetPlayers.Add(Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.BlockUnblockPlayerParameters.DeserializeLengthDelimited(stream));
						continue;


					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			if(stream.Position != length)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}


        /// <summary>
        /// The list is created before the loop, so a request with no field-2 records still ends
        /// with an empty list rather than null.
        /// </summary>
        public static BlockUnblockPlayerRequest DeserializeLength(Stream stream, int length, BlockUnblockPlayerRequest instance)
		{
			if(instance.TargetPlayers == null)
				instance.TargetPlayers = new List<BlockUnblockPlayerParameters>();
			long limit = stream.Position + length;
			while(stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
                        instance.TargetPlayers.Add(Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.BlockUnblockPlayerParameters.DeserializeLengthDelimited(stream));
						continue;


					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			if(stream.Position != limit)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}



		public byte[] ToBytes()
		{
			return BlockUnblockPlayerRequest.SerializeToBytes(this);
		}

        /// <summary>
        /// Field 1 is written first in every case, then one length-prefixed field-2 record per
        /// entry; the scratch stream is reused for every entry because each body is copied out
        /// before the next SetLength(0).
        /// </summary>
        public static void Serialize(Stream stream, BlockUnblockPlayerRequest instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
            if (instance.TargetPlayers != null)
			{
                foreach (BlockUnblockPlayerParameters item in instance.TargetPlayers)
				{
					stream.WriteByte(18);
					msField.SetLength(0);
                    Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.BlockUnblockPlayerParameters.Serialize(msField, item);
					// Length of the nested body just written. Example: an entry with id 5 and enum
					// value 1 gives 08 05 10 01, length 4, so the record is 12 04 08 05 10 01.
					uint length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length);
					msField.WriteTo(stream);
				}
			}
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(BlockUnblockPlayerRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				BlockUnblockPlayerRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, BlockUnblockPlayerRequest instance)
		{
			byte[] buffer = BlockUnblockPlayerRequest.SerializeToBytes(instance);
			uint length = (uint)buffer.Length;
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}

    /// <summary>
    /// Same shape as BlockUnblockAllianceResponse, but field 2 holds PlayerWithMight records.
    /// </summary>
    [global::System.Serializable]
	public class BlockUnblockPlayerResponse : IProtoBuf
	{
		public Com.Elroria.Millennium.Protobuf.ErrorMessage Error = null;
		/// <summary>
		/// Filled by appending on read; Serialize writes nothing for it when it is null or empty.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight> BlockedPlayers;

        public BlockUnblockPlayerResponse()
		{
        }

        public IProtoBuf ToObject(byte[] buffer)
		{
			return BlockUnblockPlayerResponse.Deserialize(buffer, this);
		}

        public static BlockUnblockPlayerResponse Deserialize(Stream stream)
		{
            BlockUnblockPlayerResponse instance = new BlockUnblockPlayerResponse();
			BlockUnblockPlayerResponse.Deserialize(stream, instance);
			return instance;
		}

        public static BlockUnblockPlayerResponse DeserializeLengthDelimited(Stream stream)
		{
            BlockUnblockPlayerResponse instance = new BlockUnblockPlayerResponse();
			BlockUnblockPlayerResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

        public static BlockUnblockPlayerResponse DeserializeLength(Stream stream, int length)
		{
            BlockUnblockPlayerResponse instance = new BlockUnblockPlayerResponse();
			BlockUnblockPlayerResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

        public static BlockUnblockPlayerResponse Deserialize(byte[] buffer)
		{
            BlockUnblockPlayerResponse instance = new BlockUnblockPlayerResponse();
			using (MemoryStream ms = new MemoryStream(buffer))
				BlockUnblockPlayerResponse.Deserialize(ms, instance);
			return instance;
		}

        public static BlockUnblockPlayerResponse Deserialize(byte[] buffer, BlockUnblockPlayerResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				BlockUnblockPlayerResponse.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Loops over keys until end of stream: key 10 fills or merges the error, key 18 appends a
		/// player record, and any other key is skipped by wire type.
		/// </summary>
		public static BlockUnblockPlayerResponse Deserialize(Stream stream, BlockUnblockPlayerResponse instance)
		{
			if(instance.BlockedPlayers == null)
				instance.BlockedPlayers = new List<PlayerWithMight>();
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;


					case 18:
						instance.BlockedPlayers.Add(Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight.DeserializeLengthDelimited(stream));
						continue;


					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;	
		}

		public static BlockUnblockPlayerResponse DeserializeLengthDelimited(Stream stream, BlockUnblockPlayerResponse instance)
		{
			if(instance.BlockedPlayers == null)
				instance.BlockedPlayers = new List<Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight>();
			// Position is read after the prefix, so the limit counts from the first byte of the
			// body.
			long length = (long)ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while(stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;


					case 18:
						instance.BlockedPlayers.Add(Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight.DeserializeLengthDelimited(stream));
						continue;


					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			if(stream.Position != length)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}


        public static BlockUnblockPlayerResponse DeserializeLength(Stream stream, int length, BlockUnblockPlayerResponse instance)
		{
			if(instance.BlockedPlayers == null)
				instance.BlockedPlayers = new List<Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight>();
			// A negative length puts the limit before Position, so the loop does not run and the
			// final check throws.
			long limit = stream.Position + length;
			while(stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.BlockedPlayers.Add(Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight.DeserializeLengthDelimited(stream));
						continue;


					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			if(stream.Position != limit)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}



		public byte[] ToBytes()
		{
			return BlockUnblockPlayerResponse.SerializeToBytes(this);
		}

        /// <summary>
        /// Mirror of BlockUnblockAllianceResponse.Serialize: the error first when present, then
        /// each player record; the parsers in this class accept the two fields in any order.
        /// </summary>
        public static void Serialize(Stream stream, BlockUnblockPlayerResponse instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
				uint length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}

			if (instance.BlockedPlayers != null)
			{
				foreach(var item in instance.BlockedPlayers)
				{
					stream.WriteByte(18);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight.Serialize(msField, item);
					uint length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length);
					msField.WriteTo(stream);
				}
			}
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(BlockUnblockPlayerResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				BlockUnblockPlayerResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// The length prefix is the byte count of the whole body, which DeserializeLengthDelimited
		/// reads back.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, BlockUnblockPlayerResponse instance)
		{
			byte[] buffer = BlockUnblockPlayerResponse.SerializeToBytes(instance);
			uint length = (uint)buffer.Length;
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}

}
