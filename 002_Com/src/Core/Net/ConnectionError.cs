namespace Core.Net
{
    /// <summary>
    /// A socket failure: one of the SocketConnectionErrors codes and a readable message.
    /// </summary>
    public class ConnectionError
    {
        public readonly int code;
        public readonly string message;

        public ConnectionError(int code, string message)
        {
            this.code = code;
            this.message = message;
        }

        public override string ToString()
        {
            return code + ": " + message;
        }
    }
}
