/*
 * Three game events about profile icons, each carrying the icon's WodId and set only through its
 * constructor. They are named as selected, equipped and equip request. The equip request also
 * carries a consumable id and whether that consumable should be purchased.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.PlayerProfile
{
    public class ProfileIconSelectedEvent : GameEvent
    {
        public int IconWodId { get; private set; }

        public ProfileIconSelectedEvent(int iconId)
        {
            IconWodId = iconId;
        }
    }    
    
    public class ProfileIconEquippedEvent : GameEvent
    {
        public int IconWodId { get; private set; }

        public ProfileIconEquippedEvent(int iconId)
        {
            IconWodId = iconId;
        }
    }

    /// <summary>
    /// The only event of the three with more than an icon id; all three values are fixed at
    /// construction.
    /// </summary>
    public class ProfileIconEquipRequestEvent : GameEvent
    {
        public int IconWodId { get; private set; }
        public int ConsumableId { get; private set; }
        public bool PurchaseConsumable { get; private set; }

        public ProfileIconEquipRequestEvent(int iconId, int consumableId, bool purchaseConsumable)
        {
            IconWodId = iconId;
            ConsumableId = consumableId;
            PurchaseConsumable = purchaseConsumable;
        }
    }
}
