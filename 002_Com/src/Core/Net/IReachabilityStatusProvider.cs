namespace Core.Net
{
    /// <summary>
    /// Tells the socket service whether the device can reach the internet before it connects.
    /// </summary>
    public interface IReachabilityStatusProvider
    {
        NetworkReachabilityStatus InternetReachability { get; }
    }
}
