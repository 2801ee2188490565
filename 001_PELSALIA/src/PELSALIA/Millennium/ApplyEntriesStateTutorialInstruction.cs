/*
 * Applies the shared WidgetState to every found widget that carries a WodId, except those whose
 * WodId matches an asset in _exculdedEntries. It then registers the revert for the same list and
 * ends.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ApplyEntriesState")]
    public class ApplyEntriesStateTutorialInstruction : ApplyWidgetsStateTutorialInstruction
    {
        [Header("Specific Selection")]
        [SerializeField]
        private List<WodIdAsset> _exculdedEntries;
     
        protected override void BeginWithTargets(Widget[] targets)
        {
            var applyTargets = new List<Widget>();
            for (int i = 0; i < targets.Length; i++)
            {
                var target = targets[i] as IHasWodId;
                if (target == null)
                {
                    continue;
                }
                // Find returns null when no excluded asset has this Id, which is the case that
                // keeps the widget; widgets without IHasWodId never reach this check.
                if (_exculdedEntries.Find(
                        excludedEntry => excludedEntry.Id == target.GetWodId())
                    == null)
                {
                    applyTargets.Add(targets[i]);
                }
            }

            ApplyWidgetState(applyTargets);
            AddRevertCallback(() => ApplyWidgetState(applyTargets, true));
            End();
        }
    }
}
