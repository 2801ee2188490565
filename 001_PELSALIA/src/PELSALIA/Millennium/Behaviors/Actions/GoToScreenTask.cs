using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{

    /// <summary>
    /// Task that takes two parameters to trigger the GoTo system. One being the type of screen of destination, the other, the target wod id
    /// that identifies it
    /// </summary>
    [TaskCategory("UI"),
     TaskDescription(
         "Opens a screen via the GoTo system. It requires a type to go to and the target wod id"),
     TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}OpenScreen.png")]
    public class GoToScreenTask : Action
    {
        /// <summary>
        /// Passed through as-is together with the screen type. No validation happens here.
        /// </summary>
        public SharedInt InputTargetWodId;
        public SharedGoToType InputGoToScreenType;

        public override TaskStatus OnUpdate()
        {
            GoToType goToValue = InputGoToScreenType.Value;
            EventsManager.SendEvent(new GoToEvent().Set(goToValue, InputTargetWodId.Value));
            // Succeeds as soon as the event is sent. It does not wait for the screen to open, so a
            // following find task should retry.
            return TaskStatus.Success; // sort of fire and forget
        }
    }
}
