/*
 * Holds remaining seconds, total duration, mission type and two callbacks for a mission progress
 * entry. Set fills all five in one call and returns the same instance, so it can be chained after
 * construction. Its arguments take onSkipButton before onComplete, the reverse of the field order.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Millenium.Quest;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class MissionProgressEntryParameters : WidgetParameters
    {
        public int SecondsRemaining { get; set; }
        public int Duration { get; set; }
        public MissionType MissionType { get; set; }
        public Action OnComplete;
        public Action OnSkipButton;
        
        public MissionProgressEntryParameters Set(int secondsRemaining, int duration, Com.Elroria.Millennium.Protobuf.Missions.MissionType missionType, Action onSkipButton, Action onComplete)
        {
            SecondsRemaining = secondsRemaining;
            Duration = duration;
            OnComplete = onComplete;
            OnSkipButton = onSkipButton;
            MissionType = missionType;

            return this;
        }
    }
}
