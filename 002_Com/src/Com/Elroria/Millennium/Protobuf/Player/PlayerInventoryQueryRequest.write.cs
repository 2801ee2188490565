/*
 * Encodes a PlayerInventoryQueryRequest as key byte 8 followed by its Type as a varint, and writes
 * it even when Type is CONSUMABLE. SerializeToBytes collects that output into an array, and
 * SerializeLengthDelimited prefixes the array with its byte count, which is the framing
 * DeserializeLengthDelimited reads.
 */
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Player
{
	public partial class PlayerInventoryQueryRequest
	{
		
		public byte[] ToBytes()
		{
			return PlayerInventoryQueryRequest.SerializeToBytes(this);
		}
		
		public static void Serialize(Stream stream, PlayerInventoryQueryRequest instance)
		{
			var msField = ProtocolParser.Stack.Pop();

			
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.Type);
			ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(PlayerInventoryQueryRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				PlayerInventoryQueryRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PlayerInventoryQueryRequest instance)
		{
			byte[] protoBytes = PlayerInventoryQueryRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)protoBytes.Length);
			stream.Write(protoBytes, 0, protoBytes.Length);
		}
	}
}
