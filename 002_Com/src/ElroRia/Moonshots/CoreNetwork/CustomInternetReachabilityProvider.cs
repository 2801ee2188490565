/*
 * Maps Unity's Application.internetReachability onto the networking library's reachability status,
 * reading it fresh on each access.
 */
using ElroRia.Moonshots.CoreNetwork;
using Core.Net;
using UnityEngine;

namespace ElroRia.Moonshots.CoreNetwork
{    public class CustomInternetReachabilityProvider : IReachabilityStatusProvider
    {
        public NetworkReachabilityStatus InternetReachability
        {
            get
            {
                switch (Application.internetReachability)
                {
                    case NetworkReachability.ReachableViaCarrierDataNetwork:
                        return NetworkReachabilityStatus.ReachableViaCarrierDataNetwork;
                    case NetworkReachability.ReachableViaLocalAreaNetwork:
                        return NetworkReachabilityStatus.ReachableViaLocalAreaNetwork;                    
                    // NotReachable and any other value fall back to carrier data, so this getter
                    // only ever returns one of the two reachable states.
                    default:
                        return NetworkReachabilityStatus.ReachableViaCarrierDataNetwork;
                }
            }
        }
    }
}
