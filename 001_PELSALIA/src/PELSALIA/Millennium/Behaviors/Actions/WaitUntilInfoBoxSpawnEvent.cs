/*
 * Task that waits for an info box to spawn for a chosen kind of world map object. When it accepts,
 * it writes that object's id to a shared variable, and it rejects any other event or an info box
 * for a different object type.
 */
using System;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.WorldMap.Widgets.Events;
using ElroRia.Moonshots.Shared;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine.Serialization;
using Com.Elroria.Millennium.Protobuf.Worldmap;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("Events")]
    [TaskDescription(
        "Waits until any given event is received. Only the expected one by this class will succeed, all others will fail. One should specify the expected type for which the info box opens")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
    public class WaitUntilInfoBoxSpawnEvent : WaitUntilEventTask
    {
        public WorldMapObjectType InputObjectClicked;

        public SharedLong OutputWorldMapObjectSelected;

        protected override Type GetGameEventToListen() => typeof(InfoBoxSpawnEvent);

        protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent)
        {
            // The type test and the object-type check share one branch, so a wrong event type and
            // a wrong object type both give RejectEvent.
            if (!(gameEvent is InfoBoxSpawnEvent infoBoxEvent)
                || infoBoxEvent.Model.WorldMapObjectType != InputObjectClicked)
            {
                return ReactToEventType.RejectEvent;
            }

            var selectedObjectWorldMap = infoBoxEvent.Model.WorldMapObject;
            // The output is optional. When it is unset, or the model carries no object, the event
            // is still accepted but nothing is written.
            if (OutputWorldMapObjectSelected != null && selectedObjectWorldMap != null)
            {
                OutputWorldMapObjectSelected.SetValue(selectedObjectWorldMap.Id);
            }

            return ReactToEventType.AcceptEvent;
        }
    }
}
