/*
 * Task that waits for a particular screen to open by matching the event's WidgetId against the
 * asset name of the configured asset reference.
 */
using System;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Moonshots.Shared;
using BehaviorDesigner.Runtime.Tasks;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("Events")]
    [TaskDescription(
        "Waits until any given event is received. Only the expected one by this class will succeed, all others will fail. Will succeed only when the specified screen was opened")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
    public class WaitUntilOpenScreenEventTask : WaitUntilEventTask
    {
        public SharedAssetReference ScreenToOpen;

        protected override Type GetGameEventToListen() => typeof(OpenScreen);

        /// <summary>
        /// Screens are identified by name. The event is accepted only when WidgetId equals
        /// ScreenToOpen's AssetName exactly, and with no reference assigned every event is
        /// rejected.
        /// </summary>
        protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent) =>
            gameEvent is OpenScreen openScreen
            && ScreenToOpen != null
            && openScreen.WidgetId == ScreenToOpen.Value.AssetName
                ? ReactToEventType.AcceptEvent
                : ReactToEventType.RejectEvent;
    }
}
