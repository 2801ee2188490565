/*
 * Feedback dialog that spawns its content widget. On confirm it sends the entered feedback as a
 * FeedbackFunnelTrackingEvent tagged RATING_FEEDBACK before the base confirm runs.
 */
using ElroRia.Millenium.Commons;
using ElroRia.Moonshots.Shared;
using Elroria.Core.Tracking;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class RateUsFeedbackDialog : DialogWidget<DialogParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(RateUsFeedbackDialogContent))]
        protected SlotContent RateUsFeedbackDialogContent;

        protected override IPromise InitializeData()
        {  
            return Promise.All(base.InitializeData(), SpawnContentInLayout(RateUsFeedbackDialogContent));
        }

        protected override void OnAffirmative()
        {
            var contentWidget = RateUsFeedbackDialogContent.As<RateUsFeedbackDialogContent>();

            // If As returns null, no tracking event is sent, but the dialog still confirms.
            if (contentWidget != null)
            {
                EventsManager.SendEvent(new FeedbackFunnelTrackingEvent().Set(FeedbackSource.RATING_FEEDBACK, contentWidget.FeedbackInput));
            }
            
            base.OnAffirmative();
        }
    }
}
