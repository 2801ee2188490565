/*
 * Overwrites several player stats at once: each entry of the stat description becomes a ValueStat,
 * all of them go out together in one ServerStatsUpdatedEvent, and then the instruction ends.
 */
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/SetPlayerResources")]
    public class SetPlayerResourcesTutorialInstruction : TutorialInstruction
    {
        public TutorialStatDescription StatDescription;

        public override void Begin()
        {
            var statsUpdatedEvent = new ServerStatsUpdatedEvent();

            var playerUpdatedStats = new List<IValueStat>(StatDescription.StatQuantities.Count);

            for (var i = 0; i < StatDescription.StatQuantities.Count; i++)
            {
                var statInDescription = StatDescription.StatQuantities[i];
                // Each entry maps its stat id to Id and its amount to Value; duplicate ids in the
                // description are all passed along unchanged.
                playerUpdatedStats.Add(new ValueStat
                {
                    Id = statInDescription.StatWodId.Id, Value = statInDescription.StatAmount
                });
            }
        
            // The event is filled before it is sent; an empty description sends an empty stat
            // list.
            statsUpdatedEvent.Set(playerUpdatedStats);
            EventsManager.SendEvent(statsUpdatedEvent);
        
            End();
        }
    }
}
