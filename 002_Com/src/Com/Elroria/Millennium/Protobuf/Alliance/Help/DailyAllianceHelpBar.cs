/*
 * Holds four integer values and converts them to and from protocol buffer bytes using the
 * SilentOrbit ProtocolBuffers parser. Each Deserialize overload ends in one of three readers that
 * differ only in where they stop: at end of stream, after a varint length prefix's worth of bytes,
 * or after a caller-given length. All three readers fill an existing instance field by field and
 * skip unrecognised fields. Serialize writes the four fields in order as varints, and
 * SerializeLengthDelimited prefixes that output with its byte length so that
 * DeserializeLengthDelimited can read it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SilentOrbit.ProtocolBuffers;


//This file is generated. Do not modify



namespace Com.Elroria.Millennium.Protobuf.Alliance.Help
{
    [global::System.Serializable]
    public class DailyAllianceHelpBar : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field number 1 on the wire; the four fields travel as varints under the single-byte keys
        /// 8, 16, 24 and 32.
        /// </summary>
        public int GivenHelpAmount;
        public int MaxHelpThreshold;
        /// <summary>
        /// Field 3, the only 64-bit field, so its value is read and written without truncation.
        /// </summary>
        public long SecondsUntilReset;
        public int BaseLevelAtRewardTime;

        public DailyAllianceHelpBar() 
        {
        }
        
        /// <summary>
        /// Fills this object from buffer and returns it, so values already set stay unchanged where
        /// the buffer lacks their field.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this); 
        }
        
        public static DailyAllianceHelpBar Deserialize(Stream stream)
        {
            var instance = new DailyAllianceHelpBar();
            DailyAllianceHelpBar.Deserialize(stream, instance);
            return instance;
        }
        
        public static DailyAllianceHelpBar DeserializeLengthDelimited(Stream stream)
        {
            var instance = new DailyAllianceHelpBar();
            DailyAllianceHelpBar.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        public static DailyAllianceHelpBar DeserializeLength(Stream stream, int length)
        {
            var instance = new DailyAllianceHelpBar();
            DailyAllianceHelpBar.DeserializeLength(stream, length, instance);
            return instance;
        }
        
        /// <summary>
        /// The MemoryStream ends where the buffer ends, so the end-of-stream reader stops exactly
        /// after the last byte.
        /// </summary>
        public static DailyAllianceHelpBar Deserialize(byte[] buffer)
        {
            var instance = new DailyAllianceHelpBar();
            using (var ms = new MemoryStream(buffer))
                DailyAllianceHelpBar.Deserialize(ms, instance);
            return instance;
        }
        
        public static DailyAllianceHelpBar Deserialize(byte[] buffer, DailyAllianceHelpBar instance)
        {
            using (var ms = new MemoryStream(buffer))
                DailyAllianceHelpBar.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads keys until ReadByte returns -1, which is the normal stop here; any bytes after the
        /// message on a shared stream would be read as more fields. If a field appears twice, the
        /// last value wins.
        /// </summary>
        public static DailyAllianceHelpBar Deserialize(Stream stream, DailyAllianceHelpBar instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                switch (keyByte)
                {
                    // A key is the field number shifted left three bits plus wire type 0 (varint),
                    // e.g. 24 is 3 << 3 | 0, field 3.
                    case 8:
                        // The cast keeps the low 32 bits, so a negative value written as a
                        // sign-extended varint, such as -1 sent as 0xFFFFFFFFFFFFFFFF, reads back
                        // as -1.
                        instance.GivenHelpAmount = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.MaxHelpThreshold = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.SecondsUntilReset = (long)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.BaseLevelAtRewardTime = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        // Any other key is decoded in full from its first byte, including
                        // multi-byte keys and known fields with another wire type, and its value
                        // is skipped so unrecognised fields are ignored.
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        // Field 0 is not a valid protobuf field number, so it signals a misaligned
                        // or corrupt stream.
                        if (field == 0)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }
        
        public static DailyAllianceHelpBar DeserializeLengthDelimited(Stream stream, DailyAllianceHelpBar instance)
        {
            // The varint prefix gives the body length, and adding the position after the prefix
            // turns it into an absolute end offset, e.g. a one-byte prefix of 8 read from position
            // 0 gives an end of 9; the stream must report Position.
            long length = ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length)
            {
                int keyByte = stream.ReadByte();
                // Unlike the end-of-stream reader, running out of data before the end offset means
                // the input is truncated.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                        instance.GivenHelpAmount = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.MaxHelpThreshold = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.SecondsUntilReset = (long)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.BaseLevelAtRewardTime = (int)ProtocolParser.ReadUInt64(stream);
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
            // A varint that ran over the end offset leaves Position beyond it, and this is
            // rejected instead of being accepted.
            if(stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }
        
        
        public static DailyAllianceHelpBar DeserializeLength(Stream stream, int length, DailyAllianceHelpBar instance)
        {
            // Works like the length-delimited reader, but the caller supplies the length and no
            // prefix is read, so the limit starts at the current position.
            long limit = stream.Position + length;
            while(stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 8:
                        instance.GivenHelpAmount = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.MaxHelpThreshold = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.SecondsUntilReset = (long)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.BaseLevelAtRewardTime = (int)ProtocolParser.ReadUInt64(stream);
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
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }
        
        public byte[] ToBytes()
        {
            return DailyAllianceHelpBar.SerializeToBytes(this);
        }
        
        /// <summary>
        /// Writes every field in field order, zeros included, so an all-zero instance becomes the
        /// eight bytes 08 00 10 00 18 00 20 00.
        /// </summary>
        public static void Serialize(Stream stream, DailyAllianceHelpBar instance)
        {
            var msField = ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            // Casting int to ulong sign-extends, so a negative value takes ten varint bytes.
            ProtocolParser.WriteUInt64(stream, (ulong)instance.GivenHelpAmount);

            stream.WriteByte(16);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.MaxHelpThreshold);

            stream.WriteByte(24);
            // SecondsUntilReset is cast straight from long, and the reader casts it back from
            // ulong, so every 64-bit value round-trips.
            ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsUntilReset);

            stream.WriteByte(32);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseLevelAtRewardTime);

            ProtocolParser.Stack.Push(msField);
        }

        
        public static byte[] SerializeToBytes(DailyAllianceHelpBar instance)
        {
            using (var ms = new MemoryStream())
            {
                DailyAllianceHelpBar.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// Serializes into a buffer first because the length prefix must be known before the body
        /// is written.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, DailyAllianceHelpBar instance)
        {
            var data = DailyAllianceHelpBar.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }
    
}
