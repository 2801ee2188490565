/*
 * Go-to handler that closes every open screen and then switches the game state to the player base;
 * the scheduled event itself is not read.
 */
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ConstructionEventGoToAction : ScheduledEventGoToAction
    {
        public override void GoToAction(ScheduledEvent scheduledEvent)
        {
            EventsManager.SendEvent<CloseAllScreens>(null);
            EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.PLAYER_BASE));
        }
    }
}
