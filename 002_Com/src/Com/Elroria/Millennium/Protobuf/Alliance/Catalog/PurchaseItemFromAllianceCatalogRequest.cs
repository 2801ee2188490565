/*
 * Converts a request holding an alliance id and one required Quantity to and from the protocol
 * buffer wire format, using the SilentOrbit ProtocolParser helpers. Each Deserialize overload
 * reads in one of three ways: to the end of the stream, to a varint length prefix, or to a length
 * the caller gives. All three dispatch on the same key bytes, and ToObject and ToBytes forward to
 * these static methods. Serialize writes the id as field 1 and then the item as a length-prefixed
 * field 2. The item is first built in a pooled scratch stream so its length is known before its
 * bytes are written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Catalog
{
	[System.Serializable]
	public class PurchaseItemFromAllianceCatalogRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1 is sent as a varint of the value cast to ulong. A negative id such as -1 becomes
		/// 0xFFFFFFFFFFFFFFFF, ten bytes on the wire, and is cast back to -1 on read.
		/// </summary>
		public long AllianceId;
		/// <summary>
		/// Field 2. Serialize throws while this is null, and a repeated copy on the wire is merged
		/// into the existing object rather than replacing it.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Commons.Quantity Item;

		public PurchaseItemFromAllianceCatalogRequest()
		{
		}

		#region IProtoBuf members

		/// <summary>
		/// Reads into this object, so fields it already holds are overwritten or merged, not reset
		/// first.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }

		public static PurchaseItemFromAllianceCatalogRequest Deserialize(Stream stream)
		{
			PurchaseItemFromAllianceCatalogRequest instance = new PurchaseItemFromAllianceCatalogRequest();
			PurchaseItemFromAllianceCatalogRequest.Deserialize(stream, instance);
			return instance;
		}

		public static PurchaseItemFromAllianceCatalogRequest DeserializeLengthDelimited(Stream stream)
		{
			PurchaseItemFromAllianceCatalogRequest instance = new PurchaseItemFromAllianceCatalogRequest();
			PurchaseItemFromAllianceCatalogRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PurchaseItemFromAllianceCatalogRequest DeserializeLength(Stream stream, int length)
		{
			PurchaseItemFromAllianceCatalogRequest instance = new PurchaseItemFromAllianceCatalogRequest();
			PurchaseItemFromAllianceCatalogRequest.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PurchaseItemFromAllianceCatalogRequest Deserialize(byte[] buffer)
		{
			PurchaseItemFromAllianceCatalogRequest instance = new PurchaseItemFromAllianceCatalogRequest();
			using (var ms = new MemoryStream(buffer))
				PurchaseItemFromAllianceCatalogRequest.Deserialize(ms, instance);
			return instance;
		}

		public static PurchaseItemFromAllianceCatalogRequest Deserialize(byte[] buffer, PurchaseItemFromAllianceCatalogRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				PurchaseItemFromAllianceCatalogRequest.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads keys until ReadByte returns -1, so the whole rest of the stream is taken as one
		/// message. A field that never appears keeps the value it had.
		/// </summary>
		public static PurchaseItemFromAllianceCatalogRequest Deserialize(Stream stream, PurchaseItemFromAllianceCatalogRequest instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				// One-byte keys are matched directly. Key 8 is field 1 with varint wire type
				// (1<<3|0), and key 18 is field 2 length-delimited (2<<3|2).
				switch (keyByte)
				{
					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						if (instance.Item == null)
							instance.Item = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Item);
						continue;
					default:
					{
						// Any other byte starts a key that may span several bytes. Its field and
						// wire type are decoded so that unknown fields can be skipped; their data
						// is dropped.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						// A valid encoder never writes field number 0, so seeing one means the
						// stream is misaligned or corrupt.
						if(field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
				}
			}
			
			return instance;
		}

		/// <summary>
		/// Reads a varint length, then stops that many bytes later. Unlike the plain Deserialize,
		/// hitting end of stream before the limit throws.
		/// </summary>
		public static PurchaseItemFromAllianceCatalogRequest DeserializeLengthDelimited(Stream stream, PurchaseItemFromAllianceCatalogRequest instance)
		{
			long limit = ProtocolParser.ReadUInt32(stream);
			// For example, a prefix of 5 that leaves Position at 10 gives a limit of 15. The
			// stream must support Position.
			limit += stream.Position;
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
						if (instance.Item == null)
							instance.Item = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Item);
						continue;
					default:
					{
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
				}
			}
			
			// A field whose bytes ran past the limit leaves Position above it, and this is
			// reported as an error.
			if(stream.Position != limit)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		/// <summary>
		/// Works like the length-delimited form, but the caller supplies the byte count and no
		/// prefix is read.
		/// </summary>
		public static PurchaseItemFromAllianceCatalogRequest DeserializeLength(Stream stream, int length, PurchaseItemFromAllianceCatalogRequest instance)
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
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						if (instance.Item == null)
							instance.Item = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Item);
						continue;
					default:
					{
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
				}
			}
			
			if(stream.Position != limit)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}

		public byte[] ToBytes() { return PurchaseItemFromAllianceCatalogRequest.SerializeToBytes(this); }

		/// <summary>
		/// Field 1 is written even when AllianceId is 0, so the output always begins with byte 8.
		/// </summary>
		public static void Serialize(Stream stream, PurchaseItemFromAllianceCatalogRequest instance)
		{
			// Takes a scratch stream from the shared stack; it is pushed back at the end so later
			// nested writes can reuse it.
			var MemStrStack = ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
			if(instance.Item == null)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Item is required by the proto specification.");
			stream.WriteByte(18);
			// The pooled stream may still hold bytes from an earlier use, so it is emptied first.
			MemStrStack.SetLength(0);
			Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(MemStrStack, instance.Item);
			// The varint length prefix has to precede the item's bytes, which is why the item is
			// written to the scratch stream first.
			uint lengthItem = (uint)MemStrStack.Length;
			ProtocolParser.WriteUInt32(stream, lengthItem);
			MemStrStack.WriteTo(stream);
			ProtocolParser.Stack.Push(MemStrStack);
		}

		public static byte[] SerializeToBytes(PurchaseItemFromAllianceCatalogRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				PurchaseItemFromAllianceCatalogRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Builds the whole message as an array to learn its length, then writes a varint length
		/// followed by the bytes, which is what DeserializeLengthDelimited expects.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PurchaseItemFromAllianceCatalogRequest instance)
		{
			byte[] buffer = PurchaseItemFromAllianceCatalogRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		#endregion

	}

}
