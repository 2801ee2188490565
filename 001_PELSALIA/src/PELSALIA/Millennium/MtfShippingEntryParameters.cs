/*
 * Plain data for one shipping row; Set assigns all four strings and returns this for chaining.
 * Quantity is already text and is shown as given, and a null status hides the row's status icon.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MtfShippingEntryParameters : WidgetParameters
    {
        public string StatusSpriteId;
        public string IconSpriteId;
        public string ItemName;
        public string Quantity;

        public MtfShippingEntryParameters Set(string status, string icon, string itemName, string quantity) {
            StatusSpriteId = status;
            IconSpriteId = icon;
            ItemName = itemName;
            Quantity = quantity;
            return this;
        }
    }
}
