/*
 * Describes a handler for one ConsumableType. It receives its metadata through SetGameConfig,
 * pairs AddListeners with RemoveListeners, buys or uses consumables, and returns localized effect
 * and description texts. Each text method has an overload that also takes a section string.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Consumables.Handlers
{
    public interface IConsumableHandler
    {
        ConsumableType Type { get; }
        void SetGameConfig(ConsumablesMetadata config);
        void AddListeners();
        void RemoveListeners();
        int GetCompareTargetContentId(int consumableSpecificId);
        bool IsUsableInInventory(int consumableId);
        /// <summary>
        /// shouldTryForHardCurrency defaults to true. The default is taken from the declared type
        /// at each call site, so callers using this interface get true whatever default an
        /// implementation declares.
        /// </summary>
        void BuyAndUseConsumable(int consumableId, int amount, bool shouldTryForHardCurrency = true);
        void UseConsumableFromInventory(int consumableId, int amount);
        LocalizationKey GetUseFromStoreWarningLocId();
        LocalizationKey GetUseFromInventoryWarningLocId();
        double GetPrimaryEffectValue(int consumableSpecificId);
        string GetLocalizedPrimaryEffectValue(int consumableId);
        string GetLocalizedPrimaryEffectValue(int consumableId, string section);
        string GetLocalizedSecondaryEffectValue(int consumableId);
        string GetLocalizedSecondaryEffectValue(int consumableId, string section);
        string GetLocalizedDescription(int consumableId);
        string GetLocalizedDescription(int consumableId, string section);
    }
}
