/*
 * Go-to action for training events. It does not read the scheduled event; it sends a GoToEvent of
 * type GoToUnit with argument 0, and whatever handles GoToEvent does the navigation.
 */
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Millenium.UI.GoTo;

namespace PELSALIA.Millennium
{
public class TrainingEventGoToAction : ScheduledEventGoToAction
{
    #region public methods
    public override void GoToAction(ScheduledEvent scheduledEvent)
    {
        GoToEvent goToUnitEvent = new GoToEvent().Set(GoToType.GoToUnit, 0);
        EventsManager.SendEvent(goToUnitEvent);
    }
    #endregion public methods
}
}
