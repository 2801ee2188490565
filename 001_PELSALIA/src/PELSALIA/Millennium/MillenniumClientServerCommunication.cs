/*
 * Keeps the base callback setup, then unsubscribes OnConnectionLost from the network service's
 * connection-lost handler.
 */
using ElroRia.Moonshots.CoreNetwork;


namespace PELSALIA.Millennium {
	public class MillenniumClientServerCommunication : ClientServerCommunication {

		protected override void SetNetworkServiceCallbacks() {
			base.SetNetworkServiceCallbacks();
			NetworkService.OnConnectionLostHandler -= OnConnectionLost;
		}
    }
}
