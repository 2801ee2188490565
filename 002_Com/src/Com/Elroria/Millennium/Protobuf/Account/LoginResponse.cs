/*
 * Converts a login reply between its fields and protocol buffer bytes; the reply nests an error, a
 * player record and alliance data as sub-messages. Reading works one tag byte at a time: known
 * fields are assigned and unknown keys are skipped. The message can be framed by end of stream, by
 * a varint length prefix, or by a length the caller gives. Nested messages are read through their
 * own DeserializeLengthDelimited, and if the field already holds an object, the new data is merged
 * into it. The writer borrows a MemoryStream from ProtocolParser.Stack as scratch space, so it can
 * measure each nested message before writing its length and bytes, and returns the stream at the
 * end.
 */
using System.IO;
namespace Com.Elroria.Millennium.Protobuf.Account
{
    [global::System.Serializable]
    public class LoginResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        public ErrorMessage Error;
        public Com.Elroria.Millennium.Protobuf.Player.Player Player;
        /// <summary>
        /// Repeated field 3. The readers create this list if it is null and append one element for
        /// each occurrence, and they never clear it.
        /// </summary>
        public System.Collections.Generic.List<long> PlayerBaseId;
        public PrivatePlayerAllianceData AllianceData;
        /// <summary>
        /// The bools are written on every serialize, so false still appears on the wire as tag plus
        /// a zero byte.
        /// </summary>
        public bool HasEverCreatedAlliance;
        public bool IsEmailConfirmed;
        public bool HasEverBeenInAlliance;
        public string Email;
        public int RegionId;
        public string AuthenticationToken;

        public LoginResponse()
        {
        }
        
        /// <summary>
        /// Reads into this object. Nested messages are merged, the id list is appended to, and
        /// scalar fields are overwritten only when they appear in the buffer.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return LoginResponse.Deserialize(buffer, this);
        }
        
        public static LoginResponse Deserialize(Stream stream)
        {
            LoginResponse instance = new LoginResponse();
            LoginResponse.Deserialize(stream, instance);
            return instance;
        }

        public static LoginResponse DeserializeLengthDelimited(Stream stream)
        {
            LoginResponse instance = new LoginResponse();
            LoginResponse.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static LoginResponse DeserializeLength(Stream stream, int length)
        {
            LoginResponse instance = new LoginResponse();
            LoginResponse.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static LoginResponse Deserialize(byte[] buffer)
        {
            LoginResponse instance = new LoginResponse();
            using (var ms = new MemoryStream(buffer))
                LoginResponse.Deserialize(ms, instance);
            return instance;
        }

        public static LoginResponse Deserialize(byte[] buffer, LoginResponse instance)
        {
            using (var ms = new MemoryStream(buffer))
                LoginResponse.Deserialize(ms, instance);
            return instance;
        }

        public static LoginResponse Deserialize(Stream stream, LoginResponse instance)
        {
            // Makes sure the list exists before any tag-24 entries are appended. Existing entries
            // are kept, so deserializing twice into one instance duplicates the ids.
            if(instance.PlayerBaseId == null)
            {
                instance.PlayerBaseId = new System.Collections.Generic.List<long>();
            }

            while(true)
            {
                // A return of -1 is the only normal way out of this loop, so the stream must end
                // right after the message.
                int num = stream.ReadByte();
                if(num == -1)
                {
                    break;
                }

                // Tags 10, 18 and 34 are wire type 2 sub-messages (fields 1, 2 and 4). Tags 24,
                // 40, 48, 56 and 72 are varints (fields 3, 5, 6, 7 and 9). Tags 66 and 82 are
                // length-prefixed strings (fields 8 and 10).
                switch(num)
                {
                    case 10:
                    {
                        // If Error already holds an object, the nested bytes are merged into it
                        // instead of replacing it, so a sub-message that appears twice combines
                        // its parts. The nested read consumes its own length prefix.
                        if(instance.Error == null)
                        {
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                            continue;
                        }
                        else
                        {
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                            continue;
                        }

                    }
                    case 18:
                    {
                        if(instance.Player == null)
                        {
                            // The sub-message has its own length prefix, so its reader stops at
                            // that boundary and control returns here for the next tag.
                            instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
                            continue;
                        }
                        else
                        {
                            Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
                            continue;
                        }

                    }
                    // Each tag 24 carries one unpacked varint element. A packed list would arrive
                    // under tag 26, which has no case here and goes to the skip path.
                    case 24:
                    {
                        // The cast from ulong to long restores negative ids that were written with
                        // sign extension.
                        instance.PlayerBaseId.Add((long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    }
                    case 34:
                    {
                        if(instance.AllianceData == null)
                        {
                            instance.AllianceData = PrivatePlayerAllianceData.DeserializeLengthDelimited(stream);
                            continue;
                        }
                        else
                        {
                            PrivatePlayerAllianceData.DeserializeLengthDelimited(stream, instance.AllianceData);
                            continue;
                        }

                    }
                    case 40:
                    {
                        // ReadBool reads a varint and treats it as a bool, matching what WriteBool
                        // emits.
                        instance.HasEverCreatedAlliance = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    }
                    case 48:
                    {
                        instance.IsEmailConfirmed = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    }
                    case 56:
                    {
                        instance.HasEverBeenInAlliance = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    }
                    case 66:
                    {
                        instance.Email = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    }
                    case 72:
                    {
                        // The 64-bit varint is cast down to int, which keeps its low 32 bits.
                        instance.RegionId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                    case 82:
                    {
                        instance.AuthenticationToken = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    }
                }

                // Any byte not listed above starts a key that ReadKey decodes in full, including
                // field numbers too large to fit in one byte.
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
                uint field = key.Field;
                // Field number 0 is invalid in protocol buffers and means the stream has lost
                // alignment.
                if(field == 0u)
                {
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }

                // The unknown field is read past according to its wire type and thrown away.
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }

            return instance;
        }

        /// <summary>
        /// Handles fields the same way as the unbounded reader, but stops at an absolute limit
        /// worked out from a varint prefix. For example, a prefix of 40 that leaves Position at 5
        /// gives a limit of 45.
        /// </summary>
        public static LoginResponse DeserializeLengthDelimited(Stream stream, LoginResponse instance)
        {
            if(instance.PlayerBaseId == null)
            {
                instance.PlayerBaseId = new System.Collections.Generic.List<long>();
            }

            long num = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            num += (long)stream.Position;
            while(true)
            {
                // Stopping exactly at the limit is the only clean exit. Overshooting means a
                // nested or string length ran past the declared size.
                if(stream.Position >= num)
                {
                    if(stream.Position == num)
                    {
                        break;
                    }

                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }

                int num2 = stream.ReadByte();
                // End of stream before the limit is an error here, because the prefix promised
                // more bytes.
                if(num2 == -1)
                {
                    throw new System.IO.EndOfStreamException();
                }

                switch(num2)
                {
                    case 10:
                    {
                        if(instance.Error == null)
                        {
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                            continue;
                        }
                        else
                        {
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                            continue;
                        }

                    }
                    case 18:
                    {
                        if(instance.Player == null)
                        {
                            instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
                            continue;
                        }
                        else
                        {
                            Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
                            continue;
                        }

                    }
                    case 24:
                    {
                        instance.PlayerBaseId.Add((long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    }
                    case 34:
                    {
                        if(instance.AllianceData == null)
                        {
                            instance.AllianceData = PrivatePlayerAllianceData.DeserializeLengthDelimited(stream);
                            continue;
                        }
                        else
                        {
                            PrivatePlayerAllianceData.DeserializeLengthDelimited(stream, instance.AllianceData);
                            continue;
                        }

                    }
                    case 40:
                    {
                        instance.HasEverCreatedAlliance = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    }
                    case 48:
                    {
                        instance.IsEmailConfirmed = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    }
                    case 56:
                    {
                        instance.HasEverBeenInAlliance = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    }
                    case 66:
                    {
                        instance.Email = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    }
                    case 72:
                    {
                        instance.RegionId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                    case 82:
                    {
                        instance.AuthenticationToken = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    }
                }

                // Unknown keys are skipped, and the limit check on the next pass catches a skip
                // that went too far.
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num2, stream);
                uint field = key.Field;
                if(field == 0u)
                {
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }

                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }

            return instance;
        }

        /// <summary>
        /// The length comes from the caller, so the limit is just the current Position plus length,
        /// with no prefix read.
        /// </summary>
        public static LoginResponse DeserializeLength(Stream stream, int length, LoginResponse instance)
        {
            if(instance.PlayerBaseId == null)
            {
                instance.PlayerBaseId = new System.Collections.Generic.List<long>();
            }

            // For example, Position 100 with length 25 reads up to Position 125 and fails if a
            // field crosses it.
            long num = stream.Position + (long)length;
            while(true)
            {
                if(stream.Position >= num)
                {
                    if(stream.Position == num)
                    {
                        break;
                    }

                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }

                int num2 = stream.ReadByte();
                // End of stream before the caller's limit throws instead of returning a partial
                // object.
                if(num2 == -1)
                {
                    throw new System.IO.EndOfStreamException();
                }

                switch(num2)
                {
                    case 10:
                    {
                        if(instance.Error == null)
                        {
                            instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                            continue;
                        }
                        else
                        {
                            ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                            continue;
                        }

                    }
                    case 18:
                    {
                        if(instance.Player == null)
                        {
                            instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
                            continue;
                        }
                        else
                        {
                            Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
                            continue;
                        }

                    }
                    case 24:
                    {
                        instance.PlayerBaseId.Add((long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    }
                    case 34:
                    {
                        if(instance.AllianceData == null)
                        {
                            instance.AllianceData = PrivatePlayerAllianceData.DeserializeLengthDelimited(stream);
                            continue;
                        }
                        else
                        {
                            PrivatePlayerAllianceData.DeserializeLengthDelimited(stream, instance.AllianceData);
                            continue;
                        }

                    }
                    case 40:
                    {
                        instance.HasEverCreatedAlliance = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    }
                    case 48:
                    {
                        instance.IsEmailConfirmed = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    }
                    case 56:
                    {
                        instance.HasEverBeenInAlliance = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    }
                    case 66:
                    {
                        instance.Email = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    }
                    case 72:
                    {
                        instance.RegionId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                    case 82:
                    {
                        instance.AuthenticationToken = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    }
                }

                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num2, stream);
                uint field = key.Field;
                if(field == 0u)
                {
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }

                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }

            return instance;
        }

        /// <summary>
        /// Returns the body with no outer length prefix.
        /// </summary>
        public byte[] ToBytes()
        {
            return LoginResponse.SerializeToBytes(this);
        }
        
        /// <summary>
        /// Writes the fields in field-number order. The scratch stream taken here is shared by all
        /// three nested fields and returned to ProtocolParser.Stack at the end.
        /// </summary>
        public static void Serialize(Stream stream, LoginResponse instance)
        {
            MemoryStream stack = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            if(instance.Error != null)
            {
                stream.WriteByte(10);
                // The scratch stream is cleared before each nested message because one buffer
                // serves Error, Player and AllianceData in turn. Without SetLength(0), a later
                // prefix and body would include the earlier message's bytes.
                stack.SetLength(0L); ErrorMessage.Serialize(stack, instance.Error);
                // The nested body is built in scratch first because its length has to be written
                // before it. For example, a 7-byte Error is written as 10, then 7, then the 7
                // bytes.
                uint num = (uint)stack.Length;
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, num);
                // WriteTo copies the scratch contents to the output regardless of the scratch
                // stream's position.
                stack.WriteTo(stream);
            }

            if(instance.Player != null)
            {
                stream.WriteByte(18);
                stack.SetLength(0L); Com.Elroria.Millennium.Protobuf.Player.Player.Serialize(stack, instance.Player);
                uint num2 = (uint)stack.Length;
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, num2);
                stack.WriteTo(stream);
            }

            // Each id gets its own tag byte, and an empty or null list writes nothing. A negative
            // id sign-extends to a ten-byte varint.
            if(instance.PlayerBaseId != null)
            {
                foreach(long current in instance.PlayerBaseId)
                {
                    stream.WriteByte(24);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)current);
                }
            }

            if(instance.AllianceData != null)
            {
                stream.WriteByte(34);
                stack.SetLength(0L); PrivatePlayerAllianceData.Serialize(stack, instance.AllianceData);
                uint num3 = (uint)stack.Length;
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, num3);
                stack.WriteTo(stream);
            }

            // The bools and RegionId have no null state and are always written, even when false or
            // zero.
            stream.WriteByte(40);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.HasEverCreatedAlliance);
            stream.WriteByte(48);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsEmailConfirmed);
            stream.WriteByte(56);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.HasEverBeenInAlliance);
            // Null strings are left out, and non-null ones are written as a UTF-8 byte count
            // followed by the bytes.
            if(instance.Email != null)
            {
                stream.WriteByte(66);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Email));
            }

            stream.WriteByte(72);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.RegionId);
            if(instance.AuthenticationToken != null)
            {
                stream.WriteByte(82);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.AuthenticationToken));
            }

            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(stack);
        }
        /// <summary>
        /// Uses a fresh MemoryStream, so the returned array holds exactly the body.
        /// </summary>
        public static byte[] SerializeToBytes(LoginResponse instance)
        {
            using(var ms = new MemoryStream())
            {
                LoginResponse.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// The body must be fully built first, because its byte count goes in front. Bodies of 128
        /// bytes or more need a prefix of two or more varint bytes.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, LoginResponse instance)
        {
            byte[] bytes = LoginResponse.SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
