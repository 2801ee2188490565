using System.Collections.Generic;
using System.Text;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Events
{
    /// <summary>
    /// Event fired when confirmation to cancel a building or research is received from server.
    /// </summary>
    public sealed class ServerPurchaseCancelledEvent : GameEvent
    {
        public int PurchaseId { get; private set; }
        public List<ValueStat> Resources { get; private set; }
        public PurchaseType PurchaseType { get; private set; }

        /// <summary>
        /// Sets the fields of the event
        /// </summary>
        /// <param name="purchaseId">Id of the purchase that was cancelled</param>
        /// <param name="resources">List of resources received after cancelling</param>
        /// <param name="purchaseType">Enum value that specifies if it was a research or a building upgrade that was cancelled</param>
        public ServerPurchaseCancelledEvent Set(int purchaseId, List<ValueStat> resources, PurchaseType purchaseType)
        {
            PurchaseId = purchaseId;
            Resources = resources;
            PurchaseType = purchaseType;
            return this;
        }

        /// <summary>
        /// Converts a <see cref="ServerPurchaseCancelledEvent"/> to a readable description
        /// </summary>
        /// <returns> A string describing the <see cref="ServerPurchaseCancelledEvent"/> object</returns>
        public override string ToString()
        {
            var resources = new StringBuilder();
            for (var i = 0; i < Resources.Count; i++)
            {
                resources.AppendFormat("id: {0} amount: {1} | ", Resources[i].Id, Resources[i].Value);
            }
            return
                string.Format("[ServerCancelledPurchase: {0} resources: {1}]", PurchaseType, resources);
        }
    }
}
