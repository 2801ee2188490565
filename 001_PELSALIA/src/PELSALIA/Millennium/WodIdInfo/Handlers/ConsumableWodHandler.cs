/*
 * Consumable handler. Names come from the consumables system's long localized name in the
 * configured section, and icons are built from the item id alone. Reward amounts use the
 * multiply-quantity text instead of the base positive one, and owned counts come from the
 * inventory.
 */
using System;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.WodIdInfo.Handlers
{
    public sealed class ConsumableWodHandler : ItemWodHandler<ConsumableWod, ConsumablesSystem>
    {
        [SerializeField] private LocalizationKey _multiplyQuantity;
        [SerializeField] private ScriptableString _section;

        public override string GetName(int itemId)
        {
            return System.GetLocalizedLongName(itemId, _section.Data);
        }

        public override object GetIconWidgetParameters(int itemId, object originalData)
        {
            return new ItemParameters
            {
                ItemId = itemId,
            };
        }

        public override string GetFormattedRewardAmount(string localizedAmount)
        {
            return _multiplyQuantity.Text(localizedAmount);
        }

        public override long GetOwnedAmmount(int itemId)
        {
            return Systems.Get<InventorySystem>().GetConsumableCountById(itemId);
        }

        /// <summary>
        /// The returned action captures itemId and amountNeeded, and sends the shop-subcategory
        /// go-to event only when it is invoked, not when this method runs.
        /// </summary>
        public override Action GetOnGetMoreAction(int itemId, long amountNeeded)
        {
            return () => { EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToShopSubCategory, itemId).SetParameters(amountNeeded)); };
        }
    }
}
