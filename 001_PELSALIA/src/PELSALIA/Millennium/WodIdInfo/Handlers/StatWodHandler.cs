/*
 * Stat handler backed by the stats system, treating an item id as a stat id. It takes the name and
 * icon from the stat's resource model when one exists, and otherwise falls back to the stat
 * metadata name and the formatter's custom-key icon. The owned amount is the stat value cast to
 * long, and the get-more action sends a go-to-resource event.
 */
using System;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.WodIdInfo.Handlers
{
    public sealed class StatWodHandler : ItemWodHandler<StatWod, MillenniumStatsSystem>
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
            string iconId;
            var resourceModel = System.GetResourceModelByStatId(itemId);
            if (resourceModel != null)
            {
                iconId = resourceModel.IconId;
            }
            else
            {
                // Reached only without a resource model; if the formatted custom key is null, the
                // building system's reward icon for this id is used instead.
                StatFormatter formatter = System.StatFormattingHelper.GetStatFormatter(itemId);

                iconId = Affixes.Icon.Format(formatter.CustomKey);
                iconId = iconId ?? Systems.Get<MillenniumBuildingSystem>().GetRewardIcon(itemId);
            }

            return new ImageParameters
            {
                SpriteId = iconId,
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

        public override Action GetOnGetMoreAction(int itemId, long amountNeeded)
        {
            // The event is built and sent each time the action runs, carrying the itemId and
            // amountNeeded captured here.
            return () =>
            {
                EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToResource, itemId).SetParameters(amountNeeded));
            };
        }
    }
}
