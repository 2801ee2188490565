using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{

    /// <summary>
    /// Task to tell the system to remove any existing highlight
    /// </summary>
    [TaskCategory("UI"),
     TaskDescription("Removes the highlight from wherever it is"), TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Highlight.png")]
    public class RemoveHighlight : Action
    {
        /// <summary>
        /// Overrides the update call to remove any existing highlight
        /// </summary>
        /// <returns>Returns Success always</returns>
        public override TaskStatus OnUpdate()
        {
            // Carries no target, so it clears whatever highlight is currently shown, and succeeds
            // even if there is none.
            EventsManager.SendEvent(new RemoveTutorialHighlightEvent());

            return TaskStatus.Success;
        }
    }
}
