/*
 * Reads and writes a protocol-buffers message describing a segment within one region: a RegionId,
 * two nested TileFloatPosition endpoints and a float terrain speed modifier. The Deserialize
 * overloads end in three loops that differ only in how they find the end of the message. Each loop
 * handles single-byte keys for fields 1 to 4 and skips every other key. Serialize writes fields 1
 * to 4 in order and measures both endpoints in one shared scratch MemoryStream taken from
 * ProtocolParser.Stack. The float is written through a BinaryWriter that wraps the output stream.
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
	public class WorldMapFloatSegment : SilentOrbit.ProtocolBuffers.IProtoBuf {
		public WorldMapFloatSegment() {
		}
		
		/// <summary>
		/// Field 1, a varint of the value widened to ulong, cast back to int on read.
		/// </summary>
		public int RegionId;
		/// <summary>
		/// Field 2 is required on write; a repeat on read merges into the existing object.
		/// </summary>
		public pb.TileFloatPosition Source;
		/// <summary>
		/// Field 3 follows the same rules as Source.
		/// </summary>
		public pb.TileFloatPosition Target;
		/// <summary>
		/// Field 4 uses wire type 5: four bytes read and written little-endian by BinaryReader and
		/// BinaryWriter, which matches protobuf's fixed32 byte order.
		/// </summary>
		public float TerrainSpeedModifierOnSegment;
	/// <summary>
	/// Fills this instance in place, so any field missing from the buffer keeps its current value.
	/// </summary>
	public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject( byte[] buffer ) {
	    return WorldMapFloatSegment.Deserialize( buffer, this ); 
	}
	public static WorldMapFloatSegment Deserialize(Stream stream){
	    WorldMapFloatSegment instance = new WorldMapFloatSegment();
	    Deserialize(stream, instance);
	    return instance;
	}
	public static WorldMapFloatSegment DeserializeLengthDelimited(Stream stream)
	{
	  WorldMapFloatSegment instance = new WorldMapFloatSegment();
	  DeserializeLengthDelimited(stream, instance);
	  return instance;
	}
	public static WorldMapFloatSegment DeserializeLength(Stream stream, int length)
	{
	  WorldMapFloatSegment instance = new WorldMapFloatSegment();
	  DeserializeLength(stream, length, instance );
	  return instance;
	}
	public static WorldMapFloatSegment Deserialize(byte[] buffer)
	{
	  var instance = new WorldMapFloatSegment();
	  using(var ms = new MemoryStream(buffer))
	  Deserialize(ms, instance );
	  return instance;
	}
	public static WorldMapFloatSegment Deserialize( byte[] buffer, WorldMapFloatSegment instance )
	{
	  using(var ms = new MemoryStream(buffer))
	    Deserialize( ms , instance );
	  return instance;
	}
	/// <summary>
	/// Reads until the stream ends. Key 26 is (3 &lt;&lt; 3) | 2, field 3 length-delimited; key 37
	/// is (4 &lt;&lt; 3) | 5, field 4 as fixed 32-bit.
	/// </summary>
	public static WorldMapFloatSegment Deserialize(Stream stream, WorldMapFloatSegment instance)
	{
	  // The reader wraps the same stream, so ReadSingle moves the same Position the loop and
	  // ProtocolParser use; the reader is not disposed, which leaves the stream open.
	  var br = new BinaryReader(stream);
	  while(true)
	  {
	    int keyByte = stream.ReadByte();
	    // Reaching the end of the stream ends the message normally here.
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
	        if(instance.Source == null)
	          instance.Source = TileFloatPosition.DeserializeLengthDelimited(stream);
	        else
	          TileFloatPosition.DeserializeLengthDelimited(stream, instance.Source);
	        continue;
	      }
	      case 26:
	      {
	        if(instance.Target == null)
	          instance.Target = TileFloatPosition.DeserializeLengthDelimited(stream);
	        else
	          TileFloatPosition.DeserializeLengthDelimited(stream, instance.Target);
	        continue;
	      }
	      case 37:
	      { 
	        // Consumes exactly the four bytes that follow key 37.
	        instance.TerrainSpeedModifierOnSegment = br.ReadSingle();
	        continue;
	      }
	    }
	    
	    // Keys not handled above, including any key longer than one byte, are parsed and skipped
	    // here; a field number of 0 cannot occur in valid data.
	    var key = ProtocolParser.ReadKey((byte)keyByte, stream);
	    if (key.Field == 0)
	      throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
	    
	    ProtocolParser.SkipKey(stream, key);
	  }
	  return instance;
	}
	/// <summary>
	/// Bounded by a varint length prefix read first. The loop must stop exactly on the limit or it
	/// throws, and running out of data inside the message throws EndOfStreamException.
	/// </summary>
	public static WorldMapFloatSegment DeserializeLengthDelimited(Stream stream, WorldMapFloatSegment instance)
	{
		var br = new BinaryReader(stream);
		long limit = ProtocolParser.ReadUInt32(stream);
		// The limit counts from after the prefix: a prefix of 20 that ends at position 5 gives a
		// limit of 25.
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
	        if(instance.Source == null)
	          instance.Source = TileFloatPosition.DeserializeLengthDelimited(stream);
	        else
	          TileFloatPosition.DeserializeLengthDelimited(stream, instance.Source);
	        continue;
	      }
	      case 26:
	      {
	        if(instance.Target == null)
	          instance.Target = TileFloatPosition.DeserializeLengthDelimited(stream);
	        else
	          TileFloatPosition.DeserializeLengthDelimited(stream, instance.Target);
	        continue;
	      }
	      case 37:
	      { 
	        instance.TerrainSpeedModifierOnSegment = br.ReadSingle();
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
	/// The caller supplies the length; otherwise this is identical to the prefixed loop.
	/// </summary>
	public static WorldMapFloatSegment DeserializeLength(Stream stream, int length, WorldMapFloatSegment instance)
	{
		var br = new BinaryReader(stream);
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
	        if(instance.Source == null)
	          instance.Source = TileFloatPosition.DeserializeLengthDelimited(stream);
	        else
	          TileFloatPosition.DeserializeLengthDelimited(stream, instance.Source);
	        continue;
	      }
	      case 26:
	      {
	        if(instance.Target == null)
	          instance.Target = TileFloatPosition.DeserializeLengthDelimited(stream);
	        else
	          TileFloatPosition.DeserializeLengthDelimited(stream, instance.Target);
	        continue;
	      }
	      case 37:
	      { 
	        instance.TerrainSpeedModifierOnSegment = br.ReadSingle();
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
	  return WorldMapFloatSegment.SerializeToBytes( this );
	}
	public static void Serialize(Stream stream, WorldMapFloatSegment instance)
	{
	  // The BinaryWriter is used only for the float at field 4; every other byte goes straight to
	  // the stream.
	  var bw = new BinaryWriter(stream);
	  // One scratch stream is shared by both endpoints and is pushed back at the end for reuse.
	  var msField = ProtocolParser.Stack.Pop();
	  stream.WriteByte(8);
	   	ProtocolParser.WriteUInt64(stream, (ulong)instance.RegionId);
	  // A throw here comes after RegionId is already written to the stream.
	  if(instance.Source == null)
	    throw new ProtocolBufferException("Source is required by the proto specification.");
	  stream.WriteByte(18);
	  // Must be emptied before each endpoint; otherwise a later length prefix would also count the
	  // earlier endpoint's bytes.
	  msField.SetLength(0);
	  pb.TileFloatPosition.Serialize(msField, instance.Source);
	   	uint sizeSource = (uint)msField.Length;
	  ProtocolParser.WriteUInt32(stream, sizeSource);
	  msField.WriteTo(stream);
	  if(instance.Target == null)
	    throw new ProtocolBufferException("Target is required by the proto specification.");
	  stream.WriteByte(26);
	  // Reset again so this length covers only Target; without it, sizeTarget would include
	  // Source's bytes.
	  msField.SetLength(0);
	  pb.TileFloatPosition.Serialize(msField, instance.Target);
	   	uint sizeTarget = (uint)msField.Length;
	  ProtocolParser.WriteUInt32(stream, sizeTarget);
	  msField.WriteTo(stream);
	  // Key 37 is followed by the four raw float bytes, with no length prefix.
	  stream.WriteByte(37);
	  {
	    bw.Write(instance.TerrainSpeedModifierOnSegment);
	  }
	  // Returns the scratch stream for the next Serialize call.
	  ProtocolParser.Stack.Push(msField);
	}
	public static byte[] SerializeToBytes(WorldMapFloatSegment instance){
		using (var ms = new MemoryStream())
		{
			Serialize(ms, instance);
			return ms.ToArray();
		}
	}
	/// <summary>
	/// The body is built in an array first so its size can be written before it as a varint.
	/// </summary>
	public static void SerializeLengthDelimited(Stream stream, WorldMapFloatSegment instance){
	  var bytes = SerializeToBytes(instance);
	  ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
	  stream.Write(bytes, 0, bytes.Length);
	}
	}
	
}
#endregion
