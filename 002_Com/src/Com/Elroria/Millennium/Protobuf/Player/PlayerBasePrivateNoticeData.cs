/*
 * Carries a base id, four lists of nested records and two optional nested messages, and converts
 * them to and from protocol buffer bytes. Three read loops share the same field dispatch: read to
 * the end of the stream, read to a varint length taken from the stream, or read to a length the
 * caller gives. Each loop first replaces null lists with empty ones, then appends every list entry
 * it reads and merges into any nested message that is already set. The other Deserialize overloads
 * only create or wrap an instance and call these loops. Serialize writes the fields in
 * field-number order. It frames each nested message through a scratch buffer that it takes from
 * ProtocolParser.Stack and puts back at the end.
 */
namespace Com.Elroria.Millennium.Protobuf.Player {

	[global::System.Serializable]
	public class PlayerBasePrivateNoticeData : SilentOrbit.ProtocolBuffers.IProtoBuf {

		/// <summary>
		/// Field 1, sent as a varint. It is cast through ulong on both write and read, so negative
		/// ids round-trip.
		/// </summary>
		public long BaseId;

		/// <summary>
		/// Field 2, where each entry is its own length-delimited Stat. A null list and an empty
		/// list both serialize to nothing, and reading appends to the list instead of replacing it.
		/// </summary>
		public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;

		/// <summary>
		/// Fields 3, 4 and 5 (this list and the next two) all hold Quantity entries and differ only
		/// by tag: 26, 34 and 42.
		/// </summary>
		public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitsList;

		public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> TrapsList;

		public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> HospitalizedUnitsList;

		/// <summary>
		/// Field 6, tag 50. It stays null when absent from the input and is not written while null.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject Base;

		/// <summary>
		/// Field 7, tag 58. It is read and written the same way as Base.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Base.TeleportInformation TeleportInformation;

		/// <summary>
		/// Reading into this instance appends to any lists that already hold entries. Reusing an
		/// object without clearing its lists therefore accumulates entries across reads.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}


		public static PlayerBasePrivateNoticeData Deserialize(System.IO.Stream stream)
		{
		    var instance = new PlayerBasePrivateNoticeData();
		    Deserialize(stream, instance);
		    return instance;
		}

		/// <summary>
		/// Expects a varint body length in front of the message bytes.
		/// </summary>
		public static PlayerBasePrivateNoticeData DeserializeLengthDelimited(System.IO.Stream stream)
		{
		    var instance = new PlayerBasePrivateNoticeData();
		    DeserializeLengthDelimited(stream, instance);
		    return instance;
		}

		public static PlayerBasePrivateNoticeData DeserializeLength(System.IO.Stream stream, int length)
		{
		    var instance = new PlayerBasePrivateNoticeData();
		    DeserializeLength(stream, length, instance);
		    return instance;
		}

		public static PlayerBasePrivateNoticeData Deserialize(byte[] buffer)
		{
		    var instance = new PlayerBasePrivateNoticeData();
			using(var ms = new System.IO.MemoryStream(buffer))
			    Deserialize(ms, instance);
			return instance;
		}

		public static PlayerBasePrivateNoticeData Deserialize(byte[] buffer, PlayerBasePrivateNoticeData instance)
		{
			using(var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PlayerBasePrivateNoticeData Deserialize(System.IO.Stream stream, PlayerBasePrivateNoticeData instance)
		{
			// Creating the missing lists first lets the cases below call Add without null checks.
			// All four lists are non-null after a read, even when the stream contains none of
			// their fields.
			if(instance.StatList == null)
				instance.StatList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if(instance.UnitsList == null)
				instance.UnitsList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.TrapsList == null)
				instance.TrapsList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.HospitalizedUnitsList == null)
				instance.HospitalizedUnitsList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			while (true)
			{
				// End of stream marks the end of the message, so nothing else may follow it in the
				// stream.
				int b = stream.ReadByte();
				if (b == -1)
					break;

				switch (b)
				{
					
						case 8:
						
							instance.BaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						// Tags 18 to 42 are fields 2 to 5 with wire type 2, since (2 << 3) | 2 =
						// 18. Each occurrence carries one length-prefixed element, so three
						// StatList entries arrive as three separate tag-18 records.
						case 18:
						
							// Stat.DeserializeLengthDelimited reads its own length prefix and
							// stops at the end of that body, so the outer loop resumes at the next
							// tag.
							instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
							continue;
						case 26:
						
							instance.UnitsList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
							continue;
						case 34:
						
							instance.TrapsList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
							continue;
						case 42:
						
							instance.HospitalizedUnitsList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
							continue;
						// A later occurrence of field 6 is merged into the existing Base instead
						// of replacing it. The same applies to a Base that was already set before
						// the call.
						case 50:
						
							if(instance.Base == null)
								instance.Base = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream);
							else
								Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream, instance.Base);
							continue;
						case 58:
						
							if(instance.TeleportInformation == null)
								instance.TeleportInformation = Com.Elroria.Millennium.Protobuf.Base.TeleportInformation.DeserializeLengthDelimited(stream);
							else
								Com.Elroria.Millennium.Protobuf.Base.TeleportInformation.DeserializeLengthDelimited(stream, instance.TeleportInformation);
							continue;
						
					default:
						// Unknown keys, including ones longer than one byte, are decoded by
						// ReadKey, and SkipKey skips their values.
						var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
						uint field = key.Field;
						// Field number 0 cannot occur in a valid message, so it signals that
						// reading has lost its place in the bytes.
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;

				}
			
			}
			
			return instance;
		}

		public static PlayerBasePrivateNoticeData DeserializeLengthDelimited(System.IO.Stream stream, PlayerBasePrivateNoticeData instance)
		{
			if(instance.StatList == null)
				instance.StatList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if(instance.UnitsList == null)
				instance.UnitsList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.TrapsList == null)
				instance.TrapsList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.HospitalizedUnitsList == null)
				instance.HospitalizedUnitsList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// Reads the varint body length, then loops until Position reaches the limit. A nested
			// value that overruns the limit throws ProtocolBufferException, and an early end of
			// stream throws EndOfStreamException.
			long length = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				// Example: if Position is 20 after reading a body length of 10, limit is 30. The
				// loop ends cleanly only when Position equals 30 exactly.
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

				}
				int b = stream.ReadByte();
				if (b == -1)
					throw new global::System.IO.EndOfStreamException();

				switch (b)
				{
					
						case 8:
						
							instance.BaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
						
							instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
							continue;
						case 26:
						
							instance.UnitsList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
							continue;
						case 34:
						
							instance.TrapsList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
							continue;
						case 42:
						
							instance.HospitalizedUnitsList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
							continue;
						case 50:
						
							if(instance.Base == null)
								instance.Base = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream);
							else
								Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream, instance.Base);
							continue;
						case 58:
						
							if(instance.TeleportInformation == null)
								instance.TeleportInformation = Com.Elroria.Millennium.Protobuf.Base.TeleportInformation.DeserializeLengthDelimited(stream);
							else
								Com.Elroria.Millennium.Protobuf.Base.TeleportInformation.DeserializeLengthDelimited(stream, instance.TeleportInformation);
							continue;
						
					default:
						var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;

				}
			
			}
			
			return instance;
		}

		public static PlayerBasePrivateNoticeData DeserializeLength(System.IO.Stream stream, int length, PlayerBasePrivateNoticeData instance)
		{
			if(instance.StatList == null)
				instance.StatList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if(instance.UnitsList == null)
				instance.UnitsList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.TrapsList == null)
				instance.TrapsList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.HospitalizedUnitsList == null)
				instance.HospitalizedUnitsList = new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// Bounded like the length-delimited reader, except the caller already knows the
			// length, so no prefix is read here.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

				}
				int b = stream.ReadByte();
				if (b == -1)
					throw new global::System.IO.EndOfStreamException();

				switch (b)
				{
					
						case 8:
						
							instance.BaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
						
							instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
							continue;
						case 26:
						
							instance.UnitsList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
							continue;
						case 34:
						
							instance.TrapsList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
							continue;
						case 42:
						
							instance.HospitalizedUnitsList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
							continue;
						case 50:
						
							if(instance.Base == null)
								instance.Base = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream);
							else
								Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.DeserializeLengthDelimited(stream, instance.Base);
							continue;
						case 58:
						
							if(instance.TeleportInformation == null)
								instance.TeleportInformation = Com.Elroria.Millennium.Protobuf.Base.TeleportInformation.DeserializeLengthDelimited(stream);
							else
								Com.Elroria.Millennium.Protobuf.Base.TeleportInformation.DeserializeLengthDelimited(stream, instance.TeleportInformation);
							continue;
						
					default:
						var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;

				}
			
			}
			
			return instance;
		}

		public byte[] ToBytes()
		{
		    return SerializeToBytes(this);
		}
		public static void Serialize(System.IO.Stream stream, PlayerBasePrivateNoticeData instance)
		{
			// Takes a reusable MemoryStream off the shared stack and holds it as the scratch
			// buffer for framing every nested element below. It goes back on the stack only after
			// the last field is written.
			var msInstanceStack = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			
			
			
			// BaseId is written first and is written even when it is 0.
			stream.WriteByte(8);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
			if(instance.StatList != null)
			{
				foreach(var elem in instance.StatList)
				{
					stream.WriteByte(18);
					
					// Clearing the scratch buffer drops the previous element's bytes. Without
					// this, the length prefix and the copied body would also include every earlier
					// element.
					msInstanceStack.SetLength(0);
					// The element is written to the scratch buffer first because its length must
					// be written before its bytes. Example: a Stat whose body is 4 bytes comes out
					// as 12 04 followed by those 4 bytes.
					Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msInstanceStack, elem);
					uint msPosition = (uint)msInstanceStack.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msPosition);
					// WriteTo copies the scratch buffer's whole contents to the output, right
					// after the length varint.
					msInstanceStack.WriteTo(stream);
				}
			}
			// The three Quantity lists use the same framing with tags 26, 34 and 42. A null list
			// and an empty list both emit nothing.
			if(instance.UnitsList != null)
			{
				foreach(var elem in instance.UnitsList)
				{
					stream.WriteByte(26);
					
					msInstanceStack.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msInstanceStack, elem);
					uint msPosition = (uint)msInstanceStack.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msPosition);
					msInstanceStack.WriteTo(stream);
				}
			}
			if(instance.TrapsList != null)
			{
				foreach(var elem in instance.TrapsList)
				{
					stream.WriteByte(34);
					
					msInstanceStack.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msInstanceStack, elem);
					uint msPosition = (uint)msInstanceStack.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msPosition);
					msInstanceStack.WriteTo(stream);
				}
			}
			if(instance.HospitalizedUnitsList != null)
			{
				foreach(var elem in instance.HospitalizedUnitsList)
				{
					stream.WriteByte(42);
					
					msInstanceStack.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msInstanceStack, elem);
					uint msPosition = (uint)msInstanceStack.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msPosition);
					msInstanceStack.WriteTo(stream);
				}
			}
			// Nested messages use the same scratch buffer. A null one emits no tag at all, so
			// readers see it as absent and leave their own field null.
			if(instance.Base != null)
			{
				stream.WriteByte(50);
				
				msInstanceStack.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject.Serialize(msInstanceStack, instance.Base);
				uint msPosition = (uint)msInstanceStack.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msPosition);
				msInstanceStack.WriteTo(stream);
			}
			if(instance.TeleportInformation != null)
			{
				stream.WriteByte(58);
				
				msInstanceStack.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Base.TeleportInformation.Serialize(msInstanceStack, instance.TeleportInformation);
				uint msPosition = (uint)msInstanceStack.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msPosition);
				msInstanceStack.WriteTo(stream);
			}
			
			// Returning the buffer to the stack makes it available to later Serialize calls.
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msInstanceStack);
		}

		/// <summary>
		/// Each call uses a new MemoryStream and returns its contents as an array through ToArray.
		/// </summary>
		public static byte[] SerializeToBytes(PlayerBasePrivateNoticeData instance)
		{
		    using(var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(System.IO.Stream stream, PlayerBasePrivateNoticeData instance)
		{
		    // Builds the full body first to learn its length, then writes the varint length
		    // followed by the body. This is the framing DeserializeLengthDelimited reads back.
		    byte[] buffer = SerializeToBytes(instance);
		    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
		    stream.Write(buffer, 0, buffer.Length);
		}

	}
	
}
