/*
 * Waits for a world map position change and succeeds only when the object at the new coordinates
 * matches the configured wod id, writing that object's id to a shared output. Listening, rejection
 * events and the final Success or Failure come from the WaitUntilEventTask base; this class
 * supplies only the event type and the matching rule.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    // This task will only wait for the event received
    // Use it as often as needed
    [TaskCategory("Events")]
    [TaskDescription("Waits until any given event is received. Only the expected one by this class will succeed, all others will fail. It will succeed only when the element cented at position matches wod id. Outputs the id of the object centered.")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
    public class WaitUntilChangeWorldMapPositionEventTask : WaitUntilEventTask
    {
        [Tooltip("WodId of the object expected. If not set, the event will not check for validation")]
        public WodIdAsset InputWorldMapObjectWodIdExpected;
        
        [Tooltip("Id of the world map object that was selected. Unset if failure or no object is placed in the center")]
        public SharedLong OutputWorldMapObjectId;

        protected override Type GetGameEventToListen()
        {
            return typeof(ChangeWorldMapPositionEvent);
        }

        protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent)
        {
            // Events without coordinates are rejected, so they end the task with Failure rather
            // than being ignored.
            if (gameEvent is ChangeWorldMapPositionEvent changeWorldMapPositionEvent && changeWorldMapPositionEvent.WorldMapCoordiantes != null)
            {
                var worldMapCoordinates = changeWorldMapPositionEvent.WorldMapCoordiantes;
                var worldMapSystem = Systems.Get<WorldMapSystem>();
                var worldMapObject = worldMapSystem.GetWorldMapObjectByWorldMapCoordinates(worldMapCoordinates);
                var isPositionExpected = IsPositionExpected(worldMapObject);

                if (isPositionExpected)
                {
                    // With no expected wod id, any position is accepted, including an empty one;
                    // in that case the output is left untouched.
                    if (worldMapObject != null)
                    {
                        OutputWorldMapObjectId.SetValue(worldMapObject.Id);
                    }
                    return ReactToEventType.AcceptEvent;
                }

            }

            return ReactToEventType.RejectEvent;
        }
        
        private bool IsPositionExpected(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject worldMapObject)
        {
            // A null expected asset accepts everything; otherwise an empty position never matches.
            return InputWorldMapObjectWodIdExpected == null || (worldMapObject != null && worldMapObject.WodId == InputWorldMapObjectWodIdExpected.Id);
        }
    }
}
