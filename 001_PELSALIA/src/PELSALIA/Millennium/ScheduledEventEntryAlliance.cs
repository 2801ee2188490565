/*
 * An event entry for alliance events. When AllianceSystem.AllianceId is 0 or below, the
 * description shows a join-alliance text, and pressing sends a go-to event for the alliance screen
 * instead of opening the event. With a positive id, both the description and the press fall back
 * to the base entry behavior.
 */
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ScheduledEventEntryAlliance : ScheduledEventEntry
    {
        [SerializeField]
        private LocalizationKey _joinAllianceKey;

        private AllianceSystem _allianceSystem;

        protected override void Awake()
        {
            _allianceSystem = Systems.Get<AllianceSystem>();
            base.Awake();
        }

        protected override string GetDescriptionText()
        {
            return _allianceSystem.AllianceId > 0 ? base.GetDescriptionText() : _joinAllianceKey.Text();
        }

        protected override void OnPressed()
        {
            if (_allianceSystem.AllianceId <= 0)
            {
                EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToAllianceScreen));
            } 
            else
            {
                base.OnPressed();
            }
        }
    }
}
