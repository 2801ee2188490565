/*
 * Sets a single stat to a fixed value by sending a ServerStatsUpdatedEvent that holds exactly one
 * ValueStat, then ends; it is the one-entry form of the player-resources instruction.
 */
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/SetStat")]
    public class SetStatTutorialInstruction : TutorialInstruction
    {
        public WodIdAsset StatId;
        public double StatValue;

        public override void Begin()
        {
            var statsUpdatedEvent = new ServerStatsUpdatedEvent();

            statsUpdatedEvent.Set(new List<IValueStat>
            {
                new ValueStat
                {
                    // StatId must be assigned in the asset, because its Id is read here.
                    Id = StatId.Id,
                    Value = StatValue
                }
            });

            EventsManager.SendEvent(statsUpdatedEvent);

            End();
        }
    }
}
