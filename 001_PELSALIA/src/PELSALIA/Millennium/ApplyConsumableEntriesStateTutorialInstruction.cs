/*
 * A widget-state instruction that applies the shared WidgetState only to consumable entries that
 * are not excluded by WodId or by their current action type. It registers the matching revert
 * before finishing.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ApplyConsumableEntriesState")]
    public class ApplyConsumableEntriesStateTutorialInstruction : ApplyWidgetsStateTutorialInstruction
    {
        [Header("Specific Selection")]
        public List<WodIdAsset> _excludedEntries = new List<WodIdAsset>();

        public List<ConsumableEntry.ActionType> _excludedActionTypes = new List<ConsumableEntry.ActionType>();

        protected override void BeginWithTargets(Widget[] targets)
        {
            var applyTargets = new List<Widget>();
            for (int i = 0; i < targets.Length; i++)
            {
                var target = targets[i] as IHasWodId;
                if (target != null)
                {
                    // An entry counts as excluded when an excluded asset's Id equals the widget's
                    // WodId; widgets that do not implement IHasWodId are skipped entirely.
                    bool isExcludedEntry = _excludedEntries.Find(
                        excludedEntry => excludedEntry.Id == target.GetWodId())
                        != null;
                    // Every IHasWodId target is passed through CodeContract.RequireNotNull as a
                    // ConsumableEntry, so targets reaching here are expected to be consumable
                    // entries.
                    ConsumableEntry consumableEntry = CodeContract.RequireNotNull(targets[i] as ConsumableEntry);
                    if (!isExcludedEntry && !_excludedActionTypes.Contains(consumableEntry.CurrentAction))  applyTargets.Add(targets[i]);
                }
            }

            ApplyWidgetState(applyTargets);
            AddRevertCallback(() => ApplyWidgetState(applyTargets, true));
            End();
        }
    }
}
