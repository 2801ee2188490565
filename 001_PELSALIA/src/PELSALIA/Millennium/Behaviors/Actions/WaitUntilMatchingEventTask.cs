/*
 * Generic wait task that takes the event type to listen for from a configurable
 * ScriptableGameEventType asset and accepts any event it is handed.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("Events")]
    [TaskDescription(
        "Waits until any given event is received. Only the expected one by this class will succeed, all others will fail.")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
    public class WaitUntilMatchingEventTask : WaitUntilEventTask
    {
        public ScriptableGameEventType InputGameEventType;

        /// <summary>
        /// With no asset assigned, this returns null as the event type to listen for.
        /// </summary>
        protected override Type GetGameEventToListen() => InputGameEventType != null ? InputGameEventType.GetEventType() : null;

        protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent) => ReactToEventType.AcceptEvent;
    }
}
