/*
 * Building handler for the item-info lookup. The name is the localized building name, passed as
 * the argument of UnlockedKey's text. The icon is the building's squared icon with its aspect
 * preserved, and the owned amount is always 0.
 */
using ElroRia.Moonshots.Millenium.Buildings;
using ElroRia.Moonshots.Millenium.Buildings.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.WodIdInfo.Handlers
{
    public sealed class BuildingWodHandler : ItemWodHandler<BuildingWod, BuildingSystem>
    {
        public LocalizationKey UnlockedKey;

        public override string GetName(int itemId)
        {
            string newName = Systems.Get<LocalizationSystem>().Text(System.GetName(itemId));
            return UnlockedKey.Text(newName);
        }

        public override object GetIconWidgetParameters(int itemId, object originalData)
        {
            return new ImageParameters
            {
                SpriteId = System.GetSquaredIcon(itemId),
                PreserveAspect = true,
                FillCenter = true
            };
        }

        public override long GetOwnedAmmount(int itemId)
        {
            return 0;
        }
    }
}
