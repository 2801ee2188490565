/*
 * Task that waits for a locate-spaceport event and copies the event's WorldMapTile into a shared
 * int before accepting it.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Millenium.Scripts.Hud.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("Events")]
    [TaskDescription("Waits until any given event is received. Only the expected one by this class will succeed, all others will fail. Outputs the tile that was selected")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
    public class WaitUntilOnLocateSpaceportEventTask : WaitUntilEventTask
    {
        public SharedInt OutputTileIdSelected;

        protected override Type GetGameEventToListen()
        {
            return typeof(OnLocateSpaceportEvent);
        }

        protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent)
        {
            // Any event of another type is rejected and leaves the output untouched.
            if (!(gameEvent is OnLocateSpaceportEvent locateSpaceportEvet))
            {
                return ReactToEventType.RejectEvent;
            }
            // The tile is written before AcceptEvent is returned, so the variable already holds it
            // by the time the task reports acceptance.
            OutputTileIdSelected.SetValue(locateSpaceportEvet.WorldMapTile);
            return ReactToEventType.AcceptEvent;
        }
    }
}
