/*
 * States whether and how the device reaches the internet.
 */
namespace Core.Net
{
    public enum NetworkReachabilityStatus
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }
}
