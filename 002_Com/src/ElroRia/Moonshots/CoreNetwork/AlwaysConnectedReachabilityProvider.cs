/*
 * Reports carrier-data reachability on every read, whatever the device's actual network state.
 */
using ElroRia.Moonshots.CoreNetwork;
using Core.Net;

namespace ElroRia.Moonshots.CoreNetwork
{    public class AlwaysConnectedReachabilityProvider : IReachabilityStatusProvider
    {
        public NetworkReachabilityStatus InternetReachability
        {
            get { return NetworkReachabilityStatus.ReachableViaCarrierDataNetwork; }
        }
    }
}
