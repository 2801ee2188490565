/*
 * Converts a login message between its fields and protocol buffer wire bytes, using the
 * SilentOrbit runtime. There are three ways to read it: up to the end of the stream, with a varint
 * length prefix read from the stream, or with a length the caller gives. The convenience overloads
 * either create the instance or wrap the buffer in a MemoryStream, then hand off to the versions
 * that fill an existing instance. Every reader reads tag bytes one at a time, assigns the nine
 * known fields and skips unknown keys through ProtocolParser.ReadKey and SkipKey. The writer emits
 * strings only when they are non-null but always writes the four varint fields, and the
 * length-prefixed writer builds the whole body in memory first so it knows the size.
 */
using System.IO;
namespace Com.Elroria.Millennium.Protobuf.Account
{
    [global::System.Serializable]
    public class LoginRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        public string Email;
        public string Password;
        public string DeviceId;
        public string TrackingAccountHash;
        /// <summary>
        /// Read with no range check, and reset to WEB at the start of every reader. A message that
        /// omits tag 40 therefore reads back as WEB, even on a reused instance.
        /// </summary>
        public ClientPlatformId PlatformId;
        public ClientType TrackingDeviceId;
        /// <summary>
        /// Written as a varint after a cast to ulong, so a negative value sign-extends and takes
        /// the full ten-byte varint form. Reading truncates the 64-bit value back to int, which
        /// restores it; for example, -1 is written as ten bytes and reads back as -1.
        /// </summary>
        public int SessionId;
        public long PlayerId;
        public string AuthenticationToken;

        public LoginRequest()
        {
        }
        
        /// <summary>
        /// Fills this same object instead of a new one. Fields missing from the buffer keep their
        /// current values, except the two enum fields, which the stream reader resets first.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return LoginRequest.Deserialize(buffer, this);
        }
        
        /// <summary>
        /// Reads until the stream reports end of data, so the stream must hold exactly this one
        /// message with nothing after it.
        /// </summary>
        public static LoginRequest Deserialize(Stream stream)
        {
            LoginRequest instance = new LoginRequest();
            LoginRequest.Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint byte count before the body. The instance overload turns that count into
        /// a hard end position.
        /// </summary>
        public static LoginRequest DeserializeLengthDelimited(Stream stream)
        {
            LoginRequest instance = new LoginRequest();
            LoginRequest.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// The caller supplies the body size, so no prefix is read. The stream must support
        /// Position.
        /// </summary>
        public static LoginRequest DeserializeLength(Stream stream, int length)
        {
            LoginRequest instance = new LoginRequest();
            LoginRequest.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static LoginRequest Deserialize(byte[] buffer)
        {
            LoginRequest instance = new LoginRequest();
            using (var ms = new MemoryStream(buffer))
                LoginRequest.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Fills the given instance and returns the same reference, so callers can chain it or
        /// ignore the result.
        /// </summary>
        public static LoginRequest Deserialize(byte[] buffer, LoginRequest instance)
        {
            using (var ms = new MemoryStream(buffer))
                LoginRequest.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Each pass of the loop reads one tag byte. A return of -1 means the stream has ended and
        /// closes the message cleanly; there is no length check on this path.
        /// </summary>
        public static LoginRequest Deserialize(Stream stream, LoginRequest instance)
        {
            // Only these two enum fields are reset to defaults before reading. The string and
            // integer fields of a reused instance keep their old values unless the bytes overwrite
            // them.
            instance.PlatformId = ClientPlatformId.WEB;
            instance.TrackingDeviceId = ClientType.UNKNOWN_CLIENT;
            while(true)
            {
                int num = stream.ReadByte();
                if(num == -1)
                {
                    break;
                }

                // Tag bytes follow the protocol buffer key rule (field number << 3) | wire type.
                // For example, 10 = 1<<3|2 is field 1 as a length-prefixed UTF-8 string, and 40 =
                // 5<<3|0 is field 5 as a varint. If a field appears twice, the later value
                // overwrites the earlier one.
                switch(num)
                {
                    case 10:
                    {
                        instance.Email = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    }
                    case 18:
                    {
                        instance.Password = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    }
                    case 26:
                    {
                        instance.DeviceId = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    }
                    case 34:
                    {
                        instance.TrackingAccountHash = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    }
                    case 40:
                    {
                        // The varint is cast straight to the enum with no check, so a number from
                        // the wire that has no named member is still stored.
                        instance.PlatformId = (ClientPlatformId)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                    case 48:
                    {
                        instance.TrackingDeviceId = (ClientType)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                    case 56:
                    {
                        // The 64-bit varint is cast down to int, which keeps only its low 32 bits.
                        instance.SessionId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                    case 64:
                    {
                        // The cast from ulong to long restores a negative PlayerId that was
                        // written with sign extension.
                        instance.PlayerId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                    case 74:
                    {
                        instance.AuthenticationToken = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    }
                }

                // A byte that matched no case is treated as the first byte of a key that may span
                // several bytes. ReadKey finishes decoding it, so the field number and wire type
                // are known before skipping.
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
                uint field = key.Field;
                // Field number 0 is never valid in protocol buffers, and it usually means the
                // reader has lost its place in the stream.
                if(field == 0u)
                {
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }

                // Unknown fields are read past according to their wire type and thrown away, so a
                // sender with extra fields can still be read.
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }

            return instance;
        }

        /// <summary>
        /// Reads a varint length, then adds the current position to get an absolute end. For
        /// example, a length of 12 that leaves Position at 3 gives a limit of 15. This needs a
        /// stream that reports Position.
        /// </summary>
        public static LoginRequest DeserializeLengthDelimited(Stream stream, LoginRequest instance)
        {
            instance.PlatformId = ClientPlatformId.WEB;
            instance.TrackingDeviceId = ClientType.UNKNOWN_CLIENT;
            long num = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            num += (long)stream.Position;
            while(true)
            {
                // Reaching the limit exactly ends the message. Going past it means a field's
                // contents crossed the declared boundary, and that is treated as an error.
                if(stream.Position >= num)
                {
                    if(stream.Position == num)
                    {
                        break;
                    }

                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }

                int num2 = stream.ReadByte();
                // Unlike the unbounded reader, hitting end of stream here is an error, because the
                // prefix promised more bytes.
                if(num2 == -1)
                {
                    throw new System.IO.EndOfStreamException();
                }

                // Uses the same tag table as the unbounded reader. Only the loop's stop conditions
                // differ.
                switch(num2)
                {
                    case 10:
                    {
                        instance.Email = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    }
                    case 18:
                    {
                        instance.Password = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    }
                    case 26:
                    {
                        instance.DeviceId = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    }
                    case 34:
                    {
                        instance.TrackingAccountHash = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    }
                    case 40:
                    {
                        instance.PlatformId = (ClientPlatformId)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                    case 48:
                    {
                        instance.TrackingDeviceId = (ClientType)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                    case 56:
                    {
                        instance.SessionId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                    case 64:
                    {
                        instance.PlayerId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                    case 74:
                    {
                        instance.AuthenticationToken = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    }
                }

                // Unknown keys are decoded and skipped. A skip that runs past the limit is caught
                // by the position check on the next pass.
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

        public static LoginRequest DeserializeLength(Stream stream, int length, LoginRequest instance)
        {
            instance.PlatformId = ClientPlatformId.WEB;
            instance.TrackingDeviceId = ClientType.UNKNOWN_CLIENT;
            // The limit is relative to the current position and no prefix is consumed. For
            // example, Position 20 with length 8 stops at 28.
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
                // End of stream before the limit means the caller's length was larger than the
                // data available.
                if(num2 == -1)
                {
                    throw new System.IO.EndOfStreamException();
                }

                switch(num2)
                {
                    case 10:
                    {
                        instance.Email = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    }
                    case 18:
                    {
                        instance.Password = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    }
                    case 26:
                    {
                        instance.DeviceId = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    }
                    case 34:
                    {
                        instance.TrackingAccountHash = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    }
                    case 40:
                    {
                        instance.PlatformId = (ClientPlatformId)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                    case 48:
                    {
                        instance.TrackingDeviceId = (ClientType)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                    case 56:
                    {
                        instance.SessionId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                    case 64:
                    {
                        instance.PlayerId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                    case 74:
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
        /// Returns the body alone, with no length prefix.
        /// </summary>
        public byte[] ToBytes()
        {
            return LoginRequest.SerializeToBytes(this);
        }
        
        /// <summary>
        /// Writes the fields in field-number order, 1 to 9.
        /// </summary>
        public static void Serialize(Stream stream, LoginRequest instance)
        {
            MemoryStream stack = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // Null strings are left out completely, so a null field and an absent field read back
            // the same way. An empty string is still written as the tag followed by a zero length.
            if(instance.Email != null)
            {
                stream.WriteByte(10);
                // Wire type 2 needs a byte-count prefix before the UTF-8 bytes. WriteBytes adds
                // it, which matches what ReadString consumes on the read side.
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Email));
            }

            if(instance.Password != null)
            {
                stream.WriteByte(18);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Password));
            }

            if(instance.DeviceId != null)
            {
                stream.WriteByte(26);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.DeviceId));
            }

            if(instance.TrackingAccountHash != null)
            {
                stream.WriteByte(34);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.TrackingAccountHash));
            }

            // Varint fields have no null state, so they are always written, even when zero. Every
            // serialized request therefore carries tags 40, 48, 56 and 64.
            stream.WriteByte(40);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.PlatformId);
            stream.WriteByte(48);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.TrackingDeviceId);
            stream.WriteByte(56);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.SessionId);
            stream.WriteByte(64);
            // A negative PlayerId sign-extends to a ten-byte varint, and the reader's cast back to
            // long recovers it.
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
            if(instance.AuthenticationToken != null)
            {
                stream.WriteByte(74);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.AuthenticationToken));
            }

            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(stack);
        }
        /// <summary>
        /// Uses a fresh MemoryStream, so the returned array holds exactly the message body.
        /// </summary>
        public static byte[] SerializeToBytes(LoginRequest instance)
        {
            using(var ms = new MemoryStream())
            {
                LoginRequest.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// The body is serialized in full first, because its byte count has to come before it. For
        /// example, a 30-byte body gets the single prefix byte 30, since any value under 128 fits
        /// in one varint byte.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, LoginRequest instance)
        {
            byte[] bytes = LoginRequest.SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
