/*
 * Integer codes carried by ConnectionError to say why a connection failed.
 */
namespace Core.Net
{
    /// <summary>
    /// Codes of ConnectionError.
    /// </summary>
    public static class SocketConnectionErrors
    {
        public const int TIMEOUT = 1;
        public const int CONNECT_FAILED = 2;
        public const int CLOSED = 3;
        public const int INTERNET_NOT_AVAILABLE = 4;
    }
}
