/*
 * Pushes the configured stat values out as a ServerStatsUpdatedEvent and ends at once, with
 * nothing to revert.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ChangePlayerMainBaseStats")]
    public class ChangePlayerMainBaseStatsTutorialInstruction : TutorialInstruction
    {
        [SerializeField] private List<SerializableQuantity> Stats;
        
        public override void Begin()
        {
            List<IValueStat> stats = new List<IValueStat>();
            // Each serialized quantity becomes one ValueStat, in list order; an empty Stats list
            // sends an empty update.
            for (var x = 0; x < Stats.Count; x++)
            {
                ValueStat valueStat = new ValueStat(Stats[x].ToQuantity());
                stats.Add(valueStat);
            }
            
            ServerStatsUpdatedEvent eventData = new ServerStatsUpdatedEvent().Set(stats);
            
            EventsManager.SendEvent(eventData);
            End();
        }
    }
}
