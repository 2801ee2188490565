/*
 * Model for a shop details header: HC amount text, extra amount info and a vault upgraded flag.
 * Each is set by its own fluent setter that returns the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class HcShopDetailsHeaderParameters : IWidgetModel
    {
        public bool ShouldShowVaultUpgradedEntry { get; private set; }

        public string HcAmount { get; private set; }        
        public string AmountInfo { get; private set; }

        public HcShopDetailsHeaderParameters SetAmountInfo(string amountInfo)
        {
            AmountInfo = amountInfo;
            return this;
        }

        /// <summary>
        /// Sets only the HC amount; the other values keep whatever they held.
        /// </summary>
        public HcShopDetailsHeaderParameters Set(string hcAmmount)
        {
            HcAmount = hcAmmount;
            return this;
        }
        
        public HcShopDetailsHeaderParameters SetShowVaultUpgradedEntry(bool shouldShowVaultUpgradedEntry)
        {
            ShouldShowVaultUpgradedEntry = shouldShowVaultUpgradedEntry;
            return this;
        }
    }
}
