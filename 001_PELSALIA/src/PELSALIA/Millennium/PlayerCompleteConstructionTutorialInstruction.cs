/*
 * Finishes when construction completes, signalled by either a CompleteConstructionEvent or a
 * TimeSkipTaskEvent. Begin registers both listeners, and OnConstructionCompleted removes both
 * together. Whichever event arrives first ends the step, and the other can no longer reach it. The
 * skip path also posts a construction notification for the configured building before completing.
 */
using ElroRia.Moonshots.Millenium.Buildings.Events;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Systems = ElroRia.Moonshots.Shared.Systems;
using TimeSkipTaskEvent = ElroRia.Millenium.Tasks.Events.TimeSkipTaskEvent;


namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/PlayerCompleteConstruction")]
    public class PlayerCompleteConstructionTutorialInstruction : TutorialInstruction
    {
        [UnityEngine.SerializeField]
        private WodIdAsset BuildingId;

        public override void Begin()
        {
            EventsManager.AddListener<TimeSkipTaskEvent>(OnTimeSkipTaskEvent, this);
            EventsManager.AddListener<CompleteConstructionEvent>(OnCompleteConstructionEvent, this);
        }

        /// <summary>
        /// Any time skip counts, because the event data is never inspected.
        /// </summary>
        void OnTimeSkipTaskEvent(TimeSkipTaskEvent eventData)
        {
            OnTaskSkipped();
        }

        void OnCompleteConstructionEvent(CompleteConstructionEvent eventData)
        {
            OnConstructionCompleted();
        }

        /// <summary>
        /// Shared by both paths. Removing both listeners before End keeps a second event from
        /// ending the step again.
        /// </summary>
        private void OnConstructionCompleted()
        {
            EventsManager.RemoveListener<TimeSkipTaskEvent>(OnTimeSkipTaskEvent);
            EventsManager.RemoveListener<CompleteConstructionEvent>(OnCompleteConstructionEvent);
            End();
        }

        /// <summary>
        /// The notification uses the building system's icon and name for BuildingId and the
        /// helper's construction notification id. It is sent before the shared completion path
        /// runs.
        /// </summary>
        private void OnTaskSkipped()
        {
            var buildingSystem = Systems.Get<ElroRia.Millenium.Buildings.MillenniumBuildingSystem>();
            EventsManager.SendEvent(new NotificationEvent(buildingSystem.GetIcon(BuildingId.Id), buildingSystem.Helper.NotificationBuildingConstruction.Id, new object[] { buildingSystem.GetName(BuildingId.Id) }));
            OnConstructionCompleted();
        }
    }
}
