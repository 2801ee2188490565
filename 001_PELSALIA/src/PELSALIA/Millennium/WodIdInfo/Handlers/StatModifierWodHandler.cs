/*
 * Stat-modifier handler backed by the stats system, treating an item id as a stat id. When the
 * stat has a resource model, that model's name and icon id win. Otherwise the name comes from the
 * stat metadata through the affixes, and the icon comes from the stat formatter's custom key. The
 * owned amount is the stat value cast to long, or 0 when no stat exists.
 */
using ElroRia.Millenium.Buildings;
using ElroRia.Millennium.Stats;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.WodIdInfo.Handlers
{
    public sealed class StatModifierWodHandler : ItemWodHandler<StatModifierWod, MillenniumStatsSystem>
    {
        public override string GetName(int itemId)
        {
            var resourceModel = System.GetResourceModelByStatId(itemId);
            return resourceModel == null
                ? Affixes.Name.Format(System.GetStatWodById(itemId).Name)
                : resourceModel.Name;
        }

        public override object GetIconWidgetParameters(int itemId, object originalData)
        {
            var resourceModel = System.GetResourceModelByStatId(itemId);
            StatFormatter formatter = System.StatFormattingHelper.GetStatFormatter(itemId);

            var icon = Affixes.Icon.Format(formatter.CustomKey);
            // The building system's reward icon is used only when formatting the custom key yields
            // null.
            icon = icon ?? Systems.Get<MillenniumBuildingSystem>().GetRewardIcon(itemId);

            return new ImageParameters
            {
                SpriteId = resourceModel == null ? icon : resourceModel.IconId,
                PreserveAspect = true,
                FillCenter = true
            };
        }

        public override long GetOwnedAmmount(int itemId)
        {
            var stat = System.GetStatById(itemId);
            if (stat != null)
                return (long)stat.Value;

            return 0;
        }
    }
}
