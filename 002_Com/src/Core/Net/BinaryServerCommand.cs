using System;
using System.IO;

namespace Core.Net
{
    /// <summary>
    /// One frame of the game socket, the only framing of the wire, used by the client and the
    /// server alike. On the stream a frame is a big-endian int32 length of what follows, then the
    /// kind byte, the message id, the sequence number and the error code (big-endian int32 each)
    /// and the protobuf body. A request carries its message id and a sequence number; the response
    /// repeats that sequence number with an error code (ERROR_NONE, or ERROR_FAILED when the
    /// command failed and its body says why); a notice carries its message id with sequence 0. Replies are matched by sequence number, since commands and notices share
    /// message ids.
    /// </summary>
    public class BinaryServerCommand
    {
        public const byte REQUEST = 0;
        public const byte RESPONSE = 1;
        public const byte NOTICE = 2;

        public const int ERROR_NONE = 0;
        public const int ERROR_FAILED = 1;

        private const int HEADER_SIZE = 13;
        private const int MAX_FRAME_SIZE = 16 * 1024 * 1024;

        public byte Kind;
        public int MessageId;
        public int Sequence;
        public int ErrorCode;
        public byte[] Data;

        public BinaryServerCommand(byte kind, int messageId, int sequence, int errorCode, byte[] data)
        {
            Kind = kind;
            MessageId = messageId;
            Sequence = sequence;
            ErrorCode = errorCode;
            Data = data ?? new byte[0];
        }

        public void WriteTo(Stream stream)
        {
            byte[] frame = new byte[4 + HEADER_SIZE + Data.Length];
            PutInt(frame, 0, HEADER_SIZE + Data.Length);
            frame[4] = Kind;
            PutInt(frame, 5, MessageId);
            PutInt(frame, 9, Sequence);
            PutInt(frame, 13, ErrorCode);
            Buffer.BlockCopy(Data, 0, frame, 4 + HEADER_SIZE, Data.Length);
            stream.Write(frame, 0, frame.Length);
            stream.Flush();
        }

        /// <summary>
        /// Blocks until a whole frame is read. Returns null when the stream ends cleanly between
        /// frames; a stream cut inside a frame or a bad length throws IOException.
        /// </summary>
        public static BinaryServerCommand ReadFrom(Stream stream)
        {
            byte[] lengthBytes = new byte[4];
            if (!ReadExactly(stream, lengthBytes, true))
                return null;

            int length = GetInt(lengthBytes, 0);
            if (length < HEADER_SIZE || length > MAX_FRAME_SIZE)
                throw new IOException("Bad frame length " + length);

            byte[] frame = new byte[length];
            ReadExactly(stream, frame, false);

            byte[] data = new byte[length - HEADER_SIZE];
            Buffer.BlockCopy(frame, HEADER_SIZE, data, 0, data.Length);
            return new BinaryServerCommand(frame[0], GetInt(frame, 1), GetInt(frame, 5), GetInt(frame, 9), data);
        }

        public override string ToString()
        {
            return string.Format("[kind {0} id {1} seq {2} error {3} {4} bytes]", Kind, MessageId, Sequence, ErrorCode, Data.Length);
        }

        private static bool ReadExactly(Stream stream, byte[] buffer, bool endAllowed)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int count = stream.Read(buffer, read, buffer.Length - read);
                if (count <= 0)
                {
                    if (read == 0 && endAllowed)
                        return false;
                    throw new EndOfStreamException("Connection closed inside a frame");
                }
                read += count;
            }
            return true;
        }

        private static void PutInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static int GetInt(byte[] buffer, int offset)
        {
            return (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
        }
    }
}
