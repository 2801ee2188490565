/*
 * Payload-free events for the rating flow, plus the star row's parameters, whose Set stores the
 * star-click callback and returns itself for chaining.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class RatedAppEvent : GameEvent
    {
    }

    public class ShowRateUsFeedbackDialogEvent : GameEvent
    {
    }

    public class RateUsDialogContentParameters : WidgetParameters
    {
        public Action<int> OnClickedStar { get; private set; }

        public RateUsDialogContentParameters Set(Action<int> onClickedStar)
        {
            OnClickedStar = onClickedStar;

            return this;
        }
    }
}
