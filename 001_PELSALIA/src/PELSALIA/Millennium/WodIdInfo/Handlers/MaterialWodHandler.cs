/*
 * Crafting-material handler. Each method first fetches the material by id from the crafting
 * system, then derives the name from the id and the material's quality. Reward amounts use the
 * multiply-quantity text, and the owned amount is always 0.
 */
using PELSALIA.Millennium.Crafting;
using PELSALIA.Millennium.Crafting.Metadata;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.WodIdInfo.Handlers
{
    public sealed class MaterialWodHandler : ItemWodHandler<CraftingMaterialQualityWod, CraftingSystem>
    {
        [SerializeField] private LocalizationKey _multiplyQuantity;

        public override string GetName(int itemId)
        {
            var material = System.GetMaterialById(itemId);
            return System.GetMaterialName(itemId, material.Quality);
        }

        public override object GetIconWidgetParameters(int itemId, object originalData)
        {
            // The icon is looked up by the material's characteristic id rather than by the item
            // id, and only the color depends on the quality.
            var material = System.GetMaterialById(itemId);
            return new CraftingItemImageParameters
            {
                Icon = System.GetMaterialIconByCharacteristicId(material.CharacteristicWodId),
                Color = System.GetQualityColorConfig(material.Quality)
            };
        }

        public override string GetFormattedRewardAmount(string localizedAmount)
        {
            return _multiplyQuantity.Text(localizedAmount);
        }

        public override long GetOwnedAmmount(int itemId)
        {
            return 0;
        }
    }
}
