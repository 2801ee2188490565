/*
 * Concrete default that applies the configured WidgetState to every found widget, registers the
 * inverse for revert, and ends without waiting for the effects to land.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ApplyWidgetsState")]
    public class ApplyWidgetsStateTutorialInstruction : ApplyWidgetStateTutorialInstruction
    {
        protected override void BeginWithTargets(Widget[] targets)
        {
            ApplyWidgetState(targets);
            AddRevertCallback(() => ApplyWidgetState(targets, true));
            End();
        }
    }
}
