/*
 * Reads and writes a rally attack request in protocol buffer wire format: two world-map positions,
 * a repeated list of quantities and three scalar values. Each Deserialize variant creates or
 * receives an instance and runs the same field loop. The variants differ only in where they stop:
 * at end of stream, after a length prefix read from the stream, or after a length the caller
 * gives. Reading into an existing instance merges: nested positions are updated in place, list
 * entries are appended and scalars are overwritten. Serialize writes fields in number order and
 * uses a pooled scratch stream from ProtocolParser.Stack to measure nested messages before writing
 * them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Worldmap;

namespace Com.Elroria.Millennium.Protobuf.Marches.Rallies
{
    [global::System.Serializable]
    public class BeginRallyAttackBaseRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        /// <summary>
        /// Field 1, read from key byte 10, which is field 1 with wire type 2 (length-delimited). It
        /// is required on write: Serialize throws ProtocolBufferException if it is null.
        /// </summary>
        public global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition OwningBase;
        /// <summary>
        /// Field 2, key byte 18, also length-delimited and required on write like OwningBase.
        /// </summary>
        public global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition TargetBase;
        /// <summary>
        /// Field 3, key byte 26, repeated: each element is its own length-delimited entry. It is
        /// null after construction; every deserialize path creates it, and Serialize writes nothing
        /// for it when it is null.
        /// </summary>
        public List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitList;
        /// <summary>
        /// Field 4, key byte 32, varint. It is cast to ulong on write, so a negative value takes
        /// ten bytes on the wire and the cast back to long on read restores it.
        /// </summary>
        public long HeroId = default(long);
        /// <summary>
        /// Field 5, key byte 40, encoded as a varint boolean.
        /// </summary>
        public bool ShouldBeAggressive = default(bool);
        /// <summary>
        /// Field 6, key byte 48. It is sign-extended to ulong on write, so -1 becomes
        /// 0xFFFFFFFFFFFFFFFF on the wire, and the (int) cast on read truncates it back to -1.
        /// </summary>
        public int RallySetUpTimeWodId = default(int);

        /// <summary>
        /// Leaves UnitList null; the deserializers allocate it when they need it.
        /// </summary>
        public BeginRallyAttackBaseRequest()
        {
        }

        /// <summary>
        /// Parses the buffer into this instance rather than a new one, so values already set merge
        /// with the decoded ones, and the same object is returned.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
        {
            return BeginRallyAttackBaseRequest.Deserialize(buffer, this);
        }

        /// <summary>
        /// Reads until the stream ends, so the stream must hold exactly one message and nothing
        /// after it.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest Deserialize(Stream stream)
        {
            global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest instance = new global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest();
            BeginRallyAttackBaseRequest.Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint length prefix before the message body, as written by
        /// SerializeLengthDelimited.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest DeserializeLengthDelimited(Stream stream)
        {
            global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest instance = new global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest();
            BeginRallyAttackBaseRequest.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// For callers that already know the body length; no prefix is read.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest DeserializeLength(Stream stream, int length)
        {
            global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest instance = new global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest();
            BeginRallyAttackBaseRequest.DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// Wraps the whole buffer, so the buffer must hold one message body with no length prefix.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest Deserialize(byte[] buffer)
        {
            global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest instance = new global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest();
            using (var ms = new MemoryStream(buffer))
                BeginRallyAttackBaseRequest.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Merges into the given instance in the same way as ToObject.
        /// </summary>
        public static global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest Deserialize(byte[] buffer, global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest instance)
        {
            using (var ms = new MemoryStream(buffer))
                global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest.Deserialize(ms, instance);
            return instance;
        }

        public static global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest Deserialize(Stream stream, global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest instance)
        {
            // The list is created only if it is missing, so an existing list keeps its entries and
            // decoded ones are appended after them.
            if(instance.UnitList == null)
                instance.UnitList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            while (true)
            {
                // Each known key fits in one byte, because field numbers 1 to 6 shifted left three
                // bits, plus a wire type, stay below 128. Keys for larger field numbers span
                // several bytes and fall to the default branch.
                int keyByte = stream.ReadByte();

                // End of stream here is the normal end of a message that has no length prefix.
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    case 10:
                        // A second occurrence of field 1 merges into the existing position instead
                        // of replacing it, which follows protocol buffer merge rules for embedded
                        // messages.
                        if (instance.OwningBase == null)
                            instance.OwningBase = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
                        continue;
                    case 18:
                        if (instance.TargetBase == null)
                            instance.TargetBase = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.TargetBase);
                        continue;
                    case 26:
                        // Each key 26 entry adds one element, so the order on the wire becomes the
                        // list order.
                        instance.UnitList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 32:
                        // A repeated scalar key overwrites the earlier value, so the last value on
                        // the wire wins.
                        instance.HeroId = (long)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 40:
                        instance.ShouldBeAggressive = ProtocolParser.ReadBool(stream);
                        continue;
                    case 48:
                        // Keeps only the low 32 bits of the 64-bit varint.
                        instance.RallySetUpTimeWodId = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        // ReadKey is handed the byte already consumed, so it can finish decoding a
                        // multi-byte key.
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        // Field number 0 is never valid in protocol buffers and signals that the
                        // reader is out of step with the data.
                        if (field == 0U)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        // Unknown fields are skipped according to their wire type, so messages
                        // carrying extra fields still parse.
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }

        public static global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest DeserializeLengthDelimited(Stream stream, global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest instance)
        {
            if(instance.UnitList == null)
                instance.UnitList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            // The prefix gives the body length, and adding the current Position turns it into an
            // absolute end offset. For example, a prefix of 20 read with Position then at 5 gives
            // a limit of 25. The stream must support Position.
            long limit = (long)ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // Unlike Deserialize(Stream), running out of data before limit is an error here,
                // because the prefix promised more bytes.
                if (keyByte == -1)
                    throw new EndOfStreamException();
                switch (keyByte)
                {
                    case 10:
                        if (instance.OwningBase == null)
                            instance.OwningBase = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
                        continue;
                    case 18:
                        if (instance.TargetBase == null)
                            instance.TargetBase = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.TargetBase);
                        continue;
                    case 26:
                        instance.UnitList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 32:
                        instance.HeroId = (long)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 40:
                        instance.ShouldBeAggressive = ProtocolParser.ReadBool(stream);
                        continue;
                    case 48:
                        instance.RallySetUpTimeWodId = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0U)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            // A field whose encoding ran past limit leaves Position beyond it, and this check
            // rejects that case instead of quietly consuming bytes that follow the message.
            if (stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        public static global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest DeserializeLength(Stream stream, int length, global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest instance)
        {
            if(instance.UnitList == null)
                instance.UnitList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            // Runs the same bounded loop as DeserializeLengthDelimited, but computes the end
            // offset from the caller's length instead of a prefix.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                switch (keyByte)
                {
                    case 10:
                        if (instance.OwningBase == null)
                            instance.OwningBase = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.OwningBase);
                        continue;
                    case 18:
                        if (instance.TargetBase == null)
                            instance.TargetBase = global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream);
                        else
                            global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.DeserializeLengthDelimited(stream, instance.TargetBase);
                        continue;
                    case 26:
                        instance.UnitList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
                        continue;
                    case 32:
                        instance.HeroId = (long)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 40:
                        instance.ShouldBeAggressive = ProtocolParser.ReadBool(stream);
                        continue;
                    case 48:
                        instance.RallySetUpTimeWodId = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0U)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            if (stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Produces the body without a length prefix, which matches Deserialize(byte[]).
        /// </summary>
        public byte[] ToBytes()
        {
            return BeginRallyAttackBaseRequest.SerializeToBytes(this);
        }

        public static void Serialize(Stream stream, global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest instance)
        {
            // Borrows a scratch stream from a shared pool and returns it at the end; it is reused
            // for every nested message in this call.
            MemoryStream memoryStream = ProtocolParser.Stack.Pop();
            if (instance.OwningBase == null)
                throw new ProtocolBufferException("OwningBase is required by the proto specification.");
            // A nested field is written as key byte, then varint length, then body, so the body
            // must be measured first in the scratch stream. For example, a 6-byte position is
            // written as 10, 6 and then the 6 bytes.
            stream.WriteByte((byte)10);
            // Clearing the scratch stream before each nested write keeps bytes from the previous
            // field out of both the length and the copy.
            memoryStream.SetLength(0L);
            global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.Serialize(memoryStream, instance.OwningBase);
            uint length1 = (uint)memoryStream.Length;
            ProtocolParser.WriteUInt32(stream, length1);
            memoryStream.WriteTo(stream);
            if (instance.TargetBase == null)
                throw new ProtocolBufferException("TargetBase is required by the proto specification.");
            stream.WriteByte((byte)18);
            memoryStream.SetLength(0L);
            global::Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition.Serialize(memoryStream, instance.TargetBase);
            uint length2 = (uint)memoryStream.Length;
            ProtocolParser.WriteUInt32(stream, length2);
            memoryStream.WriteTo(stream);
            // A null list and an empty list give the same output: no field 3 entries at all.
            if (instance.UnitList != null)
            {
                foreach (Quantity quantity in instance.UnitList)
                {
                    stream.WriteByte((byte)26);
                    memoryStream.SetLength(0L);
                    global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(memoryStream, quantity);
                    uint length3 = (uint)memoryStream.Length;
                    ProtocolParser.WriteUInt32(stream, length3);
                    memoryStream.WriteTo(stream);
                }
            }
            // The three scalars are always written, even at zero or false, so each costs at least
            // two bytes.
            stream.WriteByte((byte)32);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.HeroId);
            stream.WriteByte((byte)40);
            ProtocolParser.WriteBool(stream, instance.ShouldBeAggressive);
            stream.WriteByte((byte)48);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.RallySetUpTimeWodId);
            // Returns the scratch stream to the pool for later Serialize calls.
            ProtocolParser.Stack.Push(memoryStream);
        }

        public static byte[] SerializeToBytes(global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest instance)
        {
            // Serializes into a fresh MemoryStream and copies the bytes out with ToArray.
            using (var ms = new MemoryStream())
            {
                global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest instance)
        {
            // The whole body is built first, because its varint length must come before it; the
            // output pairs with DeserializeLengthDelimited.
            byte[] bytes = global::Com.Elroria.Millennium.Protobuf.Marches.Rallies.BeginRallyAttackBaseRequest.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
