/*
 * Event naming the music track to switch to and its sender.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ChangeMusicTrackEvent : GameEvent
    {
        public MusicTrack Track;
        public object Initiator;
    }
}
