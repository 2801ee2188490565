/*
 * Equipment handler backed by the crafting system. The name and icon come from the equipment level
 * id, while the icon's color comes from an item quality. Reward amounts use the multiply-quantity
 * text, and the owned amount is always 0.
 */
using PELSALIA.Millennium.Crafting;
using PELSALIA.Millennium.Crafting.Metadata;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Equipment = Com.Elroria.Millennium.Protobuf.Equipment.Equipment;

namespace PELSALIA.Millennium.WodIdInfo.Handlers
{
    public sealed class EquipmentWodHandler : ItemWodHandler<CraftingEquipmentLevelWod, CraftingSystem>
    {
        [SerializeField] private LocalizationKey _multiplyQuantity;

        public override string GetName(int itemId)
        {
            return System.GetEquipmentNameByLevel(itemId);
        }

        public override object GetIconWidgetParameters(int equipmentLevelId, object originalData)
        {
            // Quality 1 is used unless the caller passes a protobuf Equipment as originalData,
            // whose spec quality then picks the color config; any other object, or null, keeps 1.
            int quality = 1;

            if (originalData != null && originalData is Equipment equipment)
            {
                quality = equipment.EquipmentSpec.Quality;
            }

            return new CraftingItemImageParameters
            {
                Icon = System.GetEquipmentIcon(equipmentLevelId),
                Color = System.GetQualityColorConfig(quality),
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
