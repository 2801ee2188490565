/*
 * Task that waits for a root tab to open and accepts it only when the tab's localization key
 * equals the configured key.
 */
using System;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Moonshots.Shared;
using BehaviorDesigner.Runtime.Tasks;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("Events")]
    [TaskDescription(
        "Waits until any given event is received. Only the expected one by this class will succeed, all others will fail.")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
    public class WaitUntilOpenTabEventWithTextTask : WaitUntilEventTask
    {
        public SharedLocalizationKey InputLocalizationKey;

        protected override Type GetGameEventToListen() => typeof(OpenRootTab);

        protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent)
        {
            if (!(gameEvent is OpenRootTab openRootTabEvent))
            {
                return ReactToEventType.RejectEvent;
            }

            // The tab prefab must implement ITabWidget because the key is read through that
            // interface; otherwise the event is rejected.
            if (!(openRootTabEvent.TabPrefab is ITabWidget tabWidget))
            {
                return ReactToEventType.RejectEvent;
            }
            // Tabs are told apart by localization key rather than by prefab, so any tab that has
            // the same key passes.
            return tabWidget.LocalizationKey == InputLocalizationKey.Value
                ? ReactToEventType.AcceptEvent
                : ReactToEventType.RejectEvent;
        }
    }
}
