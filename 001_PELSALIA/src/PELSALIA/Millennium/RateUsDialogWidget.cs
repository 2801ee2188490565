/*
 * Rating dialog that hosts the star row and keeps the last clicked star count, then opens the
 * native store rating with that count on confirm. The count starts at 5, so confirming without
 * clicking passes five stars. Confirming and closing both save HasRatedApp and send RatedAppEvent,
 * and each sends its own tracking step.
 */
using ElroRia.Millenium.Commons;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class RateUsDialogWidget : DialogWidget<DialogParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(RateUsDialogContent))]
        protected SlotContent RateAppDialogContent;

        private int _currentSelectedStars;

        protected override IPromise InitializeData()
        {
            _currentSelectedStars = 5;

            return Promise.All(base.InitializeData(), SpawnContentInLayout(RateAppDialogContent, new RateUsDialogContentParameters().Set(OnStarClicked)));
        }

        private void OnStarClicked(int starCount)
        {
            _currentSelectedStars = starCount;
        }

        protected override void OnAffirmative()
        {
            Systems.Get<MillenniumSystem>().OpenNativeRatingStore(_currentSelectedStars);
            Systems.Get<SaveSystem>().Save("HasRatedApp", true);
            EventsManager.SendEvent<RatedAppEvent>(null);
            // Only the confirm step carries the star count; the close step uses the default of 0.
            EventsManager.SendEvent(new RateUsTrackingEvent().Set(RateUsTrackingStep.RatingConfirmed, _currentSelectedStars));
            base.OnAffirmative();
        }

        protected override void CloseAction()
        {
            Systems.Get<SaveSystem>().Save("HasRatedApp", true);
            EventsManager.SendEvent<RatedAppEvent>(null);
            EventsManager.SendEvent(new RateUsTrackingEvent().Set(RateUsTrackingStep.RatingDialogClosed));
            
            base.CloseAction();
        }
    }
}
