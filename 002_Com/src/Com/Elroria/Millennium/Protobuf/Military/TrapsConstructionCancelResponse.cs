/*
 * Converts a response holding an optional error, a cancel flag and a list of Stat messages to and
 * from protocol buffer wire bytes. Before any decoder reads keys, it creates StatList if it is
 * null, so after decoding StatList is never null. Each Stat found on the wire is appended to the
 * list, so decoding into an instance that already has entries adds to them. The three decoders
 * differ only in where they stop: end of stream, a varint length prefix, or a length from the
 * caller. Serialize writes Error if it is present, always writes IsCanceled, and writes each Stat
 * with its own key and length prefix, using a scratch stream borrowed from ProtocolParser.Stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SilentOrbit.ProtocolBuffers;
using System.IO;
using Com.Elroria.Millennium.Protobuf.Commons;
using System.Collections.Generic;
namespace Com.Elroria.Millennium.Protobuf.Military
{
	[global::System.Serializable]
	public class TrapsConstructionCancelResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, an embedded message (key 10) that is omitted when null and merged if it appears
		/// again.
		/// </summary>
		public ErrorMessage Error;
		/// <summary>
		/// Field 2, a varint bool (key 16) that is always written, even when false.
		/// </summary>
		public bool IsCanceled;
		/// <summary>
		/// Field 3, repeated (key 26), with one length-delimited Stat per element.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
		public TrapsConstructionCancelResponse() {}
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
		    // Decodes into this instance, so any Stats in the buffer are appended to the current
		    // StatList.
		    return TrapsConstructionCancelResponse.Deserialize(buffer, this);
		}
		public static TrapsConstructionCancelResponse Deserialize(Stream stream)
		{
            TrapsConstructionCancelResponse instance = new TrapsConstructionCancelResponse();
            Deserialize(stream, instance);
            return instance;
		}
		public static TrapsConstructionCancelResponse DeserializeLengthDelimited(Stream stream)
		{
            TrapsConstructionCancelResponse instance = new TrapsConstructionCancelResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
		}
		public static TrapsConstructionCancelResponse DeserializeLength(Stream stream, int length)
		{
            TrapsConstructionCancelResponse instance = new TrapsConstructionCancelResponse();
            DeserializeLength(stream, length, instance);
            return instance;
		}
		public static TrapsConstructionCancelResponse Deserialize(byte[] buffer)
		{
			TrapsConstructionCancelResponse instance = new TrapsConstructionCancelResponse();
			using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
		}
		public static TrapsConstructionCancelResponse Deserialize(byte[] buffer, TrapsConstructionCancelResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
			    Deserialize(ms, instance);
			return instance;
		}
		public static TrapsConstructionCancelResponse Deserialize(Stream stream, TrapsConstructionCancelResponse instance)
		{		
			// The list is created only when it is missing, and existing entries are kept, which is
			// what makes repeated decoding append.
			if (instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				// In this unbounded form, end of stream is the normal end of the message.
				if (keyByte == -1)			
					break;
				
				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					// Key 16 is (field 2 << 3) | wire type 0; if the field appears more than once,
					// the last value wins.
					case 16:
						instance.IsCanceled = ProtocolParser.ReadBool(stream);
						continue;
					// Each occurrence of key 26 decodes one length-prefixed Stat, so three
					// occurrences give three list entries in wire order.
					case 26:
						instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
				}
			
			
				// Any other key is parsed in full and skipped, and a field number of 0 means the
				// stream is out of step.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
			
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;		
		}
		public static TrapsConstructionCancelResponse DeserializeLengthDelimited(Stream stream, TrapsConstructionCancelResponse instance)
		{
			if (instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			// Reads the varint body size, which is then made absolute by adding the current
			// Position.
			long length = ProtocolParser.ReadUInt32(stream);
			
			length += stream.Position;
			while (stream.Position < length)
			{							
				int keyByte = stream.ReadByte();
				// Data that ends before the declared length is a truncated message and throws.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 16:
						instance.IsCanceled = ProtocolParser.ReadBool(stream);
						continue;
					case 26:
						instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
				}
			
			
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
			
				ProtocolParser.SkipKey(stream, key);
			}
			
			// A nested Stat or ErrorMessage that read past the boundary leaves Position beyond
			// length, and this check reports it.
			if (stream.Position != length)			
				throw new ProtocolBufferException("Read past max limit");
				
			return instance;	
		}
		public static TrapsConstructionCancelResponse DeserializeLength(Stream stream, int length, TrapsConstructionCancelResponse instance)
		{
			if (instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			// Absolute end of the message, made from the current Position and the length the
			// caller gives.
			long limit = stream.Position + length;
			
			while (stream.Position < limit)
			{							
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 16:
						instance.IsCanceled = ProtocolParser.ReadBool(stream);
						continue;
					case 26:
						instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
				}
			
			
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
			
				ProtocolParser.SkipKey(stream, key);
			}
			
			if (stream.Position != limit)		
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;			
		}
		public byte[] ToBytes()
		{
			return TrapsConstructionCancelResponse.SerializeToBytes(this);
		}
		
		public static void Serialize(Stream stream, TrapsConstructionCancelResponse instance)
		{
			// The borrowed scratch stream is used to measure each nested message before its length
			// prefix is written.
			var msField = ProtocolParser.Stack.Pop();
			
			if (instance.Error != null)
			{	
				stream.WriteByte(10);
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				uint length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
			
			// IsCanceled is written without any check, so false still costs two bytes: 16 and 0.
			stream.WriteByte(16);
			ProtocolParser.WriteBool(stream, instance.IsCanceled);
			// A null list writes nothing, and so does an empty one; a list of two Stats writes key
			// 26 twice.
			if (instance.StatList != null)
			{
				foreach (var i in instance.StatList)
				{
					stream.WriteByte(26);
					// Resets the scratch stream for each element so that the length covers only
					// the current Stat.
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, i);
					uint length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length);
					msField.WriteTo(stream);
				}
			}
			
			
			// Hands the scratch stream back for reuse by later Serialize calls.
			ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(TrapsConstructionCancelResponse instance)
		{
			using (var ms = new MemoryStream())
			{					
                Serialize(ms, instance);
                return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, TrapsConstructionCancelResponse instance)
		{
			// Serializes the whole body first so that its length can be written as the varint
			// prefix in front of it.
			byte[] buffer = TrapsConstructionCancelResponse.SerializeToBytes(instance);
			uint length = (uint)buffer.Length;
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
