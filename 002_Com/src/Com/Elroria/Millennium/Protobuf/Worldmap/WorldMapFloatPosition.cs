/*
 * Reads and writes a protocol-buffers message that pairs an integer RegionId with a nested
 * TileFloatPosition, using SilentOrbit's ProtocolParser. Every Deserialize overload ends in one of
 * three loops. Each loop reads a key byte, handles the two known fields and skips anything else.
 * The loops differ only in how they find the end of the message: the end of the stream, a varint
 * length prefix, or a length given by the caller. Serialize writes RegionId first and then the
 * nested message, measuring the nested message in a scratch MemoryStream borrowed from
 * ProtocolParser.Stack and handed back at the end.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code
using pb = global::Com.Elroria.Millennium.Protobuf.Worldmap;
using global::System;
using global::System.Collections.Generic;
using global::System.IO;
using global::SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Worldmap {
	[global::System.Serializable]
	public class WorldMapFloatPosition : SilentOrbit.ProtocolBuffers.IProtoBuf {
		public WorldMapFloatPosition() {
		}
		
		/// <summary>
		/// Field 1 is written as a varint of the value widened to ulong, so -1 becomes a ten-byte
		/// varint; casting the 64-bit value read back to int restores -1.
		/// </summary>
		public int RegionId;
		/// <summary>
		/// Field 2 is required by Serialize; on read, a value arriving when one is already set is
		/// merged into the existing object instead of replacing it.
		/// </summary>
		public pb.TileFloatPosition TileFloatPosition;
	/// <summary>
	/// Fills this instance in place, so any field absent from the buffer keeps its current value.
	/// </summary>
	public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject( byte[] buffer ) {
	    return WorldMapFloatPosition.Deserialize( buffer, this ); 
	}
	public static WorldMapFloatPosition Deserialize(Stream stream){
	    WorldMapFloatPosition instance = new WorldMapFloatPosition();
	    Deserialize(stream, instance);
	    return instance;
	}
	public static WorldMapFloatPosition DeserializeLengthDelimited(Stream stream)
	{
	  WorldMapFloatPosition instance = new WorldMapFloatPosition();
	  DeserializeLengthDelimited(stream, instance);
	  return instance;
	}
	public static WorldMapFloatPosition DeserializeLength(Stream stream, int length)
	{
	  WorldMapFloatPosition instance = new WorldMapFloatPosition();
	  DeserializeLength(stream, length, instance );
	  return instance;
	}
	public static WorldMapFloatPosition Deserialize(byte[] buffer)
	{
	  var instance = new WorldMapFloatPosition();
	  using(var ms = new MemoryStream(buffer))
	  Deserialize(ms, instance );
	  return instance;
	}
	public static WorldMapFloatPosition Deserialize( byte[] buffer, WorldMapFloatPosition instance )
	{
	  using(var ms = new MemoryStream(buffer))
	    Deserialize( ms , instance );
	  return instance;
	}
	/// <summary>
	/// Reads until ReadByte returns -1, so the stream must hold only this message from the current
	/// position to its end. Key byte 8 is (1 &lt;&lt; 3) | 0, field 1 as a varint, and 18 is (2
	/// &lt;&lt; 3) | 2, field 2 length-delimited.
	/// </summary>
	public static WorldMapFloatPosition Deserialize(Stream stream, WorldMapFloatPosition instance)
	{
	  while(true)
	  {
	    int keyByte = stream.ReadByte();
	    // Here -1 marks the normal end of the message, not an error.
	    if(keyByte == -1)
	      break;
	    switch(keyByte)
	    {
	      case 8:
	      { 
	        instance.RegionId = (int)ProtocolParser.ReadUInt64(stream);
	        continue;
	      }
	      case 18:
	      {
	        // A repeated field 2 merges into the object already present, following protobuf's
	        // merge rule for embedded messages.
	        if(instance.TileFloatPosition == null)
	          instance.TileFloatPosition = pb.TileFloatPosition.DeserializeLengthDelimited(stream);
	        else
	          pb.TileFloatPosition.DeserializeLengthDelimited(stream, instance.TileFloatPosition);
	        continue;
	      }
	    }
	    
	    // keyByte is only the first byte of the key; ReadKey reads any further varint bytes, and
	    // SkipKey then discards the field's value.
	    var key = ProtocolParser.ReadKey((byte)keyByte, stream);
	    if (key.Field == 0)
	      throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
	    
	    ProtocolParser.SkipKey(stream, key);
	  }
	  return instance;
	}
	/// <summary>
	/// Reads a varint length prefix and stops exactly at the end of that many bytes. Reading past
	/// the limit throws, and running out of data inside the message throws EndOfStreamException.
	/// The stream must support Position.
	/// </summary>
	public static WorldMapFloatPosition DeserializeLengthDelimited(Stream stream, WorldMapFloatPosition instance)
	{
		long limit = ProtocolParser.ReadUInt32(stream);
		// Position is already past the prefix, so a one-byte prefix of 7 read at position 10 gives
		// a limit of 11 + 7 = 18.
		limit += stream.Position;
	  while(true){
	      if(stream.Position >= limit)
	          if (stream.Position == limit)
	              break;
	          else
	              throw new ProtocolBufferException("Read past max limit");
	    int keyByte = stream.ReadByte();
	    if(keyByte == -1)
	      throw new System.IO.EndOfStreamException();
	    switch(keyByte)
	    {
	      case 8:
	      { 
	        instance.RegionId = (int)ProtocolParser.ReadUInt64(stream);
	        continue;
	      }
	      case 18:
	      {
	        if(instance.TileFloatPosition == null)
	          instance.TileFloatPosition = pb.TileFloatPosition.DeserializeLengthDelimited(stream);
	        else
	          pb.TileFloatPosition.DeserializeLengthDelimited(stream, instance.TileFloatPosition);
	        continue;
	      }
	    }
	    
	    var key = ProtocolParser.ReadKey((byte)keyByte, stream);
	    if (key.Field == 0)
	      throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
	    
	    ProtocolParser.SkipKey(stream, key);
	  }
	  return instance;
	}
	/// <summary>
	/// Same loop as the length-delimited form, but the caller supplies the byte count instead of a
	/// prefix.
	/// </summary>
	public static WorldMapFloatPosition DeserializeLength(Stream stream, int length, WorldMapFloatPosition instance)
	{
		long limit = stream.Position + length;
	  while(true){
	      if(stream.Position >= limit)
	          if (stream.Position == limit)
	              break;
	          else
	              throw new ProtocolBufferException("Read past max limit");
	    int keyByte = stream.ReadByte();
	    if(keyByte == -1)
	      throw new System.IO.EndOfStreamException();
	    switch(keyByte)
	    {
	      case 8:
	      { 
	        instance.RegionId = (int)ProtocolParser.ReadUInt64(stream);
	        continue;
	      }
	      case 18:
	      {
	        if(instance.TileFloatPosition == null)
	          instance.TileFloatPosition = pb.TileFloatPosition.DeserializeLengthDelimited(stream);
	        else
	          pb.TileFloatPosition.DeserializeLengthDelimited(stream, instance.TileFloatPosition);
	        continue;
	      }
	    }
	    
	    var key = ProtocolParser.ReadKey((byte)keyByte, stream);
	    if (key.Field == 0)
	      throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
	    
	    ProtocolParser.SkipKey(stream, key);
	  }
	  return instance;
	}
	public byte[] ToBytes() {
	  return WorldMapFloatPosition.SerializeToBytes( this );
	}
	public static void Serialize(Stream stream, WorldMapFloatPosition instance)
	{
	  // Scratch stream used to measure the nested message before its length prefix is written.
	  var msField = ProtocolParser.Stack.Pop();
	  // RegionId is always written, even when it is zero.
	  stream.WriteByte(8);
	   	ProtocolParser.WriteUInt64(stream, (ulong)instance.RegionId);
	  // This check runs after the RegionId bytes are already on the stream, so a throw leaves a
	  // partial message written.
	  if(instance.TileFloatPosition == null)
	    throw new ProtocolBufferException("TileFloatPosition is required by the proto specification.");
	  stream.WriteByte(18);
	  // Clears bytes left by the scratch stream's previous user, because its Length becomes the
	  // length prefix.
	  msField.SetLength(0);
	  pb.TileFloatPosition.Serialize(msField, instance.TileFloatPosition);
	   	uint sizeTileFloatPosition = (uint)msField.Length;
	  ProtocolParser.WriteUInt32(stream, sizeTileFloatPosition);
	  msField.WriteTo(stream);
	  // Returns the scratch stream so later Serialize calls can reuse it.
	  ProtocolParser.Stack.Push(msField);
	}
	public static byte[] SerializeToBytes(WorldMapFloatPosition instance){
		using (var ms = new MemoryStream())
		{
			Serialize(ms, instance);
			return ms.ToArray();
		}
	}
	/// <summary>
	/// Serializes into an array first because the varint length prefix has to come before the body;
	/// a 12-byte body gets the single prefix byte 12.
	/// </summary>
	public static void SerializeLengthDelimited(Stream stream, WorldMapFloatPosition instance){
	  var bytes = SerializeToBytes(instance);
	  ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
	  stream.Write(bytes, 0, bytes.Length);
	}
	}
	
}
#endregion
