// Stand-in for the game's server: what a handler answers to one request.
using Core.Net;

namespace GameServer
{
    public class Reply
    {
        public readonly byte[] Body;
        public readonly int ErrorCode;

        private Reply(byte[] body, int errorCode)
        {
            Body = body;
            ErrorCode = errorCode;
        }

        public static Reply Ok(byte[] body)
        {
            return new Reply(body, BinaryServerCommand.ERROR_NONE);
        }

        /// <summary>
        /// body is the command's response with its Error set.
        /// </summary>
        public static Reply Fail(byte[] body)
        {
            return new Reply(body, BinaryServerCommand.ERROR_FAILED);
        }
    }
}
